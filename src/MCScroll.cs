/*
 * Sets the camera's zoom distance each frame. The wheel moves MasterCamera.preferredDistance in
 * Speed steps, and optional raycasts from the rotation object toward each camera collider shorten
 * the distance to the nearest hit. A toggle key can force FPSDistance instead, and the scroller
 * child is then eased halfway toward the result. After that, the mesh renderers are hidden while
 * the scroller is closer than MeshHideDistance.
 */
using UnityEngine;

// SCROLLING SCRIPT USED ON ALL MODES.
// This script enables zoom via mouse scroll wheel, and an option
// to toggle to a preset distance.
// 'LimitInner' and 'LimitOuter' refer to the minimum distance
// the player can zoom in to and zoom out to.

// This script also allows for a mesh to disable when the zoom proximity reaches
// near a specified distance.

[System.Serializable]
public class MeshHiding {
	public bool enableMeshHiding = false;
	public float MeshHideDistance = .5f;
	public GameObject meshObject;
	public bool hideAllChildMesh = true;
}

[System.Serializable]
public class ToggleDistance {
	
	public bool enableToggleDistance = true;
	public bool lockDistanceWhenToggled = false;
	
	public string FPSKeyInput = "g";
	public float FPSDistance = 0f;
	
}

[System.Serializable]
public class MCScroll : MonoBehaviour {
	
	public bool enableWheelScrolling = true;
	public bool enableCameraCollision = false;
	
	// 'Speed' amount per scroll. Applies to most views.
	public float Speed = .5f;
	

	public float LimitInner = 0;
	public float LimitOuter = 15;
	
	public MeshHiding meshHiding = new MeshHiding();
	public ToggleDistance toggleDistance = new ToggleDistance();
	
	/// <summary>
	/// Flips on each press of FPSKeyInput while enableToggleDistance is set; once on, it stays on
	/// even if the toggle is later disabled.
	/// </summary>
	private bool activateFPS = false;
	private float setDistance;
	

	private MasterCamera mc;
	
	private Component[] rends;
	
	public void Awake()
	{
		mc = GetComponent("MasterCamera") as MasterCamera;
	}
	
	public void Update()
	{
		if(toggleDistance.enableToggleDistance){
		
			if(Input.GetKeyDown(toggleDistance.FPSKeyInput))
				activateFPS = !activateFPS;
		}
		
		if(enableWheelScrolling){
			// The limits are checked before stepping, so the distance can pass LimitOuter by up to
			// one step (14.9 + 0.5 = 15.4) or drop below LimitInner, which the clamp below undoes.
			if(Input.GetAxis("Mouse ScrollWheel") > 0 && mc.preferredDistance >= LimitInner)
				mc.preferredDistance -= Speed;
			
			else if (Input.GetAxis("Mouse ScrollWheel") < 0 && mc.preferredDistance < LimitOuter)
				mc.preferredDistance += Speed;
			
			if(mc.preferredDistance < LimitInner)
				mc.preferredDistance = LimitInner;
		}
		
		if(enableCameraCollision){
			bool hitCollider = false;
			Vector3 localDir = Vector3.zero;
			RaycastHit hit = new RaycastHit();
			// Starting at LimitOuter, the raycast range, means any hit can only lower it; the
			// distance is shortened only when a hit is nearer than preferredDistance.
			float closestDistance = LimitOuter;
			for(int i=0; i < mc.cameraColliders.Length; i++){
				localDir = mc.cameraColliders[i].transform.position - mc.rotationObject.transform.position;
				Debug.DrawRay (mc.rotationObject.transform.position, localDir, Color.red);
				if(Physics.Raycast(mc.rotationObject.transform.position, localDir, out hit, LimitOuter, mc.collisionLayerMask)){
					if(closestDistance > hit.distance){
						closestDistance = hit.distance;
						
					}
					hitCollider = true;
				}
			}
			
			if(hitCollider && closestDistance < mc.preferredDistance){
				setDistance = closestDistance;
			}
			
			else
				setDistance = mc.preferredDistance;
		}
		
		else
			setDistance = mc.preferredDistance;
		
		if(setDistance < LimitInner)
			setDistance = LimitInner;
		
		// This comes after the LimitInner clamp, so FPSDistance may lie below LimitInner.
		if(activateFPS)
			setDistance = toggleDistance.FPSDistance;

		
		// A factor of 0.5 halves the gap every frame: easing from 10 toward 4 gives 7, then 5.5.
		// The distance is handled as a magnitude and stored as negative z.
		mc.scroller.transform.localPosition = new Vector3(mc.scroller.transform.localPosition.x,
		                                                  mc.scroller.transform.localPosition.y,
		                                                  Mathf.Lerp(Mathf.Abs(mc.scroller.transform.localPosition.z), setDistance, 0.5f) * -1);
		
		// Detems Mesh Hiding state
		if(meshHiding.enableMeshHiding){
		
			// Since z is negative, being greater than -MeshHideDistance means closer than that
			// distance; with the default 0.5, z = -0.3 hides the mesh.
			if(mc.scroller.transform.localPosition.z > (meshHiding.MeshHideDistance * -1)){
				if(meshHiding.hideAllChildMesh){
					rends = meshHiding.meshObject.GetComponentsInChildren(typeof(Renderer));
					for (int i=0; i < rends.Length; i++)
					{
						rends[i].renderer.enabled = false;
					}
				} else 
			 		meshHiding.meshObject.GetComponent(typeof(Renderer)).renderer.enabled = false;
			} else {
				if(meshHiding.hideAllChildMesh){
					rends = meshHiding.meshObject.GetComponentsInChildren(typeof(Renderer));
					for (int i=0; i < rends.Length; i++)
						{
							rends[i].renderer.enabled = true;
						}
				} else
					meshHiding.meshObject.GetComponent(typeof(Renderer)).renderer.enabled = true;
			}
		}
	}
}
