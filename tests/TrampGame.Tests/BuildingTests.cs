/*
 * Plays scripted sessions of the game, made of click, mouse, key, wait and show commands, and
 * checks the fields that the show commands report for the town's buildings and jobs. Each test
 * begins a fresh game, continues the run with Game.Continue and reads values back with Game.Field.
 * Scripts that press the editor's keys play with editor: true.
 */
using Xunit;

// The buildings: entering by the bus and a click on the facade, the shop, the shelter, the job centre (J39-J50, J63).
public class BuildingTests {
	[Fact]
	public void TheBusTakesAPoundToTheShopWhichTakesThePriceFromTheCashAndAPennilessPlayerCannotTakeTheBusBack() {
		using Game game = new Game().Begun();
		string output = game.Play(Game.Continue + Game.Ride("GoToShop") + "show Tramp\nclick BuildingMenu.buyItem1\nwait 2\nclick BuildingMenu.buyItem1\nwait 2\nshow Tramp\n"
			+ "click BuildingMenu.leaveButton\nwait 3\nmouse BusStop\nwait 19\nshow MessageBubble");
		// Right after the ride the cash is Game.Continue's £5, the start the vending test also
		// assumes, less the £1 fare.
		Assert.Equal("£ 4.00", Game.Field(Game.Before(output, "Tramp"), "Tramp", "cashText"));
		Assert.Equal("£ 0.00", Game.Field(output, "Tramp", "cashText"));
		// With £0.00, the bus stop answers only with this bubble.
		Assert.Equal("I need £1 to use the bus...", Game.Field(output, "MessageBubble", "theText"));
	}

	[Fact]
	public void ApplyingAtTheJobCentreLeavesAnApplicationInProgress() {
		using Game game = new Game().Begun();
		// One apply followed by five seconds leaves the application pending, which the description
		// reports.
		string output = game.Play(Game.Continue + Game.Ride("GoToJob") + "click JobsMenu.applyButtonPressed\nwait 5\nshow JobsMenu");
		Assert.Equal("Your last application is in progress", Game.Field(output, "JobsMenu", "theDescriptionText"));
	}

	[Fact]
	public void TheShelterAnnouncesItsNextCharityEventAndTakesThePlayerInForTheNightOnlyInTheAfternoonOrEvening() {
		using Game game = new Game().Begun();
		string rest = Game.Ride("GoToShelter") + "show ShelterMenu\nshow CharityEvent\nshow GameManager\nclick ShelterMenu.restButton\nwait 1\nshow TimeManager\nshow Tramp";
		// Game.Night plus 20 seconds reaches the morning rush hour, when the shelter is shut; the
		// charity event is checked in the same report.
		string output = game.Play(Game.Continue + Game.Night + "wait 20\n" + rest, editor: true);
		Assert.Equal("AM_RUSHHOUR", Game.Field(output, "TimeManager", "currentTimeState"));
		Assert.Equal("Sorry, we don't open", Game.Field(output, "ShelterMenu", "theText"));
		Assert.Equal("False", Game.Field(output, "Tramp", "isInShelter"));
		// The countdown is the event's day less today's: theEventDay 12 on dayCount 9 must read "3
		// DAYS".
		int days = int.Parse(Game.Field(output, "CharityEvent", "theEventDay")) - int.Parse(Game.Field(output, "GameManager", "dayCount"));
		Assert.Equal(days + " DAYS", Game.Field(output, "CharityEvent", "m_dayCountText"));
		Assert.EndsWith("if you rest here in:", Game.Field(output, "CharityEvent", "m_descriptionText"));
		// The same game, played on for 130 seconds, reaches the evening rush hour, when rest takes
		// the player in.
		output = game.Play(Game.Continue + "wait 130\n" + rest);
		Assert.Equal("PM_RUSHHOUR", Game.Field(output, "TimeManager", "currentTimeState"));
		Assert.Equal("True", Game.Field(output, "Tramp", "isInShelter"));
	}

	[Fact]
	public void AShiftAtTheCafeStartsOnlyFromAnHourBeforeNine() {
		using Game game = new Game().Begun();
		// The cafe job (the editor's key J) is kept in the saved run that the shift continues.
		game.Play(Game.Continue + "key J\nwait 1\n" + Game.QuitSaving, editor: true);
		// The first apply comes too early and only fills the description. Leaving, coming back
		// through the door and applying again starts the shift, and the JOB popup follows within
		// 60 seconds.
		string output = game.Play(Game.Continue + "wait 10\n" + Game.Ride("GoToJob") + "click JobsMenu.applyButtonPressed\nshow JobsMenu\nclick JobsMenu.leaveButton\nwait 15\nmouse Door\nwait 6\nclick JobsMenu.applyButtonPressed\nwait 60\nshow Popup", editor: true);
		Assert.Equal("CAFE ASSISTANT", Game.Field(output, "JobsMenu", "jobTitleText"));
		Assert.Equal("It's too early for your shift, you can only be up to an hour early...", Game.Field(output, "JobsMenu", "theDescriptionText"));
		Assert.Equal("JOB", Game.Field(output, "Popup", "theType"));
		Assert.StartsWith("You ", Game.Field(output, "Popup", "theBodyText"));
	}

	[Fact]
	public void WalkingToTheFarDayLabourPickUpPointLateInTheMorningIsTooLate() {
		using Game game = new Game().Begun();
		// DayLabourBillboard picks this popup when TimeManager.hours has reached
		// DayLabourManager.CLOSED_HOUR by the time the player is less than 2 units away
		// horizontally.
		string output = game.Play(Game.Continue + "wait 45\nmouse DayLabourBillboard\nwait 100\nshow Popup");
		// Setting off at half past nine, the player walks for some five hours and comes after the truck has gone.
		Assert.Equal("DAY_LABOUR_TOO_LATE", Game.Field(output, "Popup", "theType"));
	}

