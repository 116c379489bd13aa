using Xunit;

// The player: stats, items and the bag (jobs J15-J22).
public class PlayerTests {
	[Fact]
	public void EatingASandwichFromTheBagRestoresHunger() {
		using Game game = new Game();
		string output = game.Play(Game.NewRun + Game.SkipIntro + "key U\nwait 30\nclick TimeManager.activatePauseMenu\nwait 2\nshow Tramp\nclick InventoryButton.Click\nwait 3\nshow Tramp", editor: true);
		Assert.NotEqual("100", Game.Field(Game.Before(output, "Tramp"), "Tramp", "hungerText"));
		Assert.Equal("100", Game.Field(output, "Tramp", "hungerText"));
	}

	[Fact]
	public void TheQuickEatButtonEatsTheCheapestFoodInTheBag() {
		using Game game = new Game().Begun();
		string output = game.Play(Game.Continue + "wait 60\nkey U\nshow Tramp\nclick EatButton.Click\nwait 3\nshow Tramp", editor: true);
		int before = int.Parse(Game.Field(Game.Before(output, "Tramp"), "Tramp", "hungerText"));
		Assert.Equal(before + 10, int.Parse(Game.Field(output, "Tramp", "hungerText")));
	}
}
