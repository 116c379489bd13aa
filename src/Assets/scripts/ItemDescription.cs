/*
 * Fills an item tooltip panel with a text line giving the item's name and action, plus up to two
 * stat icons with signed amounts. Start publishes the component through the static instance, so
 * callers can only reach it after Start has run. SetupDescriptionForItem first clears every icon.
 * It then reads the restore amounts for the item type from InventoryManager and passes each one to
 * SetupIcon, which picks the sprite and formats the number. Unhandled types switch to the
 * alternate text and return false, and Hide clears the icons and the main line.
 */
using UnityEngine;
using UnityEngine.UI;

public class ItemDescription : MonoBehaviour {

	/// <summary>
	/// Assigned only in Start, so it stays null until then. Any other ItemDescription that runs
	/// Start afterwards replaces it.
	/// </summary>
	public static ItemDescription instance;

	public GameObject topLevelObject;

	/// <summary>
	/// These two arrays run in parallel: icon slot i pairs with text slot i. Items that show two
	/// stats use index 1, so both arrays need at least two entries.
	/// </summary>
	public Image[] theIconImages;
	public Text[] theIconTexts;

	public Text otherDescriptionText,mainDecriptionText;

	/// <summary>
	/// sadSprite replaces happinessSprite when a happiness amount is zero or negative. studySprite
	/// is used only for STUDY icons.
	/// </summary>
	public Sprite happinessSprite, sadSprite, hygieneSprite, hungerSprite,studySprite;

	// Use this for initialization
	void Start () {
	
		instance = this;

	}

