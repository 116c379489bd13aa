/*
 * Runs the single-item purchase screen for street vendors and vending machines. A StreetVendor
 * passes itself to SetupItem, which copies its item, type and closed state and fills in the price
 * and button through UpdateUI. Enabling the object slides the panel in and buy spends cash.
 * leaveButton slides and fades the panel out before deactivating it. A clothing stall sells one
 * piece, and a purchase from a non-vending stall makes the vendor say thanks when the menu closes.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;

public class VendorMenu : MonoBehaviour {
	public static bool isShowing = false;
	public static VendorMenu instance = null;

	//Vars
	public RectTransform thePanel;
	
	private static bool firstShown = false;

	public GameObject theBuyButton;
	public Image itemIcon;
	public Text titleText;
	public Text itemText;
	public Text itemPriceText;
	public Text itemDescriptionText;
	public Color defaultTextColour;

	/// <summary>
	/// Street stalls charge 80% of the inventory price; vending machines charge full price.
	/// </summary>
	private const float DISCOUNT = 0.8f;

	private ITEM_TYPES currentItem;
	private bool storeClosed;
	private STREET_VENDOR_TYPES currentVendorSetup;

	private bool didBuy;

	private StreetVendor currentVendor;

	public float price = 5f;

	// Use this for initialization
	void Start () {
		instance = this;
		gameObject.SetActive(false);
	}

	/// <summary>
	/// Vendor types other than the three listed still copy the vendor's state but leave the UI
	/// unchanged.
	/// </summary>
	public void SetupItem(StreetVendor theVendor) {
		storeClosed = theVendor.storeClosed;
		currentItem = theVendor.currentItem;
		currentVendor = theVendor;
		currentVendorSetup = theVendor.vendorType;
		switch(theVendor.vendorType) {
			case STREET_VENDOR_TYPES.FOOD:
				UpdateUI();
				break;
			case STREET_VENDOR_TYPES.DRINKS_VENDING:
				UpdateUI();
				break;
			case STREET_VENDOR_TYPES.CLOTHING:
				UpdateUI(false);
				break;
		}
	}

	private void UpdateUI(bool isFood = true) {
		//Are you joking?? This shouldn't need to be int
		int isSecondHand = Random.Range(0, 10);
		price = 0f;
		itemIcon.sprite = InventoryManager.instance.GetSpriteForItem(currentItem);
		price = InventoryManager.instance.GetPriceForItem(currentItem);

		itemText.text = InventoryManager.instance.GetItemName(currentItem).ToUpper();
		itemDescriptionText.text = InventoryManager.instance.GetItemDescription(currentItem);
		

		// A clothing item the player already owns shows as sold out.
		if(currentVendorSetup == STREET_VENDOR_TYPES.CLOTHING && InventoryManager.instance.GetItemCount(currentItem) > 0) {
			storeClosed = true;
		}

		if(storeClosed) {
			itemPriceText.text = "SOLD OUT!";
			itemPriceText.color = Color.red;
		} else {
			itemPriceText.color = defaultTextColour;
			if(currentVendorSetup != STREET_VENDOR_TYPES.DRINKS_VENDING) {
				titleText.text = "STREET\nVENDOR";
				// Example: a £5.00 item costs £4.00 here, or £3.44 with the HAGGLER perk.
				price *= DISCOUNT;
				if(GameManager.theGameManager.HasPerk(GameManager.thePerks.HAGGLER)) {
					price *= 0.86f;
				}
				itemPriceText.text = "SALE PRICE: £" + price.ToString("F2");
			}
			else {
				titleText.text = "VENDING\nMACHINE";
				itemPriceText.text = "£" + price.ToString("F2");
			}
		}

		// The buy button hides when the player cannot afford one item or the stall is closed.
		if(Tramp.cashAmount < price || storeClosed) {
			theBuyButton.SetActive(false);
		} else {
			theBuyButton.SetActive(true);
		}
	}

	/// <summary>
	/// Pays through giveCash with a negative amount and adds one item. It then refreshes the price
	/// label and hides the button if the remaining cash cannot cover another item.
	/// </summary>
	public void buy() {
		MusicManager.theMusicManager.Click();
		if(Tramp.cashAmount >= price) {
			didBuy = true;
			InventoryManager.instance.AddItemToInventory(currentItem, 1);
			Tramp.theTramp.giveCash(-price);
			if(currentVendorSetup == STREET_VENDOR_TYPES.CLOTHING) {
				storeClosed = true;
			}
			if(currentVendorSetup == STREET_VENDOR_TYPES.DRINKS_VENDING) {
				MusicManager.theMusicManager.DoVendingMachineSFX();
			}

			if(storeClosed) {
				itemPriceText.text = "SOLD OUT!";
				itemPriceText.color = Color.red;
			} else {
				if(currentVendorSetup != STREET_VENDOR_TYPES.DRINKS_VENDING) {
					itemPriceText.text = "SALE PRICE: £" + price.ToString("F2");
				}
				else {
					itemPriceText.text = "£" + price.ToString("F2");
				}
				itemPriceText.color = defaultTextColour;
			}

			if(Tramp.cashAmount < price || storeClosed) {
				theBuyButton.SetActive(false);
			} else {
				theBuyButton.SetActive(true);
			}
		}
	}

	public void leaveButton() {
		MusicManager.theMusicManager.Click();
		StopAllCoroutines();
		StartCoroutine("movePanelsBack");
		StartCoroutine("shopFade");
	}

	void OnEnable() {
		//If firstShown is false, OnEnable will have been called by the gameobject being 'reset' in the inspector
		//Therefore we should just set it to true, as OnEnable will be called again when you enter the shop for real
		if(Time.timeSinceLevelLoad < 3f || !firstShown) {
			firstShown = true;
			return;
		}
		GameManager.theGameManager.TogglePauseOff();
		if(Tramp.theTramp.isSellingPapers) { //Stop selling papers
			Tramp.theTramp.stopSellingPapers();
		}

		if(Tramp.cashAmount < price) {
			theBuyButton.SetActive(false);
		} else {
			theBuyButton.SetActive(true);
		}
		isShowing = true;
		StopAllCoroutines();
		StartCoroutine("movePanels");
	}

	/// <summary>
	/// Cheers fires only after a purchase at a food or clothing vendor, and didBuy is cleared on
	/// every close. storeClosed and isShowing are reset only while isShowing is still true, which
	/// shopFade clears before deactivating.
	/// </summary>
	void OnDisable() {
		GameManager.theGameManager.TogglePauseOn();
		if(currentVendor && didBuy && currentVendorSetup != STREET_VENDOR_TYPES.DRINKS_VENDING) {
			currentVendor.Cheers();
		}
		didBuy = false;
		if(!isShowing) {
			return;
		}
		storeClosed = false;
		isShowing = false;
	}

	IEnumerator movePanels() {
		StopCoroutine("movePanelsBack");
		//Make wall less visible
		TimeManager.theTimeManager.TurnDayTime(false);
		CanvasGroup theCanvas = transform.parent.GetComponent<CanvasGroup>();
		theCanvas.interactable = true;
		theCanvas.blocksRaycasts = true;
		float t = 0f;
		while(t < 1f) {
			float x = thePanel.localPosition.x;
			x = Mathf.Lerp(x, -220, t);
			// Alpha uses t × 2, so the panel is fully opaque after about 0.75 seconds while the
			// slide toward -220 runs for about 1.5.
			theCanvas.alpha = Mathf.Lerp(0, 1, t * 2f);
			thePanel.localPosition = new Vector3(x, thePanel.localPosition.y, thePanel.localPosition.z);
			yield return null;
			t += Time.deltaTime / 1.5f;
		}
	}	

	/// <summary>
	/// Slides toward -550 and restores daytime once t passes 0.125.
	/// </summary>
	IEnumerator movePanelsBack() {
		StopCoroutine("movePanels");
		float t = 0f;
		while(t < 1f) {
			float x = thePanel.localPosition.x;
			x = Mathf.Lerp(x, -550, t);
			if(t > 0.125f) {
				TimeManager.theTimeManager.TurnDayTime(true);
			}
			thePanel.localPosition = new Vector3(x, thePanel.localPosition.y, thePanel.localPosition.z);
			yield return null;
			t += Time.deltaTime / 1.5f;
		}
	}

	/// <summary>
	/// Fades the parent canvas over about half a second, then deactivates this object, which runs
	/// OnDisable.
	/// </summary>
	IEnumerator shopFade() {
		CanvasGroup theCanvas = transform.parent.GetComponent<CanvasGroup>();
		float t = 0f;
		while(t < 1f) {
			theCanvas.alpha = Mathf.Lerp(theCanvas.alpha, 0f, t);
			yield return null;
			t += Time.deltaTime * 2f;
		}
		theCanvas.alpha = 0f;
		isShowing = false;
		theCanvas.interactable = false;
		theCanvas.blocksRaycasts = false;
		gameObject.SetActive(false);
	}
}
