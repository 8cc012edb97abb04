using UnityEngine;

// USE THIS FOR FIRST PERSON SHOOTER MODE, AND FOR OTHER MODES.
// This script has methods adjust the camera and mouse behavior,
// disabling camera rotation and showing a mouse cursor to click
// on objects in game.

[System.Serializable]
public class MCCursorLock : MonoBehaviour {

	public string cursorLockKey = "g";
	public bool disableRotOnUnlock = true;
	public bool lockOnDefault = false;
	
	private MasterCamera mc;
	private CameraRotation rotModeBuffer;
	
	public void Awake()
	{
		mc = GetComponent("MasterCamera") as MasterCamera;
		// The current mode is buffered at start so that re-locking can restore it.
		rotModeBuffer = mc.cameraRotationMode;
		Screen.lockCursor = lockOnDefault;
	}
	
	
	public void Update() {
		if(Input.GetKeyDown(cursorLockKey)){
			Screen.lockCursor = !Screen.lockCursor;
			// Rotation is parked as None only while the cursor is unlocked. Any other key press
			// restores the buffered mode.
			if(disableRotOnUnlock && !Screen.lockCursor){
				rotModeBuffer = mc.cameraRotationMode;
				mc.cameraRotationMode = CameraRotation.None;
			} else {
		    mc.cameraRotationMode = rotModeBuffer;
			}
		}
	}
}
