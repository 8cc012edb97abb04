/*
 * Serializable horizontal look settings: sensitivity 15 and angles from -360 to 360 by default.
 */
using UnityEngine;

[System.Serializable]
public class ButtonHorizontal {
	
	public float mouseSensitivity;
	public float minimumAngle;
	public float maximumAngle;
	
	public ButtonHorizontal () {
		mouseSensitivity = 15;
		minimumAngle = -360;
		maximumAngle = 360;
	}
}
