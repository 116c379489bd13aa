/*
 * Checks street earning by playing scripted runs and reading the fields they show: bins,
 * recycling, begging, payphone change, busking, litter, benches, magazines and selling papers. All
 * but the first test continue a run saved by Game.Begun, in which the player starts with £5.00, as
 * the cash assertions bear out. A bus ride costs £1. Cash comes back as text like £ 4.70 and is
 * compared exactly.
 */
using Xunit;

// Street income: begging, busking, papers, scrap and bins (jobs J23-J32).
public class IncomeTests {
	[Fact]
	public void ClickingABinWalksThePlayerThereAndSearchesIt() {
		using Game game = new Game();
		// This test plays a new run with no saved game: clicking a bin after the intro walks
		// there, marks the day's search and shows the TRASH popup.
		string output = game.Play(Game.NewRun + Game.SkipIntro + "mouse Trash\nwait 25\nshow Tramp\nshow Popup");
		Assert.Equal("True", Game.Field(output, "Tramp", "searchedTrashToday"));
		Assert.Equal("TRASH", Game.Field(output, "Popup", "theTitleText"));
	}

	[Fact]
	public void RecyclingScrapPaysSevenPenceAPiece() {
		using Game game = new Game().Begun();
		// Five presses of key H give ten pieces, as the menu text says. At 7p each that is £0.70,
		// and added to the £4.00 left after the bus it makes £4.70.
		string output = game.Play(Game.Continue + "key H\nkey H\nkey H\nkey H\nkey H\n" + Game.Ride("GoToRecyclingCentre") + "show TrashMenu\nclick TrashMenu.buy\nwait 2\nshow Tramp\nshow TrashMenu", editor: true);
		Assert.Equal("You have 10 pieces to recycle, so that's... £0.70", Game.Field(Game.Before(output, "TrashMenu"), "TrashMenu", "theText"));
		Assert.Equal("£ 4.70", Game.Field(output, "Tramp", "cashText"));
		Assert.Equal("Thanks for doing your part", Game.Field(output, "TrashMenu", "theText"));
	}

	[Fact]
	public void ClickingAPasserByMakesThePlayerBegAndAfterSomeBegsOneAsksWhyAndAnAnswerItDoesNotBelieveBringsNothing() {
		using Game game = new Game().Begun();
		// Nine begs, each followed by a five-second pause, bring a passer-by's question. The
		// ChoiceBubble answer is not believed, so the cash shown before and after it is the same.
		string output = game.Play(Game.Continue + "wait 140\n" + string.Concat(System.Linq.Enumerable.Repeat("mouse Person\nwait 3\nwait 2\n", 9))
			+ "show Tramp\nmouse ChoiceBubble\nwait 2\nshow MessageBubble\nwait 3\nshow Tramp");
		Assert.Equal("True", Game.Field(output, "Tramp", "beggedToday"));
		Assert.Equal("I don't believe you.", Game.Field(output, "MessageBubble", "theText"));
		Assert.Equal(Game.Field(Game.Before(output, "Tramp"), "Tramp", "cashText"), Game.Field(output, "Tramp", "cashText"));
	}

	[Fact]
	public void SearchingAPayphoneTakesWhatChangeItHoldsOnce() {
		using Game game = new Game().Begun();
		// The payphone by the estate agent's, a few blocks past the bank, holds some change today; the bus there costs £1.
		string output = game.Play(Game.Continue + Game.Bus("GoToBank") + "mouse Block1\nwait 45\nclick HouseMenu.leaveButton\nwait 3\nmouse PayPhone\nwait 16\nshow PayPhone\nclick PayphoneMenu.SearchPhone\nwait 3\nshow Tramp\nshow PayPhone\n"
			+ "click PayphoneMenu.SearchPhone\nwait 3\nshow Tramp");
		// The change is read from the show before searching. If it held 0.35, cash would read £
		// 4.35 after the first search, and the second search, with the phone now at 0, leaves the
		// cash unchanged.
		float change = float.Parse(Game.Field(Game.Before(output, "PayPhone"), "PayPhone", "currentChangeAmount"), System.Globalization.CultureInfo.InvariantCulture);
		Assert.True(change > 0);
		Assert.Equal("£ " + (4 + change).ToString("F2"), Game.Field(Game.Before(output, "Tramp"), "Tramp", "cashText"));
		Assert.Equal("0", Game.Field(output, "PayPhone", "currentChangeAmount"));
		Assert.Equal("£ " + (4 + change).ToString("F2"), Game.Field(output, "Tramp", "cashText"));
	}

