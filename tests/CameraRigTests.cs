/*
 * Each test runs scene 1 through a text script given to Play.Run, sometimes continued by
 * Play.More, and checks the camera rig and its add-on scripts in two ways. The first is the
 * printed lines, which take the form "object Component field = value", or "no component X" once a
 * component is gone. The second is components fetched with Play.Get and read or changed directly
 * between scripts. Most assertions are substring matches on that output, so they depend on the
 * stub Vector3 and Rect formats.
 */
using UnityEngine;
using Xunit;

public class CameraRigTests
{
	/// <summary>
	/// The stub eulerAngles wraps every angle into 0..360, so a yaw of -120 reads as 240 and a yaw
	/// just below zero reads as 359-something.
	/// </summary>
	static Vector3 Angles () { return Play.Get<Transform>("MC.RotationObject").localEulerAngles; }

	[Fact]
	public void MasterCameraBuildsItsPartsFollowsThePlayerAndKeepsTheDistance ()
	{
		// The scroller is read twice, once after one frame and once after preferredDistance is set
		// to 8 and Thrust is held for 90 frames.
		string o = Play.Run("load 1\nframes 1\nget MC.Camera Camera fieldOfView\nget MC.Scroller Transform localPosition\n" +
			"set MasterCameraRig MasterCamera preferredDistance 8\nhold Thrust\nframes 90\nget MC.Scroller Transform localPosition");
		Assert.Contains("MC.Camera Camera fieldOfView = 60", o);
		// Its local z sits at minus the distance: -5 on the first reading, then -8 after the
		// change.
		Assert.Contains("localPosition = (0.00, 0.00, -5.00)", o);
		Assert.Contains("localPosition = (0.00, 0.00, -8.00)", o);
		// The rig follows the player's position: the Spaceman has risen above y 3 under Thrust and
		// the rig stays within 0.5 of it.
		Vector3 gap = Play.Get<Transform>("MasterCameraRig").position - Play.Get<Transform>("Spaceman").position;
		Assert.True(Play.Get<Transform>("Spaceman").position.y > 3 && gap.magnitude < 0.5f);
	}

	[Fact]
	public void RotationModesFollowTurnWithTheMouseWithinLimitsOrStay ()
	{
		// With the player turned to yaw 90, the default mode brings the rig's yaw to within a
		// degree of it in 120 frames.
		Play.Run("load 1\nset Spaceman Transform eulerAngles 0,90,0\nframes 120");
		Assert.InRange(Angles().y, 89, 91);
		// Mouse Y -1 drives pitch to its 60 limit, and Mouse X 1 carries yaw 150 degrees on from
		// 90, to 240.
		Play.More("set MasterCameraRig MasterCamera cameraRotationMode MouseHorizontalAndVertical\naxis Mouse Y -1\naxis Mouse X 1\nframes 10");
		Assert.InRange(Angles().x, 59.9f, 60.1f);
		Assert.InRange(Angles().y, 239, 241);
		Play.More("set MasterCameraRig MasterCamera cameraRotationMode None\nframes 10");
		Assert.InRange(Angles().y, 239, 241);
		MasterCamera mc = Play.Get<MasterCamera>("MasterCameraRig");
		// AngleClamp treats 350 as -10, which is already inside -60..60, and clamps 100 down to
		// 60.
		Assert.Equal(-10, mc.AngleClamp(350, -60, 60), 3);
		Assert.Equal(60, mc.AngleClamp(100, -60, 60), 3);
	}

