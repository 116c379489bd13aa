/*
 * Tests of day time, nights, saving, health, perks and city events drive a game through text
 * scripts of wait, click, key, mouse and show commands. Each Play call returns text output, and
 * Game.Field reads one field of a shown object from it. Tests that compare a value before and
 * after read the earlier show through Game.Before and the later one from the whole output. Each
 * game is disposed by its using declaration, and a second Play on the same game continues from the
 * first.
 */
using System;
using System.Linq;
using Xunit;

// Time, nights, saving and loading, health, perks, progression and city events (jobs J78-J95).
public class TimeTests {
	// A city event raised with the editor's key G, and its popup dismissed.
	const string CityEvent = "key G\nwait 2\nclick Popup.ResumeButton\nwait 1\n";
	// The level texts of the pause menu's city tab, one for each city event.
	static readonly string[] CityLevels = { "policeFundingLevelText", "welfareLevelText", "antiBenchesLevelText", "wasteDisposalLevelText", "inflationLevelText", "tabloidSlurLevelText", "pestLevelText" };

	[Fact]
	public void QuittingSavesTheRunAndContinuingRestoresIt() {
		using Game game = new Game().Begun();
		// The first Play ends by quitting with a save, so the second Play's Continue must load
		// that run.
		game.Play(Game.Continue + "key Q\nwait 2\n" + Game.QuitSaving, editor: true);
		string output = game.Play(Game.Continue + "show Tramp");
		// The cash read after continuing must be the value the run was saved with.
		Assert.Equal("£ 15.00", Game.Field(output, "Tramp", "cashText"));
	}

	[Fact]
	public void TheDayEndsInANightEventAndTheNextDayBegins() {
		using Game game = new Game().Begun();
		// The wait of 460 runs out the day so the night event shows; after it is dismissed, 30
		// more waits reach the next day's first period.
		string output = game.Play(Game.Continue + "wait 460\nshow NightEvent\nclick NightEvent.resumeButton\nwait 30\nshow TimeManager\nshow GameManager");
		Assert.Equal("Another  day  is  over...", Game.Field(output, "NightEvent", "titleText"));
		Assert.Equal("1", Game.Field(output, "GameManager", "dayCount"));
		Assert.Equal("RUSH HOUR", Game.Field(output, "TimeManager", "theDayTimeText"));
	}

	[Fact]
	public void ACityEventRaisesItsLevelOnTheCityTabWhichTheNextOpeningOfThePauseMenuShowsAfresh() {
		// Each use raises one city event and then opens the pause menu, which starts on its
		// default tab.
		const string cityEvent = CityEvent + "click TimeManager.activatePauseMenu\nwait 2\n";
		using Game game = new Game().Begun();
		string output = game.Play(Game.Continue + cityEvent + "click PauseMenu.SwitchToCityMenu\nwait 1\nclick CityMenu.HoverWelfare\nshow CityMenu\nclick PauseMenu.leaveButton\nwait 2\n" + cityEvent + "show CityMenu", editor: true);
		// The part before the last CityMenu show holds the first show, after only one event.
		string first = Game.Before(output, "CityMenu");
		// After the first event, only welfare is at level 1.
		Assert.All(CityLevels, level => Assert.Equal(level == "welfareLevelText" ? "Lv 1" : "Lv 0", Game.Field(first, "CityMenu", level)));
		Assert.Equal("The city has made cuts to welfare, resulting in less charity events in shelters...", Game.Field(first, "CityMenu", "descriptionText"));
		// The second event raises inflation. The last show must contain that new level, read when
		// the menu is opened again.
		Assert.All(CityLevels, level => Assert.Equal(level == "welfareLevelText" || level == "inflationLevelText" ? "Lv 1" : "Lv 0", Game.Field(output, "CityMenu", level)));
	}

