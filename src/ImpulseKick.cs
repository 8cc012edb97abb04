using UnityEngine;

[System.Serializable]
public class ImpulseKick : MonoBehaviour {

	// Use this for initialization
	public void Start () {
		Invoke("PushIt", 1);
	}
	
	// Update is called once per frame
	public void Update () {

		
	}

	public void PushIt() {

		// Launch force, applied once, one second after Start.
		rigidbody.AddForce(new Vector3(0,12800000,-13900000));
		// Both range limits are -1, so the torque is always (-1,-1,-1) times a million.
		rigidbody.AddTorque(new Vector3(Random.Range(-1,-1),Random.Range(-1,-1),Random.Range(-1,-1))*1000000);
		
	}

}
