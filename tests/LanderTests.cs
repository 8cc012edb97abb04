/*
 * Runs the lander levels through scripts and checks the HUD layout, the bests and autopilot read
 * at level start, corner thrust under manual and autopilot keys, pad order and the final pad,
 * tips, pause, restart, delayed sounds and crash damage. Runs that must see earlier saved values
 * pass keepPrefs, and More continues the scene the previous Run left.
 */
using System.IO;
using UnityEngine;
using Xunit;

public class LanderTests
{
	[Fact]
	public void CornerPanelsAreInsetFromTheScreenHeight ()
	{
		// The 256-high panel sits at y 512 and the 64-high icon at 656.
		string o = Play.Run("load 2\nframes 1\nget BottomLeftPanel GUITexture pixelInset\nget BottomLeftIcon GUITexture pixelInset");
		Assert.Contains("pixelInset = (0,512,256,256)", o);
		Assert.Contains("pixelInset = (0,656,64,64)", o);
	}

	[Fact]
	public void LevelStartLoadsSavedBestsPlaceholdersAutopilotAndFirstPad ()
	{
		// This empty run points PlayerPrefs at the test file and clears it, so the best time set
		// below is the only saved value the next run keeps.
		Play.Run("");
		PlayerPrefs.SetFloat("level-2-BestTime", 12.5f);
		// Clicking the menu at (100,180) starts level 2. Missing key and fuel bests read as 999
		// and 99, and the autopilot that Run switches on gives angular drag 20.
		string o = Play.Run("frames 1\nclick 100 180\nframes 10\nget Lander LanderMain bestTimeString\nget Lander LanderMain bestKeysPressed\n" +
			"get Lander LanderMain bestFuel\nget Lander LanderMain autoPilot\nget Lander Rigidbody angularDrag\nget Lander LanderMain currentMessage\n" +
			"get Lander LanderMain nextPad\nget Lander LanderMain padDirLED\ngui", true);
		Assert.Contains("bestTimeString = 12.50", o);
		Assert.Contains("bestKeysPressed = 999", o);
		Assert.Contains("bestFuel = 99", o);
		Assert.Contains("autoPilot = true", o);
		Assert.Contains("angularDrag = 20", o);
		Assert.Contains("currentMessage = Baby Steps", o);
		Assert.Contains("nextPad = Pad1", o);
		Assert.Contains("Box (0,47,64,64) hudDir1", o);
	}

	[Fact]
	public void AutopilotComesFromTheOracleOnlyWhenItIsInTheScene ()
	{
		// Turning prefsAutoPilot off before loading gives drag 24. Once theOracle is destroyed,
		// the next load keeps autopilot on with drag 20.
		string o = Play.Run("set theOracle theOracle prefsAutoPilot false\nload 2\nframes 1\nget Lander LanderMain autoPilot\nget Lander Rigidbody angularDrag");
		Assert.Contains("autoPilot = false", o);
		Assert.Contains("angularDrag = 24", o);
		Object.DestroyImmediate(GameObject.Find("theOracle"));
		o = Play.More("load 2\nframes 1\nget Lander LanderMain autoPilot\nget Lander Rigidbody angularDrag");
		Assert.Contains("autoPilot = true", o);
		Assert.Contains("angularDrag = 20", o);
	}

	[Fact]
	public void ManualThrustFiresItsCornerBurnsFuelAndCountsTheRelease ()
	{
		// Each release adds one to numKeysPressed, even a hold and release within one frame. FR
		// ends above BL, so firing one corner tilts the lander.
		string o = Play.Run("set theOracle theOracle prefsAutoPilot false\nload 2\nframes 1\nhold Thrust FR\nframes 30\nget FR ParticleEmitter emit\n" +
			"get FR AudioSource isPlaying\nget BL ParticleEmitter emit\nget Lander LanderMain currentFuel\nrelease Thrust FR\nframes 1\n" +
			"get Lander LanderMain numKeysPressed\nhold Thrust BL\nrelease Thrust BL\nframes 1\nget Lander LanderMain numKeysPressed\nhold Auto All\nframes 1\nget BL ParticleEmitter emit");
		Assert.Contains("FR ParticleEmitter emit = true", o);
		Assert.Contains("FR AudioSource isPlaying = true", o);
		Assert.Contains("BL ParticleEmitter emit = false", o);
		Assert.Contains("currentFuel = 0.05", o);
		Assert.Contains("numKeysPressed = 1", o);
		Assert.Contains("numKeysPressed = 2", o);
		Assert.Contains("BL ParticleEmitter emit = true", o);
		Assert.True(Play.Get<Transform>("FR").position.y > Play.Get<Transform>("BL").position.y);
	}

