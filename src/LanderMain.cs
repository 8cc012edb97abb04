/*
 * Runs one lander level: it tracks time, speed and pad progress, draws the HUD, and handles pause
 * and restart. Four corner thruster scripts report pad contact through the static landed flags and
 * whichPad. Once all four flags are set on a pad, Update marks that pad landed, unlocks the final
 * pad after pads 1 to 3, and calls Finish there. Start loads best scores from PlayerPrefs under a
 * per-level key and resets the static counters. Repeating invokes then rotate the HUD messages and
 * update the pad direction LED.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class LanderMain : MonoBehaviour
{
	public float thrustPower = 1000;
	public float thrust;

	//Each booster needs access to these
	[System.NonSerialized]
	public static bool landedFL;	
	[System.NonSerialized]
	public static bool landedFR;
	[System.NonSerialized]
	public static bool landedBL;
	[System.NonSerialized]
	public static bool landedBR;
	/// <summary>
	/// The pad last touched by any corner; Update compares it with pad1, pad2, pad3 and padFinal.
	/// </summary>
	[System.NonSerialized]
	public static GameObject whichPad;

	//HUD Stuff
	public GameObject pad1;
	public bool landed1;
	public GameObject pad2;
	public bool landed2;
	public GameObject pad3;
	public bool landed3;
	public GameObject padFinal;
	public GameObject landedLight1;
	public GameObject landedLight2;
	public GameObject landedLight3;
	public GameObject landedLightFinal;
	public GameObject nextPad;
	/// <summary>
	/// Index into hudFuelPics, which OnGUI draws as the direction ribbon; SetHudPadDirection keeps
	/// it within 0 to 21.
	/// </summary>
	public int padDirLED = 1;
	public bool finalUnlocked;
	public bool aWinnerIsYou;

	public GUISkin customSkin;
	public GUISkin customSkinRight;
	public Texture2D	hudNewTopLeft;
	public Texture2D	hudNewBottomRight;
	public Texture2D	hudNewAltLine;
	public Texture2D[] 	hudFuelPics;
	public Texture2D	hudAltCollide;
	public Texture2D	hudNewBottomLeft;
	public Texture2D	hudNewTopRight;
	public Texture2D	hudNewPadLed1;
	public Texture2D	hudNewPadLedRed;
	public Terrain mainTerrain;
	public ParticleEmitter thrusterLeft;
	public ParticleEmitter thrusterRight;
	public Texture2D guiHelpScreen;
	public Texture2D guiInfoScreen;

	public Material greenLight;
	public Material redLight;

	public string hudV = "V: ";
	public string hudT = "T: ";
	public string hudAuto = "x";

	/// <summary>
	/// Static so the thrusters read it without a reference; Start overwrites it from theOracle's
	/// prefs when that object exists.
	/// </summary>
	[System.NonSerialized]
	public static bool autoPilot = true;
	[System.NonSerialized]
	public static bool gamePaused = false;
	public bool trailsOn;

	public float gameTimer;
	public string gameTimerString;

	public float finishTime;
	public float bestTime;
	public string bestTimeString;

	public string velocityString;

	[System.NonSerialized]
	public static int numKeysPressed;
	public float bestKeysPressed;
	public float finishKeysPressed;

	[HideInInspector]
	public float maxFuel = 100;
	/// <summary>
	/// Counts up as the thrusters fire, so it holds fuel used, not fuel left.
	/// </summary>
	[System.NonSerialized]
	public static float currentFuel;
	public float bestFuel;
	public float finishFuel;

	public float slowFactor = 20;
	/// <summary>
	/// Time scale used while paused: Start sets it to the current scale over slowFactor, 1 / 20 =
	/// 0.05.
	/// </summary>
	public float newTimeScale;

	public AudioClip[] padLandSounds;
	public AudioClip[] restartSounds;
	public AudioClip[] station1Sounds;
	public AudioClip[] station2Sounds;
	public AudioClip[] station3Sounds;
	public AudioClip[] finishedSounds;
	public AudioClip[] bestSounds;

	//Raycast stuff for altimeter
	public RaycastHit altHit;

	//Pause menu stuff

	public bool hideHud;
	public bool pauseMenu;

	//GUI Messages & Options
	[HideInInspector]
	public float lastMessageTime;
	public string currentMessage;
	public string[] messageTips;
	[HideInInspector]
	public int numMessageTips;
	public int randomMessageDelay;
	public int textEraseDelay;
	public float volumeFX = 1;
	public float volumeMusic = 1;

	public Camera camMain;
	public Camera cam1;
	public float deltaTime = 0.0f;
	public float fps = 0.0f;
	//For saving times via playerprefs
	public string currentSave;

	//Stuff for displaying next Altitude line on HUD
	public float aboveTerrain;
	public float lineOffset;
	public float lineOffsetHit;

	public GameObject guiBackground;
	
	//Stuff for LED ribbon direction
	public GameObject guiDirLED;
	public string hudFinishTime;

	public GameObject fireworksPrefab;

	public void Start()
	{
		//Save current level for saving preferences

		currentSave = "level-" + theOracle.currentLevelID;

		//Load our prefs for this level if they exist
		if (PlayerPrefs.HasKey(currentSave + "-BestTime"))
		{
			bestTime = PlayerPrefs.GetFloat(currentSave + "-BestTime");
			bestTimeString = bestTime.ToString ("#.00");
		} else
		{
			// Placeholder best used when nothing is saved for this level; any faster finish
			// replaces and saves it.
			bestTime = 1337;
		}

		if (PlayerPrefs.HasKey(currentSave + "-BestKeys"))
		{
			bestKeysPressed = PlayerPrefs.GetFloat(currentSave + "-BestKeys");
		} else
		{
			bestKeysPressed = 999;
		}

		if (PlayerPrefs.HasKey(currentSave + "-BestFuel"))
		{
			bestFuel = PlayerPrefs.GetFloat(currentSave + "-BestFuel");
		} else
		{
			bestFuel = 99;
		}

		newTimeScale = Time.timeScale / slowFactor;

		pauseMenu = false;
		gamePaused = false;
		gameTimer = 0;
		// Static fields keep their values across level loads, so the counters are reset here.
		numKeysPressed = 0;
		currentFuel = 0;

		// Setup for our GUI messages
		numMessageTips = messageTips.Length;
		lastMessageTime = 0;
		currentMessage = theOracle.currentLevelName; 


		// Checks messages every half textEraseDelay seconds; with a delay of 10, that is every 5
		// seconds after 0.3.
		InvokeRepeating("randomMessage",0.3F,textEraseDelay*0.5F);

		// SetNextPad must run first, since SetHudPadDirection reads nextPad's transform.
		SetNextPad();
		InvokeRepeating("SetHudPadDirection",0.1F,1);

		if (GameObject.Find("theOracle"))
		{
			autoPilot = theOracle.prefsAutoPilot;
		} else
		{
			autoPilot = true;
		}

		if (autoPilot == true)
		{
			// Angular drag on THIS gameObject is the magic number that makes the lander feel "right" on earth for autopilot
			rigidbody.angularDrag = 20;
			rigidbody.drag = 0.3F;
		} else
		{
			rigidbody.angularDrag = 24;
			rigidbody.drag = 0.3F;
		}
		
		bestTimeString = bestTime.ToString ("#.00");

		// Replaces any value set in the inspector.
		thrustPower = 1300;
	}

	/// <summary>
	/// Runs the clock and the HUD strings, marks a pad once all four corners stand on it, and takes
	/// the Pause and Restart buttons.
	/// </summary>
	public void Update ()
	{
		// The clock freezes once Finish sets aWinnerIsYou, which also freezes randomMessage's
		// timing.
		if (!aWinnerIsYou)
			gameTimer += Time.deltaTime;

		gameTimerString = hudT + gameTimer.ToString ("#.00");
		velocityString = hudV + rigidbody.velocity.magnitude.ToString ("#.00");

		// The corner thrusters set and clear the four flags on pad contact; a landing counts only
		// with all four set and no finish yet.
		if (landedFL && landedFR && landedBL && landedBR && !aWinnerIsYou)
		{
			// Runs every frame the lander rests on a pad, so these flags are set again each frame.
			if (whichPad == pad1) {landed1 = true;}
			if (whichPad == pad2) {landed2 = true;}
			if (whichPad == pad3) {landed3 = true;}
			// finalUnlocked is read before it is recomputed below, so Finish needs pads 1 to 3
			// from an earlier landing.
			if (whichPad == padFinal && finalUnlocked) {Finish ();}
			finalUnlocked = landed1 && landed2 && landed3;
			SetNextPad();
		}

		if (Input.GetButtonDown ("Pause"))
		{
			pauseMenu = !pauseMenu;
			gamePaused = pauseMenu;
			// Paused uses newTimeScale; unpaused multiplies it back, 0.05 × 20 = 1.
			Time.timeScale = gamePaused ? newTimeScale : newTimeScale * slowFactor;
		}

		if (Input.GetButtonDown ("Restart"))
			StartCoroutine(reloadLevel());
	}

	/// <summary>
	/// Stops the clock on the final pad and saves each of time, keys and fuel that beats its best.
	/// </summary>
	public void Finish () {

		aWinnerIsYou = true;
		finishTime = gameTimer;
		hudFinishTime = hudT + finishTime.ToString ("#.00");
		finishKeysPressed = numKeysPressed;
		finishFuel = currentFuel;

		// Each best is lower-is-better and saved on its own, so a run can beat the time but not
		// the fuel.
		if (finishTime < bestTime)
		{
			bestTime = finishTime;
			bestTimeString = bestTime.ToString ("#.00");
			PlayerPrefs.SetFloat(currentSave + "-BestTime", bestTime);
		}
		if (finishKeysPressed < bestKeysPressed)
		{
			bestKeysPressed = finishKeysPressed;
			PlayerPrefs.SetFloat(currentSave + "-BestKeys", bestKeysPressed);
		}
		if (finishFuel < bestFuel)
		{
			bestFuel = finishFuel;
			PlayerPrefs.SetFloat(currentSave + "-BestFuel", bestFuel);
		}
	}
	
	public void OnGUI () {

		if (!hideHud) {
		
		GUI.skin = customSkin;

		//GUI Stuff begins here

		if (!aWinnerIsYou)
			GUI.Box (new Rect (65,157,53,16),gameTimerString);
		else
			GUI.Box (new Rect (65,157,53,16),hudFinishTime);

		GUI.Box (new Rect (65,173,53,16),bestTimeString);
		GUI.Box (new Rect (65,221,53,16),velocityString);

		if (autoPilot == true)
		{
			GUI.Box (new Rect (89,205,53,16),hudAuto);
		}

		//Render stuff/Left Side
		GUI.Box (new Rect(0,47,64,64),hudFuelPics[padDirLED]);

		if (landed1)
		{
			GUI.Label (new Rect (160,62,32,32),hudNewPadLed1);
		}

		if (landed2)
		{
			GUI.Label (new Rect (159,52,32,32),hudNewPadLed1);
		}
	
		if (landed3)
		{
			GUI.Label (new Rect (159,40,32,32),hudNewPadLed1);
		}
	
		if (finalUnlocked)
		{
			GUI.Label (new Rect (162,21,32,32),hudNewPadLedRed);
		}

		if (aWinnerIsYou)
		{
			GUI.Label (new Rect (160,22,32,32),hudNewPadLed1);
		}

		//Stuff for Info/Help depiction
		if (Input.GetButton ("Info")){
			GUI.Label(new Rect(0,2,512,512), guiInfoScreen);
		}

		if (Input.GetButton ("Help")){
			GUI.Label(new Rect(0,0,512,512), guiHelpScreen);
		}

		GUI.Label (new Rect(156,lineOffset,32,8),hudNewAltLine);
		GUI.Label (new Rect(156,lineOffsetHit,32,8),hudAltCollide);

		//Render stuff/Right Side
		GUI.Label (new Rect (Screen.width-511,Screen.height-64,512,64),hudNewBottomRight);
		GUI.Box (new Rect (Screen.width-274,Screen.height-35,556,16),currentMessage);

		if (pauseMenu)
		{
			//Pause Menu Stuff
			GUI.Label (new Rect(Screen.width-512,0,512,256), hudNewTopRight);
			GUI.Box (new Rect(Screen.width-300,40, 260,16),theOracle.currentLevelName);
			GUI.skin = customSkinRight;

			if (!aWinnerIsYou)
				GUI.Box (new Rect (Screen.width-184,76, 124,24),gameTimerString);
			else
				GUI.Box (new Rect (Screen.width-184,76, 124,24),hudFinishTime);
			
			GUI.Box (new Rect(Screen.width-184,106, 124,24),bestTimeString);
		}
		}
	}

	public void randomMessage() {
		
		// Blanks the message once textEraseDelay seconds of game time pass since the last tip.
		if (gameTimer-lastMessageTime > textEraseDelay) {
			currentMessage = " ";
			}
		
		// A new tip is picked only after randomMessageDelay seconds; both tests use gameTimer, so
		// tips stop after a finish.
		if (gameTimer-lastMessageTime <= randomMessageDelay) {
			return;
		} else {
			// Random.Range on ints excludes the top value, so any tip in messageTips can be chosen;
			// an empty array throws here.
			currentMessage = messageTips[Random.Range(0,numMessageTips)];
			lastMessageTime = gameTimer;
		}

	}


	public IEnumerator reloadLevel() {
		
		// Widens the view from 70 to 120 degrees in 51 steps before reloading; each wait lasts at
		// least a frame and runs on scaled time.
		for(var i = 70; i < 121; i++)
		{
			camMain.fieldOfView = i;
			yield return (new WaitForSeconds(0.002f));
		}
		
		Application.LoadLevel(theOracle.currentLevelID);
		
	}

	/// <summary>
	/// Plays a clip at a point after delay seconds by making a throwaway object with its own
	/// AudioSource, which is destroyed once the clip's length has passed.
	/// </summary>
	public IEnumerator PlayAudioClip(AudioClip clip, Vector3 position, float volume, float delay) {
		yield return new WaitForSeconds(delay);
		GameObject go = new GameObject("One shot audio");
		go.transform.position = position;
		AudioSource source =
			(AudioSource)go.AddComponent(typeof(AudioSource));
		source.clip = clip;
		source.volume = volume;
		source.Play();
		Destroy(go, clip.length);
	}

	/// <summary>
	/// The checks run from pad3 down, so the last match wins: with only pad1 landed, pad3 is set,
	/// then pad2, giving pad2.
	/// </summary>
	public void SetNextPad () {
		
		nextPad = padFinal;
		
		if (!landed3) {nextPad = pad3;}
		if (!landed2) {nextPad = pad2;}
		if (!landed1) {nextPad = pad1;}

	}

	public void SetHudPadDirection () {
		
		// Puts the next pad in the lander's local space so the angle follows the lander's heading.
		var heading = transform.InverseTransformPoint(nextPad.transform.position);
		// Atan2(x, z) measures from the lander's forward axis.
		var deg = Mathf.Atan2(heading.x, heading.z) * Mathf.Rad2Deg;
		if (deg<0) {deg = deg+360;}
		// Splits the circle into 18 degree steps starting at 1: a pad at 45 degrees gives
		// floor(2.5)+1 = 3, and one at -90 becomes 270 and gives 16.
		deg = Mathf.FloorToInt(deg/18)+1;
		if (deg>21) {deg = 21;}
		if (deg<0) {deg = 0;}
		padDirLED = (int)deg;
	}

}
