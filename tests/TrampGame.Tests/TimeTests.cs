using Xunit;

// Time, nights, saving and loading, health, perks, progression and city events (jobs J78-J95).
public class TimeTests {
	[Fact]
	public void QuittingSavesTheRunAndContinuingRestoresIt() {
		using Game game = new Game().Saved(("saveExists", 1), ("cash", 20), ("ItemTRASH", 10));
		game.Play(Game.Continue + "click BusManager.GoToRecyclingCentre\nwait 14\nmouse Tramp\nwait 6\nclick TrashMenu.buy\nwait 2\nclick TrashMenu.leaveButton\nwait 2\nclick TimeManager.activatePauseMenu\nwait 2\nclick PauseMenu.quit\nwait 1\nclick Popup.YesButton");
		string output = game.Play(Game.Continue + "show Tramp");
		Assert.Equal("£ 19.70", Game.Field(output, "Tramp", "cashText"));
	}

	[Fact]
	public void TheDayEndsInANightEventAndTheNextDayBegins() {
		using Game game = new Game().Saved(("saveExists", 1));
		string output = game.Play(Game.Continue + "wait 460\nshow NightEvent\nclick NightEvent.resumeButton\nwait 30\nshow TimeManager\nshow GameManager");
		Assert.Equal("Another  day  is  over...", Game.Field(output, "NightEvent", "titleText"));
		Assert.Equal("1", Game.Field(output, "GameManager", "dayCount"));
		Assert.Equal("RUSH HOUR", Game.Field(output, "TimeManager", "theDayTimeText"));
	}
}