	[Fact]
	public void ShooterPresetLeavesMouseLookRigWithScrollAndStrafeAfterOneFrame ()
	{
		// Both the preset and MCCursorLock must be gone after one frame, while the settings the
		// preset made stay on MasterCamera, MCScroll and MCStrafe.
		string o = Play.Run("load 1\nadd MasterCameraRig MCCursorLock\nadd MasterCameraRig MC3PShooter\nframes 1\n" +
			"get MasterCameraRig MasterCamera cameraRotationMode\nget MasterCameraRig MCScroll toggleDistance.enableToggleDistance\n" +
			"get MasterCameraRig MCStrafe enabled\nget MasterCameraRig MC3PShooter enabled\nget MasterCameraRig MCCursorLock enabled");
		Assert.Contains("MasterCamera cameraRotationMode = MouseHorizontalAndVertical", o);
		Assert.Contains("enableToggleDistance = true", o);
		Assert.Contains("MCStrafe enabled = true", o);
		Assert.Contains("no component MC3PShooter", o);
		Assert.Contains("no component MCCursorLock", o);
	}

	/// <summary>
	/// Each row gives the preset, the rotation mode it leaves, the expected pitch and yaw, the
	/// component it adds, and the distance it sets. For example, MCRTS gives None, pitch 60, yaw
	/// 60, MCLOSFade and 15.
	/// </summary>
	[Theory]
	[InlineData("MC3PPlatformer", "Follow", 45, 0, "MCScroll", 5)]
	[InlineData("MCIsoCamera", "Follow", 60, 60, "MCLOSFade", 10)]
	[InlineData("MCRTS", "None", 60, 60, "MCLOSFade", 15)]
	public void PresetsConfigureTheRigAndRemoveThemselves (string preset, string mode, float v, float h, string added, float distance)
	{
		string o = Play.Run("load 1\nadd MasterCameraRig " + preset + "\nframes 2\nget MasterCameraRig MasterCamera cameraRotationMode\n" +
			"get MasterCameraRig " + added + " enabled\nget MasterCameraRig MasterCamera preferredDistance\nget MasterCameraRig " + preset + " enabled");
		Assert.Contains("cameraRotationMode = " + mode, o);
		Assert.Contains(added + " enabled = true", o);
		Assert.Contains("preferredDistance = " + distance, o);
		Assert.Contains("no component " + preset, o);
		Assert.InRange(Angles().x, v - 0.1f, v + 0.1f);
		Assert.InRange(Angles().y, h - 0.1f, h + 0.1f);
	}

	[Fact]
	public void ScrollZoomsWithTheWheelWithinItsLimits ()
	{
		// A wheel of 1 for 20 frames zooms fully in to 0, and -1 for 40 frames zooms out to 15.
		string o = Play.Run("load 1\nadd MasterCameraRig MCScroll\naxis Mouse ScrollWheel 1\nframes 20\nget MasterCameraRig MasterCamera preferredDistance\n" +
			"axis Mouse ScrollWheel -1\nframes 40\nget MasterCameraRig MasterCamera preferredDistance");
		// Removing \r lets \n match on either line ending. The trailing \n keeps "= 0" from also
		// matching a value such as 0.5.
		Assert.Contains("preferredDistance = 0\n", o.Replace("\r", ""));
		Assert.Contains("preferredDistance = 15\n", o.Replace("\r", ""));
	}

	[Fact]
	public void ScrollPullsInAtAWallTogglesToFpsAndHidesTheMeshUpClose ()
	{
		// CrateMesh is read before and after g is held, with mesh hiding pointed at Crate.
		string o = Play.Run("load 1\nadd MasterCameraRig MCScroll\nset MasterCameraRig MCScroll enableCameraCollision true\n" +
			"set MasterCameraRig MCScroll meshHiding.enableMeshHiding true\nset MasterCameraRig MCScroll meshHiding.meshObject Crate\nframes 30\n" +
			"get CrateMesh MeshRenderer enabled\nhold g\nframes 30\nget CrateMesh MeshRenderer enabled");
		Assert.Contains("CrateMesh MeshRenderer enabled = true\nCrateMesh MeshRenderer enabled = false", o.Replace("\r", ""));
		// Up close the scroller's z is between -0.01 and 0, so the camera has been pulled fully
		// in.
		Assert.InRange(Play.Get<Transform>("MC.Scroller").localPosition.z, -0.01f, 0);
		// Input.Hold only marks a button as newly down when it was not already held, so g is
		// released for a frame before it is pressed again. The second press leaves the close view
		// at about -2.3, short of the -5 of the first test.
		Play.More("release g\nframes 1\nhold g\nframes 30");
		Assert.InRange(Play.Get<Transform>("MC.Scroller").localPosition.z, -2.4f, -2.2f);
	}

