using Xunit;

// The player: stats, items and the bag (jobs J15-J22).
public class PlayerTests {
	[Fact]
	public void EatingASandwichFromTheBagRestoresHunger() {
		using Game game = new Game().Saved(("ItemSANDWICH", 1));
		string output = game.Play(Game.NewRun + Game.SkipIntro + "wait 30\nclick TimeManager.activatePauseMenu\nwait 2\nshow Tramp\nclick InventoryButton.Click\nwait 3\nshow Tramp");
		Assert.Equal("80", Game.Field(output.Substring(0, output.LastIndexOf("Tramp\n")), "Tramp", "hungerText"));
		Assert.Equal("100", Game.Field(output, "Tramp", "hungerText"));
	}
}