	[Fact]
	public void AutopilotKeysFireTheirMappedCornersAndCountWeighted ()
	{
		// Auto Forward fires both back corners, and Auto Strafe Left fires BR and FR. The three
		// autopilot presses add six, not three, to numKeysPressed.
		string o = Play.Run("load 2\nframes 1\nhold Auto Forward\nframes 5\nget BL ParticleEmitter emit\nget BR ParticleEmitter emit\n" +
			"get FL ParticleEmitter emit\nrelease Auto Forward\nhold Auto Strafe Left\nframes 1\nget BR ParticleEmitter emit\nget FR ParticleEmitter emit\n" +
			"get BL ParticleEmitter emit\nrelease Auto Strafe Left\nhold Auto All\nframes 1\nrelease Auto All\nframes 1\nget Lander LanderMain numKeysPressed");
		Assert.Contains("BL ParticleEmitter emit = true\nBR ParticleEmitter emit = true\nFL ParticleEmitter emit = false\n" +
			"BR ParticleEmitter emit = true\nFR ParticleEmitter emit = true\nBL ParticleEmitter emit = false", o.Replace("\r", ""));
		Assert.Contains("numKeysPressed = 6", o);
	}

	[Fact]
	public void SteepTiltCutsAutopilotThrustToFortyPercent ()
	{
		// At 60 degrees of pitch, 1.967 is forty percent of the level 4.917.
		string o = Play.Run("load 2\nframes 1\nset Lander Transform position 0,20,0\nhold Auto Forward\nframes 1\nget BL BackLeftThruster thrust\n" +
			"set Lander Transform eulerAngles 60,0,0\nframes 1\nget BL BackLeftThruster thrust");
		Assert.Contains("thrust = 4.917", o);
		Assert.Contains("thrust = 1.967", o);
	}

	[Fact]
	public void AutopilotLevelsATiltedLanderWithTheLowCorners ()
	{
		// With autopilot off, the set front thrust leaves pitch within 0.2 of 10 degrees. With it
		// on, pitch falls to 8 or less; an overshoot past zero would read near 360 and fail.
		Play.Run("load 2\nframes 1\nset Lander LanderMain autoPilot false\nset Lander Transform position 0,20,0\nset Lander Transform eulerAngles 10,0,0\n" +
			"set FL FrontLeftThruster thrust 5\nset FR FrontRightThruster thrust 5\nframes 20");
		Assert.InRange(Play.Get<Transform>("Lander").eulerAngles.x, 9.8f, 10.2f);
		Play.More("set Lander LanderMain autoPilot true\nframes 20");
		Assert.InRange(Play.Get<Transform>("Lander").eulerAngles.x, 0, 8);
	}

	[Fact]
	public void PlayScriptLandsThePadsInTurnWinsAndKeepsTheBestTime ()
	{
		// The path climbs from the test working directory to the example script. The second run
		// keeps the prefs, so its opening HUD shows 50.78 as the best.
		string script = File.ReadAllText("../../../../example/play.txt");
		string first = Play.Run(script), second = Play.Run(script, true);
		Assert.Contains("Box (65,173,53,16) 1337.00", first);
		// The pad LED positions must appear in this order, so pads 1 to 3 light in turn before the
		// red final LED.
		int pad1 = first.IndexOf("(160,62,32,32) hudNewPadLed1"), pad2 = first.IndexOf("(159,52,32,32) hudNewPadLed1");
		int pad3 = first.IndexOf("(159,40,32,32) hudNewPadLed1"), unlocked = first.IndexOf("(162,21,32,32) hudNewPadLedRed");
		Assert.True(0 < pad1 && pad1 < pad2 && pad2 < pad3 && pad3 < unlocked);
		Assert.Contains("Label (160,22,32,32) hudNewPadLed1", first);
		Assert.Contains("Box (65,157,53,16) T: 50.78", first);
		Assert.Contains("Box (724,40,260,16) Baby Steps", first);
		Assert.StartsWith("Box (65,157,53,16) T: .02\nBox (65,173,53,16) 50.78", second.Replace("\r", ""));
	}

	[Fact]
	public void FinalPadStaysLockedUntilPadsOneToThreeAndOnlyBetterBestsAreSaved ()
	{
		Play.Run("set theOracle theOracle currentLevelID 3");
		PlayerPrefs.SetFloat("level-3-BestTime", 1);
		PlayerPrefs.SetFloat("level-3-BestKeys", 5);
		// The lander is placed on pads by position. The final pad comes first and does not win;
		// after the other three, the final unlocks and landing there wins.
		string o = Play.Run("set theOracle theOracle currentLevelID 3\nload 3\nframes 1\nset Lander Transform position 24,1.3,0\nframes 30\n" +
			"get Lander LanderMain aWinnerIsYou\nget Lander LanderMain nextPad\nset Lander Transform position 12,1.3,0\nframes 30\n" +
			"set Lander Transform position 12,1.3,12\nframes 30\nget Lander LanderMain landed1\nset Lander Transform position 0,1.3,12\nframes 30\n" +
			"get Lander LanderMain finalUnlocked\nget Lander LanderMain nextPad\nset Lander Transform position 24,1.3,0\nframes 30\n" +
			"get Lander LanderMain aWinnerIsYou\nget Lander LanderMain bestTime\nget Lander LanderMain finishTime", true);
		Assert.Contains("aWinnerIsYou = false\nLander LanderMain nextPad = Pad1", o.Replace("\r", ""));
		Assert.Contains("landed1 = false", o);
		Assert.Contains("finalUnlocked = true\nLander LanderMain nextPad = PadFinal", o.Replace("\r", ""));
		Assert.Contains("aWinnerIsYou = true\nLander LanderMain bestTime = 1\n", o.Replace("\r", ""));
		// The best time of 1 stays, keys drop to 0 because nothing is pressed, and fuel is saved
		// near zero.
		Assert.Equal(1, PlayerPrefs.GetFloat("level-3-BestTime"));
		Assert.Equal(0, PlayerPrefs.GetFloat("level-3-BestKeys"));
		Assert.InRange(PlayerPrefs.GetFloat("level-3-BestFuel"), 0, 0.01f);
	}

