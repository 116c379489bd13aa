using Xunit;

// The bar, clinic, toilets, laundrette, bank, home, park and trading (jobs J51-J62).
public class PlacesTests {
	[Fact]
	public void WashingAtTheToiletsRestoresHygiene() {
		using Game game = new Game().Begun();
		// Sixty seconds of the day pass first, so hygiene has fallen below 100 before the wash.
		string output = game.Play(Game.Continue + "wait 60\n" + Game.Ride("GoToToilet") + "show Tramp\nclick ToiletMenu.WashButton\nwait 10\nshow Tramp");
		Assert.NotEqual("100", Game.Field(Game.Before(output, "Tramp"), "Tramp", "hygieneText"));
		Assert.Equal("100", Game.Field(output, "Tramp", "hygieneText"));
	}

	[Fact]
	public void TheBankOpensAnAccountOnlyWithResidencyAndKeepsTheCash() {
		// The same deposit is made twice: first without residency, then after the editor's key R
		// gives it.
		string deposit = Game.Ride("GoToBank") + "click BankMenu.DepositButton\nwait 3\nshow BankMenu\nshow Tramp";
		using Game game = new Game().Begun();
		string output = game.Play(Game.Continue + deposit);
		Assert.Equal("Balance: £0.00", Game.Field(output, "BankMenu", "balanceText"));
		output = game.Play(Game.Continue + "key R\n" + deposit, editor: true);
		// The £5 start less the £1 bus leaves £4, all of which is deposited.
		Assert.Equal("Balance: £4.00", Game.Field(output, "BankMenu", "balanceText"));
		Assert.Equal("£ 0.00", Game.Field(output, "Tramp", "cashText"));
	}

	[Fact]
	public void TheParkOpensItsMapAtTheWayOutWhoseButtonLeavesIt() {
		using Game game = new Game().Begun();
		string output = game.Play(Game.Continue + Game.Ride("GoToPark") + "click ParkMenu.SleepButton\nwait 3\nshow ParkMapManager\nclick ParkMapManager.ButtonClick\nwait 5\nshow ParkMapManager");
		Assert.Equal("EXIT", Game.Field(output, "ParkMapManager", "useButtonText"));
		// After EXIT the map is gone, so the last show prints that no ParkMapManager is active.
		Assert.EndsWith("no active ParkMapManager\n", output);
	}

	[Fact]
	public void TheLaundretteWashesOnlyClothesThatNeedItForItsPrice() {
		// The bus costs £1, a wash £2.99: the clothes, worn on the walk to the bus stop, come out clean, and clean ones are not
		// washed again, though the editor's key Q gives the cash for it.
		using Game game = new Game().Begun();
		// £5 − £1 bus − £2.99 wash = £1.01. Key Q's £10 makes £11.01, and that stays unchanged
		// because the clean clothes are not washed again.
		string output = game.Play(Game.Continue + Game.Ride("GoToLaundrette") + "click LaundretteMenu.WashButton\nwait 2\nshow Popup\nshow Tramp\nwait 20\nclick Popup.ResumeButton\nwait 2\nkey Q\nclick LaundretteMenu.WashButton\nwait 2\nshow Tramp", editor: true);
		Assert.Equal("WASHING_CLOTHES", Game.Field(output, "Popup", "theType"));
		Assert.Equal("£ 1.01", Game.Field(Game.Before(output, "Tramp"), "Tramp", "cashText"));
		Assert.Equal("100", Game.Field(output, "Tramp", "hygieneText"));
		Assert.Equal("£ 11.01", Game.Field(output, "Tramp", "cashText"));
	}

	// Takes the bus to the park, opens its map and walks to the picnic area, 20 minutes away.
	static readonly string ToPicnic = Game.Continue + Game.Ride("GoToPark") + "click ParkMenu.SleepButton\nwait 3\nclick PICNIC.OnClick\nwait 20\n";

