using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Runs a command script through the example host, as a player or designer would, and returns what it printed.
public static class Play
{
	public static string Prefs = Path.Combine(Path.GetTempPath(), "lander-tests-prefs.txt");

	static Play () { Scenes.Register(); }

	// A new player each time, with no saved bests unless kept.
	public static string Run (string script, bool keepPrefs = false)
	{
		PlayerPrefs.file = Prefs;
		if (!keepPrefs) File.Delete(Prefs);
		theOracle.prefsAutoPilot = true;
		StringWriter output = new StringWriter();
		Program.Run(new StringReader(script), output);
		return output.ToString();
	}

	// Goes on from the scene as the last run left it.
	public static string More (string script)
	{
		StringWriter output = new StringWriter();
		Program.Execute(new StringReader(script), output);
		return output.ToString();
	}

	public static T Get<T> (string name) where T : Component { return GameObject.Find(name).GetComponent<T>(); }
}