	[Fact]
	public void TheFirstCityEventAfterALoadPassesOverTheEventsAtTheirTopLevel() {
		using Game game = new Game().Begun();
		// Twenty events are raised and the run is saved before the game is continued.
		game.Play(Game.Continue + string.Concat(Enumerable.Repeat(CityEvent, 20)) + Game.QuitSaving, editor: true);
		string output = game.Play(Game.Continue + CityEvent + "click TimeManager.activatePauseMenu\nwait 2\nclick PauseMenu.SwitchToCityMenu\nwait 1\nshow CityMenu", editor: true);
		// Every level must read Lv 3 after the load and one more event.
		Assert.All(CityLevels, level => Assert.Equal("Lv 3", Game.Field(output, "CityMenu", level)));
	}

	[Fact]
	public void AWomansPeriodStartsOnTheFifthDay() {
		using Game game = new Game();
		// The new run toggles the gender before picking the character, then seven nights are run
		// before the second show.
		string output = game.Play(Game.NewRun.Replace("click CharacterSelectorMenu.SelectPoverty\n", "click CharacterSelectorMenu.ToggleGender\nclick CharacterSelectorMenu.SelectPoverty\n")
			+ Game.SkipIntro + "show GameManager\n" + string.Concat(Enumerable.Repeat(Game.Night, 7)) + "show GameManager", editor: true);
		// At the first show, before any nights, no period is pending.
		Assert.Equal("False", Game.Field(Game.Before(output, "GameManager"), "GameManager", "periodNeedsHandling"));
		Assert.Equal("True", Game.Field(output, "GameManager", "periodNeedsHandling"));
	}

	[Fact]
	public void BeggingPointsOfferAChoiceOfPerksAndTheChosenOneCounts() {
		using Game game = new Game().Begun();
		// Five presses of R earn begging points, and the first of the offered perks is chosen.
		string output = game.Play(Game.Continue + "key R\nkey R\nkey R\nkey R\nkey R\nwait 3\nshow Popup\nshow PerkChooser\nclick PerkChooser.Choice1\nwait 3\nclick TimeManager.activatePauseMenu\nwait 2\nshow PauseMenu", editor: true);
		Assert.Equal("PERK_CHOICE", Game.Field(output, "Popup", "theType"));
		Assert.Equal("BEGGING - 1/10", Game.Field(output, "PerkChooser", "categoryText"));
		// The chosen perk is counted as one of 129.
		Assert.Equal("1/129", Game.Field(output, "PauseMenu", "perkCountText"));
	}

	[Fact]
	public void FastForwardingRunsTheClockFasterUntilSlowedAgain() {
		using Game game = new Game().Begun();
		string output = game.Play(Game.Continue + "show TimeManager\nclick TimeManager.FastForwardTime\nwait 3\nshow TimeManager\nclick TimeManager.SlowTime\nwait 3\nshow TimeManager");
		// Splitting on the object header and skipping the text before the first show leaves one
		// piece per show. The header is put back so Field can find the object.
		string[] shows = output.Split("TimeManager\n").Skip(1).Select(show => Game.Field("TimeManager\n" + show, "TimeManager", "timeText")).ToArray();
		// Each clock text becomes minutes of the day; for example, 08:00 gives 480.
		int[] minutes = shows.Select(time => System.DateTime.Parse(time, System.Globalization.CultureInfo.InvariantCulture)).Select(t => t.Hour * 60 + t.Minute).ToArray();
		// With shows at 480, 500 and 503 minutes, the fast span of 20 exceeds 3 times the slow
		// span of 3. The message lists the raw times if the check fails.
		Assert.True(minutes[1] - minutes[0] > 3 * (minutes[2] - minutes[1]), string.Join(", ", shows));
	}

	[Fact]
	public void WinterComesAfterTheFourthDayAndNightsOutInTheColdMakeThePlayerIll() {
		using Game game = new Game().Begun();
		// The first show follows four nights and the second a fifth. Two more nights after
		// pressing T end in winter mornings, then the sick icon and its popup are shown.
		string output = game.Play(Game.Continue + string.Concat(Enumerable.Repeat(Game.Night, 4)) + "show GameManager\n" + Game.Night + "show GameManager\nwait 17\n"
			+ string.Concat(Enumerable.Repeat("key T\n" + Game.WinterMorning, 2)) + "show StatIcon SICK\nshow Popup", editor: true);
		Assert.Equal("True", Game.Field(output, "GameManager", "isWinter"));
		// Winter had not begun at the earlier show.
		Assert.Equal("False", Game.Field(Game.Before(output, "GameManager"), "GameManager", "isWinter"));
		Assert.Equal("SICK", Game.Field(output, "StatIcon", "thisType"));
		Assert.Equal("Sleeping outside in the cold weather has made you ill.", Game.Field(output, "Popup", "theBodyText"));
	}