	[Fact]
	public void WalkingTheParkMapToThePicnicAreaLetsThePlayerBegThere() {
		using Game game = new Game().Begun();
		string output = game.Play(ToPicnic + "show ParkMapManager\nclick ParkMapManager.ButtonClick\nwait 5\nshow PicnicMenu\nclick PicnicMenu.RestButton\nwait 30\nshow Popup");
		Assert.Equal("ENTER", Game.Field(output, "ParkMapManager", "useButtonText"));
		Assert.Equal("BEG", Game.Field(output, "PicnicMenu", "theButtonText"));
		Assert.Equal("PARK_PICNIC_BEG", Game.Field(output, "Popup", "theType"));
	}

	[Fact]
	public void BillAtTheBridgeAnswersInHisBubble() {
		using Game game = new Game().Begun();
		string output = game.Play(ToPicnic + "click BRIDGE.OnClick\nwait 20\nclick ParkMapManager.ButtonClick\nwait 5\nclick BridgeMenu.TalkButton\nwait 3\nshow TalkManager\nshow BuildingTextScript");
		Assert.Equal("BILL", Game.Field(output, "TalkManager", "titleText"));
		Assert.Equal("BILL", Game.Field(output, "BuildingTextScript", "theType"));
		Assert.Equal("Um, hi?", Game.Field(output, "BuildingTextScript", "theText"));
	}

	[Fact]
	public void SearchingTheEmptyCampIsDoneOnceAndWeighsOnTheReputation() {
		using Game game = new Game().Begun();
		// The editor's key Q raises the street reputation to 100 first.
		string output = game.Play(ToPicnic + "click CAMP.OnClick\nwait 20\nclick ParkMapManager.ButtonClick\nwait 5\nkey Q\nclick CampMenu.StealButton\nwait 3\nshow Popup\nshow CampMenu\nshow Tramp", editor: true);
		Assert.Equal("CAMP_STEAL", Game.Field(output, "Popup", "theType"));
		Assert.Equal("True", Game.Field(output, "CampMenu", "isDone"));
		Assert.Equal("95", Game.Field(output, "Tramp", "repText"));
	}

	[Fact]
	public void AMysteryPlaceOnTheParkMapHoldsAnEvent() {
		using Game game = new Game().Begun();
		// Today the mystery is on the path from the bridge to the way out.
		string output = game.Play(ToPicnic + "click BRIDGE.OnClick\nwait 20\nclick MYSTERY.OnClick\nwait 20\nshow Popup\nshow MysteryParkEvent");
		Assert.Equal("PARK_MYSTERY", Game.Field(output, "Popup", "theType"));
		Assert.Equal(Game.Field(output, "MysteryParkEvent", "currentEventText"), Game.Field(output, "Popup", "theBodyText"));
	}

	[Fact]
	public void BillOffersHisGoodsForTheRadioOfAPlayerWithAStreetReputationButNoPermanentItemThatThePlayerHas() {
		using Game game = new Game().Begun();
		// After a night Bill has goods to trade; key U gives every item, key Q the reputation that his trade button needs.
		string output = game.Play(Game.Continue + Game.Night + "wait 3\nkey U\nkey Q\nwait 5\n" + ToPicnic.Replace(Game.Continue, "") + "click BRIDGE.OnClick\nwait 20\nclick ParkMapManager.ButtonClick\nwait 5\n"
			+ "click BridgeMenu.TradeButton\nwait 3\nshow TradeMenu\nclick TradeMenu.DoTrade\nwait 2\nclick BridgeMenu.leaveButton\nwait 3\n" + Game.SpecialBag + "show InventoryButton RADIO", editor: true);
		Assert.Equal(("RADIO", "WATERPROOF_TROUSERS"), (Game.Field(output, "TradeMenu", "giveItemImage"), Game.Field(output, "TradeMenu", "getItemImage")));
		// The player has his waterproof trousers already, so the trade is refused and he keeps the radio.
		Assert.Equal("RADIO", Game.Field(output, "InventoryButton", "theItem"));
	}
}
