/*
 * Checks, through scripted play, what Bill, Maggie and Joe do once they like the player: a
 * payphone call to Bill, Maggie's cash pool, Bill's teaching and Joe's support. Every test first
 * plays Befriended on a fresh saved run and ignores that output. It then continues the save in a
 * second play, and the assertions read that play's printed output. Game.Field reads a component's
 * last show and Game.Before cuts the output at that show, so a component shown twice gives its
 * state before and after a step.
 */
using System;
using System.Globalization;
using System.Linq;
using Xunit;

// Bill, Maggie and Joe as the player's friends: the phone, Maggie's syndicate, Bill's teaching, Joe's support (J72-J75).
public class FriendsTests {
	// Seventeen nights from the start, through which Bill, Maggie and Joe each come to like the player; the run is saved.
	static readonly string Befriended = Game.Continue + string.Concat(Enumerable.Repeat("key T\n" + Game.WinterMorning, 17)) + Game.QuitSaving;

	// Walks up to that homeless person, clicking on them as they move, and asks to talk.
	static string TalkTo(string who, int clicks) => string.Concat(Enumerable.Repeat("mouse " + who + "\nwait 5\n", clicks)) + "click Popup.NoButton\nwait 4\n";

	[Fact]
	public void AFriendsNumberLetsThePlayerCallHimFromAPayphoneAndAskWhereHeIs() {
		using Game game = new Game().Begun();
		game.Play(Befriended, editor: true);
		// At the first payphone visit Bill's number is still missing. TalkChoice3 with Bill brings
		// the GOT_BILLS_NUMBER popup, and after the next winter morning the payphone's CallBill
		// button reaches him; his first answer choice asks where he is.
		string output = game.Play(Game.Continue + "key Q\nwait 2\nclick Popup.ResumeButton\nwait 2\nmouse PayPhone\nwait 12\nshow PayphoneMenu\nclick PayphoneMenu.leaveButton\nwait 3\n"
			+ TalkTo("BILL", 16) + "click TalkManager.TalkChoice3\nwait 4\nshow Popup\nclick Popup.ResumeButton\nwait 2\nclick TalkManager.StopTalking\nwait 3\nkey T\n" + Game.WinterMorning
			+ "wait 5\nclick Popup.ResumeButton\nwait 2\nmouse PayPhone\nwait 30\nclick PayphoneMenu.CallBill\nwait 2\nshow MessageBubble\nwait 5\nshow TalkManager\nclick TalkManager.TalkChoice1\nwait 5\nshow GPSManager", editor: true);
		Assert.Equal("You have no phone numbers", Game.Field(output, "PayphoneMenu", "noNumbersText"));
		Assert.Equal("GOT_BILLS_NUMBER", Game.Field(output, "Popup", "theType"));
		Assert.Equal("Bill speaking. Oh, hi.", Game.Field(output, "MessageBubble", "theText"));
		Assert.Equal("Hey, where are you?", Game.Field(output, "TalkManager", "responseButton1Text"));
		// The GPS distance is split over two texts, so they are joined and parsed as one
		// invariant-culture number, which must be above zero.
		Assert.True(float.Parse(Game.Field(output, "GPSManager", "leftText") + Game.Field(output, "GPSManager", "rightText"), CultureInfo.InvariantCulture) > 0);
	}

