using Xunit;

// The pause menu, popups, HUD, audio, decor and the editor keys (jobs J96-J101, J105-J108).
public class ScreenTests {
	[Fact]
	public void EditorKeysWorkOnlyInTheEditor() {
		const string keys = Game.Continue + "key R\nkey G\nwait 2\nshow GameManager\nshow Popup";
		using Game editor = new Game().Saved(("saveExists", 1));
		string output = editor.Play(keys, editor: true);
		Assert.Equal("True", Game.Field(output, "GameManager", "hasResidency"));
		Assert.Equal("- CITY EVENT -", Game.Field(output, "Popup", "theTitleText").Split('\n')[0]);
		using Game player = new Game().Saved(("saveExists", 1));
		Assert.Equal("False", Game.Field(player.Play(keys), "GameManager", "hasResidency"));
	}
}