	[Fact]
	public void TipsChangeAfterTheDelayAndAreErasedLater ()
	{
		string o = Play.Run("load 2\nframes 650\nget Lander LanderMain currentMessage\nframes 360\nget Lander LanderMain currentMessage");
		// After 650 frames a tip is shown, and 360 frames later the message is a single space.
		Assert.Matches("currentMessage = Tip: (hold All to climb|land all four feet on a pad)\r?\n.*currentMessage =  \r?\n", o);
	}

	[Fact]
	public void PauseShowsThePanelAndSlowsTimeUntilPressedAgain ()
	{
		// A press and release pauses the game, shows the top-right panel and sets timeScale to
		// 0.05. A second press alone, without a release, restores 1.
		string o = Play.Run("load 2\nframes 2\nhold Pause\nframes 1\nrelease Pause\nframes 1\ngui\nget Lander LanderMain gamePaused");
		Assert.Contains("Label (512,0,512,256) hudNewTopRight", o);
		Assert.Contains("gamePaused = true", o);
		Assert.Equal(0.05f, Time.timeScale, 3);
		Play.More("hold Pause\nframes 1");
		Assert.Equal(1, Time.timeScale, 3);
	}

	[Fact]
	public void RestartWidensTheViewAndReloadsTheLevel ()
	{
		string o = Play.Run("frames 1\nclick 100 180\nframes 30\nhold Restart\nframes 20\nget MainCamera Camera fieldOfView\nframes 40\n" +
			"get MainCamera Camera fieldOfView\nget Lander LanderMain gameTimer");
		// Holding Restart widens the field of view to 85 to 95 within 20 frames. Forty frames
		// later it is 60 again and the timer has restarted below 0.5.
		Assert.Matches("fieldOfView = (8[5-9]|9[0-5])\r?\n.*fieldOfView = 60\r?\n.*gameTimer = 0\\.[0-4]", o);
	}

	[Fact]
	public void OneShotSoundPlaysAfterItsDelayAtThePointAndIsGoneAfterTheClip ()
	{
		Play.Run("load 2\nframes 1");
		LanderMain lander = Play.Get<LanderMain>("Lander");
		// The clip is 0.5 long with volume 0.7. The object named One shot audio appears between 20
		// and 35 frames at the given point and is gone by 65.
		lander.StartCoroutine(lander.PlayAudioClip(new AudioClip { name = "pad", length = 0.5f }, new Vector3(1, 2, 3), 0.7f, 0.5f));
		Play.More("frames 20");
		Assert.Null(GameObject.Find("One shot audio"));
		Play.More("frames 15");
		AudioSource sound = Play.Get<AudioSource>("One shot audio");
		Assert.Equal("(1.00, 2.00, 3.00)", sound.transform.position.ToString());
		Assert.True(sound.isPlaying && sound.volume == 0.7f && sound.clip.name == "pad");
		Play.More("frames 30");
		Assert.Null(GameObject.Find("One shot audio"));
	}

	[Fact]
	public void HardCrashBreaksTanksOffThatExplodeLaterAndDetachesThePart ()
	{
		string o = Play.Run("load 2\nframes 2\nset Lander Transform position 0,40,0\nframes 200\nget BL FixedJoint breakForce\n" +
			"get Antenna BoxCollider enabled\nget Tank Rigidbody mass\nget TankBoom AudioSource plays\nframes 300\nget TankBoom AudioSource plays");
		// After a drop from y 40, the BL joint is gone and TankBoom does not exist yet. 300 frames
		// later it has played once.
		Assert.Contains("no component FixedJoint on BL", o);
		Assert.Contains("Antenna BoxCollider enabled = true", o);
		Assert.Contains("Tank Rigidbody mass = 1", o);
		Assert.Contains("error: get TankBoom", o);
		Assert.Contains("TankBoom AudioSource plays = 1", o);
	}

	[Fact]
	public void TankBoomPushesNearbyBodiesOutAndUp ()
	{
		Play.Run("load 2\nframes 2");
		// The boom spawns at x 4, and one frame later the lander moves toward minus x and upward.
		Object.Instantiate(Play.Get<BackLeftThruster>("BL").explodeTankBoom, new Vector3(4, 0.7f, 0), Quaternion.identity);
		Play.More("frames 1");
		Vector3 v = Play.Get<Rigidbody>("Lander").velocity;
		Assert.True(v.x < -1 && v.y > 1);
	}
}
