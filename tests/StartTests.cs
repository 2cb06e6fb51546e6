using Xunit;

public class StartTests
{
	[Fact]
	public void RacePlayButtonStartsTheRun()
	{
		Run run = new Run("scnRace");
		run.Do("frames 2");
		Assert.Contains("[playButtonNormal]", run.Show());
		run.Do("click 250 215", "frames 3");
		string shown = run.Show();
		Assert.Contains("[btnPause]", shown);
		Assert.DoesNotContain("[playButtonNormal]", shown);
		Assert.Contains("guitext gui_Score \"2\"", shown);
	}

	[Fact]
	public void MenuPlayButtonLoadsLevelSelect()
	{
		Run run = new Run("GUI");
		run.Do("frames 2", "click 250 520", "frames 1");
		Assert.Contains("scene: SelectBarrier", run.Show());
	}
}
