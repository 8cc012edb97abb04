using System.IO;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Runs a command script through the example host, as a player or designer would, and returns what it printed.
public static class Play
{
	public static string Run (string script)
	{
		UnityEngine.PlayerPrefs.file = Path.Combine(Path.GetTempPath(), "lander-tests-prefs.txt");
		StringWriter output = new StringWriter();
		Program.Run(new StringReader(script), output);
		return output.ToString();
	}
}