	[Fact]
	public void MaggieAskedInTheStreetMeetsThePlayerInTheParkAndPoolsTheDaysCashWithHimAndJoe() {
		using Game game = new Game().Begun();
		game.Play(Befriended, editor: true);
		string output = game.Play(Game.Continue + "key Q\nwait 2\nclick Popup.ResumeButton\nwait 2\n" + TalkTo("MAGGIE", 16)
			+ "click TalkManager.TalkChoice4\nwait 8\nmouse Door\nwait 6\nclick ParkMenu.SleepButton\nwait 3\nclick PICNIC.OnClick\nwait 20\nclick CAMP.OnClick\nwait 20\n"
			+ "click ParkMapManager.ButtonClick\nwait 5\nclick CampMenu.TalkButton\nwait 10\nshow TalkManager\nclick TalkManager.TalkChoice2\nwait 6\nclick SyndicateManager.IncreasePotButton\nwait 1\nshow Tramp\n"
			+ "click SyndicateManager.FinishButton\nwait 8\nshow SyndicateManager\nshow Tramp\nshow GameManager", editor: true);
		Assert.Equal("You ready to pool our earnings for the day?", Game.Field(output, "TalkManager", "responseButton2Text"));
		// Pot texts read like £1.50 with no space, so only the pound sign is trimmed. The cash
		// text reads like £ 4.70, so Substring(2) drops both the sign and the space.
		Func<string, decimal> pot = who => decimal.Parse(Game.Field(output, "SyndicateManager", who + "PotText").TrimStart('£'), CultureInfo.InvariantCulture);
		// As an example for the check below, take £5.00 before, £1.00 put in and pots of £2, £2
		// and £1. The player should then hold 5 - 1 + 0.33 × 5 = £5.65, and the 0.02 tolerance
		// covers rounding a third to 0.33.
		Func<string, decimal> cash = shown => decimal.Parse(Game.Field(shown, "Tramp", "cashText").Substring(2), CultureInfo.InvariantCulture);
		// The player gets a third of the pot, less what he put in.
		Assert.True(Math.Abs(cash(Game.Before(output, "Tramp")) - pot("you") + 0.33m * (pot("maggie") + pot("joe") + pot("you")) - cash(output)) < 0.02m);
		// Finishing the pool also sets the day's syndicate flag.
		Assert.Equal("True", Game.Field(output, "GameManager", "syndicateDoneToday"));
	}

	[Fact]
	public void BillTeachesInTheParkAPlayerWhoHasHelpedOtherHomelessPeople() {
		using Game game = new Game().Begun();
		// The first ask below comes before the reputation is raised and draws Bill's refusal.
		// After the four presses of key Q, the second ask brings BILL_TEACHING and then the perk
		// choice.
		game.Play(Befriended, editor: true);
		// The editor's key Q raises the street reputation, which counts as helping other homeless people.
		string output = game.Play(Game.Continue + "wait 2\nclick Popup.ResumeButton\nwait 2\n" + Game.Ride("GoToPark") + "click ParkMenu.SleepButton\nwait 3\nclick BRIDGE.OnClick\nwait 20\n"
			+ "click ParkMapManager.ButtonClick\nwait 5\nclick BridgeMenu.TalkButton\nwait 8\nclick TalkManager.TalkChoice2\nwait 3\nshow BuildingTextScript\nclick TalkManager.StopTalking\nwait 3\n"
			+ "key Q\nkey Q\nkey Q\nkey Q\nclick BridgeMenu.TalkButton\nwait 8\nshow TalkManager\nclick TalkManager.TalkChoice2\nwait 4\nshow Popup\nclick Popup.ResumeButton\nwait 3\nshow Popup", editor: true);
		Assert.Equal("Nah, I already taught you recently...", Game.Field(output, "BuildingTextScript", "theText"));
		Assert.Equal("Can you teach me?", Game.Field(output, "TalkManager", "responseButton2Text"));
		Assert.Equal("BILL_TEACHING", Game.Field(Game.Before(output, "Popup"), "Popup", "theType"));
		Assert.Equal("PERK_CHOICE", Game.Field(output, "Popup", "theType"));
	}

	[Fact]
	public void JoeAskedToTheParkOffersHisSupportThereButNotToAPlayerWhoHasJustTakenDrugs() {
		using Game game = new Game().Begun();
		game.Play(Befriended, editor: true);
		// The drugs are taken before the six clicks that reach Joe, so his answer in the camp is
		// the line for a player who isn't trying.
		string output = game.Play(Game.Continue + "key Q\nwait 2\nclick Popup.ResumeButton\nwait 2\n" + PeopleTests.TakeDrugs + "click Popup.ResumeButton\nwait 2\n" + TalkTo("JOE", 6)
			+ "click TalkManager.TalkChoice4\nwait 8\nmouse Door\nwait 6\nclick ParkMenu.SleepButton\nwait 3\nclick PICNIC.OnClick\nwait 20\nclick CAMP.OnClick\nwait 20\n"
			+ "click ParkMapManager.ButtonClick\nwait 5\nclick CampMenu.TalkButton\nwait 20\nshow TalkManager\nclick TalkManager.TalkChoice2\nwait 3\nshow BuildingTextScript JOE", editor: true);
		Assert.Equal("I could really use some support...", Game.Field(output, "TalkManager", "responseButton2Text"));
		Assert.Equal("I can tell you aren't trying.", Game.Field(output, "BuildingTextScript", "theText"));
	}
}
