/*
 * Drives a jetpack rig each frame by adding forces to rigidbodies and switching matching particle
 * systems on and off. Start caches each effect object's ParticleSystem, and Update uses only those
 * cached references. Update first self-levels: it reads pitch and roll, and for tilt past a dead
 * zone pushes upward at a point half a unit off centre, with force proportional to the tilt. It
 * then reads the Thrust, Forward, Backward, Right and Left buttons, pushing separate thruster
 * bodies or applying force pairs to this body to turn it.
 */
using UnityEngine;

/// <summary>
/// Thrust control for the jetpack.
/// Handles particles and steady state levelling thrust.
/// </summary>
[System.Serializable]
public class ThrusterController:  MonoBehaviour {
	
	/// <summary>
	/// Pitch and roll in degrees, rewritten each frame into the range -180 to 180.
	/// </summary>
	private float rotX;
	private float rotZ;
	
	/// <summary>
	/// A world-space point where a force is applied, not a force; reused by every offset push
	/// below.
	/// </summary>
	private Vector3 offsetForce;
	
	//used for turning the jetpack
	public GameObject thrusterBL;
	public GameObject thrusterBR;
	public GameObject thrusterFL;
	public GameObject thrusterFR;
	public GameObject thrusterForwardBL;
	public GameObject thrusterForwardBR;
	public GameObject thrusterForwardFL;
	public GameObject thrusterForwardFR;
	
	//particles associated
	public GameObject particleMainBL;
	public GameObject particleMainBR;
	public GameObject particleMainFL;
	public GameObject particleMainFR;
	public GameObject particleMoveForward;
	public GameObject particleMoveBackward;
	public GameObject particleRight1;
	public GameObject particleRight2;
	public GameObject particleLeft1;
	public GameObject particleLeft2;
	public GameObject particleStableFront;
	public GameObject particleStableBack;
	public GameObject particleStableLeft;
	public GameObject particleStableRight;
	
	private ParticleSystem pMainBL;
	private ParticleSystem pMainBR;
	private ParticleSystem pMainFL;
	private ParticleSystem pMainFR;
	private ParticleSystem pMoveForward;
	private ParticleSystem pMoveBackward;
	private ParticleSystem pRight1;
	private ParticleSystem pRight2;
	private ParticleSystem pLeft1;
	private ParticleSystem pLeft2;
	
	private ParticleSystem pStableFront;
	private ParticleSystem pStableBack;
	private ParticleSystem pStableLeft;
	private ParticleSystem pStableRight;
	
	/// <summary>
	/// Tilt-scaled multiplier for the current levelling push, recomputed before each use.
	/// </summary>
	private float thrust;
	/// <summary>
	/// Set in the inspector: lift, levelling, turning, and forward or backward strengths.
	/// </summary>
	public float thrustPower;
	public float thrustStable;
	public float thrustTurn;
	public float thrustForward;
	
	/// <summary>
	/// Setup the particle effects
	/// </summary>
	public void  Start (){
		// An unassigned particle object throws here; a missing component leaves a null that Update
		// then dereferences.
		pMainBL = particleMainBL.GetComponent<ParticleSystem>(); 	
		pMainBR = particleMainBR.GetComponent<ParticleSystem>(); 
		pMainFL = particleMainFL.GetComponent<ParticleSystem>(); 	
		pMainFR = particleMainFR.GetComponent<ParticleSystem>(); 
		
		pMoveForward = particleMoveForward.GetComponent<ParticleSystem>(); 
		pMoveBackward = particleMoveBackward.GetComponent<ParticleSystem>(); 
		
		pRight1 = particleRight1.GetComponent<ParticleSystem>(); 
		pRight2 = particleRight2.GetComponent<ParticleSystem>(); 
		pLeft1 = particleLeft1.GetComponent<ParticleSystem>(); 
		pLeft2 = particleLeft2.GetComponent<ParticleSystem>(); 

		pStableRight = particleStableRight.GetComponent<ParticleSystem>(); 
		pStableLeft = particleStableLeft.GetComponent<ParticleSystem>(); 	
		pStableFront = particleStableFront.GetComponent<ParticleSystem>(); 	
		pStableBack = particleStableBack.GetComponent<ParticleSystem>(); 
		
	}
		
