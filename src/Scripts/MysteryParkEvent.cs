/*
 * Resolves a random event when the player reaches the mystery spot on the park map. It rolls an
 * event type, applies that event's effect to cash, happiness or inventory, moves the mystery
 * marker, builds the event text and shows a popup. ParkMapManager calls CreateEvent when travel
 * ends on a mystery node. The discovery branch stores currentItem, which GetEventText reads later,
 * so the effect step has to run before the text is built.
 */
using System;
using UnityEngine;

public class MysteryParkEvent : MonoBehaviour
{
	// Public
	public static MysteryParkEvent instance;
	/// <summary>
	/// Set by CreateEvent and read by GetEventText to choose the message.
	/// </summary>
	public MysteryEventTypes currentEventType;
	/// <summary>
	/// Holds the text of the last event, rebuilt on every CreateEvent call.
	/// </summary>
	public string currentEventText;

	// Private
	private ITEM_TYPES currentItem;

	// ====================== MONO ====================


	void Start()
	{
		instance = this;
	}


	// ====================== CUSTOM ====================


	public void CreateEvent ()
	{
		// The integer Range excludes its upper bound, so the roll is 0 to 99. Without the perk the
		// odds are mugging 20%, abuse 15%, discovery 25%, kindness 10%, happy 15% and nothing 15%.
		int type = UnityEngine.Random.Range (0, 100);

		// More bad events
		if (GameManager.theGameManager.HasPerk (GameManager.thePerks.CITY_PHOBE)) {
			// The roll then spans -15 to 84, so mugging rises to 35 of 100 values. Nothing becomes
			// impossible because no roll reaches 85.
			type -= 15;
		}
		if (type < 20)
		{
			currentEventType = MysteryEventTypes.MUGGING;
		}
		else if (type < 35)
		{
			currentEventType = MysteryEventTypes.ABUSE;
		}
		else if (type < 60)
		{
			currentEventType = MysteryEventTypes.DISCOVERY;
		}
		else if (type < 70)
		{
			currentEventType = MysteryEventTypes.KINDNESS;
		}
		else if (type < 85)
		{
			currentEventType = MysteryEventTypes.HAPPY_EVENT;
		}
		else
		{
			currentEventType = MysteryEventTypes.NOTHING;
		}

		// Happy sprite is the default, so HAPPY_EVENT and NOTHING keep it.
		Sprite popupSprite = Popup.thePopup.theHappySprite;

		// Check all possible events
		if (currentEventType == MysteryEventTypes.DISCOVERY)
		{
			currentItem = GetDisoveryItem ();
			int amount = 1;
			if (currentItem == ITEM_TYPES.TRASH)
			{
				// Rolls 4 to 11 scrap. The loop then lowers the amount one at a time until the
				// inventory's scrap check accepts it.
				amount = UnityEngine.Random.Range (4, 12);
				while (!InventoryManager.instance.CanAddScrap (amount))
				{
					amount -= 1 ;
				}
			}
			InventoryManager.instance.AddItemToInventory (currentItem, amount );
			popupSprite = InventoryManager.instance.GetSpriteForItem (currentItem);
		}
		if (currentEventType == MysteryEventTypes.KINDNESS)
		{
			// The float Range includes both ends, giving 0.7 to 1.9 cash.
			Tramp.theTramp.giveCash (UnityEngine.Random.Range (0.7f, 1.9f));
			popupSprite = Popup.thePopup.cashUpSprite;
		}
		if(currentEventType == MysteryEventTypes.ABUSE)
		{
			// The integer Range gives 1 or 2, and the value is negated to lower happiness.
			Tramp.theTramp.changeHappiness (-UnityEngine.Random.Range (1, 3), false);
			popupSprite = Popup.thePopup.theSadSprite;
		}
		if(currentEventType == MysteryEventTypes.HAPPY_EVENT)
		{
			// Adds 2 or 3 happiness.
			Tramp.theTramp.changeHappiness (UnityEngine.Random.Range (2, 4), false);
		}
		if (currentEventType == MysteryEventTypes.MUGGING)
		{
			popupSprite = Popup.thePopup.cashDownSprite;
			// A negative amount removes a quarter of current cash, for example 8.0 becomes 6.0.
			Tramp.theTramp.giveCash ( -(Tramp.cashAmount *0.25f) );
		}

		// Change position and text
		ParkMapManager.instance.SetupMysteryPosition();
		// Built after the effects so that currentItem already holds the discovered item.
		currentEventText = GetEventText ();

		// Show popup
		Popup.thePopup.ShowPopup (Popup.POPUP_TYPES.PARK_MYSTERY, string.Empty, popupSprite);
	}


