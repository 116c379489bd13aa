using Xunit;

// Title screen, a new run, the city, the intro and the first day (jobs J01-J14), and its birds (J106).
public class StartTests {
	[Fact]
	public void NewRunGoesFromTheTitleIntoTheCityAsTheChosenStory() {
		using Game game = new Game();
		// A mistyped command is reported, and the commands after it still play.
		string output = game.Play("wait soon\nkey Nope\n" + Game.NewRun + "show Tramp\nshow ProgressionManager");
		Assert.Contains("bad seconds soon\nunknown key Nope\n", output);
		Assert.Equal("£ 5.00", Game.Field(output, "Tramp", "cashText"));
		Assert.Equal("POVERTY", Game.Field(output, "ProgressionManager", "currentCharacterClass"));
	}

	[Fact]
	public void TheIntroEndsInTheFirstDayWithTheClockAndHungerRunning() {
		using Game game = new Game();
		string output = game.Play(Game.NewRun + "show Tramp\n" + Game.SkipIntro + "show Tramp\nshow TimeManager");
		Assert.Equal("True", Game.Field(output, "Tramp", "canMove"));
		Assert.True(float.Parse(Game.Field(output, "Tramp", "hunger")) < 100);
		Assert.NotEqual("7:00AM", Game.Field(output, "TimeManager", "timeText"));
	}

	[Fact]
	public void ALockedStoryCannotBeChosenAndTheGenderCycles() {
		using Game game = new Game();
		string output = game.Play("wait 7\nmouse Manager\nwait 2\nclick Manager.BeginGame\nwait 2\nclick CharacterSelectorMenu.SelectVeteran\nclick CharacterSelectorMenu.ToggleGender\nclick CharacterSelectorMenu.ToggleGender\nwait 1\nshow ProgressionManager");
		Assert.Equal("POVERTY", Game.Field(output, "ProgressionManager", "currentCharacterClass"));
		Assert.Equal("TRANS", Game.Field(output, "ProgressionManager", "currentGender"));
	}

	[Fact]
	public void AFastStartChosenInTheTitlesOptionsLetsTheNewRunBeginAtOnce() {
		using Game game = new Game();
		string output = game.Play("wait 7\nmouse Manager\nwait 2\nclick Manager.OptionsButton\nwait 1\nclick fastStartToggle.set_isOn True\nclick Manager.CloseOptions\nwait 1\n"
			+ Game.NewRun.Substring("wait 7\nmouse Manager\nwait 2\n".Length) + "wait 30\nshow Tramp\nclick TimeManager.activatePauseMenu\nwait 2\nshow PauseMenu");
		Assert.Equal("True", Game.Field(output, "Tramp", "canMove"));
		Assert.Contains("\nPauseMenu\n", output);
	}

	[Fact]
	public void TheRealityLevelCannotRiseAboveTheHighestUnlockedForTheStory() {
		using Game game = new Game();
		string output = game.Play("wait 7\nmouse Manager\nwait 2\nclick Manager.BeginGame\nwait 2\nclick Manager.RealityUpButton\nclick Manager.RealityUpButton\nclick Manager.RealityUpButton\nshow Manager");
		Assert.Equal("REALITY LEVEL 0", Game.Field(output, "Manager", "realityLevelNumberText"));
	}

	[Fact]
	public void TheMouseModeChosenInTheOptionsIsKeptForTheNextStart() {
		using Game game = new Game();
		game.Play("wait 7\nmouse Manager\nwait 2\nclick Manager.OptionsButton\nwait 1\nclick SettingsManager.MouseModeButton\nwait 1\nclick Manager.CloseOptions\nwait 1");
		string output = game.Play("wait 2\nshow SettingsManager");
		Assert.Equal("R-CLICK MOVE", Game.Field(output, "SettingsManager", "mouseModeButtonText"));
	}

	[Fact]
	public void ABirdPeckingInTheStreetFliesOffWhenThePlayerWalksUpToIt() {
		using Game game = new Game().Begun();
		// A bird pecks some eight steps to the right of the start, on the player's way to the bench.
		string output = game.Play(Game.Continue + "wait 5\nshow Bird STATE_PECKING\nmouse Bench\nwait 3\nshow Bird STATE_FLYING_UP");
		Assert.Equal("STATE_PECKING", Game.Field(Game.Before(output, "Bird"), "Bird", "currentState"));
		Assert.Equal("STATE_FLYING_UP", Game.Field(output, "Bird", "currentState"));
	}

