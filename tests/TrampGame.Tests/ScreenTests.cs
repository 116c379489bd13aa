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
}
