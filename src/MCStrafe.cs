using UnityEngine;

// POTENTIAL USE FOR: 3PP, LOCKON, AND FPP
// This script allows the player to move the camera bumper
// on either side of the player's directional and rotational facing.
// This can be useful for camera behavior that resembles some of the
// 3rd person behaviors found in Resident Evil or older locked-on games.
// Can be adjusted to work in RPG mode when there are obstacles to deal
// with.
		// Quick Documentation
		// Left & Right = Keys to press for moving in a specified direciton using
		// 			exactly two keys. For left, enter key for a left strafe. For right,
		//			enter key for a right strafe.
		// Swap = Entering the same key for left and right will take one key and swap
		//			from left to right, or visa versa.

[System.Serializable]
public class MCStrafe : MonoBehaviour {
	public float Speed = 0.5f;
	public float Limit = 1;
	public float SmoothSpeed = 5;
	
	public string LeftKeyInput = "q";
	public string RightKeyInput = "e";
	
	private MasterCamera mc;
	private float strafeLocation;
	private float strafeY;
	
	public void Awake()
	{
		mc = GetComponent("MasterCamera") as MasterCamera;
		
		// With one shared key, the camera starts fully to one side so the swap has a side to flip
		// to. With two keys, it starts centred.
		if(LeftKeyInput == RightKeyInput)
			strafeLocation = Limit;
		else
			strafeLocation = 0;
		
		// The height is captured once at start and re-imposed every frame, so strafing never moves
		// the point vertically.
		strafeY = GameObject.Find("MC.StraferPoint").transform.localPosition.y;
	}
	
	
	public void Update(){
		
		// KEY STRAFE SCRIPT //
		
		if(LeftKeyInput == RightKeyInput){
				if(Input.GetKeyDown(RightKeyInput)){
					strafeLocation = -strafeLocation;
				}
			} else {
				// Each held frame adds one Speed step. The check happens before the step, so the
				// offset can overshoot Limit by less than one step.
				if(Input.GetKey(RightKeyInput) && strafeLocation < Limit){
					strafeLocation += Speed;	
				} else if (Input.GetKey(LeftKeyInput) && strafeLocation > -Limit){
					strafeLocation -= Speed;	
				}
			}
		
		// When the line from the pivot to the strafe point crosses a wall, the offset either flips
		// to the other side in swap mode or recentres in two-key mode.
		if(strafeLocation != 0 && Physics.Linecast(mc.locationAdjustment.transform.position,	// Prevents camera from going through a wall
		                                           mc.straferObject.transform.position,
		                                           mc.collisionLayerMask)) {
			if(LeftKeyInput == RightKeyInput)
				strafeLocation = -strafeLocation;
			else
				strafeLocation = 0;
		}
		
		// The target is the player's right vector scaled by the offset, so the side follows the
		// player's facing.
		mc.straferObject.transform.localPosition = Vector3.Lerp(mc.straferObject.transform.localPosition, 
		                                                   mc.player.transform.TransformDirection(Vector3.right) * strafeLocation, Time.deltaTime * SmoothSpeed);
		
		float y = strafeY;
		mc.straferObject.transform.localPosition = new Vector3(mc.straferObject.transform.localPosition.x,
			                                                   y,
		                                                       mc.straferObject.transform.localPosition.z);
	}
	
	public void StrafeSwap()
	{
		strafeLocation = -strafeLocation;
	}
}