	/// <summary>
	/// Picks the message for currentEventType. Discovery and happy events add a random variation,
	/// and any unmatched type returns an empty string.
	/// </summary>
	private string GetEventText ()
	{
		string returnString = string.Empty;

		switch (currentEventType)
		{
			case MysteryEventTypes.MUGGING:
			{
				returnString = "You're walking along when suddenly you're hit on the back of the head and lose conciousness.\nWhen you wake, you feel something is missing...";
				break;
			}
		case MysteryEventTypes.DISCOVERY:
			{
				// Get prefix
				string itemName = InventoryManager.instance.GetItemName (currentItem);
				// Four prefixes, one for each value from 0 to 3.
				switch (UnityEngine.Random.Range (0, 4))
				{
					case 0: returnString = "What's that in the grass? "; break;
					case 1: returnString = "There's something on the ground over there... "; break;
					case 2: returnString = "You see something on top of a nearby bin... "; break;
					case 3: returnString = "What's this just laying on the path? "; break;
				}

				// Mass noun or singular
				if(itemName.EndsWith("s") || itemName.Contains ("Scrap"))
				{
					// Names ending in "s" or containing "Scrap" read as mass nouns and take
					// "some". Every other name takes "a".
					returnString += "It's some " + InventoryManager.instance.GetItemName (currentItem) + "!";
				}
				else
				{
					returnString += "It's a " + InventoryManager.instance.GetItemName (currentItem) + "!";
				}
				break;
			}
		case MysteryEventTypes.KINDNESS:
			{
				// Every roll falls to the single default case, so the text is always the same.
				switch (UnityEngine.Random.Range (0, 10))
				{
					default: returnString = "You pass someone on the dirt path who recognises you from the street. They give you some change!"; break;
				}
				break;
			}
		case MysteryEventTypes.HAPPY_EVENT:
			{
				// Index 0 (one roll in three) gives the nature text. Rolls 1 and 2 give the dog
				// text when hasDog is 1, and the city text otherwise.
				int index = UnityEngine.Random.Range (0, 3);
				switch (index)
				{
					case 0:
					{
						returnString = "The wind in the trees; the feeling of soft grass under your feet... it brings you peaceful feelings.";
						break;
					}
					default:
					{
						if (GameManager.theGameManager.hasDog == 1)
						{
							returnString = "The dog runs through the bushes and trees beside the path, eventually deciding on a particular stick to deliver to you.\nYou spend a while playiing fetch and afterwards, you feel better.";
						}
						else
						{
							returnString = "Sometimes it's good to get away from it all. Being away from the city lights and smell of car exhaust makes you happier for awhile.";
						}
						break;
					}
				}
				break;
			}
		case MysteryEventTypes.ABUSE:
			{
				returnString = "You pass a group of teenagers who make fun of how you look as you walk away. It's enough to ruin your day...";
				break;
			}
		case MysteryEventTypes.NOTHING:
			{
				returnString = "Hmm, looks like there's nothing here...";
				break;
			}

		}

		return returnString;
	}

	// Select random item
	private ITEM_TYPES GetDisoveryItem ()
	{
		// The initial value is always overwritten, because every switch outcome assigns an item.
		ITEM_TYPES discoveredItem = ITEM_TYPES.BEER;
		// Rolls 0 to 9. Each listed item has a 10% chance, and 9 falls to the default, giving
		// TRASH.
		switch (UnityEngine.Random.Range (0, 10))
		{
			case 0: discoveredItem = ITEM_TYPES.CUP; break;
			case 1: discoveredItem = ITEM_TYPES.DEODORANT; break;
				
			case 2: discoveredItem = ITEM_TYPES.FRUIT; break;
			case 3: discoveredItem = ITEM_TYPES.SNACK_BAR; break;
			case 4: discoveredItem = ITEM_TYPES.SAUSAGEROLL; break;

			case 5: discoveredItem = ITEM_TYPES.LIGHTER; break;
			case 6: discoveredItem = ITEM_TYPES.CIGARETTES; break;
			case 7: discoveredItem = ITEM_TYPES.BEER; break;
			case 8: discoveredItem = ITEM_TYPES.ROCK; break;
			default: discoveredItem = ITEM_TYPES.TRASH; break;
		}
		return discoveredItem;
	}
}
