using Xunit;

// Time, nights, saving and loading, health, perks, progression and city events (jobs J78-J95).
public class TimeTests {
	[Fact]
	public void QuittingSavesTheRunAndContinuingRestoresIt() {
		using Game game = new Game().Begun();
		game.Play(Game.Continue + "key Q\nwait 2\n" + Game.QuitSaving, editor: true);
		string output = game.Play(Game.Continue + "show Tramp");
		Assert.Equal("£ 15.00", Game.Field(output, "Tramp", "cashText"));
	}

	[Fact]
	public void TheDayEndsInANightEventAndTheNextDayBegins() {
		using Game game = new Game().Begun();
		string output = game.Play(Game.Continue + "wait 460\nshow NightEvent\nclick NightEvent.resumeButton\nwait 30\nshow TimeManager\nshow GameManager");
		Assert.Equal("Another  day  is  over...", Game.Field(output, "NightEvent", "titleText"));
		Assert.Equal("1", Game.Field(output, "GameManager", "dayCount"));
		Assert.Equal("RUSH HOUR", Game.Field(output, "TimeManager", "theDayTimeText"));
	}
}