	[Fact]
	public void HittingEveryBuskingNoteRaisesTheMultiplierAndPays() {
		using Game game = new Game().Begun();
		// After key B, the script clicks the notes fifty times, half a second apart. Hitting them
		// raises the multiplier to X 2, and any pay moves the cash off its starting £5.00.
		string output = game.Play(Game.Continue + "key B\nwait 2\n" + string.Concat(System.Linq.Enumerable.Repeat("mouse MusicNote\nwait 0.5\n", 50)) + "show Tramp", editor: true);
		Assert.Equal("X 2", Game.Field(output, "Tramp", "buskingMultiText"));
		Assert.NotEqual("£ 5.00", Game.Field(output, "Tramp", "cashText"));
	}

	[Fact]
	public void ClickingLitterThatIsScrapPutsItInTheBag() {
		using Game game = new Game().Begun();
		string output = game.Play(Game.Continue + "mouse RandomDecor\nwait 50\nclick TimeManager.activatePauseMenu\nwait 2\nshow InventoryButton");
		Assert.Equal("TRASH", Game.Field(output, "InventoryButton", "theItem"));
	}

	[Fact]
	public void LyingOnABenchPassesTheHoursThere() {
		using Game game = new Game().Begun();
		string output = game.Play(Game.Continue + "mouse Bench\nwait 75\nshow Popup\nclick Popup.YesButton\nwait 5\nshow Tramp\nwait 30\nshow Tramp");
		Assert.Equal("BENCH", Game.Field(output, "Popup", "theType"));
		Assert.Equal("True", Game.Field(output, "Tramp", "isOnBench"));
		// benchHours is shown twice, thirty seconds apart, and must grow while the player lies
		// there.
		Assert.True(int.Parse(Game.Field(output, "Tramp", "benchHours")) > int.Parse(Game.Field(Game.Before(output, "Tramp"), "Tramp", "benchHours")));
	}

	[Fact]
	public void ReadingAMagazineFromTheBagTeachesSomethingAboutLife() {
		using Game game = new Game().Begun();
		string output = game.Play(Game.Continue + "key Q\nwait 2\nclick TimeManager.activatePauseMenu\nwait 2\nshow InventoryButton\nclick InventoryButton.Click\nwait 3\nshow Popup", editor: true);
		// After key Q the shown bag slot holds a magazine, and clicking it brings the
		// MAGAZINE_REWARD popup.
		Assert.Equal("MAGAZINE", Game.Field(output, "InventoryButton", "theItem"));
		Assert.Equal("MAGAZINE_REWARD", Game.Field(output, "Popup", "theType"));
	}

	static readonly string ToJobCentre = Game.Ride("GoToJob");

	[Fact]
	public void TheDailyIssueVendorBuysPapersAtTheJobCentreAndSellsThemToPeople() {
		using Game game = new Game().Begun();
		// The first visit applies once. After a night and key Q, the second visit shows the vendor
		// job and applies twice. The papers are then taken from the bag and offered to five
		// passers-by until none are left, ending with £24.00.
		string output = game.Play(Game.Continue + "key Q\nwait 7\n" + ToJobCentre + "click JobsMenu.applyButtonPressed\nwait 2\nclick JobsMenu.leaveButton\nwait 3\n"
			+ Game.Night + "wait 3\nkey Q\n" + ToJobCentre + "wait 2\nshow JobsMenu\nclick JobsMenu.applyButtonPressed\nclick JobsMenu.applyButtonPressed\nclick JobsMenu.leaveButton\nwait 5\n"
			+ Game.Bus("GoToShelter") + "click TimeManager.activatePauseMenu\nwait 2\nclick InventoryButton.Click PAPERS\nwait 3\n"
			+ string.Concat(System.Linq.Enumerable.Repeat("mouse Person\nwait 9\n", 5)) + "show papersCanvas\nshow Tramp", editor: true);
		Assert.Equal("THE DAILY ISSUE", Game.Field(output, "JobsMenu", "jobTitleText"));
		Assert.Equal("Papers left: 0", Game.Field(output, "papersCanvas", "paperCountText"));
		Assert.Equal("£ 24.00", Game.Field(output, "Tramp", "cashText"));
	}
}