	[Fact]
	public void TheCityIsGeneratedWithItsBuildingsStreetsAndPeople() {
		using Game game = new Game().Begun();
		string output = game.Play(Game.Continue + Game.Bus("GoToShelter") + Game.Bus("GoToJob") + Game.Bus("GoToToilet") + "show Trash\nshow Bench\nshow StreetSign\nshow Person");
		Assert.DoesNotContain("NO BUILDING OF THIS TYPE EXISTS!", output);
		Assert.DoesNotContain("no active", output);
		Assert.Matches(@"theText: \w+  (St|Rd)", output);
	}

	[Fact]
	public void TheManInTheStreetOffersTheTutorialAndGivesItsFirstTip() {
		using Game game = new Game();
		string output = game.Play(Game.NewRun + Game.SkipIntro + "mouse TutorialManager\nwait 2\nshow Popup\nclick Popup.YesButton\nwait 2\nshow Popup");
		Assert.Equal("TUTORIAL?", Game.Field(Game.Before(output, "Popup"), "Popup", "theTitleText"));
		Assert.StartsWith("First off, ya need to know where to get food.", Game.Field(output, "Popup", "theBodyText"));
	}

	[Fact]
	public void TheTitleShowsTheLevelAndStartingANewRunTakesTwoClicksAndBeginsAfresh() {
		using Game game = new Game().Begun();
		string output = game.Play("wait 7\nmouse Manager\nwait 2\nshow unlockImage\nshow Manager\nclick Manager.BeginGameNew\nshow Manager\nclick Manager.BeginGameNew\nwait 2\nclick CharacterSelectorMenu.SelectPoverty\nclick Manager.BeginGame\nwait 3\nshow GameManager");
		Assert.Equal("Lv 1", Game.Field(output, "Manager", "playerLevelText"));
		// The first of the next level's unlocks is its item, the radio; the bar follows it.
		Assert.Equal("RADIO", Game.Field(output, "Image", "sprite"));
		Assert.Equal("0/100 XP", Game.Field(output, "Manager", "playerXPText"));
		Assert.Equal("REALLY START A NEW RUN?", Game.Field(output, "Manager", "abandonGameText"));
		Assert.Equal("True", Game.Field(output, "GameManager", "isFreshSave"));
	}

	[Fact]
	public void EscapeOnTheTitleQuitsTheGame() {
		using Game game = new Game();
		string output = game.Play("wait 7\nkey Escape\nshow Manager");
		Assert.DoesNotContain("Manager\n", output);
	}

	[Fact]
	public void SurvivingTwelveDaysUnlocksTheVeteranWhoStartsANewRunWithSevenPoundsAndHisMaladies() {
		using Game game = new Game().Begun();
		string output = game.Play(Game.Continue + string.Concat(System.Linq.Enumerable.Repeat(Game.Night, 17)) + "show ProgressionManager", editor: true);
		Assert.Equal("True", Game.Field(output, "ProgressionManager", "veteranUnlocked"));
		output = game.Play("wait 7\nmouse Manager\nwait 2\nclick Manager.BeginGameNew\nclick Manager.BeginGameNew\nwait 2\nclick CharacterSelectorMenu.SelectVeteran\nclick Manager.BeginGame\nwait 5\nshow Tramp\nshow ProgressionManager\n"
			+ Game.SkipIntro + "click TimeManager.activatePauseMenu\nwait 2\nclick PauseMenu.SwitchToMaladyMenu\nclick PTSD.SetText\nshow MaladyManager\nclick PTSD.ResetText\nshow MaladyManager");
		Assert.Equal("VETERAN", Game.Field(output, "ProgressionManager", "currentCharacterClass"));
		Assert.Equal("£ 7.00", Game.Field(output, "Tramp", "cashText"));
		Assert.StartsWith("PTSD: ", Game.Field(Game.Before(output, "MaladyManager"), "MaladyManager", "descriptionText"));
		Assert.Equal("Hover over a malady for info", Game.Field(output, "MaladyManager", "descriptionText"));
	}

	[Fact]
	public void AfterARunOfMoreThanFiveDaysTheManInTheStreetGivesAStartBonus() {
		using Game game = new Game().Begun();
		game.Play(Game.Continue + string.Concat(System.Linq.Enumerable.Repeat(Game.Night, 7)) + Game.QuitSaving, editor: true);
		string output = game.Play("wait 7\nmouse Manager\nwait 2\nclick Manager.BeginGameNew\nclick Manager.BeginGameNew\nwait 2\nclick CharacterSelectorMenu.SelectPoverty\nclick Manager.BeginGame\nwait 3\n" + Game.SkipIntro + "mouse TutorialManager\nwait 2\nshow Popup\nclick StartBonus.ButtonPress 0\nwait 2\nclick TimeManager.activatePauseMenu\nwait 2\nshow InventoryButton\nshow GameManager");
		Assert.Equal("START_BONUS", Game.Field(output, "Popup", "theType"));
		Assert.Equal("True", Game.Field(output, "GameManager", "startBonusDone"));
	}
}
