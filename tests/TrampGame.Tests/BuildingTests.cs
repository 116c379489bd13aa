using Xunit;

// The buildings: entering by the bus and a click on the facade, the shop, the job centre (jobs J39-J50, J63).
public class BuildingTests {
	[Fact]
	public void BuyingAtTheShopTakesThePriceFromTheCash() {
		using Game game = new Game().Saved(("saveExists", 1), ("cash", 20));
		string output = game.Play(Game.Continue + "click BusManager.GoToShop\nwait 14\nmouse Tramp\nwait 6\nshow Tramp\nclick BuildingMenu.buyItem1\nwait 2\nshow Tramp");
		Assert.Equal("£ 19.00", Game.Field(output.Substring(0, output.LastIndexOf("Tramp\n")), "Tramp", "cashText"));
		Assert.Equal("£ 17.00", Game.Field(output, "Tramp", "cashText"));
	}

	[Fact]
	public void ApplyingAtTheJobCentreLeavesAnApplicationInProgress() {
		using Game game = new Game().Saved(("saveExists", 1), ("cash", 20));
		string output = game.Play(Game.Continue + "click BusManager.GoToJob\nwait 14\nmouse Tramp\nwait 6\nclick JobsMenu.applyButtonPressed\nwait 5\nshow JobsMenu");
		Assert.Equal("Your last application is in progress", Game.Field(output, "JobsMenu", "theDescriptionText"));
	}

	[Fact]
	public void RestingAtTheShelterIsOnlyLetInForTheNightAfterMidday() {
		using Game game = new Game().Saved(("saveExists", 1));
		string output = game.Play(Game.Continue + "wait 40\nclick BusManager.GoToShelter\nwait 14\nmouse Tramp\nwait 6\nclick ShelterMenu.restButton\nwait 1\nshow Tramp");
		Assert.Equal("False", Game.Field(output, "Tramp", "isInShelter"));
		using Game evening = new Game().Saved(("saveExists", 1));
		output = evening.Play(Game.Continue + "wait 150\nclick BusManager.GoToShelter\nwait 14\nmouse Tramp\nwait 6\nclick ShelterMenu.restButton\nwait 1\nshow Tramp");
		Assert.Equal("True", Game.Field(output, "Tramp", "isInShelter"));
	}
}
