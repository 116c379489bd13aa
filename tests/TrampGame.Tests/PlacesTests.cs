using Xunit;

// The bar, clinic, toilets, laundrette, bank, home, park and trading (jobs J51-J62).
public class PlacesTests {
	[Fact]
	public void WashingAtTheToiletsRestoresHygiene() {
		using Game game = new Game().Saved(("saveExists", 1), ("hygiene", 30));
		string output = game.Play(Game.Continue + "click BusManager.GoToToilet\nwait 14\nmouse Tramp\nwait 6\nshow Tramp\nclick ToiletMenu.WashButton\nwait 10\nshow Tramp");
		Assert.Equal("30", Game.Field(output.Substring(0, output.LastIndexOf("Tramp\n")), "Tramp", "hygieneText"));
		Assert.Equal("100", Game.Field(output, "Tramp", "hygieneText"));
	}

	[Fact]
	public void TheBankOpensAnAccountOnlyWithResidencyAndKeepsTheCash() {
		using Game homeless = new Game().Saved(("saveExists", 1), ("cash", 40));
		string output = homeless.Play(Game.Continue + "click BusManager.GoToBank\nwait 14\nmouse Tramp\nwait 6\nclick BankMenu.DepositButton\nshow BankMenu");
		Assert.Equal("Balance: £0.00", Game.Field(output, "BankMenu", "balanceText"));
		using Game resident = new Game().Saved(("saveExists", 1), ("cash", 40), ("hasResidency", 1));
		output = resident.Play(Game.Continue + "click BusManager.GoToBank\nwait 14\nmouse Tramp\nwait 6\nclick BankMenu.DepositButton\nwait 3\nshow BankMenu\nshow Tramp");
		Assert.Equal("Balance: £39.00", Game.Field(output, "BankMenu", "balanceText"));
		Assert.Equal("£ 0.00", Game.Field(output, "Tramp", "cashText"));
	}
}
