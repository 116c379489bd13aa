/*
 * Awake builds the catalogue, a template of fixed stats for each registered item type, and then
 * restores carried counts from PlayerPrefs keys made from "Item" plus the enum name. theInventory
 * holds one entry per carried type, copied from the template, with a quantity. Adding, removing
 * and counting all go through Find's linear search. ConsumeItem takes one unit and applies its
 * effects to Tramp and GameManager, then records the last drink for the flask. The static type
 * arrays feed the random rewards. SaveData writes every type's count, and Reset clears the bag and
 * saves at once.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

// The player's bag: how many of each item the player carries, what each item is and does, and the rewards drawn from them.
public class InventoryManager : MonoBehaviour {
	/// <summary>
	/// Set in Awake; whichever instance wakes last is the one others reach.
	/// </summary>
	public static InventoryManager instance;

	// Tuning values of the items, read by the shops, the descriptions and the flask.
	public static int SANDWICH_HUNGER = 30, FISH_HUNGER = 45, SROLL_HUNGER = 22, FRUIT_HUNGER = 12, CRISPS_HUNGER = 10,
		MEALDEAL_HUNGER = 50, CHOCOLATE_HUNGER = 8, HOTDOG_HUNGER = 28, CAKE_HUNGER = 15, SALAD_HUNGER = 20,
		SNACK_BAR_HUNGER = 12, BURGER_HUNGER = 35, BREAD_HUNGER = 40, SODA_HUNGER = -5;
	/// <summary>
	/// ConsumeItem reads these happiness values directly. The catalogue copies its values once in
	/// Awake, so a later change here reaches only the direct reads.
	/// </summary>
	public static int BEER_HAPPINESS = 8, BEER_HAPPINESS_TOLERANCE = 4, SPIRITS_HAPPINESS = 15, SPIRITS_HAPPINESS_TOLERANCE = 8,
		CIG_HAPPINESS = 5, HOT_CHOC_HAPPINESS = 4, SODA_HAPPINESS = 3, JUICE_HAPPINESS = 3, CHOCOLATE_HAPPINESS = 3,
		CAKE_HAPPINESS = 5, BREAD_HAPPINESS = -2, SALAD_HAPPINESS = 2, FRUIT_HAPPINESS = 1, DRUGS_HAPPINESS = 25;
	/// <summary>
	/// Fish n' chips applies FISH_HYGIENE in ConsumeItem itself. Wet wipes use WET_WIPES_HYGIENE.
	/// </summary>
	public static int FISH_HYGIENE = -5, WET_WIPES_HYGIENE = 15;
	public static int SIGN_SCRAP_REQUIREMENT = 10;
	/// <summary>
	/// Scrap capacity is 20, plus 20 with a bigger bag and 10 with bin liners, so 50 at most.
	/// SANITIZER_USES is the number of uses one sanitizer sets.
	/// </summary>
	public const int SCRAP_MAX = 20, BIGGER_BAG_SCRAP = 20, BIN_LINERS_SCRAP = 10, SANITIZER_USES = 5;

	/// <summary>
	/// Holds one entry per type as long as entries are added only through AddItemToInventory.
	/// RemoveAllItemType still scans the whole list.
	/// </summary>
	public List<InventoryItem> theInventory = new List<InventoryItem>();
	/// <summary>
	/// The last drink other than the pep drink, saved as an int.
	/// </summary>
	public FLASK_FILLS currentFlaskFill = FLASK_FILLS.NOTHING;
	// One sprite for each ITEM_TYPES value, in its order.
	public Sprite[] itemSprites;
	public GameObject inventoryButtonPrefab;
	public Text theDescriptionText;
	/// <summary>
	/// Permanent items get their buttons under specialParent; all other items go under theParent.
	/// </summary>
	public Transform theParent, specialParent;

	/// <summary>
	/// Templates only. Carried entries are separate objects built from them, so a change to a
	/// carried entry leaves its template unchanged.
	/// </summary>
	readonly Dictionary<ITEM_TYPES, InventoryItem> catalogue = new Dictionary<ITEM_TYPES, InventoryItem>();
	/// <summary>
	/// Dog food is not in this list, so consuming it skips the food branch and feeds only the dog.
	/// </summary>
	static readonly ITEM_TYPES[] foods = { ITEM_TYPES.SANDWICH, ITEM_TYPES.SAUSAGEROLL, ITEM_TYPES.FRUIT, ITEM_TYPES.CRISPS,
		ITEM_TYPES.MEALDEAL, ITEM_TYPES.CHOCOLATE, ITEM_TYPES.HOTDOG, ITEM_TYPES.BURGER, ITEM_TYPES.CAKE, ITEM_TYPES.SALAD,
		ITEM_TYPES.BREAD_LOAF, ITEM_TYPES.SNACK_BAR, ITEM_TYPES.FISH_N_CHIPS };
	/// <summary>
	/// The pep drink is here and also in medical. Every drink here except the pep drink needs a
	/// FLASK_FILLS member of the same name, or Enum.Parse in ConsumeItem throws.
	/// </summary>
	static readonly ITEM_TYPES[] drinks = { ITEM_TYPES.BEER, ITEM_TYPES.SPIRITS, ITEM_TYPES.COFFEE, ITEM_TYPES.HOT_CHOC,
		ITEM_TYPES.ENERGY_DRINK, ITEM_TYPES.SODA, ITEM_TYPES.JUICE, ITEM_TYPES.PEP_DRINK };
	/// <summary>
	/// Used both for clothing rewards and for the veteran's start item.
	/// </summary>
	static readonly ITEM_TYPES[] clothing = { ITEM_TYPES.NEWCLOTHES, ITEM_TYPES.NEWSHOES, ITEM_TYPES.WINTERCOAT, ITEM_TYPES.HAT,
		ITEM_TYPES.GLOVES, ITEM_TYPES.TIE, ITEM_TYPES.SCARF, ITEM_TYPES.FINGERLESS_GLOVES, ITEM_TYPES.FRESH_SOCKS,
		ITEM_TYPES.SWEATER, ITEM_TYPES.UNDERWEAR, ITEM_TYPES.NECKERCHIEF, ITEM_TYPES.WATERPROOF_TROUSERS, ITEM_TYPES.SHAWL,
		ITEM_TYPES.BANDANA, ITEM_TYPES.SPARE_TOP, ITEM_TYPES.HEADBAND, ITEM_TYPES.SHADES };
	static readonly ITEM_TYPES[] medical = { ITEM_TYPES.PILLS, ITEM_TYPES.VITAMINS, ITEM_TYPES.PEP_DRINK, ITEM_TYPES.SANITIZER, ITEM_TYPES.WET_WIPES };

	/// <summary>
	/// The catalogue must be complete before the load loop, because AddItemToInventory reads the
	/// template for each restored type.
	/// </summary>
	void Awake() {
		instance = this;
		// name, price, hunger, happiness, hygiene, permanent, steal chance
		Item(ITEM_TYPES.SANDWICH, "Sandwich", 2f, SANDWICH_HUNGER, 0, 0, false, 30);
		Item(ITEM_TYPES.SAUSAGEROLL, "Sausage roll", 1.5f, SROLL_HUNGER, 0, 0, false, 35);
		Item(ITEM_TYPES.FRUIT, "Fruit", 0.6f, FRUIT_HUNGER, FRUIT_HAPPINESS, 0, false, 45);
		Item(ITEM_TYPES.CRISPS, "Crisps", 0.8f, CRISPS_HUNGER, 0, 0, false, 45);
		Item(ITEM_TYPES.DOGFOOD, "Dog food", 1.5f, 0, 0, 0, false, 30);
		Item(ITEM_TYPES.BEER, "Beer", 1.8f, 0, BEER_HAPPINESS, 0, false, 25);
		Item(ITEM_TYPES.MEALDEAL, "Meal deal", 3.5f, MEALDEAL_HUNGER, 0, 0, false, 15);
		Item(ITEM_TYPES.DEODORANT, "Deodorant", 2.5f, 0, 0, 100, false, 30);
		Item(ITEM_TYPES.CIGARETTES, "Cigarettes", 4f, 0, CIG_HAPPINESS, 0, false, 20);
		Item(ITEM_TYPES.NEWCLOTHES, "New clothes", 20f, 0, 0, 0, true, 5);
		Item(ITEM_TYPES.SLEEPINGBAG, "Sleeping bag", 15f, 0, 0, 0, true, 5);
		Item(ITEM_TYPES.GUITAR, "Guitar", 25f, 0, 0, 0, true, 3);
		Item(ITEM_TYPES.COFFEE, "Coffee", 1.5f, 0, 0, 0, false, 30);
		Item(ITEM_TYPES.CHOCOLATE, "Chocolate", 0.8f, CHOCOLATE_HUNGER, CHOCOLATE_HAPPINESS, 0, false, 45);
		Item(ITEM_TYPES.HOTDOG, "Hotdog", 2.5f, HOTDOG_HUNGER, 0, 0, false, 25);
		Item(ITEM_TYPES.SCRATCHCARD, "Scratchcard", 1f, 0, 0, 0, false, 35);
		Item(ITEM_TYPES.NEWSHOES, "New shoes", 18f, 0, 0, 0, true, 5);
		Item(ITEM_TYPES.WINTERCOAT, "Winter coat", 30f, 0, 0, 0, true, 3);
		Item(ITEM_TYPES.SANITIZER, "Sanitizer", 2f, 0, 0, 0, false, 35);
		Item(ITEM_TYPES.HAT, "Hat", 6f, 0, 0, 0, true, 20);
		Item(ITEM_TYPES.GLOVES, "Gloves", 5f, 0, 0, 0, true, 20);
		Item(ITEM_TYPES.PILLS, "Pills", 3f, 0, 0, 0, false, 30);
		Item(ITEM_TYPES.BIGGERBAG, "Bigger bag", 12f, 0, 0, 0, true, 10);
		Item(ITEM_TYPES.TIE, "Tie", 8f, 0, 0, 0, true, 20);
		Item(ITEM_TYPES.TEXTBOOK, "Textbook", 12f, 0, 0, 0, true, 10);
		Item(ITEM_TYPES.READINGGLASSES, "Reading glasses", 10f, 0, 0, 0, true, 15);
		Item(ITEM_TYPES.GUITARPICK, "Guitar pick", 3f, 0, 0, 0, true, 40);
		Item(ITEM_TYPES.BUSPASS, "Bus pass", 15f, 0, 0, 0, true, 5);
		Item(ITEM_TYPES.CUP, "Cup", 1f, 0, 0, 0, true, 40);
		Item(ITEM_TYPES.SOAP, "Soap", 2f, 0, 0, 0, true, 35);
		Item(ITEM_TYPES.TENT, "Tent", 35f, 0, 0, 0, true, 2);
		Item(ITEM_TYPES.SCARF, "Scarf", 7f, 0, 0, 0, true, 20);
		Item(ITEM_TYPES.VITAMINS, "Vitamins", 3f, 0, 0, 0, false, 30);
		Item(ITEM_TYPES.BLANKET, "Blanket", 10f, 0, 0, 0, true, 10);
		Item(ITEM_TYPES.BURGER, "Burger", 3f, BURGER_HUNGER, 0, 0, false, 20);
		Item(ITEM_TYPES.NOVEL, "Novel", 6f, 0, 0, 0, true, 25);
		Item(ITEM_TYPES.LITTER_PICKER, "Litter picker", 9f, 0, 0, 0, true, 10);
		Item(ITEM_TYPES.HOT_CHOC, "Hot chocolate", 1.8f, 0, HOT_CHOC_HAPPINESS, 0, false, 30);
		Item(ITEM_TYPES.TOOTHBRUSH, "Toothbrush", 2f, 0, 0, 0, true, 40);
		Item(ITEM_TYPES.PILLOW, "Pillow", 8f, 0, 0, 0, true, 15);
		Item(ITEM_TYPES.MOBILE_PHONE, "Mobile phone", 30f, 0, 0, 0, true, 5);
		Item(ITEM_TYPES.CAKE, "Cake", 2f, CAKE_HUNGER, CAKE_HAPPINESS, 0, false, 35);
		Item(ITEM_TYPES.SECURE_BAG, "Secure bag", 14f, 0, 0, 0, true, 10);
		Item(ITEM_TYPES.LIBRARY_CARD, "Library card", 5f, 0, 0, 0, true, 0);
		Item(ITEM_TYPES.LIBRARY_BOOK, "Library book", 0f, 0, 0, 0, true, 0);
		Item(ITEM_TYPES.BOOKMARK, "Bookmark", 2f, 0, 0, 0, true, 40);
		Item(ITEM_TYPES.FINGERLESS_GLOVES, "Fingerless gloves", 6f, 0, 0, 0, true, 20);
		Item(ITEM_TYPES.FRESH_SOCKS, "Fresh socks", 3f, 0, 0, 0, true, 35);
		Item(ITEM_TYPES.DOG_COLLAR, "Dog collar", 6f, 0, 0, 0, true, 20);
		Item(ITEM_TYPES.FOOD_STAMP, "Food stamp", 0f, 0, 0, 0, false, 0);
		Item(ITEM_TYPES.ENERGY_DRINK, "Energy drink", 2f, 0, 0, 0, false, 30);
		Item(ITEM_TYPES.SALAD, "Salad", 2.5f, SALAD_HUNGER, SALAD_HAPPINESS, 0, false, 30);
		Item(ITEM_TYPES.SHADES, "Shades", 8f, 0, 0, 0, true, 20);
		Item(ITEM_TYPES.SPIRITS, "Spirits", 6f, 0, SPIRITS_HAPPINESS, 0, false, 15);
		Item(ITEM_TYPES.SWEATER, "Sweater", 12f, 0, 0, 0, true, 10);
		Item(ITEM_TYPES.BREAD_LOAF, "Bread loaf", 1.2f, BREAD_HUNGER, BREAD_HAPPINESS, 0, false, 35);
		Item(ITEM_TYPES.UMBRELLA, "Umbrella", 7f, 0, 0, 0, true, 15);
		// Only the flask gets a description; every other item keeps the empty default.
		Item(ITEM_TYPES.FLASK, "Flask", 6f, 0, 0, 0, true, 20, "Copies the effects of your last drink");
		Item(ITEM_TYPES.UNDERWEAR, "Underwear", 4f, 0, 0, 0, true, 30);
		Item(ITEM_TYPES.MARKER_PEN, "Marker pen", 1.5f, 0, 0, 0, true, 45);
		Item(ITEM_TYPES.BEGGING_SIGN, "Begging sign", 0f, 0, 0, 0, true, 0);
		Item(ITEM_TYPES.WET_WIPES, "Wet wipes", 1.5f, 0, 0, WET_WIPES_HYGIENE, false, 40);
		Item(ITEM_TYPES.BIN_LINERS, "Bin liners", 2f, 0, 0, 0, true, 35);
		Item(ITEM_TYPES.NECKERCHIEF, "Neckerchief", 5f, 0, 0, 0, true, 25);
		Item(ITEM_TYPES.WALLET, "Wallet", 8f, 0, 0, 0, true, 15);
		Item(ITEM_TYPES.WATERPROOF_TROUSERS, "Waterproof trousers", 14f, 0, 0, 0, true, 10);
		Item(ITEM_TYPES.WRIST_WATCH, "Wrist watch", 15f, 0, 0, 0, true, 10);
		Item(ITEM_TYPES.MAGAZINE, "Magazine", 2f, 0, 0, 0, false, 40);
		Item(ITEM_TYPES.SNACK_BAR, "Snack bar", 0.9f, SNACK_BAR_HUNGER, 0, 0, false, 45);
		Item(ITEM_TYPES.RADIO, "Radio", 12f, 0, 0, 0, true, 10);
		Item(ITEM_TYPES.LIGHTER, "Lighter", 2f, 0, 0, 0, true, 40);
		Item(ITEM_TYPES.SHAWL, "Shawl", 9f, 0, 0, 0, true, 15);
		Item(ITEM_TYPES.SODA, "Soda", 1f, SODA_HUNGER, SODA_HAPPINESS, 0, false, 40);
		Item(ITEM_TYPES.BANDANA, "Bandana", 4f, 0, 0, 0, true, 30);
		Item(ITEM_TYPES.CANE, "Cane", 10f, 0, 0, 0, true, 10);
		Item(ITEM_TYPES.SPARE_TOP, "Spare top", 6f, 0, 0, 0, true, 20);
		Item(ITEM_TYPES.HEADBAND, "Headband", 3f, 0, 0, 0, true, 30);
		Item(ITEM_TYPES.MATCHES, "Matches", 0.5f, 0, 0, 0, false, 50);
		// Items priced at 0, like this one, are never drawn by GetRandomAllItemReward or
		// AwardStartBonusItem, because both need cost > 0.
		Item(ITEM_TYPES.ROCK, "Rock", 0f, 0, 0, 0, true, 0);
		Item(ITEM_TYPES.PEP_DRINK, "Pep drink", 2.5f, 0, 0, 0, false, 30);
		Item(ITEM_TYPES.JUICE, "Juice", 1.2f, 0, JUICE_HAPPINESS, 0, false, 40);
		Item(ITEM_TYPES.FISH_N_CHIPS, "Fish n' chips", 4f, FISH_HUNGER, 0, FISH_HYGIENE, false, 15);
		Item(ITEM_TYPES.SANITARIES, "Sanitaries", 2f, 0, 0, 0, false, 35);
		Item(ITEM_TYPES.TRASH, "Scrap", 0.07f, 0, 0, 0, false, 0);
		Item(ITEM_TYPES.PAPERS, "Daily Issue", 0.5f, 0, 0, 0, false, 0);
		Item(ITEM_TYPES.DRUGS, "Bliss", 10f, 0, DRUGS_HAPPINESS, 0, false, 0);
		Item(ITEM_TYPES.RESIDENCY_CARD, "Residency card", 0f, 0, 0, 0, true, 0);
		// NONE is registered too, so the load and save loops, which run up to NONE, and the name
		// lookups work for it.
		Item(ITEM_TYPES.NONE, "Nothing", 0f, 0, 0, 0, false, 0);
		// Each saved count is added to whatever the bag already holds. Renaming an enum member
		// changes its key, so its saved count is no longer read.
		for (int i = 0; i <= (int)ITEM_TYPES.NONE; i++) {
			int count = PlayerPrefs.GetInt("Item" + ((ITEM_TYPES)i).ToString(), 0);
			if (count > 0) AddItemToInventory((ITEM_TYPES)i, count);
		}
		// Stored as an int; 0 is the fallback when nothing is saved.
		currentFlaskFill = (FLASK_FILLS)PlayerPrefs.GetInt("currentFlaskFill", 0);
	}

	/// <summary>
	/// A second registration of the same type replaces the first, because the dictionary indexer
	/// assigns.
	/// </summary>
	void Item(ITEM_TYPES theType, string name, float cost, int hunger, int happiness, int hygiene, bool permanent, int stealChance, string description = "") {
		catalogue[theType] = new InventoryItem { theType = theType, name = name, cost = cost, hungerRestore = hunger, happinessRestore = happiness,
			hygieneRestore = hygiene, isPermanent = permanent, baseStealChance = stealChance, description = description };
	}

	/// <summary>
	/// Returns the first entry of that type, or null if none is carried.
	/// </summary>
	InventoryItem Find(ITEM_TYPES theType) {
		foreach (InventoryItem item in theInventory) {
			if (item.theType == theType) return item;
		}
		return null;
	}

	/// <summary>
	/// An uncarried type gets a new entry from its template and its sprite, and then amount is
	/// added to its quantity. A type missing from the catalogue throws KeyNotFoundException.
	/// </summary>
	public void AddItemToInventory(ITEM_TYPES theType, int amount = 1) {
		InventoryItem item = Find(theType);
		if (item == null) {
			InventoryItem entry = catalogue[theType];
			item = new InventoryItem { theType = theType, name = entry.name, cost = entry.cost, hungerRestore = entry.hungerRestore,
				happinessRestore = entry.happinessRestore, hygieneRestore = entry.hygieneRestore, isPermanent = entry.isPermanent,
				baseStealChance = entry.baseStealChance, description = entry.description, theSprite = GetSpriteForItem(theType) };
			theInventory.Add(item);
			// The special-new icon shows only when a permanent type enters the bag, not when more
			// of one already carried is added. Nothing shows while PauseMenu.instance is unset.
			if (item.isPermanent && PauseMenu.instance) PauseMenu.instance.ShowSpecialNewIcon();
		}
		item.quantity += amount;
	}

	/// <summary>
	/// Does nothing for an uncarried type. The entry is dropped once its quantity reaches zero or
	/// less: 2 sandwiches minus 3 removes the sandwich entry.
	/// </summary>
	public void RemoveItemFromInventory(ITEM_TYPES theType, int amount = 1) {
		InventoryItem item = Find(theType);
		if (item == null) return;
		item.quantity -= amount;
		if (item.quantity <= 0) theInventory.Remove(item);
	}

	public void RemoveAllItemType(ITEM_TYPES theType) {
		// Walks backward so that RemoveAt doesn't shift unvisited entries past the index. The
		// whole entry goes, whatever its quantity.
		for (int i = theInventory.Count - 1; i >= 0; i--) {
			if (theInventory[i].theType == theType) theInventory.RemoveAt(i);
		}
	}

	public int GetItemCount(ITEM_TYPES theType) {
		InventoryItem item = Find(theType);
		return item == null ? 0 : item.quantity;
	}

	// Eats, drinks, smokes or uses one of the item.
	public void ConsumeItem(ITEM_TYPES theType) {
		// Does nothing if none is carried. The unit is removed before the effects, so anything
		// read during them, or FillInventory afterward, already sees the lower count.
		if (GetItemCount(theType) < 1) return;
		RemoveItemFromInventory(theType, 1);
		if (IsFood(theType)) {
			// With RATIONER, hunger is scaled and truncated to an int. For example, a multiplier
			// of 1.5 turns a sausage roll's 22 into 33, and 1.5 × 15 for cake gives 22, not 22.5.
			float ration = GameManager.theGameManager.HasPerk(GameManager.thePerks.RATIONER) ? GameManager.rationerHungerMultiplier : 1f;
			Tramp.theTramp.changeHunger((int)(GetItemHungerRestoreAmount(theType) * ration));
			// Food happiness comes from the catalogue: fruit +1, chocolate +3, cake +5, salad +2,
			// bread -2.
			if (GetItemHappinessRestoreAmount(theType) != 0) Tramp.theTramp.changeHappiness(GetItemHappinessRestoreAmount(theType));
			if (theType == ITEM_TYPES.FISH_N_CHIPS) Tramp.theTramp.changeHygiene(FISH_HYGIENE);
			MusicManager.theMusicManager.Eat();
		}
		// DOPAMINE_DISORDER adds 5 to beer and cigarettes. Spirits replace the bonus below with
		// NEED_TO_FORGET's 4, or 0 without it, so the dopamine bonus never reaches spirits.
		int bonus = MaladyManager.instance.HasMalady(MaladyTypes.DOPAMINE_DISORDER) ? 5 : 0;
		switch (theType) {
			case ITEM_TYPES.BEER:
			case ITEM_TYPES.SPIRITS:
				bool spirits = theType == ITEM_TYPES.SPIRITS;
				if (spirits) bonus = MaladyManager.instance.HasMalady(MaladyTypes.NEED_TO_FORGET) ? 4 : 0;
				bool tolerant = MaladyManager.instance.HasMalady(MaladyTypes.ALC_TOLERANCE);
				// For example, a tolerant drinker with the dopamine disorder gets 4 + 5 = 9 from
				// beer. Spirits give 15 or 8, plus 4 at most.
				Tramp.theTramp.changeHappiness((spirits ? (tolerant ? SPIRITS_HAPPINESS_TOLERANCE : SPIRITS_HAPPINESS) : (tolerant ? BEER_HAPPINESS_TOLERANCE : BEER_HAPPINESS)) + bonus);
				GameManager.theGameManager.HaveADrink();
				if (spirits) GameManager.theGameManager.beerUseCount++;
				break;
			case ITEM_TYPES.COFFEE:
			case ITEM_TYPES.ENERGY_DRINK:
				// Coffee and energy drinks share the walk speed buff of 0.4. Only the energy drink
				// also adds 2 energy days.
				Tramp.theTramp.walkSpeedBuff = 0.4f;
				Tramp.theTramp.drankCoffeeToday = true;
				if (theType == ITEM_TYPES.ENERGY_DRINK) GameManager.theGameManager.AddEnergyDays(2);
				break;
			case ITEM_TYPES.HOT_CHOC:
				Tramp.theTramp.SetWarmed();
				Tramp.theTramp.changeHappiness(HOT_CHOC_HAPPINESS);
				break;
			case ITEM_TYPES.SODA:
				// Happiness is checked against the hunger before the soda's -5. The soda is not in
				// foods, so the food branch never runs for it.
				if (Tramp.theTramp.hunger > 0) Tramp.theTramp.changeHappiness(SODA_HAPPINESS);
				Tramp.theTramp.changeHunger(SODA_HUNGER);
				break;
			case ITEM_TYPES.JUICE:
				Tramp.theTramp.changeHappiness(JUICE_HAPPINESS + (GameManager.theGameManager.HasPerk(GameManager.thePerks.HEALTHY) ? 1 : 0));
				break;
			case ITEM_TYPES.PEP_DRINK:
				GameManager.theGameManager.pepDrinkDays = 2;
				break;
			case ITEM_TYPES.CIGARETTES:
				Tramp.theTramp.changeHappiness(CIG_HAPPINESS + bonus);
				GameManager.theGameManager.HaveASmoke();
				break;
			case ITEM_TYPES.DRUGS:
				GameManager.theGameManager.DoDrugs();
				break;
			case ITEM_TYPES.DEODORANT:
				Tramp.hasDeoderant = true;
				Tramp.deoDays = 0;
				// Always adds 100 hygiene here, and also starts the deodorant day count over.
				Tramp.theTramp.changeHygiene(100);
				MusicManager.theMusicManager.DeoSound();
				break;
			case ITEM_TYPES.WET_WIPES:
				Tramp.theTramp.changeHygiene(WET_WIPES_HYGIENE);
				MusicManager.theMusicManager.Wash();
				break;
			case ITEM_TYPES.SANITIZER:
				// Sets the remaining uses to 5 rather than adding, so a second sanitizer with 2
				// uses left brings the count back to 5, not 7.
				Tramp.theTramp.sanitizerCountRemaining = SANITIZER_USES;
				break;
			case ITEM_TYPES.PILLS:
				Tramp.theTramp.takenPills = true;
				break;
			case ITEM_TYPES.VITAMINS:
				Tramp.theTramp.takenVitamins = true;
				break;
			case ITEM_TYPES.SANITARIES:
				GameManager.theGameManager.periodNeedsHandling = false;
				break;
			case ITEM_TYPES.DOGFOOD:
				Tramp.theTramp.changeDogHunger(100);
				break;
			case ITEM_TYPES.SCRATCHCARD:
				// The card is already taken out of the bag before the popup opens.
				Popup.thePopup.ShowPopup(Popup.POPUP_TYPES.SCRATCHCARD);
				break;
			case ITEM_TYPES.MAGAZINE:
				Popup.thePopup.ShowPopup(Popup.POPUP_TYPES.MAGAZINE_REWARD);
				break;
		}
		// Every drink plays the drink sound. The pep drink leaves the flask as it was, and any
		// other drink becomes the flask fill by name.
		if (System.Array.IndexOf(drinks, theType) >= 0) {
			MusicManager.theMusicManager.Drink();
			if (theType != ITEM_TYPES.PEP_DRINK) currentFlaskFill = (FLASK_FILLS)System.Enum.Parse(typeof(FLASK_FILLS), theType.ToString());
		}
		// Rebuilds the pause menu bag when it is open, so the spent unit's button goes away.
		if (PauseMenu.isShowing) FillInventory();
	}

	public string GetItemName(ITEM_TYPES theType) {
		// Each lookup below throws KeyNotFoundException for a type missing from the catalogue.
		return catalogue[theType].name;
	}
	public string GetItemDescription(ITEM_TYPES theType) {
		return catalogue[theType].description;
	}
	public float GetPriceForItem(ITEM_TYPES theType) {
		return catalogue[theType].cost;
	}
	public float GetItemStealChance(ITEM_TYPES theType) {
		return catalogue[theType].baseStealChance;
	}
	public bool IsItemPermanent(ITEM_TYPES theType) {
		return catalogue[theType].isPermanent;
	}
	public int GetItemHungerRestoreAmount(ITEM_TYPES theType) {
		return catalogue[theType].hungerRestore;
	}
	public int GetItemHappinessRestoreAmount(ITEM_TYPES theType) {
		return catalogue[theType].happinessRestore;
	}
	public Sprite GetSpriteForItem(ITEM_TYPES theType) {
		// Indexed by the enum's int value, so itemSprites needs an entry for every value looked
		// up.
		return itemSprites[(int)theType];
	}
	public bool IsFood(ITEM_TYPES theType) {
		return System.Array.IndexOf(foods, theType) >= 0;
	}
	public bool HasFood() {
		return GetFoodCount() > 0;
	}
	/// <summary>
	/// Sums units: 2 sandwiches and 1 fruit count as 3.
	/// </summary>
	public int GetFoodCount() {
		int count = 0;
		foreach (InventoryItem item in theInventory) {
			if (IsFood(item.theType)) count += item.quantity;
		}
		return count;
	}
	/// <summary>
	/// Counts entries, that is types, not units.
	/// </summary>
	public int GetPermItemCount() {
		int count = 0;
		foreach (InventoryItem item in theInventory) {
			if (item.isPermanent) count++;
		}
		return count;
	}

	public ITEM_TYPES ConvertToInventoyItemType(BuildingMenu.itemTypes theType) {
		// A plain int cast: each shop type maps to the item type with the same number.
		return (ITEM_TYPES)(int)theType;
	}
	public BuildingMenu.itemTypes ConvertToShopItemType(ITEM_TYPES theType) {
		return (BuildingMenu.itemTypes)(int)theType;
	}

	// Scrap: the bag holds SCRAP_MAX, more with a bigger bag and with bin liners.
	public int GetScrapMax() {
		// For example, with bin liners but no bigger bag the limit is 20 + 10 = 30.
		return SCRAP_MAX + (GetItemCount(ITEM_TYPES.BIGGERBAG) > 0 ? BIGGER_BAG_SCRAP : 0) + (GetItemCount(ITEM_TYPES.BIN_LINERS) > 0 ? BIN_LINERS_SCRAP : 0);
	}
	public bool CanAddScrap(int amount) {
		// With 18 scrap and no extras, adding 3 gives 21 > 20, so it returns false. Adding exactly
		// up to the limit is allowed.
		return GetItemCount(ITEM_TYPES.TRASH) + amount <= GetScrapMax();
	}

	static ITEM_TYPES Pick(ITEM_TYPES[] from) {
		// Random.Range with ints excludes its upper bound, so each element is equally likely. An
		// element listed twice would be twice as likely.
		return from[Random.Range(0, from.Length)];
	}
	public ITEM_TYPES GetRandomFoodReward() {
		return Pick(foods);
	}
	public ITEM_TYPES GetRandomDrinkReward() {
		return Pick(drinks);
	}
	public ITEM_TYPES GetRandomClothingReward() {
		return Pick(clothing);
	}
	public ITEM_TYPES GetMedicalItem() {
		return Pick(medical);
	}
	public ITEM_TYPES GetVeteranStartItem() {
		return Pick(clothing);
	}
	public ITEM_TYPES GetRandomItemReward() {
		// Food or drink, each with even odds.
		return Random.Range(0, 2) == 0 ? GetRandomFoodReward() : GetRandomDrinkReward();
	}
	// Any item that a shop sells and the player's level has unlocked.
	public ITEM_TYPES GetRandomAllItemReward() {
		// Draws values from 0 up to, but not including, TRASH, and redraws until the type has a
		// price above 0 and is unlocked. If no type passes, it keeps drawing.
		ITEM_TYPES theType;
		do {
			theType = (ITEM_TYPES)Random.Range(0, (int)ITEM_TYPES.TRASH);
		} while (catalogue[theType].cost <= 0 || !ProgressionManager.instance.IsItemUnlocked(theType));
		return theType;
	}

	/// <summary>
	/// Each matching type is equally likely, whatever its quantity. Scrap and papers are never
	/// picked, and NONE comes back when nothing matches.
	/// </summary>
	ITEM_TYPES RandomCarried(bool permanent) {
		List<InventoryItem> carried = new List<InventoryItem>();
		foreach (InventoryItem item in theInventory) {
			if (item.isPermanent == permanent && item.theType != ITEM_TYPES.TRASH && item.theType != ITEM_TYPES.PAPERS) carried.Add(item);
		}
		return carried.Count == 0 ? ITEM_TYPES.NONE : carried[Random.Range(0, carried.Count)].theType;
	}
	public ITEM_TYPES GetRandomPermItemFromInventory() {
		return RandomCarried(true);
	}
	public ITEM_TYPES GetRandomUseItemFromInventory() {
		return RandomCarried(false);
	}

	public void RemoveRandomPerm(int amount) {
		// Each pass removes the whole entry of one random permanent type. It stops when none are
		// left, so asking for 3 with 2 carried removes 2.
		for (int i = 0; i < amount && GetPermItemCount() > 0; i++) RemoveAllItemType(GetRandomPermItemFromInventory());
	}

	public void RemoveRandomFood(int amount) {
		// Removes one unit per pass. The food type is chosen evenly among the carried food types,
		// not weighted by units. The list is rebuilt each pass because an entry may have just
		// gone.
		for (int i = 0; i < amount && HasFood(); i++) {
			List<InventoryItem> food = new List<InventoryItem>();
			foreach (InventoryItem item in theInventory) {
				if (IsFood(item.theType)) food.Add(item);
			}
			RemoveItemFromInventory(food[Random.Range(0, food.Count)].theType, 1);
		}
	}

	// The start bonus WELL PREPARED: one permanent item that the player does not have yet.
	public void AwardStartBonusItem() {
		// Candidates are permanent, priced above 0, not carried and unlocked. When none qualify,
		// nothing is given.
		List<ITEM_TYPES> options = new List<ITEM_TYPES>();
		foreach (InventoryItem entry in catalogue.Values) {
			if (entry.isPermanent && entry.cost > 0 && GetItemCount(entry.theType) == 0 && ProgressionManager.instance.IsItemUnlocked(entry.theType)) options.Add(entry.theType);
		}
		if (options.Count > 0) AddItemToInventory(options[Random.Range(0, options.Count)], 1);
	}

	public void DebugAddAllItems() {
		// Adds one of each registered type except NONE on top of what is carried, including
		// permanent items and scrap.
		foreach (ITEM_TYPES theType in catalogue.Keys) {
			if (theType != ITEM_TYPES.NONE) AddItemToInventory(theType, 1);
		}
	}

	// Fills the bag in the pause menu: one button for each item carried (scrap and papers show their count on one),
	// permanent items in the special inventory.
	public void FillInventory() {
		// Destroy takes effect at the end of the frame, so the old buttons are still children
		// until then.
		foreach (Transform parent in new[] { theParent, specialParent }) {
			foreach (Transform child in parent) Destroy(child.gameObject);
		}
		foreach (InventoryItem item in theInventory) {
			// Use items get one button per unit, so 3 sandwiches make 3 buttons. Scrap, papers and
			// each permanent type get a single button.
			int buttons = item.theType == ITEM_TYPES.TRASH || item.theType == ITEM_TYPES.PAPERS || item.isPermanent ? 1 : item.quantity;
			for (int i = 0; i < buttons; i++) {
				InventoryButton theButton = Instantiate(inventoryButtonPrefab, item.isPermanent ? specialParent : theParent).GetComponent<InventoryButton>();
				theButton.theItem = item.theType;
				theButton.descriptionText = theDescriptionText;
				theButton.unlockedImages = new[] { GetSpriteForItem(item.theType) };
				// Called after the item, description text and image have been set on the button.
				theButton.setupPerks();
			}
		}
	}

	public void SaveData() {
		// Every type from 0 to NONE is written, with 0 for uncarried ones, so an item no longer
		// carried isn't restored from an older count.
		for (int i = 0; i <= (int)ITEM_TYPES.NONE; i++) PlayerPrefs.SetInt("Item" + ((ITEM_TYPES)i).ToString(), GetItemCount((ITEM_TYPES)i));
		PlayerPrefs.SetInt("currentFlaskFill", (int)currentFlaskFill);
	}

	public void Reset() {
		theInventory.Clear();
		currentFlaskFill = FLASK_FILLS.NOTHING;
		// Saves right away, so the stored counts are zeroed too, not only the bag in memory.
		SaveData();
	}
}
