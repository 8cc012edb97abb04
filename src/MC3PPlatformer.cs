using System;
using UnityEngine;

// Quick Documentation
// On call of camera prefab, will create a camera for general 3 player perspecive platforming.
// Camera follow behind player, and will have object hide when camera gets too close.
// Zoom mouse wheel added.

[Serializable]
[ExecuteInEditMode]
public class MC3PPlatformer : MonoBehaviour
{
	private MasterCamera mc;
	private MCScroll scroll;
	private Component[] components;

	public void Awake()
	{
		// Every other behaviour on this object is destroyed so the preset starts from a bare rig.
		// This also runs in the editor because of ExecuteInEditMode.
		components = gameObject.GetComponents(typeof(MonoBehaviour));
		for (int i = 0; i < components.Length; i++)
		{
			if (components[i] != this)
				DestroyImmediate(components[i]);
		}	
		
		gameObject.AddComponent(typeof (MasterCamera));
		mc = GetComponent("MasterCamera") as MasterCamera; // Get the component for Mastercam
		
		mc.cameraRotationMode = CameraRotation.Follow;
		mc.smooth.Location = 15;
		mc.smooth.Rotation = 5;
		
		mc.horizontal.minimumAngle = -360;
		mc.horizontal.maximumAngle = 360;
		// Equal minimum and maximum pin the vertical angle at 45 degrees, while horizontal turns
		// freely.
		mc.vertical.minimumAngle = 45;
		mc.vertical.maximumAngle = 45;
		mc.preferredDistance = 5;

		gameObject.AddComponent(typeof (MCScroll));
		scroll = GetComponent("MCScroll") as MCScroll;
			scroll.toggleDistance.enableToggleDistance = false;
			scroll.enableCameraCollision = true;
			scroll.meshHiding.enableMeshHiding = true;

	}

	public void LateUpdate()
	{
			// The preset removes itself after its first frame, leaving only the components it
			// configured.
			DestroyImmediate(this);	
	}
}
