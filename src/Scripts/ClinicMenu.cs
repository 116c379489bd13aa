/*
 * Runs a clinic panel that cures sickness for a fixed price and sells one medical item per clinic,
 * using theClinics and buildingItemList as parallel lists. Items are generated in Start, or on
 * show if the list is still empty. Enabling the panel unpauses the game, picks the item for the
 * current clinic and slides the panel in. leaveButton slides it out, fades the parent canvas and
 * deactivates the parent, which triggers OnDisable and pauses the game again.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ClinicMenu : MonoBehaviour
{
	public static ClinicMenu instance = null;

	/// <summary>
	/// Static, so it is shared by all instances.
	/// </summary>
	public static bool isShowing;
	public RectTransform thePanel;
	public Image theBackgroundRenderer;
	/// <summary>
	/// Static, so only the very first enable is skipped, along with any enable within 3 s of a
	/// level load.
	/// </summary>
	static bool firstShown;
	public GameObject theRestButton;

	public Text theText, itemText,itemButtonText,cureIllnessButtonText;
	public Image itemImage;

	public Building currentBuilding;

	ITEM_TYPES currentItem;
	/// <summary>
	/// Cost of a cure only. Item prices come from InventoryManager.
	/// </summary>
	public float price = 2.99f;

	public List<Building> theClinics = new List<Building>();
	public List<ITEM_TYPES> buildingItemList = new List<ITEM_TYPES>();

	// Use this for initialization
	void Awake ()
	{
		instance = this;
	}

	void Start() {
		GenerateItems ();
	}

	/// <summary>
	/// Does nothing beyond the click unless the player is sick and has at least price in cash. A
	/// successful cure charges the price and saves.
	/// </summary>
	public void buy()
	{
		MusicManager.theMusicManager.Click();
		if (Tramp.cashAmount >= price && Tramp.theTramp.isSick) {
			Tramp.theTramp.isSick = false;
			Popup.thePopup.ShowPopup (Popup.POPUP_TYPES.CURED, string.Empty);
			Tramp.theTramp.giveCash (-price);
			// force a save
			GameManager.theGameManager.saveGame();
		}
	}

	/// <summary>
	/// Builds one random medical item per clinic, at the same index as that clinic.
	/// </summary>
	public void GenerateItems()
	{
		buildingItemList.Clear ();

		for (int n = 0; n < theClinics.Count; n++) {
			buildingItemList.Add (InventoryManager.instance.GetMedicalItem ());
		}
	}

	void SetupItem()
	{
		// temp vars
		ITEM_TYPES tempItemType = ITEM_TYPES.SANITIZER;
		// set item to be the one at the relative clinic on the list
		for (int n = 0; n < theClinics.Count && n < buildingItemList.Count; n++) {
			if (theClinics [n] == currentBuilding || theClinics [n] == Building.currentSelectedBuilding) {
				tempItemType = buildingItemList [n];
				break;
			}
		}
		// set price
		float tempPrice = InventoryManager.instance.GetPriceForItem (tempItemType);

		itemImage.sprite = InventoryManager.instance.GetSpriteForItem(tempItemType);
		// The float uses default formatting, so a price of 2.5 shows as "£2.5".
		itemText.text = InventoryManager.instance.GetItemName(tempItemType).ToUpper() + " - £" + tempPrice;
		currentItem = tempItemType;
		SetCanUse ();
	}

	public void BuyItem () {
		if (Tramp.cashAmount >= InventoryManager.instance.GetPriceForItem (currentItem)) {
			InventoryManager.instance.AddItemToInventory (currentItem);
			Tramp.theTramp.giveCash (-InventoryManager.instance.GetPriceForItem (currentItem));
			MusicManager.theMusicManager.Click ();
		} else {
			// didn't buy!
			MusicManager.theMusicManager.NegClick();
		}
		// Recolours both buttons after the cash change.
		SetCanUse ();
	}

	public void leaveButton()
	{
		MusicManager.theMusicManager.FadeAmbienceIn ();
		MusicManager.theMusicManager.Click();
		Tramp.theTramp.DoZoom(false);

		// Stops the slide-in so it does not fight the slide-out.
		StopAllCoroutines ();
		StartCoroutine("movePanelsBack");
		StartCoroutine("shopFade");

	}
	
	void OnEnable()
	{
		// making sure sounds don't play on first shelter load
		if ((Time.timeSinceLevelLoad < 3) || (!firstShown)) {
			firstShown = true;
			return;
		}

		GameManager.theGameManager.TogglePauseOff(); 

		MusicManager.theMusicManager.FadeAmbienceOut ();

		// stop being a paper seller
		if (Tramp.theTramp.isSellingPapers) {
			Tramp.theTramp.stopSellingPapers ();
		}

		theRestButton.SetActive (true);

		// Covers an enable that happens before Start has generated the items.
		if (buildingItemList.Count < 1) {
			GenerateItems ();
		}
		SetupItem ();

		isShowing = true;
		StopAllCoroutines();
		StartCoroutine("movePanels");
	}

	/// <summary>
	/// Each button is white when it can be afforded or used, and red otherwise.
	/// </summary>
	void SetCanUse() {
		if (Tramp.cashAmount >= price && Tramp.theTramp.isSick) {
			cureIllnessButtonText.color = Color.white;
		} else {
			cureIllnessButtonText.color = Color.red;
		}
		if (Tramp.cashAmount >= InventoryManager.instance.GetPriceForItem(currentItem)) {
			itemButtonText.color = Color.white;
		} else {
			itemButtonText.color = Color.red;
		}
	}

	void OnDisable()
	{
		// Runs on every disable, including after a skipped first enable.
		GameManager.theGameManager.TogglePauseOn (); 

		if (!isShowing) {
			return;
		}
		isShowing = false;
	}




	IEnumerator movePanels()
	{
		StopCoroutine("movePanelsBack");
		TimeManager.theTimeManager.TurnDayTime(false);
		float t = 0;
		while (t < 1)
		{
			float theX = thePanel.localPosition.x;
			// Lerping from the current x with a growing t eases the panel out toward -220. t
			// reaches 1 after 1.5 s.
			theX = Mathf.Lerp(theX, -220, t); 
			thePanel.localPosition = new Vector3(theX, thePanel.localPosition.y, thePanel.localPosition.z);
			yield return null;
			t += Time.deltaTime / 1.5f; 
		}

	}

	IEnumerator movePanelsBack()
	{
		StopCoroutine("movePanels");
		float t = 0;
		while (t < 1) {
			float theX = thePanel.localPosition.x;
			theX = Mathf.Lerp(theX, -720, t); 
			// Day time is switched back on once t passes 0.125, about 0.19 s in, and is reapplied
			// each frame after that.
			if (t > 0.125f) {
				TimeManager.theTimeManager.TurnDayTime(true);
			}
			thePanel.localPosition = new Vector3(theX, thePanel.localPosition.y, thePanel.localPosition.z);
			yield return null;
			t += Time.deltaTime / 1.5f; 
		}
	}

	IEnumerator shopFade()
	{
		yield return new WaitForSeconds (0.25f);
		CanvasGroup theCanvas = transform.parent.GetComponent<CanvasGroup> ();
		float t = 0;
		while (t < 1) {
			// Starts after 0.25 s and takes about 0.5 s. alpha is then forced to exactly 0.
			theCanvas.alpha = Mathf.Lerp(theCanvas.alpha, 0, t); 
			yield return null;
			t += Time.deltaTime * 2; 
		}
		theCanvas.alpha = 0;

		yield return new WaitForSeconds (0.15f);

		Tramp.theTramp.updateScale();
		isShowing = false;
		theCanvas.interactable = false;
		theCanvas.blocksRaycasts = false;
		// Deactivating the parent also disables this object, which runs OnDisable.
		transform.parent.gameObject.SetActive(false);

	}

}
