using Xunit;

// How a run ends: death (J22, J102), renting a home and the ending (J56, J103), the achievements (J104).
public class EndingTests {
	[Fact]
	public void LosingAllHappinessShowsTheDeathScreenAndAClickGoesBackToTheTitle() {
		using Game game = new Game().Saved(("saveExists", 1), ("happiness", 2), ("hunger", 0));
		string output = game.Play(Game.Continue + "wait 20\nclick Popup.ResumeButton\nwait 60\nclick Popup.ResumeButton\nwait 120\nshow Manager\nwait 4\nmouse Manager\nwait 8\nshow Manager");
		string death = output.Substring(0, output.LastIndexOf("Manager\n"));
		Assert.Equal("True", Game.Field(death, "Manager", "deathsceneShowing"));
		Assert.Equal("False", Game.Field(output, "Manager", "deathsceneShowing"));
	}

	[Fact]
	public void RentingAHomeWithAJobPlaysTheEndingUnlocksARealityLevelAndReturnsToTheTitle() {
		using Game game = new Game().Saved(("saveExists", 1), ("hasJob", 1), ("jobType", 2), ("cash", 300));
		string output = game.Play(Game.Continue + "click BusManager.GoToRealEstate\nwait 14\nmouse Tramp\nwait 6\nshow HouseMenu\nclick HouseMenu.buy\nwait 30\nshow EndingDirector\nwait 150\nshow Manager\nshow ProgressionManager");
		Assert.Contains("HouseMenu\n", output);
		Assert.Equal("OPENING", Game.Field(output, "EndingDirector", "currentState"));
		Assert.Equal("False", Game.Field(output, "Manager", "deathsceneShowing"));
		Assert.Equal("1", Game.Field(output, "ProgressionManager", "POVERTY_MAX_REALITY_LEVEL"));
	}
}
