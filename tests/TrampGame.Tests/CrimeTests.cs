using Xunit;

// Crime and police: stealing, break-ins, bin fires, warnings and arrest (jobs J33-J38).
public class CrimeTests {
	[Fact]
	public void AThiefCaughtAtTheShopIsRefusedThereUntilTheNextMorning() {
		using Game game = new Game().Begun();
		string output = game.Play(Game.Continue + Steal + "show Popup\nclick Popup.ResumeButton\nwait 3\nmouse Door\nwait 6\nshow Popup\nclick Popup.ResumeButton\nwait 2\n"
			+ Game.Night + "wait 5\nmouse Door\nwait 8\nshow BuildingMenu", editor: true);
		// The earlier popup is the failed theft, and the later one is the refusal at the shop
		// door.
		Assert.Equal("STEAL_FAIL", Game.Field(Game.Before(output, "Popup"), "Popup", "theType"));
		Assert.Equal("NO_SHOP", Game.Field(output, "Popup", "theType"));
		// After the night the shop offers its goods again.
		Assert.Equal("BUY", Game.Field(output, "BuildingMenu", "buyButtonText"));
	}

	[Fact]
	public void BreakingIntoAParkedCarFindsSomethingInside() {
		using Game game = new Game().Begun();
		string output = game.Play(Game.Continue + Game.Night + "mouse ParkedCar\nwait 60\nshow Popup\nclick Popup.YesButton\nwait 20\nshow Popup", editor: true);
		Assert.Equal("PARKED_CAR_PROMPT", Game.Field(Game.Before(output, "Popup"), "Popup", "theType"));
		Assert.Equal("PARKED_CAR_REWARD", Game.Field(output, "Popup", "theType"));
		Assert.StartsWith("There's nothing here. But you can take the radio", Game.Field(output, "Popup", "theBodyText"));
	}

	[Fact]
	public void ALighterFromTheBagSetsTheClickedBinOnFire() {
		using Game game = new Game().Begun();
		// Key U puts a lighter in the bag.
		string output = game.Play(Game.Continue + "key U\n" + Game.SpecialBag + "click InventoryButton.Click LIGHTER\nwait 1\nmouse Trash\nwait 40\nshow Trash", editor: true);
		Assert.Equal("True", Game.Field(output, "Trash", "onFire"));
	}

	// The nearest car stands some 160 steps to the left, where the policeman passes at about seven in the evening.
	// Walks, after the night that placed a car near the start, to the car, and turns down breaking in.
	const string ToCar = Game.Night + "mouse ParkedCar\nwait 60\nclick Popup.NoButton\n";
	// Walks to the police station three blocks to the left.
	const string ToPolice = "mouse Block7\nwait 45\n";

	[Fact]
	public void BeggingInSightOfThePoliceEarnsAWarningThatThePoliceStationCountsAsCrime() {
		using Game game = new Game().Begun();
		string output = game.Play(Game.Continue + "wait 45\nmouse Person\nwait 15\nshow Tramp\n" + ToPolice
			+ "show PoliceMenu\nclick PoliceMenu.WaitButton\nwait 2\nshow PrisonEvent");
		Assert.Equal("1", Game.Field(output, "Tramp", "policeWarningCount"));
		// A single warning shows as 10 on the crime bar.
		Assert.Equal("10", Game.Field(output, "PoliceMenu", "crimeBarText"));
		// At 10 the police do not take the player in.
		Assert.EndsWith("no active PrisonEvent\n", output);
	}

	[Fact]
	public void BreakingIntoACarInSightOfThePoliceEndsInANightInJail() {
		using Game game = new Game().Begun();
		// The refused break-in leaves the player at the car, so the later attempt comes as the
		// policeman passes.
		string output = game.Play(Game.Continue + ToCar + "wait 110\nmouse ParkedCar\nwait 1\nclick Popup.YesButton\nwait 16\nshow PrisonEvent\n"
			+ "click PrisonEvent.resumeButton\nwait 15\nshow TimeManager", editor: true);
		Assert.Equal("A NIGHT IN JAIL", Game.Field(output, "PrisonEvent", "titleText"));
		// After the night in jail, the day resumes at dawn.
		Assert.Equal("Dawn", Game.Field(output, "TimeManager", "theDayTimeText"));
	}

	// From the shop, walks past the library and the toilets of the fourth block to the right to its police station.
	const string ToTheRightPolice = "mouse Block4\nwait 70\nclick LibraryMenu.leaveButton\nwait 3\nmouse Facade1\nwait 10\nclick ToiletMenu.leaveButton\nwait 3\nmouse Facade2\nwait 10\n";
	// Takes the bus to the shop and tries to steal its first item.
	static readonly string Steal = Game.Ride("GoToShop") + "click BuildingMenu.DoSelection 0\nclick BuildingMenu.StealItemNew\nwait 2\n";

	[Fact]
	public void APlayerWithACrimeLevelOfFiftyOrMoreCanTurnHimselfInAtThePoliceStationAndKeepsHisItems() {
		using Game game = new Game().Begun();
		string theft = Steal + "click Popup.ResumeButton\nwait 2\nclick BuildingMenu.leaveButton\nwait 3\n";
		// The first theft plus five more, one after each night, makes six.
		string output = game.Play(Game.Continue + theft + string.Concat(System.Linq.Enumerable.Repeat(Game.Night + theft, 5))
			+ "click Popup.ResumeButton\nwait 2\nkey U\n" + ToTheRightPolice + "show PoliceMenu\nclick PoliceMenu.WaitButton\nwait 2\nshow PrisonEvent\n"
			+ "click PrisonEvent.resumeButton\nwait 15\nclick Popup.ResumeButton\nwait 2\nclick PoliceMenu.leaveButton\nwait 3\n" + Game.SpecialBag + "show InventoryButton UMBRELLA", editor: true);
		// The six thefts bring the crime bar to 70, past the 50 the test requires.
		Assert.Equal("70", Game.Field(output, "PoliceMenu", "crimeBarText"));
		Assert.Equal("A NIGHT IN JAIL", Game.Field(output, "PrisonEvent", "titleText"));
		Assert.StartsWith("What a relief.", Game.Field(output, "PrisonEvent", "bodyText"));
		// Turned in, the player keeps his permanent items (the editor's key U gave him all of them).
		Assert.Equal("UMBRELLA", Game.Field(output, "InventoryButton", "theItem"));
	}
}
