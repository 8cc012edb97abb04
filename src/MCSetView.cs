using UnityEngine;

// ALTERNATE SCRIPT TO 'SCROLL' SCRIPT
// The intention of this script is to more strictly regulate the how the player
// can see their entire view: pressing the set key applies a preset distance
// and rotation to the camera.

[System.Serializable]
public class MCSetView : MonoBehaviour {

    public float horizontalRotation = 30;
    public float verticalRotation = 60;
    public float setDistance = 5f;

    public string setKey = "r";
	
	private MasterCamera mc;
	
	public void Awake()
	{
		mc = GetComponent("MasterCamera") as MasterCamera;
	}
	
	public void Update()
	{
		// Only the preferred distance changes here. Scroll collision or limits may still move the
		// actual camera position.
		if(Input.GetKeyDown(setKey)){
			mc.preferredDistance = setDistance;
			mc.SetVerticalRotation(verticalRotation);
			mc.SetHorizontalRotation(horizontalRotation);
		}
			
	}
}
