using UnityEngine;

/// <summary>
/// Carries the chosen level and the level-select preferences from the menu into the level. The
/// scene object named theOracle is kept across level loads.
/// </summary>
[System.Serializable]
public class theOracle : MonoBehaviour
{
	public static int currentLevelID;
	public static string currentLevelName;
	public static bool prefsAutoPilot = true;

	public void Awake ()
	{
		DontDestroyOnLoad(gameObject);
	}
}
