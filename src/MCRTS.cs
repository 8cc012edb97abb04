/*
 * Sets up a camera with no rotation mode. Awake destroys every other MonoBehaviour on the object,
 * adds MasterCamera and MCLOSFade, and fixes both angle limits at 60 with distance 15. The first
 * LateUpdate then destroys this component, leaving only the configured ones.
 */
using System;
using UnityEngine;

[Serializable]
[ExecuteInEditMode]
public class MCRTS : MonoBehaviour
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
		
		// Set RTS Camera Variables
		gameObject.AddComponent(typeof (MasterCamera));
		gameObject.AddComponent(typeof (MCLOSFade));
		
		mc = GetComponent("MasterCamera") as MasterCamera; // Get the component for Mastercam
		
		mc.cameraRotationMode = CameraRotation.None;
		mc.horizontal.minimumAngle = 60;
		mc.horizontal.maximumAngle = 60;
		mc.vertical.minimumAngle = 60;
		mc.vertical.maximumAngle = 60;
		mc.preferredDistance = 15;

	}
	
	public void LateUpdate()
	{
			DestroyImmediate(this);	
	}
}