	/// <summary>
	/// Returns true when the type has a tailored description and false otherwise, so the caller can
	/// fall back to the alternate text.
	/// </summary>
	public bool SetupDescriptionForItem(ITEM_TYPES theItemType)
	{

		// Clears every slot first, so icons from the previously shown item do not stay visible
		// when this item uses fewer slots.
		for (int i = 0; i < theIconImages.Length; i++) {
		
			theIconImages[i].gameObject.SetActive(false);
		
		}

		otherDescriptionText.enabled = false;

		mainDecriptionText.enabled = true;

		// This is the default action text. The drink, smoke, use and flask cases overwrite it
		// after setting their icons, so BEER ends up as its upper-cased name followed by " - Click
		// to drink".
		mainDecriptionText.text = InventoryManager.instance.GetItemName (theItemType).ToUpper () + " - Click to eat";

		int theAmount = 0;

		switch (theItemType) 
		{

		case ITEM_TYPES.BEER:

			theAmount = InventoryManager.instance.GetItemHappinessRestoreAmount(ITEM_TYPES.BEER);

			SetupIcon(theIconImages[0],ICON_IMAGE_TYPES.HAPPINESS,theIconTexts[0],theAmount);


			mainDecriptionText.text = InventoryManager.instance.GetItemName (theItemType).ToUpper () + " - Click to drink";

			return true;

		case ITEM_TYPES.BREAD_LOAF:

			theAmount = InventoryManager.instance.GetItemHungerRestoreAmount(ITEM_TYPES.BREAD_LOAF);

			SetupIcon(theIconImages[0],ICON_IMAGE_TYPES.HUNGER,theIconTexts[0],theAmount);

			theAmount = InventoryManager.instance.GetItemHappinessRestoreAmount(ITEM_TYPES.BREAD_LOAF);
			
			SetupIcon(theIconImages[1],ICON_IMAGE_TYPES.HAPPINESS,theIconTexts[1],theAmount);


			return true;


		case ITEM_TYPES.SODA:

			theAmount = InventoryManager.instance.GetItemHungerRestoreAmount(ITEM_TYPES.SODA);
			
			SetupIcon(theIconImages[0],ICON_IMAGE_TYPES.HUNGER,theIconTexts[0],theAmount);

			// The soda's happiness icon appears only while the tramp's hunger is above zero.
			// Otherwise slot 1 stays hidden from the reset loop at the top.
			if(Tramp.theTramp.hunger > 0)
			{

				theAmount = InventoryManager.instance.GetItemHappinessRestoreAmount(ITEM_TYPES.SODA);
				
				SetupIcon(theIconImages[1],ICON_IMAGE_TYPES.HAPPINESS,theIconTexts[1],theAmount);
			}
			
			mainDecriptionText.text = InventoryManager.instance.GetItemName (theItemType).ToUpper () + " - Click to drink";
			return true;

		case ITEM_TYPES.BURGER:
					
			theAmount = InventoryManager.instance.GetItemHungerRestoreAmount(ITEM_TYPES.BURGER);
			
			SetupIcon(theIconImages[0],ICON_IMAGE_TYPES.HUNGER,theIconTexts[0],theAmount);
			
			return true;

		case ITEM_TYPES.FISH_N_CHIPS:
			
			theAmount = InventoryManager.instance.GetItemHungerRestoreAmount(ITEM_TYPES.FISH_N_CHIPS);
			
			SetupIcon(theIconImages[0],ICON_IMAGE_TYPES.HUNGER,theIconTexts[0],theAmount);

			// Hygiene for fish and chips, and for wet wipes further down, comes from fixed
			// InventoryManager constants rather than a per-item lookup.
			theAmount = InventoryManager.FISH_HYGIENE;
			
			SetupIcon(theIconImages[1],ICON_IMAGE_TYPES.HYGIENE,theIconTexts[1],theAmount);
			
			return true;

		case ITEM_TYPES.JUICE:
			
			theAmount = InventoryManager.instance.GetItemHappinessRestoreAmount(ITEM_TYPES.JUICE);
			
			SetupIcon(theIconImages[0],ICON_IMAGE_TYPES.HAPPINESS,theIconTexts[0],theAmount);

			return true;

		case ITEM_TYPES.CAKE:
			
			theAmount = InventoryManager.instance.GetItemHungerRestoreAmount(ITEM_TYPES.CAKE);
			
			SetupIcon(theIconImages[0],ICON_IMAGE_TYPES.HUNGER,theIconTexts[0],theAmount);

			theAmount = InventoryManager.instance.GetItemHappinessRestoreAmount(ITEM_TYPES.CAKE);
			
			SetupIcon(theIconImages[1],ICON_IMAGE_TYPES.HAPPINESS,theIconTexts[1],theAmount);
			
			return true;

		case ITEM_TYPES.CHOCOLATE:
			
			theAmount = InventoryManager.instance.GetItemHungerRestoreAmount(ITEM_TYPES.CHOCOLATE);
			
			SetupIcon(theIconImages[0],ICON_IMAGE_TYPES.HUNGER,theIconTexts[0],theAmount);

			theAmount = InventoryManager.instance.GetItemHappinessRestoreAmount(ITEM_TYPES.CHOCOLATE);
			
			SetupIcon(theIconImages[1],ICON_IMAGE_TYPES.HAPPINESS,theIconTexts[1],theAmount);
			
			return true;

		case ITEM_TYPES.CIGARETTES:
			
			theAmount = InventoryManager.instance.GetItemHappinessRestoreAmount(ITEM_TYPES.CIGARETTES);
			
			SetupIcon(theIconImages[0],ICON_IMAGE_TYPES.HAPPINESS,theIconTexts[0],theAmount);


			mainDecriptionText.text = InventoryManager.instance.GetItemName (theItemType).ToUpper () + " - Click to smoke";

			return true;

		case ITEM_TYPES.CRISPS:
			
			theAmount = InventoryManager.instance.GetItemHungerRestoreAmount(ITEM_TYPES.CRISPS);
			
			SetupIcon(theIconImages[0],ICON_IMAGE_TYPES.HUNGER,theIconTexts[0],theAmount);
			
			return true;

		case ITEM_TYPES.FRUIT:
			
			theAmount = InventoryManager.instance.GetItemHungerRestoreAmount(ITEM_TYPES.FRUIT);
			
			SetupIcon(theIconImages[0],ICON_IMAGE_TYPES.HUNGER,theIconTexts[0],theAmount);

			theAmount = InventoryManager.instance.GetItemHappinessRestoreAmount(ITEM_TYPES.FRUIT);
			
			SetupIcon(theIconImages[1],ICON_IMAGE_TYPES.HAPPINESS,theIconTexts[1],theAmount);
			
			return true;

		case ITEM_TYPES.HOTDOG:
			
			theAmount = InventoryManager.instance.GetItemHungerRestoreAmount(ITEM_TYPES.HOTDOG);
			
			SetupIcon(theIconImages[0],ICON_IMAGE_TYPES.HUNGER,theIconTexts[0],theAmount);
			
			return true;

		case ITEM_TYPES.HOT_CHOC:
			
			theAmount = InventoryManager.instance.GetItemHappinessRestoreAmount(ITEM_TYPES.HOT_CHOC);
			
			SetupIcon(theIconImages[0],ICON_IMAGE_TYPES.HAPPINESS,theIconTexts[0],theAmount);

			mainDecriptionText.text = InventoryManager.instance.GetItemName (theItemType).ToUpper () + " - Warming, click to drink";

			return true;

		case ITEM_TYPES.MEALDEAL:
			
			theAmount = InventoryManager.instance.GetItemHungerRestoreAmount(ITEM_TYPES.MEALDEAL);
			
			SetupIcon(theIconImages[0],ICON_IMAGE_TYPES.HUNGER,theIconTexts[0],theAmount);
			
			return true;

		case ITEM_TYPES.SALAD:
			
			theAmount = InventoryManager.instance.GetItemHungerRestoreAmount(ITEM_TYPES.SALAD);
			
			SetupIcon(theIconImages[0],ICON_IMAGE_TYPES.HUNGER,theIconTexts[0],theAmount);

			theAmount = InventoryManager.instance.GetItemHappinessRestoreAmount(ITEM_TYPES.SALAD);
			
			SetupIcon(theIconImages[1],ICON_IMAGE_TYPES.HAPPINESS,theIconTexts[1],theAmount);
			
			return true;

		case ITEM_TYPES.SANDWICH:
			
			theAmount = InventoryManager.instance.GetItemHungerRestoreAmount(ITEM_TYPES.SANDWICH);
			
			SetupIcon(theIconImages[0],ICON_IMAGE_TYPES.HUNGER,theIconTexts[0],theAmount);
			
			return true;

		case ITEM_TYPES.SAUSAGEROLL:
			
			theAmount = InventoryManager.instance.GetItemHungerRestoreAmount(ITEM_TYPES.SAUSAGEROLL);
			
			SetupIcon(theIconImages[0],ICON_IMAGE_TYPES.HUNGER,theIconTexts[0],theAmount);
			
			return true;

		case ITEM_TYPES.SNACK_BAR:
			
			theAmount = InventoryManager.instance.GetItemHungerRestoreAmount(ITEM_TYPES.SNACK_BAR);
			
			SetupIcon(theIconImages[0],ICON_IMAGE_TYPES.HUNGER,theIconTexts[0],theAmount);
			
			return true;

		case ITEM_TYPES.SPIRITS:
			
			theAmount = InventoryManager.instance.GetItemHappinessRestoreAmount(ITEM_TYPES.SPIRITS);
			
			SetupIcon(theIconImages[0],ICON_IMAGE_TYPES.HAPPINESS,theIconTexts[0],theAmount);

			mainDecriptionText.text = InventoryManager.instance.GetItemName (theItemType).ToUpper () + " - Click to drink";
			return true;

		case ITEM_TYPES.WET_WIPES:
			
			theAmount = InventoryManager.WET_WIPES_HYGIENE;
			
			SetupIcon(theIconImages[0],ICON_IMAGE_TYPES.HYGIENE,theIconTexts[0],theAmount);

			mainDecriptionText.text = InventoryManager.instance.GetItemName (theItemType).ToUpper () + " - Click to use";
			return true;

		case ITEM_TYPES.FLASK:

			// Any fill not listed in the switch below leaves this text in place.
			string theFlaskFillName = "nothing";

			switch(InventoryManager.instance.currentFlaskFill)
			{

				case FLASK_FILLS.BEER: 

					theFlaskFillName = InventoryManager.instance.GetItemName(ITEM_TYPES.BEER);

				break;

				case FLASK_FILLS.COFFEE: 
						
					theFlaskFillName = InventoryManager.instance.GetItemName(ITEM_TYPES.COFFEE);
						
				break;

				case FLASK_FILLS.ENERGY_DRINK: 
						
					theFlaskFillName = InventoryManager.instance.GetItemName(ITEM_TYPES.ENERGY_DRINK);
						
				break;

				case FLASK_FILLS.HOT_CHOC: 
						
					theFlaskFillName = InventoryManager.instance.GetItemName(ITEM_TYPES.HOT_CHOC);
						
				break;

				case FLASK_FILLS.JUICE: 
						
					theFlaskFillName = InventoryManager.instance.GetItemName(ITEM_TYPES.JUICE);
						
				break;

				case FLASK_FILLS.PEP_DRINK: 
						
					theFlaskFillName = InventoryManager.instance.GetItemName(ITEM_TYPES.PEP_DRINK);
						
				break;

				case FLASK_FILLS.SODA: 
						
					theFlaskFillName = InventoryManager.instance.GetItemName(ITEM_TYPES.SODA);
						
				break;

				case FLASK_FILLS.SPIRITS: 
						
					theFlaskFillName = InventoryManager.instance.GetItemName(ITEM_TYPES.SPIRITS);
						
				break;

			
			}

			// Unlike the other items, the flask line includes the item's stored description and
			// the current fill instead of an action verb.
			mainDecriptionText.text = InventoryManager.instance.GetItemName (theItemType).ToUpper () + " - " + InventoryManager.instance.GetItemDescription (ITEM_TYPES.FLASK) + " - Currently contains " + theFlaskFillName;
			return true;

		// The icons were already hidden by the reset loop, so only the text swap is needed before
		// returning false.
		default:

			mainDecriptionText.enabled = false;

			otherDescriptionText.enabled = true;

			return false;


		}

	}

