/*
 * Runs the front-right corner thruster each frame, turning manual or autopilot buttons into force
 * along this body's up axis, with particles and a sound whose pitch and volume are re-rolled each
 * time firing starts. Under autopilot the parent's signed tilt drives an extra half-strength push
 * and a thrust cut. It reports pad contact, fuel used and key releases through LanderMain's static
 * fields, and on joint break spawns two prefabs with a random delay between them.
 */
using UnityEngine;

[System.Serializable]
public class FrontRightThruster : MonoBehaviour
{
	public float thrustPower = 90;
	public float thrust;
	public ParticleEmitter thrusterParticles;
	public bool thrustOn;
	public bool audioPlaying;
	public GameObject explodeTankPre;
	public GameObject explodeTankBoom;

	// Use this for initialization
	public void Start ()
	{
		
	}
	
	// Update is called once per frame
	public void Update()
	{
		//Control thrust in FR direction

		thrustOn = false;

		if (LanderMain.autoPilot == false) {
			if (Input.GetButton("Thrust FR") || Input.GetButton("Auto All")) {thrustOn = true;}
		}

		float xRot = 0;
		float zRot = 0;

		if (LanderMain.autoPilot == true) 
		{
			xRot = transform.parent.localEulerAngles.x;
			zRot = transform.parent.localEulerAngles.z;
			
			if (xRot>180) {xRot -= 360;}
			if (zRot>180) {zRot -= 360;}
	
			if (!Input.GetButton("Auto Forward") || !Input.GetButton("Auto All")) {
				// Uses the previous firing frame's thrust, so the push is zero until this thruster
				// has fired once.
				if (xRot > 5 || zRot < -5) {rigidbody.AddForce(thrust * 0.5f * transform.up);}
			}

			//Handle WASD
			if (Input.GetButton("Auto Back") || Input.GetButton("Auto All") || Input.GetButton("Auto Strafe Left")) {thrustOn = true;}
		}

		if (thrustOn == true)
		{
			
			// The flag keeps Play from restarting the clip every frame while the button stays
			// down.
			if (audioPlaying == false) {
				audio.pitch = Random.Range(0.5f,1.3f);
				audio.volume = Random.Range(0.3f,0.8f);
				audio.Play();
				audioPlaying = true;
			}
			
			thrust = thrustPower*Time.deltaTime;

			if (xRot < -55 || zRot > 12) {thrust *= 0.4f;}

			rigidbody.AddForce(thrust * transform.up);

			thrusterParticles.emit = true;
			// currentFuel counts up as fuel used, at 0.1 per second of firing; Finish treats lower
			// as better.
			LanderMain.currentFuel += 0.1f*Time.deltaTime;
		}
		else
		{
			thrusterParticles.emit = false;
			audio.Stop();
			audioPlaying = false;
		}

		if (Input.GetButtonUp("Thrust FR") ) LanderMain.numKeysPressed += 1;

	}

	public void OnCollisionEnter (Collision collision) {
		if (collision.gameObject.tag =="Landing Pad"){
			LanderMain.landedFR = true;
			LanderMain.whichPad = collision.gameObject;
		}
	}
	
	public void OnCollisionExit (Collision collision) {
		if (collision.gameObject.tag =="Landing Pad"){
			LanderMain.landedFR = false;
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
