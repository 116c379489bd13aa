/*
 * Runs a street stall that picks an item to sell from InventoryManager by vendor type, shows that
 * item's sprite, and calls out sales pitches on a repeating timer. Clicking the stall starts a
 * coroutine that waits for the tramp to come within range and then opens the shared vendor menu
 * with this stall, unless UI, a building, a popup or the pause menu blocks the click. A clothing
 * stall hides itself when its pick is beer or when it is closed because the tramp already owns the
 * item. Cheers is public and speaks a random thank-you.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class StreetVendor : MonoBehaviour
{
	public MessageBubble messageBubble;
	public STREET_VENDOR_TYPES vendorType;
	public ITEM_TYPES currentItem;
	public SpriteRenderer foodSprite;
	/// <summary>
	/// Handle to the running TalkTimer, so SetupStore can stop it before starting a new one and
	/// only one pitch loop runs.
	/// </summary>
	Coroutine currentTalkCoroutine;
	/// <summary>
	/// Set by SetupStore when a clothing stall's item is already in the inventory; OnEnable then
	/// keeps the stall hidden.
	/// </summary>
	public bool storeClosed;
	// Use this for initialization
	void Start ()
	{
		SetupStore ();
	}

	void OnMouseDown ()
	{
		// Clicks that land on a UI element are ignored, so buttons drawn over the stall don't also
		// open it.
		if (UnityEngine.EventSystems.EventSystem.current && UnityEngine.EventSystems.EventSystem.current.IsPointerOverGameObject ()) {
			return;
		}
		if (GameManager.theGameManager.IsInBuilding ()) {
			return;
		}
		if (!Tramp.theTramp.canMove) {
			return;
		}
		if (Popup.isShowing || PauseMenu.isShowing) {
			return;
		}
		// This cancels a Wait left from an earlier click, and it also stops the TalkTimer loop,
		// which only SetupStore starts again.
		StopAllCoroutines ();
		StartCoroutine ("Wait");
	}

	/// <summary>
	/// Clothing and food stalls play different greetings and drinks machines play none. The shared
	/// VendorMenu singleton is activated and given this stall to read currentItem from.
	/// </summary>
	void OpenFoodMenu ()
	{
		switch (vendorType) {
		case STREET_VENDOR_TYPES.CLOTHING:
			MusicManager.theMusicManager.VendorGreeting (false);
			break;
		case STREET_VENDOR_TYPES.FOOD:
			MusicManager.theMusicManager.VendorGreeting (true);
			break;
		}
		VendorMenu.instance.gameObject.SetActive (true);
		VendorMenu.instance.SetupItem (this);
	}

	IEnumerator Wait ()
	{
		// Polls every frame, with no timeout, until the full 3D distance to the tramp drops to
		// 23.26 units or less.
		while (Vector3.Distance (Tramp.theTramp.transform.position, gameObject.transform.position) > 23.26f) {
			yield return null;
		}
		OpenFoodMenu ();
	}
	/// <summary>
	/// Runs on every enable, so a clothing stall that rolled beer or was closed stays hidden.
	/// </summary>
	void OnEnable ()
	{
		if (vendorType == STREET_VENDOR_TYPES.CLOTHING) {
			if (currentItem == ITEM_TYPES.BEER || storeClosed) {
				gameObject.SetActive (false);
			}
		}
	}

	/// <summary>
	/// Public so other code can restock the stall. The inventory picker used matches vendorType.
	/// </summary>
	public void SetupStore ()
	{
		switch (vendorType) {
		case STREET_VENDOR_TYPES.FOOD:
			currentItem = InventoryManager.instance.GetRandomFoodReward ();
			break;
		case STREET_VENDOR_TYPES.CLOTHING:
			currentItem = InventoryManager.instance.GetRandomClothingReward ();
			if (InventoryManager.instance.GetItemCount (currentItem) > 0) {
				storeClosed = true;
			}
			// Beer hides a clothing stall and returns before any sprite or pitch setup.
			if (currentItem == ITEM_TYPES.BEER) {
				gameObject.SetActive (false);
				return;
			}
			break;
		case STREET_VENDOR_TYPES.DRINKS_VENDING:
			currentItem = InventoryManager.instance.GetRandomDrinkReward ();
			break;
		}
		// Drinks machines get neither the item sprite nor spoken pitches.
		if (vendorType != STREET_VENDOR_TYPES.DRINKS_VENDING) {
			if (InventoryManager.instance.GetSpriteForItem (currentItem) != null) {
				foodSprite.enabled = true;
				foodSprite.sprite = InventoryManager.instance.GetSpriteForItem (currentItem);
			} else {
				foodSprite.enabled = false;
			}
			// StartCoroutine needs an active object and an enabled component. The previous loop is
			// stopped first so repeated restocks don't stack pitch loops.
			if (gameObject.activeInHierarchy && enabled) {
				if (currentTalkCoroutine != null) {
					StopCoroutine (currentTalkCoroutine);
				}
				currentTalkCoroutine = StartCoroutine ("TalkTimer");
			}
		}
	}

	public void Cheers ()
	{
		Vector3 speakPosition;
		speakPosition = new Vector3 (transform.position.x, transform.position.y + 2.5f, transform.position.z - 12);
		string s = "Cheers, mate!";
		// Range(0, 5) yields 0 to 4; 2 and 4 have no case and keep "Cheers, mate!".
		switch (Random.Range (0, 5)) {
		case 0:
			s = "You've made a great purchase.";
			break;
		case 1:
			s = "Have a good day mate!";
			break;
		case 3:
			s = "Nice, here ya go!";
			break;
		}
		MessageBubbleManager.instance.SaySomething (s, speakPosition, false, false, false, gameObject);
	}

	IEnumerator TalkTimer ()
	{
		// The integer Range(12, 17) gives whole-second waits from 12 to 16.
		WaitForSeconds waiter = new WaitForSeconds (Random.Range (12, 17));
		yield return waiter;
		// When any blocker is showing, happiness is under 5, or the stall is more than 12 units
		// from the tramp on x, the pitch is skipped and a fresh timer is queued. The loop
		// therefore retries after another wait.
		if (GameManager.theGameManager.IsInBuilding () || Tramp.theTramp.happiness < 5 || Popup.isShowing || PauseMenu.isShowing || NightEvent.isShowing || MessageBubble.isShowing || transform.position.x - Tramp.theTramp.transform.position.x > 12 || transform.position.x - Tramp.theTramp.transform.position.x < -12) {
			currentTalkCoroutine = StartCoroutine ("TalkTimer");
			yield break;
		}
		Vector3 speakPosition;
		speakPosition = new Vector3 (transform.position.x, transform.position.y + 2.5f, transform.position.z - 12);
		string itemName = InventoryManager.instance.GetItemName (currentItem);
		string theText = "Got some " + itemName + " for sale!";
		// A name not ending in "s" is treated as singular: "Jacket" gives "Got a Jacket for
		// sale!", and cases 2 and 5 append "s" to make it plural.
		if (!itemName.EndsWith ("s")) {
			theText = "Got a " + itemName + " for sale!";
		}
		// Value 6 has no case and keeps the "Got some/a" line.
		int act = Random.Range (0, 7);
		switch (act) {
		case 0:
			theText = "Discounted goods here!";
			break;
		case 1:
			theText = "Check out our stock!";
			break;
		case 2:
			if (!itemName.EndsWith ("s")) {
				theText = "Cheap " + itemName + "s available!";
			} else {
				theText = "Cheap " + itemName + " available!";
			}
			break;
		case 3:
			theText = "Sales for one day only!";
			break;
		case 4:
			theText = "Our prices won't be matched!";
			break;
		case 5:
			if (!itemName.EndsWith ("s")) {
				theText = "Great deals on " + itemName + "s here!";
			} else {
				theText = "Great deals on " + itemName + " here!";
			}
			break;
		}
		MessageBubbleManager.instance.SaySomething (theText, speakPosition, true, false, false, gameObject);
		// Queues the next pitch, so the loop runs until stopped.
		currentTalkCoroutine = StartCoroutine ("TalkTimer");
	}
}
