/*
 * Fires the back-right corner thruster each frame from manual or autopilot buttons, applying force
 * along this body's up axis and running particles and a randomized sound while firing.
 * LanderMain's static fields carry its landed flag, the pad it touched, fuel used and key
 * releases. A broken joint spawns explodeTankPre, then explodeTankBoom one to five seconds later.
 */
using UnityEngine;

[System.Serializable]
public class BackRightThruster : MonoBehaviour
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
		//Control thrust in BR direction

		thrustOn = false;

		if (LanderMain.autoPilot == false) {
			if (Input.GetButton("Thrust BR") || Input.GetButton("Auto All")) {thrustOn = true;}
		}

		float xRot = 0;
		float zRot = 0;

		if (LanderMain.autoPilot == true) 
		{
			xRot = transform.parent.localEulerAngles.x;
			zRot = transform.parent.localEulerAngles.z;
			
			if (xRot>180) {xRot -= 360;}
			if (zRot>180) {zRot -= 360;}

			// Correction fires when the signed tilt is below -5 degrees on x or on z, using the
			// thrust stored from the last firing frame.
			if (xRot < -5 || zRot < -5) {rigidbody.AddForce(thrust * 0.5f * transform.up);}

			//Handle WASD
			if (Input.GetButton("Auto Forward") || Input.GetButton("Auto All") || Input.GetButton("Auto Left") || Input.GetButton("Auto Strafe Left")) {thrustOn = true;}
		}

		if (thrustOn == true)
		{
			if (audioPlaying == false) {
				audio.pitch = Random.Range(0.4f,1.3f);
				audio.volume = Random.Range(0.4f,0.9f);
				audio.Play();
				audioPlaying = true;
			}
			
			// At 90 power and a 0.02 second frame this gives 1.8, so the force scales with frame
			// time.
			thrust = thrustPower*Time.deltaTime;

			if (xRot > 55 || zRot > 12) {thrust *= 0.4f;}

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

		
		if (Input.GetButtonUp("Thrust BR") ) LanderMain.numKeysPressed += 1;
		
		if (LanderMain.autoPilot == true)
		{
			// Of the four corner scripts, only this one counts autopilot button releases, so each
			// release adds once to the shared total: 2 for forward or back, 4 for all.
			if (Input.GetButtonUp("Auto Forward") || Input.GetButtonUp("Auto Back") ) LanderMain.numKeysPressed += 2;
			if (Input.GetButtonUp("Auto All") ) LanderMain.numKeysPressed += 4;
		}
	}

	public void OnCollisionEnter (Collision collision) {
		if (collision.gameObject.tag =="Landing Pad"){
			LanderMain.landedBR = true;
			LanderMain.whichPad = collision.gameObject;
		}
	}
	
	public void OnCollisionExit (Collision collision) {
		if (collision.gameObject.tag =="Landing Pad"){
			LanderMain.landedBR = false;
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