	[Fact]
	public void ARainyDayShowsTheRainIconTheHungryPlayerOutsideGrowsSadderAndAStatusIconTellsWhatItDoes() {
		using Game game = new Game().Begun();
		// The fourth day, after a third spent in the street, is rainy from its morning.
		string output = game.Play(Game.Continue + Game.Night + Game.Night + string.Concat(Enumerable.Repeat("wait 10\n", 17)) + Game.Night
			+ "wait 5\nshow Tramp\nwait 30\nshow StatIcon RAIN\nshow Tramp\nmouse StatIcon\nwait 1\nshow Tooltip", editor: true);
		Assert.Equal("RAIN", Game.Field(output, "StatIcon", "thisType"));
		// Happiness read after the 30 waits must be lower than it was 5 waits into the morning.
		Assert.True(int.Parse(Game.Field(output, "Tramp", "happyText")) < int.Parse(Game.Field(Game.Before(output, "Tramp"), "Tramp", "happyText")));
		// The first icon, which tells what it does when the mouse is over it.
		Assert.Equal("You are starving. Happiness is decreasing rapidly!", Game.Field(output, "Tooltip", "theTipText"));
	}

	[Fact]
	public void FiveNightsInARowAtTheShelterGiveResidencyAndTheThirdAsksAQuestionWhoseAnswerTellsTheNight() {
		// Each night waits out the day, rides to the shelter and rests there until the night
		// event.
		string toBed = "wait 140\n" + Game.Ride("GoToShelter") + "click ShelterMenu.restButton\nwait 41\n";
		const string popups = "click Popup.ResumeButton\nwait 2\nclick Popup.ResumeButton\nwait 2\nclick Popup.ResumeButton\nwait 2\n";
		const string morning = "click NightEvent.resumeButton\nwait 15\n" + popups;
		// The third night in a row ends showing the question before it is answered.
		string question = Game.Continue + toBed + morning + toBed + morning + toBed + "show Tramp\nshow NightEvent\n";
		// Answering takes the button name and shows the event and the Tramp after the reply.
		Func<string, string> answer = button => "wait 1\nclick NightEvent." + button + "\nwait 5\nshow NightEvent\nclick NightEvent.resumeButton\nwait 3\nshow Tramp\n";
		using Game game = new Game().Begun(), refusing = new Game().Begun();
		// After the yes answer, two more shelter nights make five in a row.
		string output = game.Play(question + answer("yesButton") + "wait 12\n" + popups + toBed + morning + toBed + morning + "show GameManager");
		Assert.Equal("True", Game.Field(Game.Before(output, "NightEvent"), "NightEvent", "choiceActive"));
		Assert.EndsWith("Will you?", Game.Field(Game.Before(output, "NightEvent"), "NightEvent", "bodyText"));
		Assert.Equal("He comes back and shares his biscuits with you.", Game.Field(output, "NightEvent", "bodyText"));
		// The yes answer must add exactly 3 happiness.
		Assert.Equal(int.Parse(Game.Field(Game.Before(output, "Tramp"), "Tramp", "happyText")) + 3, int.Parse(Game.Field(output, "Tramp", "happyText")));
		Assert.Equal("5", Game.Field(output, "GameManager", "residencyDayCount"));
		Assert.Equal("True", Game.Field(output, "GameManager", "hasResidency"));
		// The answer no brings nothing.
		output = refusing.Play(question + answer("noButton"));
		Assert.Equal("He takes his bag with him.", Game.Field(output, "NightEvent", "bodyText"));
		// With no, happiness must be unchanged.
		Assert.Equal(Game.Field(Game.Before(output, "Tramp"), "Tramp", "happyText"), Game.Field(output, "Tramp", "happyText"));
	}
}
