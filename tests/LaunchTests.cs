using Xunit;

public class LaunchTests
{
	[Fact]
	public void FirstLaunchOpensTheTeamSelect()
	{
		GameRun.Launch(1, true);
		Assert.Contains("dialogs [TeamSelect]", Launcher.Status());
	}
}