	/// <summary>
	/// Thrust control and particle controls based on input.
	/// </summary>
	public void  Update (){
		
		// eulerAngles reports 0 to 360, so values above 180 are shifted down by 360; for example
		// 350 becomes -10, letting the sign give the tilt direction.
		rotX = transform.eulerAngles.x;
		rotZ = transform.eulerAngles.z;
		
		//manage x
		if (rotX>180) rotX-=360;
		if (rotZ>180) rotZ-=360;
		
		//apply corrective forces for level rotation - forward-backward
		if (rotX<-6) {

			// Worked case: rotX of -10 gives thrust 2, an upward push of 2 times thrustStable
			// times frame time half a unit behind centre, and a particle lifetime of 0.15.
			offsetForce = transform.position + 0.5f * -transform.forward;
			thrust = -rotX * 0.2f;
			
			rigidbody.AddForceAtPosition(thrust * thrustStable * Time.deltaTime * Vector3.up, offsetForce); 

			pStableBack.startLifetime = -rotX * 0.015f;
			// Play and Stop are guarded by isPlaying, so they are called only when the state
			// changes, not every frame.
			if (!pStableBack.isPlaying)  pStableBack.Play();

		} else {
			if (pStableBack.isPlaying)  pStableBack.Stop();
		}
		
		// Mirror of the case above; the ranges never overlap, so at most one pitch correction
		// runs, and tilt within 6 degrees gets none.
		if (rotX>6) {

			offsetForce = transform.position + 0.5f * transform.forward;
			thrust = rotX * 0.2f;
			
			rigidbody.AddForceAtPosition(thrustStable * thrust * Time.deltaTime * Vector3.up, offsetForce); 

			pStableFront.startLifetime = rotX * 0.015f;
			if (!pStableFront.isPlaying)  pStableFront.Play();

		} else {
			if (pStableFront.isPlaying)  pStableFront.Stop();
		}
			
		//left - right
		
		if (rotZ<-3) {
			
			// Roll uses a narrower 3-degree dead zone with the same 0.2 force and 0.015 lifetime
			// factors, pushing half a unit to the right.
			offsetForce = transform.position + 0.5f * transform.right;

			thrust = -rotZ * 0.2f;
			rigidbody.AddForceAtPosition(thrustStable * thrust * Time.deltaTime * Vector3.up, offsetForce); 

			pStableRight.startLifetime = -rotZ * 0.015f;
			if (!pStableRight.isPlaying)  pStableRight.Play();

		} else {
			if (pStableRight.isPlaying)  pStableRight.Stop();
		}
		
		if (rotZ>3) {

			offsetForce = transform.position + 0.5f * -transform.right;

			thrust = rotZ * 0.2f;
			rigidbody.AddForceAtPosition(thrustStable * thrust * Time.deltaTime * Vector3.up, offsetForce); 

			pStableLeft.startLifetime = rotZ * 0.015f;
			if (!pStableLeft.isPlaying)  pStableLeft.Play();

		} else {
			if (pStableLeft.isPlaying)  pStableLeft.Stop();
		}
		
		//test for pgDown
		if (Input.GetButton("Thrust")) {
			
			//apply a HUGE force to the spaceman to give him a lift
			thrusterBL.rigidbody.AddForce(thrustPower * Time.deltaTime * thrusterBL.transform.up);
			// The back-right thruster gets 1.075 times the force of the other three.
			thrusterBR.rigidbody.AddForce(thrustPower * Time.deltaTime * 1.075f * thrusterBR.transform.up);
			thrusterFL.rigidbody.AddForce(thrustPower * Time.deltaTime * thrusterFL.transform.up);
			thrusterFR.rigidbody.AddForce(thrustPower * Time.deltaTime * thrusterFR.transform.up);
			
			//bonus effect
			if (!pMainBL.isPlaying) pMainBL.Play(); 
			// Main jets run only while Thrust is held and stop on the first frame it is released.
			if (!pMainBR.isPlaying) pMainBR.Play();
			if (!pMainFL.isPlaying) pMainFL.Play(); 
			if (!pMainFR.isPlaying) pMainFR.Play();
	
		} else {
			//stop bonus effect
			if (pMainBL.isPlaying) pMainBL.Stop(); 
			if (pMainBR.isPlaying) pMainBR.Stop();
			if (pMainFL.isPlaying) pMainFL.Stop(); 
			if (pMainFR.isPlaying) pMainFR.Stop();
			
		}
	
		//forward
		//test for pgUp
		if (Input.GetButton("Forward")) {
			
			//apply a HUGE force to the spaceman to give him a lift
			thrusterForwardBL.rigidbody.AddForce(thrustForward * Time.deltaTime * thrusterForwardBL.transform.up);
			// Forward pushes only the back pair of forward thrusters, with the same 1.075 boost on
			// the right.
			thrusterForwardBR.rigidbody.AddForce(thrustForward * Time.deltaTime  * 1.075f * thrusterForwardBR.transform.up);
			
			//bonus effect
			if (!pMoveForward.isPlaying) pMoveForward.Play(); 
	
		} else {
			//stop bonus effect
			if (pMoveForward.isPlaying) pMoveForward.Stop(); 
		}
		
		//backward
		//test for pgUp
		if (Input.GetButton("Backward")) {
			
			//apply a HUGE force to the spaceman to give him a lift
			thrusterForwardFL.rigidbody.AddForce(thrustForward * Time.deltaTime * 0.7f * thrusterForwardFL.transform.up);
			// Backward uses the front pair at 0.7 of thrustForward, again boosting the right side
			// by 1.075.
			thrusterForwardFR.rigidbody.AddForce(thrustForward * Time.deltaTime * 0.7f * 1.075f * thrusterForwardFR.transform.up);
			
			//bonus effect
			if (!pMoveBackward.isPlaying) pMoveBackward.Play(); 
		
		} else {
			//stop bonus effect
			if (pMoveBackward.isPlaying) pMoveBackward.Stop(); 
		}
		
		//left and right
		//rotation control
		//test for pgDown
		
		if (Input.GetButton("Right")) {
			
			// The front-left point gets twice thrustTurn along right and the back-right point gets
			// thrustTurn along left, turning the body with a net push of one thrustTurn toward
			// right.
			offsetForce = transform.position + 0.5f * transform.forward + 0.5f * -transform.right;			
			rigidbody.AddForceAtPosition(thrustTurn*2 * Time.deltaTime * transform.right, offsetForce);

			offsetForce = transform.position + 0.5f * -transform.forward + 0.5f * transform.right;
			rigidbody.AddForceAtPosition(thrustTurn * Time.deltaTime * -transform.right, offsetForce);

			//bonus effect
			if (!pRight1.isPlaying) pRight1.Play(); 
			if (!pRight2.isPlaying) pRight2.Play();
		
		} else {
			//stop bonus effect
			if (pRight1.isPlaying) pRight1.Stop(); 
			if (pRight2.isPlaying) pRight2.Stop();
		}
		
		//test for pgUp
		if (Input.GetButton("Left")) {
			
			// Same points as Right with directions reversed, so holding both buttons cancels every
			// turning force.
			offsetForce = transform.position + 0.5f * transform.forward + 0.5f * -transform.right;			
			rigidbody.AddForceAtPosition(thrustTurn*2 * Time.deltaTime * -transform.right, offsetForce);
			
			offsetForce = transform.position + 0.5f * -transform.forward + 0.5f * transform.right;
			rigidbody.AddForceAtPosition(thrustTurn * Time.deltaTime * transform.right, offsetForce);
			
			//bonus effect
			if (!pLeft1.isPlaying) pLeft1.Play(); 
			if (!pLeft2.isPlaying) pLeft2.Play();
		
		} else {
			//stop bonus effect
			if (pLeft1.isPlaying) pLeft1.Stop(); 
			if (pLeft2.isPlaying) pLeft2.Stop();
		}
		
	}
	
	public void Main() {
	}
}
