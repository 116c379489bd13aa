/*
 * Each Building is a street segment that, on Start, randomly turns its child facades into service
 * buildings and registers each one in shared GameManager lists. It also randomly shows or hides
 * its vendors, vending machine and payphones. When the player clicks a facade, the tramp walks to
 * it and OpenMenu chooses a menu from the clicked type. A fade coroutine then opens that menu. The
 * menu panels and canvas groups are static and cached once from TrampSelector, so every Building
 * shares them. Type picks are also shared: a static window of recent types discourages repeats
 * across neighbouring Buildings.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// Attach one per street block; theBuildings, theDoors and theColliders are read by the same index,
/// so entry i of each must describe the same facade.
/// </summary>
public class Building : MonoBehaviour {

	
	/// <summary>
	/// Colour theme for the facades; RED picks the r-prefixed sprites in generateBuildings.
	/// </summary>
	public enum TYPES {NORMAL, RED};
	public SpriteRenderer theRenderer;
	/// <summary>
	/// Set by SetWillTurnHomelessAway; true on about 6 of every 100 calls.
	/// </summary>
	public bool willTurnAwayHomeless;
	public TYPES theType;
	/// <summary>
	/// Hover icon shown over the facade under the mouse; created from enterIconPrefab and parented
	/// to this Building in Start if not assigned.
	/// </summary>
	public EnterBuildingIcon enterIcon;

	/// <summary>
	/// Whole-block sprites swapped by WinterWait according to GameManager.theGameManager.isWinter.
	/// </summary>
	public Sprite normalSprite, winterSprite;
	/// <summary>
	/// One collider per facade, index-aligned with theBuildings and theTypes; both mouse handlers
	/// map a raycast hit back to a facade by finding its position in this array.
	/// </summary>
	public BoxCollider[] theColliders;

	/// <summary>
	/// Each payphone is hidden independently in Start with a 35% chance.
	/// </summary>
	public PayPhone[] thePayphones;
	
	/// <summary>
	/// Facade objects whose SpriteRenderer gets a service sprite; each must carry a ShouldFlip
	/// component, which generateBuildings reads for every facade.
	/// </summary>
	public GameObject[] theBuildings;
	/// <summary>
	/// Door renderers matched by index to theBuildings; a family shelter keeps the shelter door
	/// because there is no separate family shelter door sprite.
	/// </summary>
	public SpriteRenderer[] theDoors;
	public Sprite shopBuilding;
	public Sprite shelterBuilding;
	public Sprite jobBuilding;
	public Sprite policeBuilding;
	public Sprite clinicBuilding;
	public Sprite houseBuilding;
	public Sprite normalBuilding;
	public Sprite libraryBuilding;
	public Sprite barBuilding;
	public Sprite trashBuilding;
	public Sprite toiletBuilding;
	public Sprite subwayBuilding;
	public Sprite bankBuilding;
	public Sprite laundretteBuilding;
	public Sprite familyShelterBuilding;

	/// <summary>
	/// Variants used when the facade's ShouldFlip.shouldFlip is true.
	/// </summary>
	public Sprite shopBuilding2;
	public Sprite shelterBuilding2;
	public Sprite jobBuilding2;
	public Sprite policeBuilding2;
	public Sprite clinicBuilding2;
	public Sprite houseBuilding2;
	public Sprite normalBuilding2;
	public Sprite libraryBuilding2;
	public Sprite barBuilding2;
	public Sprite trashBuilding2;
	public Sprite toiletBuilding2;
	public Sprite subwayBuilding2;
	public Sprite bankBuilding2;
	public Sprite laundretteBuilding2;
	public Sprite familyShelterBuilding2;

	//red
	public Sprite rshopBuilding;
	public Sprite rshelterBuilding;
	public Sprite rjobBuilding;
	public Sprite rpoliceBuilding;
	public Sprite rclinicBuilding;
	public Sprite rhouseBuilding;
	public Sprite rnormalBuilding;
	public Sprite rlibraryBuilding;
	public Sprite rbarBuilding;
	public Sprite rtrashBuilding;
	public Sprite rToiletBuilding;
	
	/// <summary>
	/// RED variants for facades whose ShouldFlip.shouldFlip is true.
	/// </summary>
	public Sprite rshopBuilding2;
	public Sprite rshelterBuilding2;
	public Sprite rjobBuilding2;
	public Sprite rpoliceBuilding2;
	public Sprite rclinicBuilding2;
	public Sprite rhouseBuilding2;
	public Sprite rnormalBuilding2;
	public Sprite rlibraryBuilding2;
	public Sprite rbarBuilding2;
	public Sprite rtrashBuilding2;
	public Sprite rToiletBuilding2;

	//doors
	public Sprite shopDoor;
	public Sprite shelterDoor;
	public Sprite jobDoor;
	public Sprite policeDoor;
	public Sprite clinicDoor;
	public Sprite houseDoor;
	public Sprite normalDoor;
	public Sprite libraryDoor;
	public Sprite barDoor;
	public Sprite trashDoor;
	public Sprite toiletDoor;
	public Sprite subwayDoor;
	public Sprite bankDoor;
	public Sprite laundretteDoor;


	public Texture2D workTexture;
	public Texture2D shopTexture;
	public Texture2D shelterTexture;
	public Texture2D clinicTexture;
	public Texture2D libraryTexture;
	public Texture2D barTexture;
	public Texture2D findHomeTexture;
	public Texture2D trashTexture;
	public Texture2D toiletTexture;
	public Texture2D policeTexture;
	public Texture2D parkTexture;

	/// <summary>
	/// Shared by every Building: set when a hover lands on a facade and cleared in OnMouseExit, so
	/// later OnMouseOver calls return early until the mouse leaves.
	/// </summary>
	public static bool cursorSet = false;
	/// <summary>
	/// Canvas groups whose alpha and interactivity the fade coroutines drive; static so they are
	/// fetched once from TrampSelector by the first Building to Start.
	/// </summary>
	static CanvasGroup theShop;
	static CanvasGroup theShelter, theJob;

	static CanvasGroup theClinic;
	static CanvasGroup theLibrary;
	static CanvasGroup theBar;
	static CanvasGroup theHouse;
	static CanvasGroup theTrash;
	static CanvasGroup theToilet;
	static CanvasGroup thePolice;
	static CanvasGroup thePark;
	static CanvasGroup theSubway;
	static CanvasGroup theBank;
	static CanvasGroup theLaundrette;
    /// <summary>
    /// Last Building whose menu was opened through OpenMenu; menus can read it to know which
    /// building they belong to.
    /// </summary>
    public static Building currentSelectedBuilding;

    /// <summary>
    /// Per-instance flags, so each kind of service appears at most once in this Building's set of
    /// facades, apart from the shop fallback branch.
    /// </summary>
    bool shopDone, shelterDone, WorkDone, policeDone, clinicDone, houseDone, libraryDone, barDone, trashDone, toiletDone,subwayDone,bankDone,laundretteDone, familyShelterDone;
	/// <summary>
	/// Starts at -1; generateBuildings compares each roll against it to decide on a single reroll.
	/// </summary>
	int previousType = -1;
	/// <summary>
	/// Static window of the most recent facade types across all Buildings; a type found here is
	/// skipped by most branches, so neighbouring blocks rarely repeat a service.
	/// </summary>
	public static List<buildingTypes> previousBuildingTypes = new List<buildingTypes>();
	public enum buildingTypes {SHOP,JOB,SHELTER,CLINIC,HOUSE,POLICE,NOTHING,BAR,LIBRARY,TRASH,TOILET,PARK,SUBWAY,BANK,LAUNDRETTE,FAMILY_SHELTER}
	/// <summary>
	/// Static list of every shelter ID handed out, in order 1, 2, 3 and so on.
	/// </summary>
	public static List<int> shelterIDS = new List<int>();

	/// <summary>
	/// Guards OnMouseDown so a second click cannot start another OpenMenu while the tramp is still
	/// walking; cleared when the tramp arrives and again in each fade.
	/// </summary>
	bool isWaitingToGoIn;

	public StreetVendor vendingMachine;
	/// <summary>
	/// Type chosen for each facade, filled by generateBuildings with the same length and order as
	/// theBuildings.
	/// </summary>
	public buildingTypes[] theTypes;
	/// <summary>
	/// Menu components shared by all Buildings; a null check in Start decides whether this instance
	/// caches them.
	/// </summary>
	static BuildingMenu thePanel;
	static ShelterMenu shelterPanel;
	static JobsMenu theJobsMenu;
	static ClinicMenu clinicMenu;
	static LibraryMenu theLibraryMenu;
	static BarMenu theBarMenu;
	static HouseMenu theHouseMenu;
	static TrashMenu theTrashMenu;
	static ToiletMenu theToiletMenu;
	static PoliceMenu thePoliceMenu;
	static ParkMenu theParkMenu;
	static SubwayMenu theSubwayMenu;
	static BankMenu theBankMenu;
	static LaundretteMenu theLaundretteMenu;
    /// <summary>
    /// Static counter behind shelter IDs; incremented before use, so the first shelter gets ID 1.
    /// </summary>
    public static int shelterNumber = 0;
    /// <summary>
    /// Static count of all shelters generated; every fifth one may become a family shelter.
    /// </summary>
    public static int familyShelterCount = 0;
	/// <summary>
	/// ID of this Building's shelter, compared with GameManager's residentialShelterID to find the
	/// residential shelter.
	/// </summary>
	public int thisShelterID;
    /// <summary>
    /// Parks skip facade generation and winter sprites, and any click on them opens the park menu.
    /// </summary>
    public bool isPark;
	public GameObject enterIconPrefab;
	
	/// <summary>
	/// Vendors rolled on or off by ToggleVendors.
	/// </summary>
	public StreetVendor[] streetVendors;

	/// <summary>
	/// Builds the hover icon, caches the shared menus and hides their panels, then generates
	/// facades and rolls which extras appear; GameManager, ProgressionManager, BuildingMenu,
	/// ClinicMenu and CharityEvent instances must already exist, since generateBuildings writes to
	/// them.
	/// </summary>
	void Start() {

		// The icon is parented to this transform, so OnMouseEnter can place it by a collider's
		// local centre.
		if (!enterIcon) {
			enterIcon = Object.Instantiate(enterIconPrefab).GetComponent<EnterBuildingIcon>();
			enterIcon.transform.parent = transform;
		}

		// Reset before generateBuildings, which checks theType to choose RED sprites.
		theType = TYPES.NORMAL;
		// Only the first Building to Start finds these static references null and fills them; the
		// shop panel is cached here but not hidden, unlike the other menus.
		if (!thePanel) {
			theShop = TrampSelector.instance.theShop;
			thePanel = TrampSelector.instance.thePanel;
		}
		if (!shelterPanel) {
			theShelter = TrampSelector.instance.theShelter;
			shelterPanel = TrampSelector.instance.shelterPanel;
			// Each menu's parent object is deactivated so it stays hidden until its fade coroutine
			// reactivates it.
			shelterPanel.transform.parent.gameObject.SetActive (false);
		}
		if (!theLaundretteMenu) {
			theLaundrette = TrampSelector.instance.theLaundrette;
			theLaundretteMenu = TrampSelector.instance.theLaundretteMenu;
			theLaundretteMenu.transform.parent.gameObject.SetActive (false);
		}
		if (!theParkMenu) {
			thePark = TrampSelector.instance.thePark;
			theParkMenu = TrampSelector.instance.theParkMenu;
			theParkMenu.transform.parent.gameObject.SetActive (false);
		}
		if (!theJobsMenu) {
			theJob = TrampSelector.instance.theJob;
			theJobsMenu = TrampSelector.instance.theJobsMenu;
			theJobsMenu.transform.parent.gameObject.SetActive (false);
		}
		if (!clinicMenu) {
			theClinic = TrampSelector.instance.theClinic;
			clinicMenu = TrampSelector.instance.clinicMenu;
			clinicMenu.transform.parent.gameObject.SetActive (false);
		}
		if (!theLibraryMenu) {
			theLibrary = TrampSelector.instance.theLibrary;
			theLibraryMenu = TrampSelector.instance.theLibraryMenu;
			theLibraryMenu.transform.parent.gameObject.SetActive (false);
		}
		if (!theBarMenu) {
			theBar = TrampSelector.instance.theBar;
			theBarMenu = TrampSelector.instance.theBarMenu;
			theBarMenu.transform.parent.gameObject.SetActive (false);
		}
		if (!theHouseMenu) {
			theHouse = TrampSelector.instance.theHouse;
			theHouseMenu = TrampSelector.instance.theHouseMenu;
			theHouseMenu.transform.parent.gameObject.SetActive (false);
		}
		if (!theTrashMenu) {
			theTrash = TrampSelector.instance.theTrash;
			theTrashMenu = TrampSelector.instance.theTrashMenu;
			theTrashMenu.transform.parent.gameObject.SetActive (false);
		}
		if (!theToiletMenu) {
			theToilet = TrampSelector.instance.theToilet;
			theToiletMenu = TrampSelector.instance.theToiletMenu;
			theToiletMenu.transform.parent.gameObject.SetActive (false);
		}
		if (!thePoliceMenu) {
			thePolice = TrampSelector.instance.thePolice;
			thePoliceMenu = TrampSelector.instance.thePoliceMenu;
			thePoliceMenu.transform.parent.gameObject.SetActive (false);
		}
		if (!theSubwayMenu) {
			theSubway = TrampSelector.instance.theSubway;
			theSubwayMenu = TrampSelector.instance.theSubwayMenu;
			theSubwayMenu.transform.parent.gameObject.SetActive (false);
		}
		if (!theBankMenu) {
			theBank = TrampSelector.instance.theBank;
			theBankMenu = TrampSelector.instance.theBankMenu;
			theBankMenu.transform.parent.gameObject.SetActive (false);
		}

		// Parks keep their own artwork and get no facade types.
		if (!isPark) {
			generateBuildings ();
		}
		if (vendingMachine != null) {
			// Random.value lies in 0 to 1, so the vending machine appears about 55% of the time.
			if (Random.value > 0.45f) {
				vendingMachine.gameObject.SetActive(true);
			} else {
				vendingMachine.gameObject.SetActive(false);
			}
		}

		if (thePayphones.Length > 0) {
			for (int i=0; i < thePayphones.Length; i++) {
				// Each payphone is removed when its roll exceeds 0.65, about 35% of the time, and
				// stays otherwise.
				if (Random.value > 0.65f) {
					thePayphones[i].gameObject.SetActive(false);
				}
			}
		}
		// Rolls the street vendors once at startup.
		ToggleVendors (true);
	}

    /// <summary>
    /// Random.Range with integers excludes 100, so only rolls 94 to 99, six out of a hundred, make
    /// the building refuse homeless visitors.
    /// </summary>
    public void SetWillTurnHomelessAway()
    {

        if (Random.Range(0, 100)>93)
        {
            willTurnAwayHomeless = true;
        }else
        {
            willTurnAwayHomeless = false;
        }
    }

	/// <summary>
	/// With on set, each vendor is set up and shown by its own roll, otherwise it is hidden; with
	/// on cleared, every vendor it reaches is hidden.
	/// </summary>
	public void ToggleVendors(bool on) {

        foreach (StreetVendor vendor in streetVendors)
        {
            // A drinks vending vendor is left untouched, neither shown nor hidden, until at least
            // one of coffee, energy drink or hot chocolate is unlocked.
            if (vendor.vendorType == STREET_VENDOR_TYPES.DRINKS_VENDING)
            {
                if (!ProgressionManager.instance.IsItemUnlocked(ITEM_TYPES.COFFEE) && !ProgressionManager.instance.IsItemUnlocked(ITEM_TYPES.ENERGY_DRINK) && !ProgressionManager.instance.IsItemUnlocked(ITEM_TYPES.HOT_CHOC))
                {
                    continue;
                }
            }

            if (on)
            {
                // A roll above 0.66 shows a vendor, about 34% of the time; clothing vendors need
                // 0.79, about 21%.
                var threshold = 0.66f;
                switch (vendor.vendorType) {
                    case STREET_VENDOR_TYPES.CLOTHING:
                        threshold = 0.79f;
                        break;
                }

                if (Random.value > threshold)
                {
                    // SetupStore runs before the object is activated, so stock is ready when it
                    // becomes visible.
                    vendor.SetupStore();
                    if (vendor.gameObject)
                    {
                        vendor.gameObject.SetActive(on);
                    }
                } else
                {
                    if (vendor.gameObject) {
                        vendor.gameObject.SetActive(false);
                    }
                }
            }
            else
            {
                vendor.gameObject.SetActive(false);
            }
        }

		// The vending machine set active in Start is restocked on every call, whatever on is.
		if (vendingMachine != null && vendingMachine.gameObject.activeInHierarchy) {
			vendingMachine.SetupStore();
		}
	}

	/// <summary>
	/// Restarting the coroutine by name cancels a pending change, so several calls within half a
	/// second result in a single sprite update.
	/// </summary>
	public void SetWinter() {
		if (isPark) {return;}
		StopCoroutine ("WinterWait");
		StartCoroutine ("WinterWait");
	}

	/// <summary>
	/// Reads isWinter only after the 0.5 second wait, so the sprite matches the season at that
	/// moment; the renderer is fetched lazily if it is not assigned.
	/// </summary>
	IEnumerator WinterWait() {
		yield return new WaitForSeconds (0.5f);
		if (!theRenderer) {theRenderer = GetComponent<SpriteRenderer> ();}
		if (GameManager.theGameManager.isWinter) {
			theRenderer.sprite = winterSprite;
		} else {
			theRenderer.sprite = normalSprite;
		}
	}

	/// <summary>
	/// For each facade, rolls 0 to 99 and walks a ladder of thresholds; the first branch whose
	/// threshold exceeds the roll and whose flags pass sets the sprites and door, registers the
	/// facade with GameManager and records its type.
	/// </summary>
	void generateBuildings() {

		if (isPark) {return;}

		theTypes = new buildingTypes[theBuildings.Length];

		for (int i=0; i < theBuildings.Length; i ++) {

			int theNumber = Random.Range (0, 100);
			// Rerolls once when the roll is more than 10 away from previousType; with previousType
			// at -1, a roll of 5 is kept, while a roll of 40 is replaced by a fresh roll that is
			// used whatever it is.
			if (theNumber - previousType > 10 || theNumber - previousType < -10 || previousType - theNumber > 10 || previousType - theNumber < -10) {
				theNumber = Random.Range (0, 100);
			}

            // The ladder is cumulative: a roll that fails one branch's flags falls to the next, so
            // a roll of 4 with toiletDone set can still produce a bank through its check of under
            // 9.
            if (theNumber < 6 && !toiletDone && !previousBuildingTypes.Contains( buildingTypes.TOILET))
            {
                if (!theBuildings[i].GetComponent<ShouldFlip>().shouldFlip)
                {
                    theBuildings[i].GetComponent<SpriteRenderer>().sprite = toiletBuilding;
                    if (theType == TYPES.RED)
                    {
                        theBuildings[i].GetComponent<SpriteRenderer>().sprite = rToiletBuilding;
                    }
                }
                else
                {
                    theBuildings[i].GetComponent<SpriteRenderer>().sprite = toiletBuilding2;
                    if (theType == TYPES.RED)
                    {
                        theBuildings[i].GetComponent<SpriteRenderer>().sprite = rToiletBuilding2;
                    }

                }
                theDoors[i].sprite = toiletDoor;
                GameManager.theGameManager.toiletBuildings.Add(theBuildings[i].transform);
                theTypes[i] = buildingTypes.TOILET;
                toiletDone = true;
            }
            else if (theNumber < 9 && !bankDone && !previousBuildingTypes.Contains(buildingTypes.BANK))
            {
                if (!theBuildings[i].GetComponent<ShouldFlip>().shouldFlip)
                {
                    theBuildings[i].GetComponent<SpriteRenderer>().sprite = bankBuilding;
                }
                else
                {
                    theBuildings[i].GetComponent<SpriteRenderer>().sprite = bankBuilding2;
                }
                theDoors[i].sprite = bankDoor;
                GameManager.theGameManager.bankBuildings.Add(theBuildings[i].transform);
                theTypes[i] = buildingTypes.BANK;
                bankDone = true;
            }
            else if (theNumber < 13 && !subwayDone && ProgressionManager.instance.IsBuildingUnlocked(buildingTypes.SUBWAY) && !previousBuildingTypes.Contains(buildingTypes.SUBWAY))
            {
                if (!theBuildings[i].GetComponent<ShouldFlip>().shouldFlip)
                {
                    theBuildings[i].GetComponent<SpriteRenderer>().sprite = subwayBuilding;
                }
                else
                {
                    theBuildings[i].GetComponent<SpriteRenderer>().sprite = subwayBuilding2;
                }
                theDoors[i].sprite = subwayDoor;
                GameManager.theGameManager.subwayBuildings.Add(theBuildings[i].transform);
                theTypes[i] = buildingTypes.SUBWAY;
                subwayDone = true;
            }
            else if (theNumber < 16 && !barDone && ProgressionManager.instance.IsBuildingUnlocked(buildingTypes.BAR) && !previousBuildingTypes.Contains(buildingTypes.BAR))
            {
                if (!theBuildings[i].GetComponent<ShouldFlip>().shouldFlip)
                {
                    theBuildings[i].GetComponent<SpriteRenderer>().sprite = barBuilding;
                    if (theType == TYPES.RED)
                    {
                        theBuildings[i].GetComponent<SpriteRenderer>().sprite = rbarBuilding;
                    }
                }
                else
                {
                    theBuildings[i].GetComponent<SpriteRenderer>().sprite = barBuilding2;
                    if (theType == TYPES.RED)
                    {
                        theBuildings[i].GetComponent<SpriteRenderer>().sprite = rbarBuilding2;
                    }

                }
                theDoors[i].sprite = barDoor;
                GameManager.theGameManager.barBuildings.Add(theBuildings[i].transform);
                theTypes[i] = buildingTypes.BAR;
                barDone = true;
            }
            else if (theNumber < 26 && !libraryDone && !previousBuildingTypes.Contains(buildingTypes.LIBRARY))
            {
                if (!theBuildings[i].GetComponent<ShouldFlip>().shouldFlip)
                {
                    theBuildings[i].GetComponent<SpriteRenderer>().sprite = libraryBuilding;
                    if (theType == TYPES.RED)
                    {
                        theBuildings[i].GetComponent<SpriteRenderer>().sprite = rlibraryBuilding;
                    }
                }
                else
                {
                    theBuildings[i].GetComponent<SpriteRenderer>().sprite = libraryBuilding2;
                    if (theType == TYPES.RED)
                    {
                        theBuildings[i].GetComponent<SpriteRenderer>().sprite = rlibraryBuilding2;
                    }

                }
                theDoors[i].sprite = libraryDoor;
                GameManager.theGameManager.libraryBuildings.Add(theBuildings[i].transform);
                theTypes[i] = buildingTypes.LIBRARY;
                libraryDone = true;
            }
            else if (theNumber < 49 && !shopDone && !previousBuildingTypes.Contains(buildingTypes.SHOP))
            {
                if (!theBuildings[i].GetComponent<ShouldFlip>().shouldFlip)
                {
                    theBuildings[i].GetComponent<SpriteRenderer>().sprite = shopBuilding;
                    if (theType == TYPES.RED)
                    {
                        theBuildings[i].GetComponent<SpriteRenderer>().sprite = rshopBuilding;
                    }
                }
                else
                {
                    theBuildings[i].GetComponent<SpriteRenderer>().sprite = shopBuilding2;
                    if (theType == TYPES.RED)
                    {
                        theBuildings[i].GetComponent<SpriteRenderer>().sprite = rshopBuilding2;
                    }

                }
                theDoors[i].sprite = shopDoor;
                GameManager.theGameManager.shopBuildings.Add(theBuildings[i].transform);
                theTypes[i] = buildingTypes.SHOP;
                shopDone = true;
                BuildingMenu.instance.theShops.Add(this);
            }
            else if (theNumber < 58 && !shelterDone && !previousBuildingTypes.Contains(buildingTypes.SHELTER) && !previousBuildingTypes.Contains(buildingTypes.FAMILY_SHELTER))
            {

                // IDs are global across Buildings, so the residential shelter is whichever shelter
                // is created with the ID GameManager holds.
                shelterNumber += 1;
                shelterIDS.Add(shelterNumber);
                thisShelterID = shelterNumber;
                if (thisShelterID == GameManager.theGameManager.residentialShelterID)
                {
                    GameManager.theGameManager.residentialShelter = this;

                }
                GameManager.theGameManager.shelterBuildingBuildings.Add(this);
                if (!theBuildings[i].GetComponent<ShouldFlip>().shouldFlip)
                {
                    theBuildings[i].GetComponent<SpriteRenderer>().sprite = shelterBuilding;
                    if (theType == TYPES.RED)
                    {
                        theBuildings[i].GetComponent<SpriteRenderer>().sprite = rshelterBuilding;
                    }
                }
                else
                {
                    theBuildings[i].GetComponent<SpriteRenderer>().sprite = shelterBuilding2;
                    if (theType == TYPES.RED)
                    {
                        theBuildings[i].GetComponent<SpriteRenderer>().sprite = rshelterBuilding2;
                    }

                }
                theDoors[i].sprite = shelterDoor;
                GameManager.theGameManager.shelterBuildings.Add(theBuildings[i].transform);
                theTypes[i] = buildingTypes.SHELTER;
                shelterDone = true;
                // familyShelterCount is static, so shelters 5, 10, 15 and so on become family
                // shelters, provided this Building has none yet and none is in the recent window.
                familyShelterCount += 1;
                if (!familyShelterDone && familyShelterCount % 5 == 0 && !previousBuildingTypes.Contains(buildingTypes.FAMILY_SHELTER))
                {
                    familyShelterDone = true;
                    // The entry already added to shelterBuildings and shelterBuildingBuildings
                    // stays; the type and sprite are replaced, without a RED variant.
                    theTypes[i] = buildingTypes.FAMILY_SHELTER;
                    if (!theBuildings[i].GetComponent<ShouldFlip>().shouldFlip)
                    {
                        theBuildings[i].GetComponent<SpriteRenderer>().sprite = familyShelterBuilding;
                    }
                    else
                    {
                        theBuildings[i].GetComponent<SpriteRenderer>().sprite = familyShelterBuilding2;
                    }
                    GameManager.theGameManager.familyShelterBuildings.Add(this);
                }
                // Shelters of both kinds are handed to CharityEvent.
                CharityEvent.instance.theShelters.Add(this);
            }
            else if (theNumber < 64 && !laundretteDone && !previousBuildingTypes.Contains(buildingTypes.LAUNDRETTE))
            {
                if (!theBuildings[i].GetComponent<ShouldFlip>().shouldFlip)
                {
                    theBuildings[i].GetComponent<SpriteRenderer>().sprite = laundretteBuilding;
                    if (theType == TYPES.RED)
                    {
                        theBuildings[i].GetComponent<SpriteRenderer>().sprite = laundretteBuilding;
                    }

                }
                else
                {
                    theBuildings[i].GetComponent<SpriteRenderer>().sprite = laundretteBuilding2;
                    if (theType == TYPES.RED)
                    {
                        theBuildings[i].GetComponent<SpriteRenderer>().sprite = laundretteBuilding2;
                    }

                }
                GameManager.theGameManager.laundretteBuildings.Add(theBuildings[i].transform);
                theDoors[i].sprite = laundretteDoor;
                theTypes[i] = buildingTypes.LAUNDRETTE;
                laundretteDone = true;
            }
            else if (theNumber < 71 && !WorkDone && !previousBuildingTypes.Contains(buildingTypes.JOB))
            {
                if (!theBuildings[i].GetComponent<ShouldFlip>().shouldFlip)
                {
                    theBuildings[i].GetComponent<SpriteRenderer>().sprite = jobBuilding;
                    if (theType == TYPES.RED)
                    {
                        theBuildings[i].GetComponent<SpriteRenderer>().sprite = rjobBuilding;
                    }
                }
                else
                {
                    theBuildings[i].GetComponent<SpriteRenderer>().sprite = jobBuilding2;
                    if (theType == TYPES.RED)
                    {
                        theBuildings[i].GetComponent<SpriteRenderer>().sprite = rjobBuilding2;
                    }

                }
                GameManager.theGameManager.jobBuildings.Add(theBuildings[i].transform);
                theDoors[i].sprite = jobDoor;
                theTypes[i] = buildingTypes.JOB;
                WorkDone = true;
            }
            else if (theNumber < 73 && !houseDone && !previousBuildingTypes.Contains(buildingTypes.HOUSE))
            {
                if (!theBuildings[i].GetComponent<ShouldFlip>().shouldFlip)
                {
                    theBuildings[i].GetComponent<SpriteRenderer>().sprite = houseBuilding;
                    if (theType == TYPES.RED)
                    {
                        theBuildings[i].GetComponent<SpriteRenderer>().sprite = rhouseBuilding;
                    }
                }
                else
                {
                    theBuildings[i].GetComponent<SpriteRenderer>().sprite = houseBuilding2;
                    if (theType == TYPES.RED)
                    {
                        theBuildings[i].GetComponent<SpriteRenderer>().sprite = rhouseBuilding2;
                    }

                }
                GameManager.theGameManager.realEstateBuildings.Add(theBuildings[i].transform);
                theDoors[i].sprite = houseDoor;
                theTypes[i] = buildingTypes.HOUSE;
                houseDone = true;
            }
            else if (theNumber < 79 && !clinicDone && ProgressionManager.instance.IsBuildingUnlocked(buildingTypes.CLINIC) && !previousBuildingTypes.Contains(buildingTypes.CLINIC))
            {
                if (!theBuildings[i].GetComponent<ShouldFlip>().shouldFlip)
                {
                    theBuildings[i].GetComponent<SpriteRenderer>().sprite = clinicBuilding;
                    if (theType == TYPES.RED)
                    {
                        theBuildings[i].GetComponent<SpriteRenderer>().sprite = rclinicBuilding;
                    }
                }
                else
                {
                    theBuildings[i].GetComponent<SpriteRenderer>().sprite = clinicBuilding2;
                    if (theType == TYPES.RED)
                    {
                        theBuildings[i].GetComponent<SpriteRenderer>().sprite = rclinicBuilding2;
                    }

                }
                GameManager.theGameManager.clinicBuildings.Add(theBuildings[i].transform);
                ClinicMenu.instance.theClinics.Add(this);
                theDoors[i].sprite = clinicDoor;
                theTypes[i] = buildingTypes.CLINIC;
                clinicDone = true;
            }
            else if (theNumber < 97 && !trashDone && !previousBuildingTypes.Contains(buildingTypes.TRASH))
            {
                if (!theBuildings[i].GetComponent<ShouldFlip>().shouldFlip)
                {
                    theBuildings[i].GetComponent<SpriteRenderer>().sprite = trashBuilding;
                    if (theType == TYPES.RED)
                    {
                        theBuildings[i].GetComponent<SpriteRenderer>().sprite = rtrashBuilding;
                    }
                }
                else
                {
                    theBuildings[i].GetComponent<SpriteRenderer>().sprite = trashBuilding2;
                    if (theType == TYPES.RED)
                    {
                        theBuildings[i].GetComponent<SpriteRenderer>().sprite = rtrashBuilding2;
                    }

                }
                GameManager.theGameManager.trashBuildings.Add(theBuildings[i].transform);
                theDoors[i].sprite = trashDoor;
                theTypes[i] = buildingTypes.TRASH;
                trashDone = true;
            }
            else if (theNumber < 100 && !policeDone)
            {
                if (!theBuildings[i].GetComponent<ShouldFlip>().shouldFlip)
                {
                    theBuildings[i].GetComponent<SpriteRenderer>().sprite = policeBuilding;
                    if (theType == TYPES.RED)
                    {
                        theBuildings[i].GetComponent<SpriteRenderer>().sprite = rpoliceBuilding;
                    }
                }
                else
                {
                    theBuildings[i].GetComponent<SpriteRenderer>().sprite = policeBuilding2;
                    if (theType == TYPES.RED)
                    {
                        theBuildings[i].GetComponent<SpriteRenderer>().sprite = rpoliceBuilding2;
                    }

                }
                GameManager.theGameManager.policeBuildings.Add(theBuildings[i].transform);
                theDoors[i].sprite = policeDoor;
                theTypes[i] = buildingTypes.POLICE;
                policeDone = true;
            }
            else
            {
                if (!theBuildings[i].GetComponent<ShouldFlip>().shouldFlip)
                {
                    theBuildings[i].GetComponent<SpriteRenderer>().sprite = shopBuilding;
                    if (theType == TYPES.RED)
                    {
                        theBuildings[i].GetComponent<SpriteRenderer>().sprite = rshopBuilding;
                    }
                }
                else
                {
                    theBuildings[i].GetComponent<SpriteRenderer>().sprite = shopBuilding2;
                    if (theType == TYPES.RED)
                    {
                        theBuildings[i].GetComponent<SpriteRenderer>().sprite = rshopBuilding2;
                    }

                }

                theDoors[i].sprite = shopDoor;
                GameManager.theGameManager.shopBuildings.Add(theBuildings[i].transform);
                theTypes[i] = buildingTypes.SHOP;
                shopDone = true;
                BuildingMenu.instance.theShops.Add(this);
            }

            if (theTypes[i] != buildingTypes.NOTHING)
            {
                // Adds the new type to the shared window before trimming it.
                previousBuildingTypes.Add(theTypes[i]);
            }
            // Removes the oldest entry when there are more than three, or when there are three and
            // the oldest differs from the new type; [SHOP, BAR] plus JOB becomes [BAR, JOB].
            if (previousBuildingTypes.Count > 3 || previousBuildingTypes.Count > 2 && previousBuildingTypes[0] != theTypes[i])
            {
                previousBuildingTypes.RemoveAt(0);
            }
		}
	}

	/// <summary>
	/// Places the hover icon over the facade the mouse is nearest to: with a single collider its
	/// centre is used; otherwise the mouse is projected through the tramp's orthographic camera and
	/// compared with each centre in world space.
	/// </summary>
	void OnMouseEnter() {

		var localPos = new Vector3 (0f, 0f, 0f);
		if (theColliders.Length < 2) {
			localPos = theColliders [0].center;
		} else {
			var closestDistance = 9999999f;
			var mousePos = Tramp.theTramp.orthoCam.ScreenToWorldPoint (Input.mousePosition);
			foreach (var theCollider in theColliders) {
				var theDistance = Vector3.Distance (mousePos, transform.TransformPoint(theCollider.center));
				if (theDistance < closestDistance) {
					closestDistance = theDistance;
					// The local centre is stored rather than the world point because the icon is a
					// child of this transform.
					localPos = theCollider.center;
				}
			}
		}
		enterIcon.transform.localPosition = localPos;
		enterIcon.DoShow();
    }

	/// <summary>
	/// Marks the hover as handled once the ray hits one of this Building's colliders; it does
	/// nothing over UI, while any menu or popup is open, while busking, while the tramp cannot
	/// move, and in the first 3 seconds of the level.
	/// </summary>
	void OnMouseOver() {
		if (EventSystem.current && EventSystem.current.IsPointerOverGameObject ()) {return;}
		// After one Building sets the static flag, every OnMouseOver returns here until
		// OnMouseExit clears it.
		if (cursorSet) { return; }
		if (ShelterMenu.isShowing || LaundretteMenu.isShowing || SyndicateManager.isShowing || PayphoneMenu.isShowing ||
			BankMenu.isShowing || VendorMenu.isShowing || SubwayMenu.isShowing || ParkMenu.isShowing || LibraryMenu.isShowing || ToiletMenu.isShowing || NightEvent.isShowing || TrashMenu.isShowing
			|| HouseMenu.isShowing || BusManager.isShowing || BarMenu.isShowing || Popup.isShowing || JobsMenu.isShowing || ClinicMenu.isShowing || BuildingMenu.isShowing || PauseMenu.isShowing || Tramp.isBusking || !Tramp.theTramp.canMove) { return; }
		if (Time.timeSinceLevelLoad < 3f) {return;}
		RaycastHit hit;hit = new RaycastHit();
		Ray _ray = Camera.main.ScreenPointToRay(Input.mousePosition);
		
		buildingTypes theType = buildingTypes.NOTHING;
		if (Physics.Raycast(_ray, out hit))
		{
            for (int i = 0; i < theColliders.Length; i++)
            {

                if (hit.collider == theColliders[i])
                {
                    cursorSet = true;
                    if (isPark)
                    {
                        theType = buildingTypes.PARK;
                    }
                    else
                    {
                        theType = theTypes[i];
                    }
                    break;
                }
            }

        }
	}

	/// <summary>
	/// Starts a walk to the clicked facade and queues its menu; it has the same guards as the
	/// hover, plus conversations and police chases, and ignores clicks while a walk to this
	/// Building is pending.
	/// </summary>
	void OnMouseDown() {

		if (EventSystem.current && EventSystem.current.IsPointerOverGameObject ()) {return;}

		if (ShelterMenu.isShowing || Person.someoneIsTalking || SyndicateManager.isShowing || PayphoneMenu.isShowing || LaundretteMenu.isShowing || BankMenu.isShowing || Popup.isShowing
			|| VendorMenu.isShowing || Person.policeChasing || LibraryMenu.isShowing || ToiletMenu.isShowing || TrashMenu.isShowing
			|| HouseMenu.isShowing || NightEvent.isShowing || BarMenu.isShowing || JobsMenu.isShowing || ClinicMenu.isShowing || BusManager.isShowing || BuildingMenu.isShowing || PauseMenu.isShowing || Tramp.isBusking || !Tramp.theTramp.canMove) { return; }
		if (Time.timeSinceLevelLoad < 3f) {return;}
		if (isWaitingToGoIn) {return;}
		isWaitingToGoIn = true;

		//clear any bubbles
		MessageBubbleManager.instance.RemoveAllBubbles ();

		RaycastHit hit;hit = new RaycastHit();
		Ray _ray = Tramp.theTramp.orthoCam.ScreenPointToRay(Input.mousePosition);

		buildingTypes theType = buildingTypes.NOTHING;
		if (Physics.Raycast(_ray, out hit)) {
			// The matching collider index chooses the type from theTypes; a hit outside
			// theColliders leaves NOTHING, which still walks the tramp but opens no menu.
			for (int i = 0; i < theColliders.Length; i ++) {
				if (hit.collider == theColliders [i]) {
					theType = theTypes [i];
				}
			}
			if (isPark) {
				theType = buildingTypes.PARK;
			}
		} 

		MusicManager.theMusicManager.BigClick ();
        enterIcon.hide();
		var theBox = hit.collider as BoxCollider;
		// Adds the collider's local centre x to the object's position without applying scale or
		// rotation, to get the walk target's x.
		var objectX = hit.collider.gameObject.transform.position.x + theBox.center.x;

		// Only x changes; the tramp keeps its own height and depth, so it walks along the street.
		var thePosition = new Vector3 (objectX, Tramp.theTramp.transform.position.y, Tramp.theTramp.transform.position.z);
		Tramp.theTramp.moveTarget = thePosition;
		Tramp.theTramp.isMoving = true;
		StartCoroutine (OpenMenu (theType, thePosition));
	}

	/// <summary>
	/// Runs each frame until the tramp is within 1.25 units of the target, then opens the menu for
	/// theType, runs the shared cleanup and zooms in.
	/// </summary>
	IEnumerator OpenMenu(buildingTypes theType, Vector3 thePosition) {
		while (Vector3.Distance(Tramp.theTramp.transform.position,thePosition)>1.25f) {
			yield return null;
		}
		isWaitingToGoIn = false;

		// If movement was disabled during the walk, no menu is opened and the cleanup below is
		// skipped.
		if (!Tramp.theTramp.canMove) {
			yield break;
		}
        currentSelectedBuilding = this;

        switch (theType) {
		case buildingTypes.NOTHING:
			break;
		case buildingTypes.SHOP:
                // Having stolen that day blocks the shop and shows a popup instead.
                if (GameManager.theGameManager.hasStolenToday)
                {
                    Popup.thePopup.ShowPopup(Popup.POPUP_TYPES.NO_SHOP, string.Empty, null, PERK_TYPES.BEGGING, 0);
                }else
                {
                    BuildingMenu.theCurrentBuilding = this;
                    StopCoroutine("shopFade");
                    StartCoroutine("shopFade");
                }
                break;
            
		case buildingTypes.SHELTER:
		case buildingTypes.FAMILY_SHELTER:
               
                    // A delusion refusal leaves the coroutine at once, before the flag resets,
                    // zoom and icon hiding at the end of the method.
                    if (Tramp.theTramp.currentDelusion == DELUSION_TYPES.WONT_USE_SHELTERS)
                    {
                        Tramp.theTramp.DelusionRefuse();
                        yield break;
                    }
                    // Both CharityEvent and ShelterMenu receive this Building so the shelter menu
                    // acts on the shelter that was clicked.
                    CharityEvent.theCurrentBuilding = this;
                ShelterMenu.currentBuilding = this;
                    StopCoroutine ("shelterFade");
                    StartCoroutine ("shelterFade");
                
			break;
		case buildingTypes.JOB:
			StopCoroutine ("jobFade");
			StartCoroutine ("jobFade");
			break;
		case buildingTypes.LAUNDRETTE:
			StopCoroutine ("LaundretteFade");
			StartCoroutine ("LaundretteFade");
			break;
		case buildingTypes.BANK:
			StopCoroutine ("bankFade");
			StartCoroutine ("bankFade");
			break;			
		case buildingTypes.CLINIC:
                if (ClinicMenu.instance) {
                    ClinicMenu.instance.currentBuilding = this;
                }

			StopCoroutine ("clinicFade");
			StartCoroutine ("clinicFade");
			break;	
		case buildingTypes.LIBRARY:
                    if (Tramp.theTramp.currentDelusion == DELUSION_TYPES.WONT_USE_LIBRARIES)
                    {
                        Tramp.theTramp.DelusionRefuse();
                        yield break;
                    }
                    StopCoroutine ("libraryFade");
			StartCoroutine ("libraryFade");
			break;			
		case buildingTypes.HOUSE:
			StopCoroutine ("houseFade");
			StartCoroutine ("houseFade");
			break;		
		case buildingTypes.BAR:
			StopCoroutine ("BarFade");
			StartCoroutine ("BarFade");
			break;		
		case buildingTypes.TRASH:
			StopCoroutine ("TrashFade");
			StartCoroutine ("TrashFade");
			break;
		case buildingTypes.TOILET:
                    if (Tramp.theTramp.currentDelusion == DELUSION_TYPES.WONT_USE_TOILETS)
                    {
                        Tramp.theTramp.DelusionRefuse();
                        yield break;
                    }
                    // The toilet is closed from GameManager.TOILET_CLOSE_HOUR onward and shows a
                    // popup instead.
                    if (TimeManager.hours >= GameManager.TOILET_CLOSE_HOUR) {
				Popup.thePopup.ShowPopup(Popup.POPUP_TYPES.TOILET_CLOSED, string.Empty, null, PERK_TYPES.BEGGING, 0);
			} else {
				StopCoroutine ("ToiletFade");
				StartCoroutine ("ToiletFade");
			}

			break;		
		case buildingTypes.POLICE:
			StopCoroutine ("PoliceFade");
			StartCoroutine ("PoliceFade");
			break;		
		case buildingTypes.SUBWAY:
			StopCoroutine ("SubwayFade");
			StartCoroutine ("SubwayFade");
			break;	
		case buildingTypes.PARK:
			StopCoroutine ("ParkFade");
			StartCoroutine ("ParkFade");
			break;			
		default:

			break;

		}
		// Opening any real menu clears pending conversation and chase state and the chat bubbles.
		if (theType != buildingTypes.NOTHING) {
			Person.someoneIsTalking = false;
			Person.talkInitiated = false;
			Person.policeChasing = false;
			MessageBubbleManager.instance.RemoveAllBubbles ();
		}
		// These steps also run for NOTHING, so a click outside any facade still zooms the camera.
		PoliceLookController.instance.DeactivateBoth ();

		Tramp.theTramp.DoZoom (true);
        enterIcon.hide();
        GameManager.theGameManager.HideWarningText();

	}

	/// <summary>
	/// Undoes the hover: hides the icon and tooltip, frees the shared cursor flag and restores the
	/// default cursor.
	/// </summary>
	void OnMouseExit() {
        enterIcon.hide();
        Tooltip.theTooltip.Hide();
        cursorSet = false;



		// Linux resets with CursorMode.Auto; other platforms force a software cursor.
		if (Application.platform == RuntimePlatform.LinuxPlayer) {
			Cursor.SetCursor(null, Vector2.zero, CursorMode.Auto);
		} else {
			Cursor.SetCursor(null, Vector2.zero, CursorMode.ForceSoftware);
		}
	}

	/// <summary>
	/// Each fade waits 0.2 s, reactivates its panel, then eases alpha toward 1 with t rising by
	/// three times deltaTime per frame, about a third of a second; at 60 fps t gains 0.05 a frame,
	/// so it takes 20 frames.
	/// </summary>
	IEnumerator shopFade() {
		yield return new WaitForSeconds (0.2f);
        thePanel.transform.parent.gameObject.SetActive(true);
        isWaitingToGoIn = false;
        float t = 0;
		while (t < 1)
		{
			// Lerping from the current alpha with a growing t makes the fade ease out; alpha is
			// set to exactly 1 after the loop.
			theShop.alpha = Mathf.Lerp(theShop.alpha, 1, t);
			yield return null;
			t += Time.deltaTime * 3;
		}
		theShop.alpha = 1;
		// The group turns interactable and takes raycasts only 0.75 s after full opacity, so
		// clicks made during the fade do not reach the menu.
		yield return new WaitForSeconds (0.75f);
		theShop.interactable = true;
		theShop.blocksRaycasts = true;
	}

	/// <summary>
	/// Same timing as shopFade, applied to the trash menu.
	/// </summary>
	IEnumerator TrashFade() {
		yield return new WaitForSeconds (0.2f);
        theTrashMenu.transform.parent.gameObject.SetActive(true);
        isWaitingToGoIn = false;
        float t = 0;
		while (t < 1)
		{
			theTrash.alpha = Mathf.Lerp(theTrash.alpha, 1, t);
			yield return null;
			t += Time.deltaTime * 3;
		}
		theTrash.alpha = 1;
		yield return new WaitForSeconds (0.75f);
		theTrash.interactable = true;
		theTrash.blocksRaycasts = true;
	}

	/// <summary>
	/// Opens the laundrette menu with the shared fade timing.
	/// </summary>
	IEnumerator LaundretteFade() {
		yield return new WaitForSeconds (0.2f);
        theLaundretteMenu.transform.parent.gameObject.SetActive(true);
        isWaitingToGoIn = false;
        float t = 0;
		while (t < 1)
		{
			theLaundrette.alpha = Mathf.Lerp(theLaundrette.alpha, 1, t);
			yield return null;
			t += Time.deltaTime * 3;
		}
		theLaundrette.alpha = 1;
		yield return new WaitForSeconds (0.75f);
		theLaundrette.interactable = true;
		theLaundrette.blocksRaycasts = true;
	}

	/// <summary>
	/// Reached only from parks, where every click maps to PARK.
	/// </summary>
	IEnumerator ParkFade() {
		yield return new WaitForSeconds (0.2f);
        theParkMenu.transform.parent.gameObject.SetActive(true);
        isWaitingToGoIn = false;
        float t = 0;
		while (t < 1)
		{
			thePark.alpha = Mathf.Lerp(thePark.alpha, 1, t);
			yield return null;
			t += Time.deltaTime * 3;
		}
		thePark.alpha = 1;
		yield return new WaitForSeconds (0.75f);
		thePark.interactable = true;
		thePark.blocksRaycasts = true;
	}

	/// <summary>
	/// Runs only when OpenMenu has confirmed the toilet is open before its closing hour.
	/// </summary>
	IEnumerator ToiletFade() {
		yield return new WaitForSeconds (0.2f);
        theToiletMenu.transform.parent.gameObject.SetActive(true);
        isWaitingToGoIn = false;
        float t = 0;
		while (t < 1)
		{
			theToilet.alpha = Mathf.Lerp(theToilet.alpha, 1, t);
			yield return null;
			t += Time.deltaTime * 3;
		}
		theToilet.alpha = 1;
		yield return new WaitForSeconds (0.75f);
		theToilet.interactable = true;
		theToilet.blocksRaycasts = true;
	}

	/// <summary>
	/// Serves both shelters and family shelters; ShelterMenu.currentBuilding has been set before
	/// this runs.
	/// </summary>
	IEnumerator shelterFade() {
		yield return new WaitForSeconds (0.2f);
        shelterPanel.transform.parent.gameObject.SetActive(true);
        isWaitingToGoIn = false;
        float t = 0;
		while (t < 1)
		{
			theShelter.alpha = Mathf.Lerp(theShelter.alpha, 1, t);
			yield return null;
			t += Time.deltaTime * 3;
		}
		theShelter.alpha = 1;
		yield return new WaitForSeconds (0.75f);
		theShelter.interactable = true;
		theShelter.blocksRaycasts = true;
	}

	/// <summary>
	/// Opens the bank menu; the panel is reactivated before alpha starts rising from its current
	/// value.
	/// </summary>
	IEnumerator bankFade() {
		yield return new WaitForSeconds (0.2f);
		theBankMenu.transform.parent.gameObject.SetActive (true);
		isWaitingToGoIn = false;
		float t = 0;
		while (t < 1) {
			theBank.alpha = Mathf.Lerp (theBank.alpha, 1, t);
			yield return null;
			t += Time.deltaTime * 3;
		}
		theBank.alpha = 1;
		yield return new WaitForSeconds (0.75f);
		theBank.interactable = true;
		theBank.blocksRaycasts = true;
	}

	/// <summary>
	/// ClinicMenu.instance.currentBuilding has been set to this Building before the fade starts.
	/// </summary>
	IEnumerator clinicFade() {
		yield return new WaitForSeconds (0.2f);
        clinicMenu.transform.parent.gameObject.SetActive(true);
        isWaitingToGoIn = false;
        float t = 0;
		while (t < 1)
		{
			theClinic.alpha = Mathf.Lerp(theClinic.alpha, 1, t);
			yield return null;
			t += Time.deltaTime * 3;
		}
		theClinic.alpha = 1;
		yield return new WaitForSeconds (0.75f);
		theClinic.interactable = true;
		theClinic.blocksRaycasts = true;
	}

	/// <summary>
	/// Opens the real-estate menu for house facades.
	/// </summary>
	IEnumerator houseFade() {
		yield return new WaitForSeconds (0.2f);
        theHouseMenu.transform.parent.gameObject.SetActive(true);
        isWaitingToGoIn = false;
        float t = 0;
		while (t < 1)
		{
			theHouse.alpha = Mathf.Lerp(theHouse.alpha, 1, t);
			yield return null;
			t += Time.deltaTime * 3;
		}
		theHouse.alpha = 1;
		yield return new WaitForSeconds (0.75f);
		theHouse.interactable = true;
		theHouse.blocksRaycasts = true;
	}

	/// <summary>
	/// Skipped entirely while the tramp has the library delusion.
	/// </summary>
	IEnumerator libraryFade() {
		yield return new WaitForSeconds (0.2f);
        theLibraryMenu.transform.parent.gameObject.SetActive(true);
        isWaitingToGoIn = false;
        float t = 0;
		while (t < 1)
		{
			theLibrary.alpha = Mathf.Lerp(theLibrary.alpha, 1, t);
			yield return null;
			t += Time.deltaTime * 3;
		}
		theLibrary.alpha = 1;
		yield return new WaitForSeconds (0.75f);
		theLibrary.interactable = true;
		theLibrary.blocksRaycasts = true;
	}

	/// <summary>
	/// Bar facades exist only once the bar is unlocked, so this fade is reached only after that.
	/// </summary>
	IEnumerator BarFade() {
		yield return new WaitForSeconds (0.2f);
        theBarMenu.transform.parent.gameObject.SetActive(true);
        isWaitingToGoIn = false;
        float t = 0;
		while (t < 1)
		{
			theBar.alpha = Mathf.Lerp(theBar.alpha, 1, t);
			yield return null;
			t += Time.deltaTime * 3;
		}
		theBar.alpha = 1;
		yield return new WaitForSeconds (0.75f);
		theBar.interactable = true;
		theBar.blocksRaycasts = true;
	}

	/// <summary>
	/// Opens the jobs menu; clearing isWaitingToGoIn here allows a new click as soon as the panel
	/// appears.
	/// </summary>
	IEnumerator jobFade() {
		yield return new WaitForSeconds (0.2f);
        theJobsMenu.transform.parent.gameObject.SetActive(true);
        isWaitingToGoIn = false;
        float t = 0;
		while (t < 1)
		{
			theJob.alpha = Mathf.Lerp(theJob.alpha, 1, t);
			yield return null;
			t += Time.deltaTime * 3;
		}
		theJob.alpha = 1;
		yield return new WaitForSeconds (0.75f);
		theJob.interactable = true;
		theJob.blocksRaycasts = true;		
	}

	/// <summary>
	/// Police facades can appear on any block because their branch ignores the recent-type window.
	/// </summary>
	IEnumerator PoliceFade() {
		yield return new WaitForSeconds (0.2f);
        thePoliceMenu.transform.parent.gameObject.SetActive(true);
        isWaitingToGoIn = false;
        float t = 0;
		while (t < 1)
		{
			thePolice.alpha = Mathf.Lerp(thePolice.alpha, 1, t);
			yield return null;
			t += Time.deltaTime * 3;
		}
		thePolice.alpha = 1;
		yield return new WaitForSeconds (0.75f);
		thePolice.interactable = true;
		thePolice.blocksRaycasts = true;
	}

	/// <summary>
	/// Opens the subway menu, reachable only after the subway is unlocked in ProgressionManager.
	/// </summary>
	IEnumerator SubwayFade() {
		yield return new WaitForSeconds (0.2f);
        theSubwayMenu.transform.parent.gameObject.SetActive(true);
        isWaitingToGoIn = false;
        float t = 0;
		while (t < 1)
		{
			theSubway.alpha = Mathf.Lerp(theSubway.alpha, 1, t);
			yield return null;
			t += Time.deltaTime * 3;
		}
		theSubway.alpha = 1;
		yield return new WaitForSeconds (0.75f);
		theSubway.interactable = true;
		theSubway.blocksRaycasts = true;		
	}
}
