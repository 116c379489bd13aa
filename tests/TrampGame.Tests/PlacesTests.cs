using Xunit;

// The bar, clinic, toilets, laundrette, bank, home, park and trading (jobs J51-J62).
public class PlacesTests {
	[Fact]
	public void WashingAtTheToiletsRestoresHygiene() {
		using Game game = new Game().Begun();
		string output = game.Play(Game.Continue + "wait 60\nclick BusManager.GoToToilet\nwait 14\nmouse Tramp\nwait 6\nshow Tramp\nclick ToiletMenu.WashButton\nwait 10\nshow Tramp");
		Assert.NotEqual("100", Game.Field(Game.Before(output, "Tramp"), "Tramp", "hygieneText"));
		Assert.Equal("100", Game.Field(output, "Tramp", "hygieneText"));
	}

	[Fact]
	public void TheBankOpensAnAccountOnlyWithResidencyAndKeepsTheCash() {
		const string deposit = "click BusManager.GoToBank\nwait 14\nmouse Tramp\nwait 6\nclick BankMenu.DepositButton\nwait 3\nshow BankMenu\nshow Tramp";
		using Game game = new Game().Begun();
		string output = game.Play(Game.Continue + deposit);
		Assert.Equal("Balance: £0.00", Game.Field(output, "BankMenu", "balanceText"));
		output = game.Play(Game.Continue + "key R\n" + deposit, editor: true);
		Assert.Equal("Balance: £4.00", Game.Field(output, "BankMenu", "balanceText"));
		Assert.Equal("£ 0.00", Game.Field(output, "Tramp", "cashText"));
	}

	[Fact]
	public void TheParkOpensItsMapAtTheWayOutWhoseButtonLeavesIt() {
		using Game game = new Game().Begun();
		string output = game.Play(Game.Continue + "click BusManager.GoToPark\nwait 14\nmouse Tramp\nwait 6\nclick ParkMenu.SleepButton\nwait 3\nshow ParkMapManager\nclick ParkMapManager.ButtonClick\nwait 5\nshow ParkMapManager");
		Assert.Equal("EXIT", Game.Field(output, "ParkMapManager", "useButtonText"));
		Assert.EndsWith("no active ParkMapManager\n", output);
	}

	[Fact]
	public void TheLaundretteWashesOnlyClothesThatNeedItForItsPrice() {
		using Game game = new Game().Begun();
		string output = game.Play(Game.Continue + "click BusManager.GoToLaundrette\nwait 14\nmouse Tramp\nwait 6\nclick LaundretteMenu.WashButton\nwait 2\nshow Tramp\nclick LaundretteMenu.leaveButton\nwait 60\nmouse Tramp\nwait 6\nclick LaundretteMenu.WashButton\nwait 2\nshow Popup\nshow Tramp");
		Assert.Equal("£ 4.00", Game.Field(Game.Before(output, "Tramp"), "Tramp", "cashText"));
		Assert.Equal("WASHING_CLOTHES", Game.Field(output, "Popup", "theType"));
		Assert.Equal("£ 2.00", Game.Field(output, "Tramp", "cashText"));
	}
}
