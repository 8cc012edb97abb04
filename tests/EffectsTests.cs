/*
 * Runs scene 1 through script commands and checks its effects: the rock gets a velocity only after
 * a run of frames, its first trigger plays its sound once and spawns both explosions, a spin
 * component turns its object, and a component named test turns off a child mesh renderer.
 */
using UnityEngine;
using Xunit;

public class EffectsTests
{
	[Fact]
	public void RockIsKickedAfterOneSecondAndExplodesOnItsFirstTrigger ()
	{
		string o = Play.Run("load 1\nframes 60\nget Rock Rigidbody velocity\nframes 5\nget Rock Rigidbody velocity\nget Rock AudioSource plays\n" +
			"frames 60\nget Rock AudioSource plays\nget MediumBoom Transform position\nget BigBoom Transform position");
		// The zero reading comes first, so the kick arrives between frames 60 and 65, before the
		// sound has played.
		Assert.Contains("velocity = (0.00, 0.00, 0.00)\nRock Rigidbody velocity = (0.00, 10.67, -11.58)\nRock AudioSource plays = 0", o.Replace("\r", ""));
		Assert.Contains("Rock AudioSource plays = 1", o);
		Assert.Contains("MediumBoom Transform position = (20.00, 9.", o);
		Assert.Contains("BigBoom Transform position = (20.00, 9.", o);
	}

	[Fact]
	public void ImpactExplodesOnlyOnce ()
	{
		Play.Run("load 1\nframes 1");
		GameObject rock = GameObject.Find("Rock");
		rock.SendMessage("OnTriggerEnter", GameObject.Find("Cliff").GetComponent<Collider>());
		rock.SendMessage("OnTriggerEnter", GameObject.Find("Ground").GetComponent<Collider>());
		Assert.Equal(1, rock.GetComponent<AudioSource>().plays);
		// Destroying one MediumBoom leaves none to find, so the two triggers spawned only a single
		// one.
		Object.DestroyImmediate(GameObject.Find("MediumBoom"));
		Assert.Null(GameObject.Find("MediumBoom"));
	}

	[Fact]
	public void SpinTurnsByItsDegreesPerSecondAndTestHidesChildMeshes ()
	{
		string o = Play.Run("load 1\nadd Crate ObjectSpin\nset Crate ObjectSpin DegreesY 90\nadd Crate test\nframes 60\n" +
			"get Crate Transform eulerAngles\nget CrateMesh MeshRenderer enabled");
		Assert.Contains("eulerAngles = (0.00, 90.00, 0.00)", o);
		Assert.Contains("MeshRenderer enabled = false", o);
	}
}
