/*
 * Drives one corner thruster of the lander each frame. It reads manual or autopilot buttons and,
 * while firing, pushes this rigidbody along its own up axis, with particles and a sound whose
 * pitch and volume are randomized on each start. It shares state with LanderMain through static
 * fields: fuel used, key releases, a landed flag while touching a "Landing Pad", and the pad
 * touched. When its joint breaks it spawns explodeTankPre, then explodeTankBoom one to five
 * seconds later.
 */
using UnityEngine;

[System.Serializable]
public class BackLeftThruster : MonoBehaviour
{
	public float thrustPower = 90;
	public float thrust;
	public ParticleEmitter thrusterParticles;
	public bool thrustOn;
	public bool audioPlaying;
	public bool correctMe;
	public GameObject explodeTankPre;
	public GameObject explodeTankBoom;

	// Use this for initialization
	public void Start ()
	{
		
	}
	
	// Update is called once per frame
	public void Update()
	{
		//Control thrust in BL direction

		thrustOn = false;

		if (LanderMain.autoPilot == false) {
			if (Input.GetButton("Thrust BL") || Input.GetButton("Auto All")) {thrustOn = true;}
		}

		float xRot = 0;
		float zRot = 0;

		if (LanderMain.autoPilot == true) 
		{
			xRot = transform.parent.localEulerAngles.x;
			zRot = transform.parent.localEulerAngles.z;

			// localEulerAngles runs from 0 to 360, so folding values above 180 gives a signed
			// tilt: 350 becomes -10.
			if (xRot>180) {xRot -= 360;}
			if (zRot>180) {zRot -= 360;}

			// Uses the thrust stored by the last firing frame, so this push is zero until this
			// thruster has fired once.
			if (xRot < -5 || zRot > 5) {rigidbody.AddForce(thrust * 0.5f * transform.up);}

			//Handle WASD
			if (Input.GetButton("Auto Forward") || Input.GetButton("Auto All") || Input.GetButton("Auto Right") || Input.GetButton("Auto Strafe Right")) {thrustOn = true;}
		}

		if (thrustOn == true)
		{
			
			if (audioPlaying == false) {
				audio.pitch = Random.Range(0.5f,1.3f);
				audio.volume = Random.Range(0.4f,0.9f);
				audio.Play();
				audioPlaying = true;
			}

			thrust = thrustPower*Time.deltaTime;

			// With autopilot off both angles stay 0, so this cut to 40% applies only under
			// autopilot.
			if (xRot > 55 || zRot < -12) {thrust *= 0.4f;}

			rigidbody.AddForce(thrust * transform.up);

			thrusterParticles.emit = true;
			LanderMain.currentFuel += 0.1f*Time.deltaTime;
		}
		else
		{
			thrusterParticles.emit = false;
			audio.Stop();
			audioPlaying = false;
		}

		if (Input.GetButtonUp("Thrust BL") ) LanderMain.numKeysPressed += 1;

	}

	public void OnCollisionEnter (Collision collision) {
		if (collision.gameObject.tag =="Landing Pad"){
			LanderMain.landedBL = true;
			LanderMain.whichPad = collision.gameObject;
		}
	}
	
	public void OnCollisionExit (Collision collision) {
		if (collision.gameObject.tag =="Landing Pad"){
			LanderMain.landedBL = false;
		}
	}

	public void OnJointBreak (float breakForce) {
		GameObject bombDrop		= Instantiate(explodeTankPre, transform.position+( new Vector3(0,0,0)), transform.rotation) as GameObject;
		Invoke("ExplodeTank",Random.Range(1f,5f));
	}
	public void ExplodeTank () {
		GameObject bigBoom		= Instantiate(explodeTankBoom, transform.position+( new Vector3(0,0,0)), transform.rotation) as GameObject;
	}

}
