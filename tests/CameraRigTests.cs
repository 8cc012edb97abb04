using Xunit;

public class CameraRigTests
{
	[Fact]
	public void ShooterPresetLeavesMouseLookRigWithScrollAndStrafeAfterOneFrame ()
	{
		string o = Play.Run("load 1\nadd MasterCameraRig MC3PShooter\nframes 1\nget MasterCameraRig MasterCamera cameraRotationMode\n" +
			"get MasterCameraRig MCScroll enabled\nget MasterCameraRig MCStrafe enabled\nget MasterCameraRig MC3PShooter enabled");
		Assert.Contains("MasterCamera cameraRotationMode = MouseHorizontalAndVertical", o);
		Assert.Contains("MCScroll enabled = true", o);
		Assert.Contains("MCStrafe enabled = true", o);
		Assert.Contains("no component MC3PShooter", o);
	}
}
