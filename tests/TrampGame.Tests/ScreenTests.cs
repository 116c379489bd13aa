/*
 * Plays scripts against the game and checks what its screens show: the thoughts bubble, editor
 * keys, bag and special inventory lists, the pause menu's main menu, jobs, options and reset
 * paths, speech bubbles, audio volumes and sunbeams. Each script's output is searched for named
 * fields of shown objects. Tests that compare two states show the same object twice and read the
 * earlier show apart from the later one. One Game can play more than one script, and a later
 * script continues from what an earlier one left.
 */
using Xunit;

// The pause menu, popups, HUD, audio, decor and the editor keys (jobs J96-J101, J105-J108).
public class ScreenTests {
	[Fact]
	public void TheHudsThoughtsButtonMakesThePlayerSayWhatIsOnHisMindInTheStreet() {
		using Game game = new Game().Begun();
		string output = game.Play(Game.Continue + "wait 5\nclick PauseMenu.ThoughtsAndFeelings\nwait 2\nshow MessageBubble");
		Assert.Equal("I miss my family...", Game.Field(output, "MessageBubble", "theText"));
	}

	[Fact]
	public void EditorKeysWorkOnlyInTheEditor() {
		// The same script is played once without editor mode and once with it, so any change in
		// hasResidency comes from editor mode alone.
		const string keys = Game.Continue + "key R\nkey G\nwait 2\nshow GameManager\nshow Popup";
		using Game game = new Game().Begun();
		// Without editor mode the keys must leave hasResidency false.
		Assert.Equal("False", Game.Field(game.Play(keys), "GameManager", "hasResidency"));
		string output = game.Play(keys, editor: true);
		Assert.Equal("True", Game.Field(output, "GameManager", "hasResidency"));
		// Only the first line of the popup title is compared.
		Assert.Equal("- CITY EVENT -", Game.Field(output, "Popup", "theTitleText").Split('\n')[0]);
	}

	[Fact]
	public void TheBagShowsItsItemsAndTheSpecialInventoryThePermanentOnes() {
		using Game game = new Game().Begun();
		// InventoryButton is shown once in the bag and once more after switching to the special
		// inventory.
		string output = game.Play(Game.Continue + "key U\nwait 2\nclick TimeManager.activatePauseMenu\nwait 2\nshow InventoryButton\nclick PauseMenu.OpenSpecialInventory\nwait 1\nshow InventoryButton", editor: true);
		Assert.Equal("SANDWICH", Game.Field(Game.Before(output, "InventoryButton"), "InventoryButton", "theItem"));
		Assert.Equal("NEWCLOTHES", Game.Field(output, "InventoryButton", "theItem"));
	}

	[Fact]
	public void ThePauseMenusMainMenuButtonReturnsToTheTitle() {
		using Game game = new Game().Begun();
		string output = game.Play(Game.Continue + "click TimeManager.activatePauseMenu\nwait 2\nclick PauseMenu.MenuButton\nwait 1\nshow Popup\nclick Popup.YesButton\nwait 5\nshow Manager");
		Assert.Equal("RETURN TO MAIN MENU?", Game.Field(output, "Popup", "theTitleText"));
		Assert.Equal("Lv 1", Game.Field(output, "Manager", "playerLevelText"));
	}

	[Fact]
	public void PeopleSpeakInBubblesThatGoAway() {
		using Game game = new Game();
		// Four mouse moves over StartText lead into speech, followed by two MessageBubble shows
		// twenty waits apart: the first must still hold the greeting, and the last must find no
		// bubble left.
		string output = game.Play(Game.NewRun + "mouse StartText\nwait 6\nmouse StartText\nwait 6\nmouse StartText\nwait 6\nmouse StartText\nwait 20\nshow MessageBubble\nwait 20\nshow MessageBubble");
		Assert.Equal("Hey, you new out here?", Game.Field(output, "MessageBubble", "theText"));
		// Carriage returns are removed so the ending matches whichever line ending the output
		// uses.
		Assert.EndsWith("no active MessageBubble\n", output.Replace("\r", ""));
	}

	[Fact]
	public void TheJobsTabShowsThePlayersJob() {
		using Game game = new Game().Begun();
		string output = game.Play(Game.Continue + "key J\nclick TimeManager.activatePauseMenu\nwait 2\nclick PauseMenu.SwitchToJobsMenu\nwait 1\nshow JobInfoMenu", editor: true);
		Assert.Equal("CAFE ASSISTANT", Game.Field(output, "JobInfoMenu", "jobTitleText"));
		Assert.Equal("£3.00 per hour", Game.Field(output, "JobInfoMenu", "cashPerHourText"));
		Assert.Equal("START TIME: 10AM", Game.Field(output, "JobInfoMenu", "startTimeText"));
	}