	[Fact]
	public void ButtonLookTurnsWhileHeldAndReturnsAfter ()
	{
		// With MasterCamera in None mode, only MCButtonLook turns the rig: 10 frames with Fire1
		// held and Mouse X at 1 give yaw 150.
		Play.Run("load 1\nset MasterCameraRig MasterCamera cameraRotationMode None\nadd MasterCameraRig MCButtonLook\nframes 1\n" +
			"hold Fire1\naxis Mouse X 1\nframes 10");
		Assert.InRange(Angles().y, 149, 151);
		Play.More("release Fire1\naxis Mouse X 0\nframes 60");
		// The return to yaw 0 is accepted on either side of the 0/360 wrap.
		Assert.True(Angles().y < 1 || Angles().y > 359);
		// Without the return, a drag still starts from where the camera is.
		Play.More("set MasterCameraRig MCButtonLook returnToOnClick false\nset MC.RotationObject Transform localEulerAngles 20,90,0\nhold Fire1\nframes 1");
		// The exact string compares both angles to two decimals, so even a small turn on the first
		// held frame would fail.
		Assert.Equal("(20.00, 90.00, 0.00)", Angles().ToString());
	}

	[Fact]
	public void CursorLockKeyTogglesAndParksRotationWhileUnlocked ()
	{
		// Each press of g needs a release and a frame first, because the stub reports a button as
		// down only for the frame after Hold. Three presses are expected to give Follow, then
		// None, then Follow again.
		string o = Play.Run("load 1\nadd MasterCameraRig MCCursorLock\nframes 1\nhold g\nframes 1\nget MasterCameraRig MasterCamera cameraRotationMode\n" +
			"release g\nframes 1\nhold g\nframes 1\nget MasterCameraRig MasterCamera cameraRotationMode\nrelease g\nframes 1\nhold g\nframes 1\n" +
			"get MasterCameraRig MasterCamera cameraRotationMode");
		Assert.Contains("= Follow\nMasterCameraRig MasterCamera cameraRotationMode = None\nMasterCameraRig MasterCamera cameraRotationMode = Follow", o.Replace("\r", ""));
		// The cursor is expected to be locked after the third press.
		Assert.True(Screen.lockCursor);
	}