	[Fact]
	public void AVendingMachineSellsItsDrinkForItsPrice() {
		using Game game = new Game().Begun();
		string output = game.Play(Game.Continue + "mouse StreetVendor\nwait 20\nshow VendorMenu\nclick VendorMenu.buy\nwait 2\nshow Tramp\nclick VendorMenu.leaveButton\nwait 3\nclick TimeManager.activatePauseMenu\nwait 2\nshow InventoryButton");
		// Parsed with the invariant culture so that a dot decimal reads the same in any locale; a
		// price of 1.5 must leave "£ 3.50" from the £5 start.
		float price = float.Parse(Game.Field(output, "VendorMenu", "price"), System.Globalization.CultureInfo.InvariantCulture);
		Assert.Equal("£ " + (5 - price).ToString("F2"), Game.Field(output, "Tramp", "cashText"));
		// The bought item's shown name, with underscores for spaces, must be the item in the
		// inventory slot, so "A B" matches "A_B".
		Assert.Equal(Game.Field(output, "VendorMenu", "itemText").Replace(' ', '_'), Game.Field(output, "InventoryButton", "theItem"));
	}

	[Fact]
	public void AGoodWorkerEarnsAWorkBuffThatTheJobsTabShows() {
		// After each shift the player waits for the night at a bus stop, so that the morning's bus takes him in time.
		string shift = StartShift + "wait 60\nclick Popup.ResumeButton\nwait 3\nclick Popup.ResumeButton\nwait 2\nclick JobsMenu.leaveButton\nwait 5\n" + Game.AtBusStop + "click BusManager.Hide\nwait 2\n";
		using Game game = new Game().Begun();
		// Sets the cafe job, then plays the shift-and-night pattern four times before reading the
		// Jobs tab.
		string output = game.Play(Game.Continue + "key J\nwait 8\n" + string.Concat(System.Linq.Enumerable.Repeat(shift + Game.Night + "key Q\n", 4))
			+ "click TimeManager.activatePauseMenu\nwait 2\nclick PauseMenu.SwitchToJobsMenu\nwait 1\nshow WorkBuffIcon", editor: true);
		string buff = Game.Field(output, "WorkBuffIcon", "buff");
		Assert.Equal("PUNCTUAL", buff);
		// WorkBuffIcon.Setup writes the buff name with spaces for underscores, which gives the
		// expected label.
		Assert.Equal(buff.Replace('_', ' '), Game.Field(output, "WorkBuffIcon", "theText"));
	}

	[Fact]
	public void StudyingAtTheLibraryRaisesStudyButACardNeedsAnAddress() {
		using Game game = new Game().Begun();
		// RentBook without an address only sets the refusal. After buy and 40 seconds, study is
		// above 0 and the menu sends a player without a card out.
		string output = game.Play(Game.Continue + "wait 30\n" + Game.Ride("GoToRecycling") + "click LibraryMenu.RentBook\nshow LibraryMenu\nclick LibraryMenu.buy\nwait 40\nshow LibraryMenu\nshow Tramp");
		Assert.Equal("You need an address before you can get a library card", Game.Field(Game.Before(output, "LibraryMenu"), "LibraryMenu", "theText"));
		Assert.True(int.Parse(Game.Field(output, "Tramp", "studyText")) > 0);
		Assert.Equal("Sorry, you'll need a library card to stay in here longer...", Game.Field(output, "LibraryMenu", "theText"));
	}

	// Goes to the job centre, leaves and comes back to start the shift.
	static readonly string StartShift = Game.Ride("GoToJob") + "click JobsMenu.leaveButton\nwait 15\nmouse Door\nwait 6\nclick JobsMenu.applyButtonPressed\n";

	// With a cafe job (key J), waits, then starts the shift.
	static string ToShift(int wait) => Game.Continue + "key J\nwait " + wait + "\n" + StartShift;

	[Fact]
	public void AJobEventCanSendThePlayerHomeEarlyWithoutPay() {
		using Game game = new Game().Begun();
		// The 4.6-second wait before the shift leads to CAFE_LEAVE_EARLY, and Yes answers its
		// popup before the final reports.
		string output = game.Play(Game.Continue + "key J\nwait 4.6\n" + StartShift + "wait 30\nclick Popup.YesButton\nwait 30\nshow Popup\nshow JobsMenu\nshow Tramp", editor: true);
		Assert.Equal("JOB_EVENT", Game.Field(output, "Popup", "theType"));
		Assert.Equal("CAFE_LEAVE_EARLY", Game.Field(output, "JobsMenu", "currentJobEvent"));
		Assert.Equal("£ 204.00", Game.Field(output, "Tramp", "cashText"));
		// The cafe's event is one of three by chance: a shift started a little earlier breaks a plate.
		using Game plate = new Game().Begun();
		// Only the wait differs, 4.2 against 4.6 seconds, and no popup is answered.
		output = plate.Play(Game.Continue + "key J\nwait 4.2\n" + StartShift + "wait 30\nshow JobsMenu", editor: true);
		Assert.Equal("CAFE_BREAK_PLATE", Game.Field(output, "JobsMenu", "currentJobEvent"));
	}

	[Fact]
	public void MissingTheStartOfTheShiftEarnsAWarning() {
		using Game game = new Game().Begun();
		// With the cafe job set and 50 idle seconds, the shift starts without the player.
		string output = game.Play(Game.Continue + "key J\nwait 50\nshow Popup\nshow GameManager", editor: true);
		Assert.Equal("You failed to arrive to work on time.", Game.Field(output, "Popup", "theBodyText"));
		Assert.Equal("1", Game.Field(output, "GameManager", "workWarningsRecieved"));
	}
}
