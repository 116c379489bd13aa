/*
 * Drives a running game through scripted commands and reads shown fields back out of its text
 * output to check the player's food, warmth, bag, pocket slot and sign making. Each test begins a
 * game, plays one script of waits, keys, clicks, mouse moves and shows, and then parses the fields
 * it names. Where a value should change, the script shows the same object twice and the earlier
 * show is compared with the later one. Scripts passed editor: true turn on editor mode, which
 * ScreenTests checks the editor keys need.
 */
using System;
using System.Linq;
using Xunit;

// The player: stats, items and the bag (jobs J15-J22).
public class PlayerTests {
	[Fact]
	public void TheQuickEatButtonEatsTheCheapestFoodInTheBag() {
		using Game game = new Game().Begun();
		// The first Tramp show comes before the quick eat click and the second comes three waits
		// after it, so the pair frames a single eat.
		string output = game.Play(Game.Continue + "wait 60\nkey U\nshow Tramp\nclick EatButton.Click\nwait 3\nshow Tramp", editor: true);
		int before = int.Parse(Game.Field(Game.Before(output, "Tramp"), "Tramp", "hungerText"));
		// Eating must add 10 to hunger: from 55 the second show must read 65.
		Assert.Equal(before + 10, int.Parse(Game.Field(output, "Tramp", "hungerText")));
	}

	[Fact]
	public void InWinterThePlayerIsExposedUntilWaitingInsideWarmsHim() {
		using Game game = new Game().Begun();
		// Five nights and the winter morning step leave the player outside in the cold, where
		// StatIcon is first shown; the ride to the toilet and forty waits inside come before the
		// last shows.
		string output = game.Play(Game.Continue + string.Concat(System.Linq.Enumerable.Repeat(Game.Night, 5)) + Game.WinterMorning + "show StatIcon\n"
			+ Game.Ride("GoToToilet") + "click ToiletMenu.WaitButton\nwait 40\nshow Tramp\nshow StatIcon", editor: true);
		// The icon shown before the ride must be EXPOSED, while the final shows must have isWarmed
		// set and the icon changed to WARMED.
		Assert.Equal("EXPOSED", Game.Field(Game.Before(output, "StatIcon"), "StatIcon", "thisType"));
		Assert.Equal("True", Game.Field(output, "Tramp", "isWarmed"));
		Assert.Equal("WARMED", Game.Field(output, "StatIcon", "thisType"));
	}

	[Fact]
	public void ASandwichFromTheBagRestoresHungerAndAPocketSlotChosenByRightClickUsesItsItemAndIsKept() {
		using Game game = new Game().Begun();
		string output = game.Play(Game.Continue + "key U\nkey U\nwait 30\nclick TimeManager.activatePauseMenu\nwait 2\nshow Tramp\nclick InventoryButton.Click SANDWICH\nwait 3\nshow Tramp\n"
			+ "click PauseMenu.leaveButton\nwait 1\nclick PocketManager.ToggleMenu\nwait 1\nmouse QuickBarSlot 1\nwait 1\nshow PauseMenu\n"
			+ "click InventoryButton.Click SANDWICH\nwait 30\nshow Tramp\nclick QuickBarSlot.Click\nwait 1\nshow Tramp\n" + Game.QuitSaving, editor: true);
		// Splits the output at every Tramp show and reads hungerText from each, giving four values
		// in script order: before and after the bag sandwich, then before and after the pocket
		// slot click.
		string[] hunger = output.Split("Tramp\n").Skip(1).Select(shown => Game.Field("Tramp\n" + shown, "Tramp", "hungerText")).ToArray();
		Assert.NotEqual("100", hunger[0]);
		// The bag sandwich must bring hunger to 100 from the lower value before it.
		Assert.Equal("100", hunger[1]);
		Assert.Equal("Select an item for your pocket slot", Game.Field(output, "PauseMenu", "theItemDescriptionText"));
		// The pocket slot adds 30 but caps at 100: from 80 it must read 100, from 60 it must read
		// 90.
		Assert.Equal(Math.Min(100, int.Parse(hunger[2]) + 30), int.Parse(hunger[3]));
		// A second script continues the run saved by QuitSaving, and the slot must still hold
		// SANDWICH after its use.
		Assert.Equal("SANDWICH", Game.Field(game.Play(Game.Continue + "show QuickBarSlot"), "QuickBarSlot", "theItem"));
	}

	[Fact]
	public void AMarkerPenMakesABeggingSignOnlyFromEnoughScrap() {
		using Game game = new Game().Begun();
		string open = "click TimeManager.activatePauseMenu\nwait 1\n", pen = Game.SpecialBag + "click InventoryButton.Click MARKER_PEN\n";
		// The pen is first used when the scrap has not yet been raised, which must fail with the
		// description checked below; it is used again after five presses of H, and then the TRASH
		// button is shown.
		string output = game.Play(Game.Continue + "key U\n" + pen + "show PauseMenu\nclick PauseMenu.leaveButton\nwait 1\nkey H\nkey H\nkey H\nkey H\nkey H\n"
			+ pen + "click PauseMenu.leaveButton\nwait 1\n" + open + "show InventoryButton TRASH", editor: true);
		Assert.Equal("You don't have enough scrap to make a sign", Game.Field(output, "PauseMenu", "theItemDescriptionText"));
		Assert.Equal("1", Game.Field(output, "InventoryButton", "questionMarkText"));
	}
}
