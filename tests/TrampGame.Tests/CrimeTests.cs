using Xunit;

// Crime and police: stealing, break-ins, bin fires, warnings and arrest (jobs J33-J38).
public class CrimeTests {
	[Fact]
	public void StealingFromTheShopEitherSucceedsOrGetsThePlayerCaught() {
		using Game game = new Game().Begun();
		string output = game.Play(Game.Continue + "click BusManager.GoToShop\nwait 14\nmouse Tramp\nwait 6\nclick BuildingMenu.DoSelection 0\nclick BuildingMenu.StealItemNew\nwait 2\nshow Popup");
		Assert.Contains(Game.Field(output, "Popup", "theType"), new[] { "STEAL_SUCCESS", "STEAL_FAIL" });
		Assert.Equal("STEALING", Game.Field(output, "Popup", "theTitleText"));
	}
}
