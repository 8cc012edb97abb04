/*
 * Turns the object into a fixed-angle following camera: Awake destroys every other MonoBehaviour
 * on it, adds MasterCamera and MCLOSFade, then configures the MasterCamera, and the first
 * LateUpdate destroys this component so only the added ones remain.
 */
using System;
using UnityEngine;

[Serializable]
[ExecuteInEditMode]
public class MCIsoCamera : MonoBehaviour
{
	private MasterCamera mc;
	private Component[] components;

	public void Awake()
	{
		components = gameObject.GetComponents(typeof(MonoBehaviour));
		for (int i = 0; i < components.Length; i++)
		{
			if (components[i] != this)
				DestroyImmediate(components[i]);
		}

		// Set Iso Camera Variables
		gameObject.AddComponent(typeof (MasterCamera));
		gameObject.AddComponent(typeof (MCLOSFade));
		
		mc = GetComponent("MasterCamera") as MasterCamera; // Get the component for Mastercam
		
		mc.cameraRotationMode = CameraRotation.Follow;
		// Equal minimum and maximum values pin both angles at 60 degrees.
		mc.horizontal.minimumAngle = 60;
		mc.horizontal.maximumAngle = 60;
		mc.vertical.minimumAngle = 60;
		mc.vertical.maximumAngle = 60;
		mc.preferredDistance = 10;
		
	}
	
	public void LateUpdate()
	{
			DestroyImmediate(this);	
	}
}