	// Each clears its fades one way: MCLOSFade when nothing is on its layer, MCLOSFadeOthers also when its object is out of view.
	[Theory]
	[InlineData("MasterCameraRig", "MCLOSFade", "MasterCameraRig MCLOSFade fadeLayer", "0", "256")]
	[InlineData("Spaceman", "MCLOSFadeOthers", "Spaceman MeshRenderer enabled", "false", "true")]
	public void LineOfSightFadeFadesWhatBlocksThePivotAndRestoresIt (string on, string script, string clear, string off, string back)
	{
		// Player2 is parented to Crate and given a Specular material, so it sits under a faded
		// blocker without being one. fadeLayer 256 is bit 8, matched against 1 << layer in the
		// stub raycasts.
		string o = Play.Run("load 1\nadd Spaceman MeshRenderer\nset Player2 Transform parent Crate\nadd Player2 MeshRenderer\n" +
			"set Player2 MeshRenderer material.shader.name Specular\nadd " + on + " " + script + "\nset " + on + " " + script + " fadeLayer 256\nframes 2\n" +
			"get Wall MeshRenderer material.color.a\nget CrateMesh MeshRenderer material.shader.name\nset " + clear + " " + off + "\nframes 1\n" +
			"get Wall MeshRenderer material.color.a\nget CrateMesh MeshRenderer material.shader.name\nget Player2 MeshRenderer material.shader.name");
		// While blocked, the Wall's alpha is 0.2 and the crate's shader is Transparent/Diffuse.
		// Once cleared, the Wall is back to 1 and the crate to Diffuse, and Player2 keeps
		// Specular; the whole block must appear in this order.
		Assert.Contains("a = 0.2\nCrateMesh MeshRenderer material.shader.name = Transparent/Diffuse\nWall MeshRenderer material.color.a = 1\n" +
			"CrateMesh MeshRenderer material.shader.name = Diffuse\nPlayer2 MeshRenderer material.shader.name = Specular", o.Replace("\r", ""));
		// A faded blocker that is destroyed is let go, and the others are still restored.
		Play.More("set " + clear + " " + back + "\nframes 1");
		// Crate is destroyed directly between scripts, while it is faded.
		Object.Destroy(GameObject.Find("Crate"));
		o = Play.More("frames 2\nset " + clear + " " + off + "\nframes 1\nget Wall MeshRenderer material.color.a");
		// Trim leaves only the one line this script prints, so nothing else may be printed.
		Assert.Equal("Wall MeshRenderer material.color.a = 1", o.Trim());
	}

	[Fact]
	public void MouseDampenedLagsBehindTheMouseAndStaysWithinTheLimits ()
	{
		Play.Run("load 1\nadd MasterCameraRig MCMouseDampened\naxis Mouse X 1\naxis Mouse Y -1\nframes 10");
		// After 10 frames the yaw has moved but stays well behind the full mouse turn, between 1
		// and 40.
		Assert.InRange(Angles().y, 1, 40);
		Play.More("frames 140");
		Assert.InRange(Angles().x, 59.9f, 60.1f);
		// Pushing on past the limit is not stored: the camera stays there and comes back as soon as the mouse does.
		Play.More("axis Mouse Y 1\nframes 30");
		// Within 30 frames of Mouse Y going to 1, pitch falls from 60 to between 10 and 30.
		Assert.InRange(Angles().x, 10, 30);
		// The dampened script leaves MasterCamera in None mode.
		Assert.Equal(CameraRotation.None, Play.Get<MasterCamera>("MasterCameraRig").cameraRotationMode);
	}

	[Fact]
	public void SetViewKeyAppliesItsDistanceAndAngles ()
	{
		// The view starts at distance 9 in None mode; pressing r sets distance 5, pitch 60 and yaw
		// 30.
		string o = Play.Run("load 1\nset MasterCameraRig MasterCamera cameraRotationMode None\nset MasterCameraRig MasterCamera preferredDistance 9\n" +
			"add MasterCameraRig MCSetView\nframes 1\nhold r\nframes 1\nget MasterCameraRig MasterCamera preferredDistance");
		Assert.Contains("preferredDistance = 5", o);
		Assert.InRange(Angles().x, 59.9f, 60.1f);
		Assert.InRange(Angles().y, 29.9f, 30.1f);
	}

	[Fact]
	public void StrafeMovesToTheLimitWithTwoKeys ()
	{
		Play.Run("load 1\nadd MasterCameraRig MCStrafe\nhold e\nframes 60");
		// Holding e for 60 frames takes the strafer point to within 0.05 of x 1.
		Assert.InRange(Play.Get<Transform>("MC.StraferPoint").localPosition.x, 0.95f, 1);
	}

