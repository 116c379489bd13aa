using Xunit;

// The pause menu, popups, HUD, audio, decor and the editor keys (jobs J96-J101, J105-J108).
public class ScreenTests {
	[Fact]
	public void EditorKeysWorkOnlyInTheEditor() {
		const string keys = Game.Continue + "key R\nkey G\nwait 2\nshow GameManager\nshow Popup";
		using Game game = new Game().Begun();
		Assert.Equal("False", Game.Field(game.Play(keys), "GameManager", "hasResidency"));
		string output = game.Play(keys, editor: true);
		Assert.Equal("True", Game.Field(output, "GameManager", "hasResidency"));
		Assert.Equal("- CITY EVENT -", Game.Field(output, "Popup", "theTitleText").Split('\n')[0]);
	}

	[Fact]
	public void TheBagShowsItsItemsAndTheSpecialInventoryThePermanentOnes() {
		using Game game = new Game().Begun();
		string output = game.Play(Game.Continue + "key U\nwait 2\nclick TimeManager.activatePauseMenu\nwait 2\nshow InventoryButton\nclick PauseMenu.OpenSpecialInventory\nwait 1\nshow InventoryButton", editor: true);
		Assert.Equal("SANDWICH", Game.Field(output.Substring(0, output.LastIndexOf("InventoryButton\n")), "InventoryButton", "theItem"));
		Assert.Equal("NEWCLOTHES", Game.Field(output, "InventoryButton", "theItem"));
	}
}
