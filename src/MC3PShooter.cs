using System;
using UnityEngine;

// Quick Documentation
// On call of camera prefab, will create a camera for general 3 player perspecive shooting.
// Camera follow behind player, and will have object hide when camera gets too close.
// Zoom mouse wheel added.
// Camera slide added

[Serializable]
[ExecuteInEditMode]
public class MC3PShooter : MonoBehaviour
{
	private MasterCamera mc;
	private MCScroll scroll;
	private Component[] components;

	public void Awake()
	{
		// All other behaviours are removed first so the added components take fresh defaults.
		components = gameObject.GetComponents(typeof(MonoBehaviour));
		for (int i = 0; i < components.Length; i++)
		{
			if (components[i] != this)
				DestroyImmediate(components[i]);
		}	
		
		gameObject.AddComponent(typeof (MasterCamera));
		mc = GetComponent("MasterCamera") as MasterCamera; // Get the component for Mastercam
		
		mc.cameraRotationMode = CameraRotation.MouseHorizontalAndVertical;
		mc.smooth.Location = 15;
		mc.smooth.Rotation = 5;
		
		mc.horizontal.minimumAngle = -360;
		mc.horizontal.maximumAngle = 360;
		mc.vertical.minimumAngle = -60;
		mc.vertical.maximumAngle = 60;
		mc.preferredDistance = 5;
		
		
		gameObject.AddComponent(typeof (MCScroll));
		scroll = GetComponent("MCScroll") as MCScroll;
		// Toggle distance stays on here, so the scroll key can jump to the close-up FPS distance.
		scroll.toggleDistance.enableToggleDistance = true;
		scroll.enableCameraCollision = true;
		scroll.meshHiding.enableMeshHiding = true;
		
		
		// Strafe is added by name and keeps its own defaults, which include the q and e keys.
		gameObject.AddComponent("MCStrafe");
	}

	public void LateUpdate()
	{
			// Self-removal after one frame makes this preset a one-shot setup step.
			DestroyImmediate(this);	
	}
}
