using Xunit;

// How a run ends: death (J22, J102), renting a home and the ending (J56, J103), the achievements (J104).
public class EndingTests {
	[Fact]
	public void RentingAHomeWithAJobPlaysTheEndingUnlocksARealityLevelAndReturnsToTheTitle() {
		using Game game = new Game().Begun();
		string output = game.Play(Game.Continue + "key J\n" + string.Concat(System.Linq.Enumerable.Repeat("key Q\n", 20))
			+ "wait 3\nclick PerkChooser.Choice1\nwait 3\nclick BusManager.GoToRealEstate\nwait 14\nmouse Tramp\nwait 6\nshow HouseMenu\nclick HouseMenu.buy\nwait 30\nshow EndingDirector\nwait 150\nshow Manager\nshow ProgressionManager", editor: true);
		Assert.Contains("HouseMenu\n", output);
		Assert.Equal("OPENING", Game.Field(output, "EndingDirector", "currentState"));
		Assert.Equal("False", Game.Field(output, "Manager", "deathsceneShowing"));
		Assert.Equal("1", Game.Field(output, "ProgressionManager", "POVERTY_MAX_REALITY_LEVEL"));
	}
}