	/// <summary>
	/// Leaves otherDescriptionText as it is; only the icons and the main line are cleared.
	/// </summary>
	public void Hide()
	{
	
		for (int i = 0; i < theIconImages.Length; i++) {
			
			theIconImages[i].gameObject.SetActive(false);
			
		}
		
		mainDecriptionText.enabled = false;
	}



	/// <summary>
	/// Activates the slot, chooses its sprite and writes the signed amount. The switch has no
	/// default case, so an unlisted type keeps whatever sprite the image already had.
	/// </summary>
	public void SetupIcon(Image theIconImage,ICON_IMAGE_TYPES imageType,Text amountText,int amount)
	{

		theIconImage.gameObject.SetActive (true);

		switch (imageType) 
		{

		case ICON_IMAGE_TYPES.HAPPINESS:

			// Zero is not positive, so an amount of 0 shows the sad sprite.
			if(amount > 0)
			{
			
				theIconImage.sprite = happinessSprite;
			
			}
			else
			{
			
				theIconImage.sprite = sadSprite;
			
			}

			break;

		case ICON_IMAGE_TYPES.HUNGER:

			theIconImage.sprite = hungerSprite;

			break;


		case ICON_IMAGE_TYPES.HYGIENE:

			theIconImage.sprite = hygieneSprite;

			break;

		case ICON_IMAGE_TYPES.STUDY:
			
			theIconImage.sprite = studySprite;
			
			break;


		}


		// Positive values get an explicit plus sign, so 5 becomes "+5". Zero and negative values
		// print as the bare integer, such as "0" or "-3".
		if (amount > 0) {
		
			amountText.text = "+" + amount;

		}
		else 
		{
		
			amountText.text = string.Empty + amount;

		}

	
	}


}