	[Fact]
	public void StrafeSwapsWithOneKeyAndRecentresAtAWall ()
	{
		// Both sides are bound to q, so holding q moves the point to the opposite limit, near -1.
		Play.Run("load 1\nadd MasterCameraRig MCStrafe\nset MasterCameraRig MCStrafe LeftKeyInput q\nset MasterCameraRig MCStrafe RightKeyInput q\n" +
			"frames 60\nhold q\nframes 60");
		Assert.InRange(Play.Get<Transform>("MC.StraferPoint").localPosition.x, -1, -0.95f);
		// A fresh load puts the player and rig at x -2.55. There, holding e only reaches 0.3 to
		// 0.6, short of the limit reached in the open.
		Play.Run("load 1\nset Spaceman Transform position -2.55,1,-2.5\nset MasterCameraRig Transform position -2.55,1,-2.5\nadd MasterCameraRig MCStrafe\n" +
			"hold e\nframes 60");
		Assert.InRange(Play.Get<Transform>("MC.StraferPoint").localPosition.x, 0.3f, 0.6f);
	}

	[Fact]
	public void ZoomPanTiltsTheCameraWithTheZoomForAWhileAfterScrolling ()
	{
		Play.Run("load 1\nadd MasterCameraRig MCZoomPan\naxis Mouse ScrollWheel 1\nframes 5\naxis Mouse ScrollWheel 0\nframes 30");
		float tilt = Play.Get<Transform>("MC.Camera").localEulerAngles.x;
		// A pitch of 310 to 330 is a tilt of 30 to 50 degrees upward after the wrap into 0..360.
		Assert.InRange(tilt, 310, 330);
		Play.More("frames 60");
		Quaternion settled = Play.Get<Transform>("MC.Camera").localRotation;
		// The rotation is reset by hand once the tilt has settled. Identity still holding 10
		// frames later shows the script no longer drives the camera's rotation.
		Play.Get<Transform>("MC.Camera").localRotation = Quaternion.identity;
		Play.More("frames 10");
		Assert.Equal(Quaternion.identity, Play.Get<Transform>("MC.Camera").localRotation);
		Assert.InRange(settled.eulerAngles.x, 315, 320);
	}

	[Fact]
	public void MultiplayerTrackerCentresOnTheTargetsAndSpreadsTheDistance ()
	{
		Play.Run("load 1\nset MasterCameraRig MasterCamera cameraRotationMode None\nadd Camera2 MultiplayerTracker\n" +
			"set Camera2 MultiplayerTracker targets Spaceman,Player2\nframes 1");
		Assert.Equal(7.717f, Play.Get<MasterCamera>("MasterCameraRig").preferredDistance, 3);
		// Vector3 prints with two decimals in the invariant culture, so this compares position to
		// 0.01.
		Assert.Equal("(1.33, 0.67, -0.83)", Play.Get<Transform>("Camera2").position.ToString());
		Assert.InRange(Angles().y, 89.9f, 90.1f);
	}

	[Fact]
	public void RtsControllerMovesInTheEdgeBandUntilABoundaryAndRidesTheTerrain ()
	{
		string o = Play.Run("load 1\nadd Player2 RTSController\nset Player2 RTSController movementBoundaryLayer 256\n" +
			"set Player2 RTSController terrainLayer 1\nmouse 5 400\nframes 30\ngui");
		Vector3 at = Play.Get<Transform>("Player2").position;
		Assert.True(at.x > 2.6f && at.x <= 3.01f && Mathf.Abs(at.y - 1) < 1e-4f);
		// The stub GUI prints kind, Rect and text, so the left band reads as Box (0,0,30,768), its
		// height being Screen.height.
		Assert.Contains("Box (0,0,30,768) slow move left", o);
		// A mouse at 500 of 1024 lies away from both side bands. Without a terrain layer, y stays
		// at 11 until terrainLayer 1 brings it to 1.
		Play.Run("load 1\nadd Player2 RTSController\nmouse 500 400\nframes 2");
		Assert.Equal("(4.00, 11.00, -2.50)", Play.Get<Transform>("Player2").position.ToString());
		Play.More("set Player2 RTSController terrainLayer 1\nframes 1");
		Assert.Equal("(4.00, 1.00, -2.50)", Play.Get<Transform>("Player2").position.ToString());
	}
}
