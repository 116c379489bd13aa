using System;
using System.Linq;
using Xunit;

// How a run ends: death (J22, J102), renting a home and the ending (J56, J103) with the story it unlocks (J89, J93) and the
// buildings its level opens (J51, J52, J65, J88), the achievements (J104); the ending's birds (J106).
public class EndingTests {
	[Fact]
	public void LosingAllHappinessAfterTheFirstDaysShowsTheDeathScreenWhoseClickAwardsTheRunsXpAndEndsTheRun() {
		using Game game = new Game().Begun();
		// Four nights pass first, as the name says the death screen needs the first days behind
		// it. The second show of Manager comes after the screen is clicked and 25 seconds have
		// passed.
		string output = game.Play(Game.Continue + Game.Night + Game.Night + Game.Night + Game.Night + "key Y\nwait 3\nclick Popup.ResumeButton\nwait 40\nshow Manager\nwait 4\nmouse Manager\nwait 25\nshow Manager", editor: true);
		// Manager is shown twice, so the text before the last show gives the first one, with the
		// death screen still up.
		Assert.Equal("True", Game.Field(Game.Before(output, "Manager"), "Manager", "deathsceneShowing"));
		Assert.Equal("False", Game.Field(output, "Manager", "deathsceneShowing"));
		Assert.Equal("BEGIN AGAIN", Game.Field(output, "Manager", "startGameText"));
		// Any XP but none proves that the click awarded the run's XP.
		Assert.NotEqual("0/100 XP", Game.Field(output, "Manager", "playerXPText"));
	}

	[Fact]
	public void RentingAHomeWithAJobAfterALongRunPlaysTheEndingGivesXpUpToLevelFourWhichOpensTheBarWhereDrinkingLeadsToWithdrawalTheSubwayAndTheClinic() {
		using Game game = new Game().Begun();
		// Sixteen winter nights make the run long, and key J gives the job that renting needs.
		// Bird is shown twice, 20 seconds apart.
		string output = game.Play(Game.Continue + string.Concat(Enumerable.Repeat("key T\n" + Game.WinterMorning, 16))
			+ "key J\nwait 1\n" + Game.Ride("GoToRealEstate") + "show HouseMenu\nclick HouseMenu.buy\nwait 20\nshow EndingDirector\nshow Bird\nwait 20\nshow Bird\nwait 150\nshow Manager\nshow ProgressionManager", editor: true);
		Assert.Equal("", Game.Field(output, "HouseMenu", "theText"));
		Assert.Equal("OPENING", Game.Field(output, "EndingDirector", "currentState"));
		// The first show of Bird, taken before the last one, catches it still flying.
		Assert.Equal("STATE_IN_AIR", Game.Field(Game.Before(output, "Bird"), "Bird", "currentState"));
		Assert.Equal("STATE_PECKING", Game.Field(output, "Bird", "currentState"));
		Assert.Equal("False", Game.Field(output, "Manager", "deathsceneShowing"));
		Assert.Equal("1", Game.Field(output, "ProgressionManager", "POVERTY_MAX_REALITY_LEVEL"));
		Assert.Equal("Lv 4", Game.Field(output, "Manager", "playerLevelText"));
		Assert.Contains("Steam achievement: RENTAHOME", output);
		// The ending unlocked the story of mental illness, whose run starts with £12 and its maladies, which the malady tab lists.
		output = game.Play(Game.NewRun.Replace("SelectPoverty", "SelectMental") + Game.SkipIntro + "show Tramp\nclick TimeManager.activatePauseMenu\nwait 2\nclick PauseMenu.SwitchToMaladyMenu\nwait 1\nshow MaladyManager");
		Assert.Equal("£ 12.00", Game.Field(output, "Tramp", "cashText"));
		Assert.Equal("Select a malady for info", Game.Field(output, "MaladyManager", "descriptionText"));
		// Five drinks at the bar at £4.99 (key Q pays for them) make the player an alcoholic, whom a night without a drink brings withdrawal.
		output = game.Play(Game.NewRun + Game.SkipIntro + "wait 93\nkey Q\nkey Q\nkey Q\n" + Game.Ride("GoToBar") + "click BarMenu.buy\nwait 5\nshow Tramp\nwait 30\nshow BarEvent\nclick BarEvent.resumeButton\nwait 5\nshow Tramp\n"
			+ string.Concat(Enumerable.Repeat("click BarMenu.buy\nwait 30\nclick BarEvent.resumeButton\nwait 4\n", 4)) + Game.QuitSaving, editor: true);
		// Tramp is shown twice here. This reads the first show, after one drink.
		Assert.Equal("True", Game.Field(Game.Before(output, "Tramp"), "Tramp", "isInBar"));
		// One drink at £4.99 leaves £36.01, so the player held £41.00 before buying it.
		Assert.Equal("£ 36.01", Game.Field(Game.Before(output, "Tramp"), "Tramp", "cashText"));
		Assert.Equal("You spend time at the bar...", Game.Field(output, "BarEvent", "titleText"));
		// This is after the fifth drink: one, then four more in the loop.
		Assert.Equal("True", Game.Field(output, "Tramp", "isDrunk"));

		// This continues the run saved after the drinks, so the alcoholism carries over into this
		// play.
		output = game.Play(Game.Continue + Game.Ride("GoToClinic") + "show Tramp\nshow ClinicMenu\nclick ClinicMenu.BuyItem\nwait 2\nshow Tramp\n"
			+ "click ClinicMenu.BuyItem\nwait 2\nshow Tramp\nclick ClinicMenu.leaveButton\nwait 3\nkey Q\n" + Game.Ride("GoToSubway") + "click SubwayMenu.BuyTicketButton\nwait 5\nshow Tramp\n"
			+ "click SubwayManager.MoveToNextCar\nwait 12\n" + string.Concat(Enumerable.Repeat("click SubwayManager.DoBeg\nwait 6\n", 3)) + "click SubwayManager.Finish\nwait 5\nshow Tramp\n"
			+ "key T\nwait 25\nclick NightEvent.resumeButton\nwait 15\nshow Popup", editor: true);
		// The output is cut at every Tramp header. shown[i] is then the i-th show: 0 before the
		// clinic, 1 and 2 after each purchase, 3 on the train, 4 after leaving it.
		string[] shown = output.Split("Tramp\n").Skip(1).Select(t => "Tramp\n" + t).ToArray();
		// Substring(2) drops the "£ " in front of the amount.
		Func<int, decimal> cash = i => decimal.Parse(Game.Field(shown[i], "Tramp", "cashText").Substring(2));
		// Each clinic purchase takes exactly the price that itemText shows after its '£'.
		Assert.Equal(cash(0) - decimal.Parse(Game.Field(output, "ClinicMenu", "itemText").Split('£')[1]), cash(1));
		Assert.Equal(cash(1) - decimal.Parse(Game.Field(output, "ClinicMenu", "itemText").Split('£')[1]), cash(2));
		Assert.Equal(new[] { "True", "False" }, new[] { Game.Field(shown[3], "Tramp", "isInTrain"), Game.Field(shown[4], "Tramp", "isInTrain") });
		Assert.True(cash(4) > cash(3), "begging in the train's car earned nothing");
		Assert.Equal("WITHDRAWAL_DRINK", Game.Field(output, "Popup", "theType"));
	}
}
