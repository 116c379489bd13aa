/*
 * Checks, through scripted play on a run saved by Game.Begun, the bus to a new area, the phone's
 * map, giving to Joe, drugs with the park dealer and the stray dog. TakeDrugs is public, and
 * FriendsTests replays it before Joe is asked for support. Where a component is shown more than
 * once, Game.Before peels off its last show, so earlier states can be read from the same output.
 */
using System.Linq;
using Xunit;

// Transport and the people of the city: the bus, new areas, the subway, the phone, other homeless people (J63-J77).
public class PeopleTests {
	// Takes the drugs that the editor's key U puts in the bag.
	public const string TakeDrugs = "key U\nwait 2\nclick TimeManager.activatePauseMenu\nwait 2\nclick InventoryButton.Click DRUGS\nwait 1\nclick PauseMenu.leaveButton\nwait 3\n";

	[Fact]
	public void TheBusToANewAreaMovesThePlayerToANewlyBuiltCity() {
		using Game game = new Game().Begun();
		// Once the move is confirmed, the new area's start text is shown, and a bus ride to that
		// area's shop opens a working shop menu.
		string output = game.Play(Game.Continue + Game.AtBusStop + "click BusManager.GotToNewArea\nwait 1\nclick Popup.YesButton\nwait 6\nshow StartText\nwait 30\n" + Game.Ride("GoToShop") + "show BuildingMenu");
		Assert.Equal("Moving to a new area...", Game.Field(output, "StartText", "theText"));
		Assert.Equal("Select an item", Game.Field(output, "BuildingMenu", "itemDescriptionText"));
	}

	[Fact]
	public void ThePhonesMapPointsTheWayToTheNearestShopOrSaysThePlayerIsThere() {
		using Game game = new Game().Begun();
		string output = game.Play(Game.Continue + "key U\nclick TimeManager.activatePauseMenu\nwait 2\nclick PauseMenu.OpenMobile\nwait 1\nshow MobileMenu\nclick MobileMenu.OpenMapMenu\nclick MobileMenu.MapShop\nwait 3\nshow GPSManager", editor: true);
		Assert.Equal("You have no phone numbers", Game.Field(output, "MobileMenu", "callMenuText"));
		// The map's distance is split over two texts, so they are joined and parsed as one
		// invariant-culture number, which must be above zero away from the shop.
		string distance = Game.Field(output, "GPSManager", "leftText") + Game.Field(output, "GPSManager", "rightText");
		Assert.True(float.Parse(distance, System.Globalization.CultureInfo.InvariantCulture) > 0);
		// At the shop, the map says so.
		output = game.Play(Game.Continue + "key U\n" + Game.Bus("GoToShop") + "click TimeManager.activatePauseMenu\nwait 2\nclick PauseMenu.OpenMobile\nwait 1\n"
			+ "click MobileMenu.OpenMapMenu\nclick MobileMenu.MapShop\nwait 3\nclick PauseMenu.leaveButton\nwait 1\nshow GameManager", editor: true);
		// When the player is already at the shop, the map request leaves a warning in GameManager
		// instead.
		Assert.Equal("You are already there...", Game.Field(output, "GameManager", "warningText"));
	}

	[Fact]
	public void AnotherHomelessPersonTakesAPoundAndRaisesTheStreetReputationOrTalks() {
		// The same approach, four clicks on Joe five seconds apart, is played twice on one save:
		// once to give and once to talk.
		string reach = Game.Continue + "wait 30\n" + string.Concat(Enumerable.Repeat("mouse JOE\nwait 5\n", 4));
		using Game game = new Game().Begun();
		string output = game.Play(reach + "show Popup\nclick Popup.YesButton\nwait 3\nshow Tramp");
		Assert.Equal("GIVE £1", Game.Field(output, "Popup", "yesButtonText"));
		// Giving takes £1 off the starting £5.00 and leaves the reputation above zero.
		Assert.Equal("£ 4.00", Game.Field(output, "Tramp", "cashText"));
		Assert.NotEqual("0", Game.Field(output, "Tramp", "repText"));
		output = game.Play(reach + "click Popup.NoButton\nwait 1\nshow MessageBubble");
		// A stranger to him, the player gets one of Joe's answers to a stranger.
		Assert.Equal("Um, hi?", Game.Field(output, "MessageBubble", "theText"));
	}

	[Fact]
	public void DrugsBringAnAddictionAndTheParkDealerWhoSellsMoreForARadioOrSevenPounds() {
		const string dealer = "mouse STRANGER\nwait 5\nshow Popup\nclick Popup.YesButton\nwait 2\nshow Tramp\n";
		using Game game = new Game().Begun();
		string output = game.Play(Game.Continue + "wait 30\n" + TakeDrugs + "show Popup\nshow GameManager\n"
			+ "click Popup.ResumeButton\nwait 2\n" + string.Concat(Enumerable.Repeat(Game.Night, 4)) + "wait 2\nclick Popup.ResumeButton\nwait 2\n"
			+ "mouse STRANGER\nwait 10\nclick Popup.ResumeButton\nwait 2\nmouse STRANGER\nwait 70\n" + dealer + dealer + "key Q\nwait 2\n" + dealer, editor: true);
		// Each Before drops the last Popup show. That leaves used ending at the popup after the
		// drugs, traded at the first dealer's, and refused at the second's, while output's last
		// popup is the third dealer's, after key Q.
		string refused = Game.Before(output, "Popup"), traded = Game.Before(refused, "Popup"), used = Game.Before(traded, "Popup");
		Assert.Equal("BECAME_ADDICTED", Game.Field(used, "Popup", "theType"));
		Assert.Equal("You feel at peace. But the pain is coming...", Game.Field(used, "Popup", "theBodyText"));
		Assert.Equal("True", Game.Field(used, "GameManager", "hasTakenDrugsToday"));
		Assert.Equal(("TRADE RADIO", "£ 5.00"), (Game.Field(traded, "Popup", "yesButtonText"), Game.Field(traded, "Tramp", "cashText")));
		Assert.Equal(("BLISS £7", "£ 5.00"), (Game.Field(refused, "Popup", "yesButtonText"), Game.Field(refused, "Tramp", "cashText")));
		Assert.Equal(("BLISS £7", "£ 8.00"), (Game.Field(output, "Popup", "yesButtonText"), Game.Field(output, "Tramp", "cashText")));
	}

	[Fact]
	public void AStrayDogJoinsAPlayerWithFoodAtNightAndIsPetted() {
		using Game game = new Game().Begun();
		// Key U fills the bag, including food, and three nights later the dog can be clicked;
		// hasDog then shows as 1 rather than True.
		string output = game.Play(Game.Continue + "key U\nwait 14\n" + Game.Night + Game.Night + Game.Night + "show GameManager\nwait 5\nmouse Dog\nwait 2\nshow MessageBubble", editor: true);
		Assert.Equal("1", Game.Field(output, "GameManager", "hasDog"));
		Assert.Equal("How's it going buddy?", Game.Field(output, "MessageBubble", "theText"));
	}
}
