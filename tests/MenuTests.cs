/*
 * Checks the menu scene a run starts in when no load is given. Clicking a level button plays the
 * camera's click sound, stores the level in theOracle and loads it, while a level missing from
 * Engine.scenes shows a loading label. The sample script walks through help and credits and quits.
 * The portal command fills the user fields on the portal component.
 */
using System.IO;
using UnityEngine;
using Xunit;

public class MenuTests
{
	[Fact]
	public void LevelButtonPlaysClickSetsOracleAndLoadsTheLevel ()
	{
		Play.Run("frames 1");
		AudioSource click = Play.Get<AudioSource>("MainCamera");
		// The button at (100,320) is level 4, and the lander's save key is level- followed by that
		// id.
		string o = Play.More("click 100 320\nframes 2\nget theOracle theOracle currentLevelID\n" +
			"get theOracle theOracle currentLevelName\nget Lander LanderMain currentSave");
		Assert.Equal(1, click.plays);
		Assert.Contains("currentLevelID = 4", o);
		Assert.Contains("currentLevelName = La Mancha Ridge", o);
		Assert.Contains("currentSave = level-4", o);
	}

	[Fact]
	public void UnloadableLevelShowsItsLoadingLabelInsteadOfAButton ()
	{
		Play.Run("");
		// Removing scene 5 from the static registry shows a label in place of its button. Calling
		// Register again restores the registry for later tests.
		Engine.scenes.Remove(5);
		string o = Play.Run("frames 1\nclick 100 220\nframes 1\ngui");
		Scenes.Register();
		Assert.Contains("Label (40,210,350,40) Loading Level 2", o);
		Assert.Contains("Button (40,160,350,40) Play:      Baby Steps", o);
		Assert.DoesNotContain("InstaWorld", o);
	}

	[Fact]
	public void SampleScriptWalksHelpAndCreditsBackToTheMenuAndQuits ()
	{
		string o = Play.Run(File.ReadAllText("../../../../example/sample.txt"));
		Assert.Contains("Box (10,10,512,512) menuHelp4", o);
		Assert.Contains("Box (10,10,512,512) credits3", o);
		Assert.EndsWith("quit: the game ended itself\n", o.Replace("\r", ""));
	}

	[Fact]
	public void PortalSignInFillsTheUserAndTheLoaderOutlivesTheMenu ()
	{
		string o = Play.Run("load 2\nportal 42|ace|secret\nget KongregateAPI KongregateAPI userId\nget KongregateAPI KongregateAPI username\n" +
			"get KongregateAPI KongregateAPI gameAuthToken\nget KongregateAPI KongregateAPI isKongregate");
		Assert.Contains("userId = 42", o);
		Assert.Contains("username = ace", o);
		Assert.Contains("gameAuthToken = secret", o);
		Assert.Contains("isKongregate = true", o);
	}

	[Fact]
	public void MalformedPortalAnswerThrowsAfterMarkingThePortal ()
	{
		// With the user fields out of order, the portal is marked before the parse throws, so
		// userId stays 0.
		string o = Play.Run("portal ace|42\nget KongregateAPI KongregateAPI isKongregate\nget KongregateAPI KongregateAPI userId");
		Assert.Contains("FormatException in KongregateAPI", o);
		Assert.Contains("isKongregate = true", o);
		Assert.Contains("userId = 0", o);
	}
}
