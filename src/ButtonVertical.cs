/*
 * Serializable vertical look settings: sensitivity 15 and angles from -60 to 60 by default.
 */
using UnityEngine;

[System.Serializable]
public class ButtonVertical {
	
	public float mouseSensitivity;
	public float minimumAngle;
	public float maximumAngle;
	
	public ButtonVertical () {
		mouseSensitivity = 15;
		minimumAngle = -60;
		maximumAngle = 60;
	}
}
