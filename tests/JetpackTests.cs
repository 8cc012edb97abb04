/*
 * Runs scene 1 with held inputs and checks the spaceman's jetpack and camera: main jets play only
 * while Thrust is held, directional jets follow Forward and Right, long thrust keeps the craft
 * within ten degrees of level, and a stabiliser jet fires on the tilted side. The camera tests set
 * one quality level before loading and another after it, so what they read shows the settings
 * chosen when the level starts.
 */
using UnityEngine;
using Xunit;

public class JetpackTests
{
	[Fact]
	public void ThrustLiftsTheJetpackWithMainJetsAndForwardPushesWithItsJet ()
	{
		string o = Play.Run("load 1\nhold Thrust\nframes 60\nget particleMainBL ParticleSystem isPlaying\nrelease Thrust\nhold Forward\nframes 10\n" +
			"get particleMainBL ParticleSystem isPlaying\nget particleMoveForward ParticleSystem isPlaying\nrelease Forward\nhold Right\nframes 1\n" +
			"get particleRight1 ParticleSystem isPlaying\nget particleMoveForward ParticleSystem isPlaying");
		// Releasing Thrust stops the main jets within ten frames, and switching from Forward to
		// Right stops the forward jet within one frame.
		Assert.Contains("particleMainBL ParticleSystem isPlaying = true\nparticleMainBL ParticleSystem isPlaying = false\n" +
			"particleMoveForward ParticleSystem isPlaying = true\nparticleRight1 ParticleSystem isPlaying = true\n" +
			"particleMoveForward ParticleSystem isPlaying = false", o.Replace("\r", ""));
		Assert.True(Play.Get<Transform>("Spaceman").position.y > 2);
		Assert.True(Play.Get<Rigidbody>("Spaceman").velocity.z > 0);
	}

	[Fact]
	public void ThrustForThreeSecondsKeepsTheSpacemanLevel ()
	{
		Play.Run("load 1\nhold Thrust\nframes 180");
		Vector3 e = Play.Get<Transform>("Spaceman").eulerAngles;
		Assert.True(Mathf.Abs(Mathf.DeltaAngle(0, e.x)) < 10 && Mathf.Abs(Mathf.DeltaAngle(0, e.z)) < 10, e.ToString());
	}

	[Fact]
	public void StabiliserJetOnTheLowSideLastsLongerWithMoreTilt ()
	{
		// A tilt of 10 degrees plays only the front jet, with lifetime 0.15. 340 reads as minus
		// 20, so the front jet stops and the back jet's lifetime is 0.3: twice the tilt gives
		// twice the lifetime.
		string o = Play.Run("load 1\nset Spaceman Transform position 0,20,0\nset Spaceman Transform eulerAngles 10,0,0\nframes 1\n" +
			"get particleStableFront ParticleSystem isPlaying\nget particleStableFront ParticleSystem startLifetime\nget particleStableBack ParticleSystem isPlaying\n" +
			"set Spaceman Transform eulerAngles 340,0,0\nframes 1\nget particleStableFront ParticleSystem isPlaying\nget particleStableBack ParticleSystem startLifetime");
		Assert.Contains("Front ParticleSystem isPlaying = true\nparticleStableFront ParticleSystem startLifetime = 0.15\n" +
			"particleStableBack ParticleSystem isPlaying = false\nparticleStableFront ParticleSystem isPlaying = false\n" +
			"particleStableBack ParticleSystem startLifetime = 0.3", o.Replace("\r", ""));
	}

	[Fact]
	public void ThrusterPushesItsBodyAlongItsUp ()
	{
		// A 90 degree roll about z turns the body's up toward minus x, so Thrust drives x negative
		// while y stays near zero.
		Play.Run("load 1\nadd Rock Thruster\nset Rock Transform eulerAngles 0,0,90\nhold Thrust\nframes 10");
		Vector3 v = Play.Get<Rigidbody>("Rock").velocity;
		Assert.True(v.x < 0 && Mathf.Abs(v.y) < 1e-6f);
	}

	[Fact]
	public void ThirdPersonCameraSetsUpLowQualityFollowsFromBehindAndCyclesModes ()
	{
		// Quality 0 at load turns fog off, zeroes terrain detail and picks VertexLit. Switching to
		// quality 3 before the reads changes none of them.
		string o = Play.Run("quality 0\nload 1\nframes 1\nquality 3\nget MainCamera GlobalFog enabled\nget Ground Terrain detailObjectDensity\n" +
			"get MainCamera Camera renderingPath\nget MainCamera Transform position\nhold Camera\nframes 1\nrelease Camera\nframes 1\n" +
			"get MainCamera ThirdPersonCamera cameraMode\nhold Camera\nframes 1\nrelease Camera\nframes 1\nget MainCamera ThirdPersonCamera cameraMode");
		Assert.Contains("GlobalFog enabled = false", o);
		Assert.Contains("detailObjectDensity = 0", o);
		Assert.Contains("renderingPath = VertexLit", o);
		Assert.Contains("MainCamera Transform position = (0.00, 4.50, -5.00)", o);
		// Two press-and-release cycles move cameraMode to 2 and then to 1.
		Assert.Contains("cameraMode = 2\nMainCamera ThirdPersonCamera cameraMode = 1", o.Replace("\r", ""));
	}

	[Fact]
	public void QualityLevelsAndTheSecondCameraBranches ()
	{
		// With MainCamera off and Camera2 on, one Camera press goes back to MainCamera in mode 1.
		// A fresh load under quality 3 turns fog on.
		string o = Play.Run("quality 2\nload 1\nframes 1\nquality 3\nget MainCamera GlobalFog enabled\nget Ground Terrain detailObjectDensity\n" +
			"get MainCamera Camera renderingPath\nset MainCamera Camera enabled false\nset Camera2 Camera enabled true\nhold Camera\nframes 1\n" +
			"release Camera\nframes 1\nget MainCamera ThirdPersonCamera cameraMode\nget MainCamera Camera enabled\nget Camera2 Camera enabled\n" +
			"load 1\nframes 1\nget MainCamera GlobalFog enabled");
		Assert.Contains("GlobalFog enabled = false\nGround Terrain detailObjectDensity = 1\nMainCamera Camera renderingPath = UsePlayerSettings\n" +
			"MainCamera ThirdPersonCamera cameraMode = 1\nMainCamera Camera enabled = true\nCamera2 Camera enabled = false\n" +
			"MainCamera GlobalFog enabled = true", o.Replace("\r", ""));
	}
}
