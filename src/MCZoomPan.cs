using UnityEngine;

// MC: ZOOM PAN SCRIPT
// Recommended for sidescroller and topdown cameras to follow
// when scrolling. Changes the location of the camera's rotation on its
// X axis.

[System.Serializable]
[RequireComponent(typeof(MCScroll))]
public class MCZoomPan : MonoBehaviour {
	public Vector3 farRotation = new Vector3(0,0,0);
	public Vector3 nearRotation = new Vector3(-50,0,0);
	public float rotationSpeed = 10;
	
	private GameObject mcCam;
	private MCScroll scroll;
	private MasterCamera mc;
	private Vector3 targetRotation;
	
	private float rotationTimer;
	public float rotationTimeAllowance = 1;
	
	public void Awake()
	{
		mcCam = GameObject.Find("MC.Camera");
		scroll = GetComponent("MCScroll") as MCScroll;
		mc = GetComponent("MasterCamera") as MasterCamera;
		
		// This maps distance to rotation. LimitOuter 15, LimitInner 0 and preferred distance 5
		// give a blend of 10 / 15, about 0.67 of the way from far toward near. Equal limits divide
		// by zero.
		targetRotation = farRotation + (nearRotation-farRotation) *
			((scroll.LimitOuter - mc.preferredDistance) / (scroll.LimitOuter-scroll.LimitInner));
	}
	
	public void Update () {
		
		// Determines the state of the camera zoom using the MCScroll script to determine
		// where the camera is set to, using that specific distance as a percentage over 
		// the distance between the farthest away, and closest in, to get the percentage.
		// Add that percentage to the Vector difference between the ZoomFar and ZoomNear positions,
		// to get the appropriate camera zoom rotation. Set the targetRotation to this value.
		// Change targetRotation when mouse wheel is used.
		
		float target;
		if(Input.GetAxis("Mouse ScrollWheel") != 0){
			target = ((scroll.LimitOuter - mc.preferredDistance) / (scroll.LimitOuter-scroll.LimitInner));
			targetRotation = farRotation + (nearRotation-farRotation) * target;
			
			// The slerp runs only for rotationTimeAllowance seconds after the last scroll, which
			// leaves the camera rotation free otherwise.
			rotationTimer = Time.time + rotationTimeAllowance;
		}
		
		if(Time.time < rotationTimer)
			mcCam.transform.localRotation = Quaternion.Slerp(mcCam.transform.localRotation,
				Quaternion.Euler(targetRotation.x, targetRotation.y, targetRotation.z), Time.deltaTime * rotationSpeed);
		
	}
}