	[Fact]
	public void TheMouseModeAndEatReminderChosenInThePauseMenuAreKeptForTheContinuedRun() {
		using Game game = new Game().Begun();
		// In the options, mouse mode is toggled once and the eat reminder is pressed once and
		// shown, pressed twice more and shown, and then pressed a fourth time before leaving and
		// quitting with a save.
		string output = game.Play(Game.Continue + "click TimeManager.activatePauseMenu\nwait 2\nclick PauseMenu.OptionsButton\nwait 2\nclick PauseMenu.MouseModeButton\nclick PauseMenu.EatReminderButton\nshow PauseMenu\n"
			+ "click PauseMenu.EatReminderButton\nclick PauseMenu.EatReminderButton\nshow PauseMenu\nclick PauseMenu.EatReminderButton\nclick PauseMenu.BackButton\nwait 2\nclick PauseMenu.leaveButton\nwait 2\n" + Game.QuitSaving);
		// The eat reminder's three settings come round again to the first.
		Assert.Equal("HIGHEST VALUE FOOD", Game.Field(Game.Before(output, "PauseMenu"), "PauseMenu", "eatReminderButtonText"));
		// Two more presses must move the reminder on to LOWEST VALUE FOOD, and the press made
		// before Back sets the value the saved run has to keep.
		Assert.Equal("LOWEST VALUE FOOD", Game.Field(output, "PauseMenu", "eatReminderButtonText"));
		// A fresh script continues the saved run and reopens the pause menu, so both settings must
		// have come through quitting.
		output = game.Play(Game.Continue + "click TimeManager.activatePauseMenu\nwait 2\nshow PauseMenu");
		Assert.Equal("R-CLICK MOVE", Game.Field(output, "PauseMenu", "mouseModeButtonText"));
		Assert.Equal("HIGHEST VALUE FOOD", Game.Field(output, "PauseMenu", "eatReminderButtonText"));
	}

	[Fact]
	public void ResettingFromThePauseMenuAsksTwiceAndLeavesNoRunToContinue() {
		using Game game = new Game().Begun();
		// ResetButton is clicked twice: the first click must change its text to the confirmation,
		// and the second must open a RESET popup whose yes leads back to the title.
		string output = game.Play(Game.Continue + "click TimeManager.activatePauseMenu\nwait 2\nclick PauseMenu.OptionsButton\nwait 1\nclick PauseMenu.ResetButton\nshow PauseMenu\nclick PauseMenu.ResetButton\nwait 1\nshow Popup\nclick Popup.YesButton\nwait 8\nshow Manager");
		Assert.Equal("REALLY RESET?!", Game.Field(output, "PauseMenu", "theResetText"));
		Assert.Equal("RESET", Game.Field(output, "Popup", "theType"));
		Assert.Equal("BEGIN", Game.Field(output, "Manager", "startGameText"));
	}

	[Fact]
	public void TheTitleMusicFadesInAndTheStreetsSoundsFallInsideABuilding() {
		using Game game = new Game().Begun();
		// One script shows theAudio on the title screen, theAmbience after continuing and again
		// after the ride to the recycling centre, and finally CarSound.
		string output = game.Play("wait 6\nshow theAudio\n" + Game.Continue + "show theAmbience\n" + Game.Ride("GoToRecyclingCentre") + "show theAmbience\nshow CarSound");
		string title = Game.Before(Game.Before(output, "AudioSource"), "AudioSource");
		Assert.Equal("menuMusic", Game.Field(Game.Before(title, "AudioSource"), "AudioSource", "clip"));
		Assert.Equal("True", Game.Field(Game.Before(title, "AudioSource"), "AudioSource", "isPlaying"));
		// Six waits after start, the title music's volume must still lie between 0.01 and 0.37.
		Assert.InRange(float.Parse(Game.Field(Game.Before(title, "AudioSource"), "AudioSource", "volume")), 0.01f, 0.37f);
		Assert.Equal("0.89", Game.Field(title, "AudioSource", "volume"));
		Assert.InRange(float.Parse(Game.Field(Game.Before(output, "AudioSource"), "AudioSource", "volume")), 0.32f, 0.33f);
		Assert.Equal("0.1", Game.Field(output, "AudioSource", "volume"));
	}

	[Fact]
	public void SunbeamsComeWithTheMorningAndGoAtNight() {
		using Game game = new Game().Begun();
		// SunbeamManager is shown after twenty waits, then again after key T and twenty more
		// waits.
		string output = game.Play(Game.Continue + "wait 20\nshow SunbeamManager\nkey T\nwait 20\nshow SunbeamManager", editor: true);
		Assert.Equal("24", Game.Field(Game.Before(output, "SunbeamManager"), "SunbeamManager", "sunbeamCount"));
		Assert.Equal("0", Game.Field(output, "SunbeamManager", "sunbeamLimit"));
		// The limit falls to 0 while the beams are still going: the count must be under the 24
		// shown earlier but not yet 0.
		Assert.InRange(int.Parse(Game.Field(output, "SunbeamManager", "sunbeamCount")), 1, 23);
	}
}
