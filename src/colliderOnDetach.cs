using UnityEngine;

[System.Serializable]
public class colliderOnDetach : MonoBehaviour {

	// Use this for initialization
	public void Start () {
	
	}
	
	// Update is called once per frame
	public void Update () {
	
	}

	public void OnJointBreak (float breakForce) {
		// The detached part gets its collider only after its joint breaks.
		collider.enabled = true;
	}

}
