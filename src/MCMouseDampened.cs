using UnityEngine;

// Use this for Third person Camera (RPG) and FPS mode.
// This script has methods to adjust the camera behavior to
// move with a direct input of the mouse.

[System.Serializable]
public class MCMouseDampened : MonoBehaviour {
	
	public float damp = .5f;
	public float hSpeed = 5f;
	public float vSpeed = 5f;
	
	private float vVelocity;
	private float hVelocity;
	
	private float dampHRotation;
	private float dampH;
	
	private float dampVRotation;
	private float dampV;
	
	private MasterCamera mc;
	
	public void Awake()
	{
		mc = GetComponent("MasterCamera") as MasterCamera;
		// Rotation mode is set to None so this script is the only thing driving rotation.
		mc.cameraRotationMode = CameraRotation.None;
	}
	
	public void Update()
	{
		// The target angles accumulate within the limits. SmoothDampAngle then eases the applied
		// angle toward them, with damp as the rough time to catch up.
		dampHRotation += Input.GetAxis("Mouse X") * hSpeed;
		dampHRotation = mc.AngleClamp(dampHRotation, mc.horizontal.minimumAngle, mc.horizontal.maximumAngle);
		dampH = Mathf.SmoothDampAngle(dampH, dampHRotation, ref hVelocity, damp, Mathf.Infinity, Time.deltaTime);
		
		dampH = mc.AngleClamp(dampH, mc.horizontal.minimumAngle, mc.horizontal.maximumAngle);
		
		float h = dampH;
		
		mc.rotationObject.transform.localEulerAngles = new Vector3(mc.rotationObject.transform.localEulerAngles.x,
		                                                         h,
		                                                         mc.rotationObject.transform.localEulerAngles.z);
		
		
		dampVRotation -= Input.GetAxis("Mouse Y") * vSpeed;
		dampVRotation = mc.AngleClamp(dampVRotation, mc.vertical.minimumAngle, mc.vertical.maximumAngle);
		dampV = Mathf.SmoothDampAngle(dampV, dampVRotation, ref vVelocity, damp, Mathf.Infinity, Time.deltaTime);
		
		dampV = mc.AngleClamp(dampV, mc.vertical.minimumAngle, mc.vertical.maximumAngle);
		
		float v = dampV;
		
		mc.rotationObject.transform.localEulerAngles = new Vector3(v,
		                                                         mc.rotationObject.transform.localEulerAngles.y,
		                                                         mc.rotationObject.transform.localEulerAngles.z);
	}
}
