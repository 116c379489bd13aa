/*
 * Persistent singleton that holds the player's saved state, builds the seeded street layout for
 * each city, and runs cross-cutting systems such as winter, perk awards, addictions and on-screen
 * notices. Start and NewStartWait both call loadGame and then createLevelData. loadGame reads
 * PlayerPrefs into fields and pushes the stats onto Tramp.theTramp; createLevelData reseeds Random
 * from theRandomSeed and instantiates blocks, furniture and decor along the x axis. saveGame runs
 * the reverse path: PrepareValues first pulls the live stats back from Tramp, then every key is
 * written. A city move runs MoveCity, then MoveToNewArea, then a reload of scene 1, then
 * NewStartWait, with sceneHasLoaded cleared so the level is generated once for that load.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Object = UnityEngine.Object;
using Random = UnityEngine.Random;

/// <summary>
/// Other scripts reach the single live instance through the static theGameManager rather than
/// holding their own references.
/// </summary>
public class GameManager : MonoBehaviour
{
	public enum CHARACTER_CLASS
	{
		POVERTY,
		ABANDONED,
		VETERAN,
		MENTAL_ILLNESS,
		ADDICT,
		CUSTOM,
		NONE
	}

	public enum GameStates
	{
		STATE_LOADING,
		STATE_PLAYING
	}

	private enum SceneTypes
	{
		TYPE_HOME,
		TYPE_EMPTY,
		TYPE_SHOP,
		TYPE_SHELTER,
		TYPE_ALLEY,
		TYPE_HOTEL,
		TYPE_JOBS,
		TYPE_CLINIC
	}

	/// <summary>
	/// Each member's integer value is an index into perkCollection and the suffix of its "PERKS"
	/// key in saveGame and loadGame. Inserting or reordering members therefore moves stored perks
	/// onto different entries. perkCollection must be at least as long as this list, or HasPerk,
	/// AwardPerk and RemovePerk index past its end.
	/// </summary>
	public enum thePerks
	{
		DOG,
		LOVE,
		STREETSAVVY,
		SURVIVOR,
		EXPLORER,
		TRAVELLER,
		WORKETHICS,
		EMPLOYEE,
		EXPERIENCED,
		PRO,
		SHELTERED,
		SHELTER_REG,
		BEGGAR,
		M_BEGGAR,
		STRONG_STOMACH,
		FORAGER,
		HEALTHY,
		CIG_ADDICT,
		ALC_ADDICT,
		CHARISMA,
		CHARM,
		AMATEUR,
		PERFORMER,
		HOME,
		COLLECTOR,
		RECYCLER,
		SIZE_UP,
		HEART_OF_STONE,
		EMOTIONAL_WALL,
		THIEF,
		VAGRANT,
		SLIPPERY,
		DUMPSTER_DIVER,
		LOOKOUT,
		PRACTICALLY_INVISIBLE,
		STUDENT,
		AMBITION,
		SMOOTH_TALKER,
		BEGUILER,
		MANIPULATOR,
		CONCEALMENT,
		TOLERATED,
		HARMLESS,
		DRIFTER,
		THRILL_SEEKER,
		IRON_STOMACH,
		HIKER,
		STRONG_LEGS,
		WILLPOWER,
		CONSERVER,
		SURVIVALIST,
		CONNECTED,
		BENCH_WARMER,
		ALERT,
		SOCIAL,
		ROUGH_SLEEPER,
		CITY_PHOBE,
		PRIDE,
		STRONG_BACK,
		JUNKER,
		SCROUNGER,
		GATHERER,
		MORSEL_MASTER,
		HARD_WORKER,
		LIBRARY_REGULAR,
		GOOD_MEMORY,
		CONFIDENCE,
		CROWD_PLEASER,
		STREET_BARD,
		TALENTED,
		ARTIST,
		ENCORED,
		SHOW_OFF,
		MUSICIAN,
		IMPROVISOR,
		HUMILITY,
		NEEDY,
		AGILE,
		SNEAKY,
		RATIONER,
		SUSTAINED,
		VERMIN_HATER,
		BENCHED,
		SALVAGER,
		RUMMAGER,
		CAUTIOUS_WORKER,
		TWO_ENDED_CANDLE,
		SILVER_TONGUE,
		TENACITY,
		SHAMELESS,
		SMALL_FRY,
		WARMER,
		DISCIPLINE,
		HAGGLER,
		STOIC,
		SCRUFFY,
		TRASH_MASTER,
		FOCUSED,
		BOOKWORM,
		GRATEFUL,
		MARTYR,
		EARLY_BIRD,
		OPPORTUNIST,
		POWER_WALKER,
		ABSTAINER,
		NOMAD,
		DETERMINED,
		PRECISE_PICKER,
		HOARDER,
		WELL_READ,
		INSIGHT,
		MAGGIE_SPECIAL,
		JOE_SPECIAL,
		BILL_SPECIAL,
		MORSEL_MISER,
		EXPLOITER,
		GOURMAND,
		PLUVIORRO,
		EARNER,
		DEPRIVED,
		PEACEFUL_SLEEPER,
		OUSTED,
		HEAVY_SLEEPER,
		PERMISSIVE_PRONE,
		STEALTHY,
		DESPERATION,
		TOTTER,
		SCOURER,
		FASTIDIOUS,
		HYPER_FOCUS,
		LABOURER,
		BLAGGER
	}

	private const int MAX_BILLBOARDS = 2;

	/// <summary>
	/// Claimed by the first instance whose Start runs; any later instance destroys itself there.
	/// Reset and BigReset destroy this object, after which Unity's overloaded null test reports the
	/// reference as empty, so the next GameManager's Start can claim the slot.
	/// </summary>
	public static GameManager theGameManager;

	public RewardPopIcon theRewardPopIcon;

	/// <summary>
	/// This class clears the list on every level build but never adds to it; SetPayPhoneChange
	/// walks whatever entries are present.
	/// </summary>
	public List<PayPhone> thePayPhones = new List<PayPhone>();

	public GameObject backgroundBush;

	public bool hasEatenToday;

	/// <summary>
	/// This and the three stats below are save-side copies. PrepareValues copies them from Tramp
	/// before each save, and loadGame pushes them back onto Tramp, so during play the live values
	/// sit on Tramp.
	/// </summary>
	public float cashAmount = 5f;

	public float hunger = 100f;

	public float happiness = 100f;

	public float hygiene = 100f;

	public float beggingCashEarnedToday;

	/// <summary>
	/// Starts at MobileMenu.MAX_CREDIT, and both resets restore that value; loadGame instead falls
	/// back to 20 when the key is missing.
	/// </summary>
	public int mobileCredit = MobileMenu.MAX_CREDIT;

	public float dogHunger = 100f;

	public int resolutionSetting = 3;

	public Camera theUICam;

	public GameStates currentState;

	public int currentSavedVeteranItem = 22;

	public static float rationerHungerMultiplier = 1.1f;

	public static float cheapFoodHungerMultiplier = 1.2f;

	public static int RESIDENCY_DAYS_REQUIRED = 5;

	public static int TOILET_CLOSE_HOUR = 20;

	public static int HelpingHomelessThreshold = 3;

	/// <summary>
	/// loadGame turns this on when the stored "eatReminder" value is below 2, which includes the
	/// key being absent (read as 0).
	/// </summary>
	public static bool eatReminderOn = true;

	/// <summary>
	/// Static, so the value outlives scene reloads; SaveOptions writes this and the other two
	/// volume fields to PlayerPrefs.
	/// </summary>
	public static float SFXVolume = 1f;

	public static float MusicVolume = 0.32f;

	public static float MasterVolume = 1f;

	/// <summary>
	/// Survives Reset because it is written back to "speechScale" right after
	/// PlayerPrefs.DeleteAll; loadGame falls back to 0.39 when that key is absent.
	/// </summary>
	public static float speechBubbleMaxScale = 0.39f;

	public static bool statDetailsOn = true;

	public static bool canSwear = true;

	public GameObject busStop;

	/// <summary>
	/// True while NewImageFader is running; ShowNewIcon ignores requests while it is set, so a
	/// second award does not restart the blink sequence.
	/// </summary>
	private bool newIsShowing;

	public Image newImage;

	public bool didMoveToday;

	public Image pauseButton;

	public Sprite pauseOnSprite;

	public Sprite pauseOffSprite;

	public bool syndicateAllowed;

	public bool billTeachingAllowed;

	public bool joeSupportAllowed;

	public bool hasTakenDrugsToday;

	public int drugsTakenCount;

	public bool sceneHasLoaded;

	public bool usedLibraryToday;

	public bool shortStudyUsed;

	public bool hasWarmedToday;

	public bool periodNeedsHandling;

	public int timesHelpedOtherHomeless;

	public GameObject[] parkedCars;

	public GameObject theTreeParent;

	public bool usedTextbookToday;

	public List<Transform> shopBuildings = new List<Transform>();

	public List<Transform> barBuildings = new List<Transform>();

	public List<Transform> shelterBuildings = new List<Transform>();

	public List<Transform> clinicBuildings = new List<Transform>();

	public List<Transform> subwayBuildings = new List<Transform>();

	public List<Transform> toiletBuildings = new List<Transform>();

	public List<Transform> libraryBuildings = new List<Transform>();

	public List<Transform> realEstateBuildings = new List<Transform>();

	public List<Transform> jobBuildings = new List<Transform>();

	public List<Transform> trashBuildings = new List<Transform>();

	public List<Transform> bankBuildings = new List<Transform>();

	public List<Transform> laundretteBuildings = new List<Transform>();

	public List<Transform> parkBuildings = new List<Transform>();

	public List<Transform> policeBuildings = new List<Transform>();

	/// <summary>
	/// Holds Building components rather than transforms. CloseDownShelterBuildings draws from it,
	/// and FixResidency matches its thisShelterID values against residentialShelterID. This class
	/// clears it but does not fill it.
	/// </summary>
	public List<Building> shelterBuildingBuildings = new List<Building>();

	public List<Building> familyShelterBuildings = new List<Building>();

	/// <summary>
	/// Filled by createLevelData with every bench it spawns on either side of the origin;
	/// SetBenchesAntiHomeless walks it.
	/// </summary>
	public List<Bench> benches = new List<Bench>();

	public bool usedNovelToday;

	public bool hasStudiedToday;

	public int daysSincelastStudy;

	public int daysSinceLastWinterChange;

	public int energyDrinkDays;

	public int pepDrinkDays;

	public int daysSinceLastClothingWash;

	public GameObject theBag;

	public GameObject theTramp;

	public GameObject thePartition;

	public GameObject lamp;

	public GameObject trash;

	public GameObject fountain;

	public GameObject bench;

	public GameObject treeForeground;

	public GameObject streetSign;

	public GameObject billboard;

	public GameObject parkObject;

	public GameObject[] foregroundShadow;

	public GameObject[] decorations;

	public GameObject[] backgroundBuildings;

	public Text warningText;

	public bool hasShownColdWarning;

	public bool hasStolenToday;

	public int foundScratchcardCount;

	public int currentLibraryBookDays;

	public int daysSinceLastRental;

	public int daysWithHighHappiness;

	public int totalCampStealCount;

	/// <summary>
	/// Stored as an int, 1 with a dog and 0 without, and saved and loaded under "hasDog".
	/// </summary>
	public int hasDog;

	public int dogDayCount;

	public int dayCount;

	public bool startLeft;

	public int levelTarget;

	/// <summary>
	/// Mirrors Tramp.theTramp.isSick as 1 or 0; PrepareValues refreshes it from the bool before
	/// each save.
	/// </summary>
	public int isSick;

	public int daysWorked;

	public int applicationsMade;

	public int shelterUseCount;

	public int begCount;

	public int trashUseCount;

	public int cigUseCount;

	public int beerUseCount;

	public int totalTrashUseCount;

	public int scrapCollectCount;

	public int scrapRecycleCount;

	public int abuseCount;

	public int totalHappinessLost;

	public int stealCount;

	public int stealSuccessCount;

	public int totalStudyCount;

	public int totalStudyWhileSadCount;

	public int policeCaughtCount;

	public int daysSinceLastStory;

	public bool drugsEventShown;

	public int bookRentalDays;

	public bool hasSleptShelter;

	public bool hasSleptOutside;

	public bool hasBillsNumber;

	public bool hasMaggiesNumber;

	public bool hasJoesNumber;

	public bool hasDealersNumber;

	public int residencyDayCount;

	public int daysWithoutResidencyWithAccount;

	public bool hasResidency;

	public bool hasBankAccount;

	public int movedAreaCount;

	/// <summary>
	/// Integer snapshot of Tramp's crime level. PrepareValues truncates the live float, so 12.8 is
	/// stored as 12; homelessRep below is handled the same way.
	/// </summary>
	public int crimeLevel;

	public int homelessRep;

	public int daysWithoutCrime;

	public bool committedCrimeToday;

	public float trashCount;

	public float studyLevel;

	public int policeWarningCount;

	public bool startingCharacterTraitsDone;

	public int daysWithoutDrugs;

	public int workWarningsRecieved;

	public int lowHappinessDays;

	/// <summary>
	/// saveGame writes this key only when the flag is true, so a stored 1 stays until
	/// PlayerPrefs.DeleteAll in Reset or BigReset clears it.
	/// </summary>
	private bool addictedToDrugs;

	/// <summary>
	/// Player x position captured by PrepareValues. On load it is applied only when it lies
	/// strictly between -650 and 650, and MoveToNewArea zeroes it so the next city starts at x 0.
	/// </summary>
	private float savedPosition;

	public bool syndicateDoneToday;

	public int syndicateUnderpaidCount;

	public int syndicateOverpaidCount;

	/// <summary>
	/// Matches the size of theScenes, which Start and NewStartWait allocate with the literal 100,
	/// and the 100 picks createLevelData makes.
	/// </summary>
	public const int MAX_SCENES = 100;

	public bool addictionCounsellingActive;

	public bool usingJobSuccessBoost;

	public bool startBonusDone;

	private int study;

	/// <summary>
	/// Cleared and refilled by createLevelData, which places two billboards on each side of the
	/// origin.
	/// </summary>
	public List<DayLabourBillboard> billboards = new List<DayLabourBillboard>();

	public List<RandomDecor> allTrash = new List<RandomDecor>();

	public List<Trash> allTrashCans = new List<Trash>();

	public List<AnimatedDecor> allAnimatedDecor = new List<AnimatedDecor>();

	public GameObject[] emptyScenes;

	/// <summary>
	/// Block prefabs for the street. createLevelData picks any index, but on 35% of picks it forces
	/// an index from 8 to 11, so the array needs at least 12 entries.
	/// </summary>
	public GameObject[] resScenes;

	public bool isFreshSave = true;

	public Vector3 trampReturnPosition;

	/// <summary>
	/// The 100 block prefabs chosen for the current layout. Placement reads indices 1 to 49, and
	/// the same entry is used for the right-hand and left-hand block at equal distance from the
	/// origin.
	/// </summary>
	private GameObject[] theScenes;

	public bool currentLibraryBookUsed;

	public GameObject[] theSmallBackgroundBuildingsLight;

	public GameObject[] theSmallBackgroundBuildingsDark;

	public GameObject theWinterParticles;

	/// <summary>
	/// One flag per thePerks member, indexed by the enum's integer value; saveGame and loadGame
	/// persist each entry under "PERKS" plus its index.
	/// </summary>
	public bool[] perkCollection;

	public GameObject backgroundTree;

	public Building residentialShelter;

	/// <summary>
	/// Resets and a missing key both set this to -99, which matches no shelter; FixResidency uses
	/// it to find residentialShelter again after a level build.
	/// </summary>
	public int residentialShelterID;

	public int daysWithResidencyNotAtShelter;

	public MaladyTypes savedMentalMaladyA = MaladyTypes.ADHD;

	public MaladyTypes savedMentalMaladyB = MaladyTypes.ADHD;

	/// <summary>
	/// Static, so it survives scene reloads. It is written to "theSeed" on every save and drives
	/// the Random.InitState calls that make createLevelData's layout rolls repeatable.
	/// </summary>
	public static int theRandomSeed;

	/// <summary>
	/// Static and never saved. MoveToNewArea sets it before the reload, loadGame skips restoring
	/// "worldPosition" while it is set, and NewStartWait clears it after revoking residency.
	/// </summary>
	public static bool movedToNewCity;

	public bool nomadActive = true;

	public bool hasFeltColdToday;

	public bool workLateWarningDone;

	/// <summary>
	/// Static running total saved as "totalCash"; both resets zero it.
	/// </summary>
	public static float totalCashEarned;

	/// <summary>
	/// Clock time kept across a city move: MoveCity fills it, and NewStartWait restores it to
	/// TimeManager, capped at 19.
	/// </summary>
	private float theSavedHour = 7f;

	private float theSavedMins;

	private Button thePauseButtonComponent;

	/// <summary>
	/// Every Building found after generation. Winter toggles, vendor setup, bus setup and the
	/// anti-homeless event all iterate it, so those calls need createLevelData to have run first.
	/// </summary>
	private Building[] theCurrentBuildings;

	private SceneTypes currentSceneType;

	private int saveExists;

	public bool isWinter;

	public thePerks lastPerkAwarded;

	public int lastShelterStayedAtID;

	public bool stayedInShelterLastNight;

	/// <summary>
	/// Cache of TreeColour components. createLevelData nulls it at the start and refills it at the
	/// end; ActivateWinter rescans it.
	/// </summary>
	private TreeColour[] theTreeColours;

	public List<SpriteRenderer> theTreeSprites;

	/// <summary>
	/// True from the start of PerkAwardWait until its popup is shown. While set, AwardPerk queues
	/// new perks instead of starting another popup.
	/// </summary>
	private bool waitingToAwardPerk;

	/// <summary>
	/// Perks waiting behind an active award. PerkCheckWait pops from the end, so the most recently
	/// queued perk is shown first.
	/// </summary>
	private List<thePerks> awardedPerkList;

	/// <summary>
	/// True from MoveCity until MoveToNewArea calls LoadScene.
	/// </summary>
	public bool movingArea;

	/// <summary>
	/// Counts CheckWinter calls made during the current winter; the second call ends it.
	/// </summary>
	public int currentWinterDays;

	/// <summary>
	/// Limits each side of the street to one park. createLevelData sets it once a park is placed
	/// and clears it between the right-hand and left-hand passes.
	/// </summary>
	private bool parkDone;

	private void Start()
	{
		// A GameManager already exists, for example because this scene was reloaded, so this copy
		// removes itself and the original keeps its state.
		if (theGameManager)
		{
			Object.Destroy(base.gameObject);
			return;
		}
		theGameManager = this;
		Object.DontDestroyOnLoad(base.gameObject);
		theScenes = new GameObject[100];
		// Must run before createLevelData: it restores theRandomSeed and isWinter, and the layout
		// and winter visuals depend on both.
		loadGame();
		parkedCars = TrampSelector.instance.parkedCars;
		createLevelData();
		// Falls back to the object tagged "BAG" when no image was assigned in the inspector; a
		// missing tag or component would throw here.
		if (!pauseButton)
		{
			pauseButton = GameObject.FindGameObjectWithTag("BAG").GetComponent<Image>();
		}
		thePauseButtonComponent = pauseButton.GetComponent<Button>();
	}

	/// <summary>
	/// Entry point for leaving the current city. viaBus skips the move counter and the VAGRANT
	/// bonus; either way the current time is kept for NewStartWait, state is saved, and the
	/// transition coroutine is restarted.
	/// </summary>
	public void MoveCity(bool viaBus = false)
	{
		theSavedHour = TimeManager.hours;
		theSavedMins = TimeManager.minutes;
		if (!viaBus)
		{
			movedAreaCount++;
			// With the VAGRANT perk, each move on foot lowers crime by 5.
			if (HasPerk(thePerks.VAGRANT) && Tramp.theTramp)
			{
				Tramp.theTramp.changeCrime(-5f);
			}
		}
		saveGame();
		sceneHasLoaded = false;
		movingArea = true;
		// Stopping by name first means repeated calls restart the transition rather than run two
		// at once; StopCoroutine with a string only affects coroutines started with that string.
		StopCoroutine("MoveToNewArea");
		StartCoroutine("MoveToNewArea");
	}

	/// <summary>
	/// Runs the transition. It waits half a second and then for any popup to close, shows the
	/// new-city text, marks the move, zeroes the stored positions and saves. After a 2.6 second
	/// pause it clears the static chat, police and popup flags that would otherwise carry into the
	/// new scene, then reloads scene 1.
	/// </summary>
	public IEnumerator MoveToNewArea()
	{
		yield return new WaitForSeconds(0.5f);
		while (Popup.isShowing)
		{
			yield return null;
		}
		// Resets the cursor to the default; Linux players use CursorMode.Auto and other platforms
		// force a software cursor.
		if (Application.platform == RuntimePlatform.LinuxPlayer)
		{
			Cursor.SetCursor(null, Vector2.zero, CursorMode.Auto);
		}
		else
		{
			Cursor.SetCursor(null, Vector2.zero, CursorMode.ForceSoftware);
		}
		StartText.instance.NewCity();
		StopCoroutine("warningTextWait");
		StopCoroutine("NewImageFader");
		// Set before saveGame so that loadGame, run again after the reload, skips restoring the
		// old world position.
		movedToNewCity = true;
		saveGame();
		// Both stored positions are zeroed, so loadGame's range check accepts 0 and the player
		// starts the new city at x 0.
		PlayerPrefs.SetFloat("worldPosition", 0f);
		PlayerPrefs.SetFloat("savedPosition", 0f);
		savedPosition = 0f;
		yield return new WaitForSeconds(2.6f);
		// These statics are not tied to the scene, so stale pedestrian counts or conversation
		// flags would otherwise block spawning and talking in the new city.
		PedestrianManager.currentPolice = 0;
		PedestrianManager.currentPeople = 0;
		Person.someoneIsTalking = false;
		Person.talkInitiated = false;
		Popup.isShowing = false;
		Person.policeChasing = false;
		Tramp.theTramp.attachedBubbleObject = null;
		MessageBubble.isShowing = false;
		ChoiceBubbles theBubbles = FindObjectOfType<ChoiceBubbles>();
		if (theBubbles)
		{
			theBubbles.End();
		}
		// The GenerateNewCity call runs here, before LoadScene, and starts NewStartWait; that
		// coroutine's half-second wait spans the scene load because this object is kept across
		// loads.
		SceneManager.sceneLoaded += GenerateNewCity();
		SceneManager.LoadScene(1);
		movingArea = false;
	}

	/// <summary>
	/// Starts play from the menu. It clears the same static flags as a city move and sets
	/// sceneHasLoaded false so createLevelData will build the level, but it keeps the saved
	/// position and does not touch residency.
	/// </summary>
	public void EnterGameFromMenu()
	{
		PedestrianManager.currentPolice = 0;
		PedestrianManager.currentPeople = 0;
		Person.someoneIsTalking = false;
		Person.talkInitiated = false;
		Popup.isShowing = false;
		Person.policeChasing = false;
		Tramp.theTramp.attachedBubbleObject = null;
		sceneHasLoaded = false;
		Cursor.SetCursor(null, Vector2.zero, CursorMode.Auto);
		SceneManager.sceneLoaded += GenerateNewCity();
		SceneManager.LoadScene(1);
	}

	/// <summary>
	/// Starts NewStartWait and resets the cursor. The value it returns is null.
	/// </summary>
	private UnityAction<Scene, LoadSceneMode> GenerateNewCity()
	{
		StartCoroutine("NewStartWait");
		Cursor.SetCursor(null, Vector2.zero, CursorMode.Auto);
		return null;
	}

	/// <summary>
	/// Rebuilds the level once the new scene has been loaded: fresh scene array, loadGame, then
	/// createLevelData. It then handles the effects of a city move and restores the clock.
	/// </summary>
	private IEnumerator NewStartWait()
	{
		yield return new WaitForSeconds(0.5f);
		theScenes = new GameObject[100];
		loadGame();
		parkedCars = TrampSelector.instance.parkedCars;
		createLevelData();
		// Residency is tied to a city, so arriving by a move removes it along with the library and
		// residency cards and tells the player.
		if (movedToNewCity)
		{
			if (hasResidency)
			{
				hasResidency = false;
				residencyDayCount = 0;
				InventoryManager.instance.RemoveItemFromInventory(ITEM_TYPES.LIBRARY_CARD, 1);
				InventoryManager.instance.RemoveItemFromInventory(ITEM_TYPES.RESIDENCY_CARD, 1);
				Popup.thePopup.ShowPopup(Popup.POPUP_TYPES.RESIDENCY_LOST);
			}
			movedToNewCity = false;
		}
		// Caps the restored time at 19:00; for example, a move begun at 21.5 hours resumes at 19.
		if (theSavedHour > 19f)
		{
			theSavedHour = 19f;
		}
		TimeManager.hours = theSavedHour;
		TimeManager.minutes = theSavedMins;
		// DoDayTime and CheckDaytime are run on the restored hour so that lighting and day state
		// match it immediately.
		TimeManager.theTimeManager.DoDayTime();
		TimeManager.theTimeManager.CheckDaytime();
		SceneManager.sceneLoaded -= GenerateNewCity();
		Popup.isShowing = false;
		// Stops every coroutine on this component, including the NewStartWait that the
		// GenerateNewCity call above starts again, so the rebuild is not repeated.
		StopAllCoroutines();
		// The counter was already incremented by MoveCity, so street progress is granted from the
		// second move on foot onward; bus moves do not count.
		if (movedAreaCount > 1)
		{
			PerkManager.instance.IncreaseStreet(10);
		}
	}

	/// <summary>
	/// Called once per day. It returns 1 when winter ends, -1 when winter starts and 0 when nothing
	/// changes, flipping the season through SetWinter. It reads and resets
	/// daysSinceLastWinterChange but does not advance it.
	/// </summary>
	public int CheckWinter()
	{
		if (isWinter)
		{
			currentWinterDays++;
			// currentWinterDays starts at 0, so the first call during winter makes it 1 and the
			// second makes it 2, which ends the season.
			if (currentWinterDays >= 2)
			{
				daysSinceLastWinterChange = 0;
				currentWinterDays = 0;
				SetWinter();
				return 1;
			}
		}
		else
		{
			int days = theGameManager.dayCount;
			// Above reality level 3, winter can begin a day earlier. For example, at dayCount 3
			// days becomes 4, which passes the days > 3 test as long as daysSinceLastWinterChange
			// is at least 3.
			if (ProgressionManager.instance.currentRealityLevel > 3)
			{
				days++;
			}
			if (daysSinceLastWinterChange >= 3 && days > 3)
			{
				daysSinceLastWinterChange = 0;
				SetWinter();
				return -1;
			}
		}
		return 0;
	}

	/// <summary>
	/// Flips isWinter and switches every visual to match. Winter stops rain, hides the tree parent,
	/// shows the snow particles and starts the cold breath; leaving winter reverses each step and
	/// restarts rain. Trees and buildings are then recoloured and the state is saved.
	/// </summary>
	public void SetWinter()
	{
		isWinter = !isWinter;
		if (isWinter)
		{
			daysSinceLastWinterChange = 0;
			if (TimeManager.theTimeManager)
			{
				TimeManager.theTimeManager.StopRain();
			}
			// The tree parent and the particles are looked up lazily because the references held
			// from the previous scene can be destroyed by a reload.
			if (!theTreeParent)
			{
				theTreeParent = GameObject.FindGameObjectWithTag("TREEPARENT");
			}
			if (theTreeParent)
			{
				theTreeParent.SetActive(false);
			}
			if (!theWinterParticles)
			{
				theWinterParticles = TrampSelector.instance.theWinterParticles;
			}
			if (!theWinterParticles && Tramp.theTramp)
			{
				theWinterParticles = Tramp.theTramp.winterParticles;
			}
			if (theWinterParticles)
			{
				theWinterParticles.SetActive(true);
			}
			if (Tramp.theTramp)
			{
				Tramp.theTramp.theColdBreath.Activate();
			}
		}
		else
		{
			Tramp.theTramp.StopWarmed();
			if (!theTreeParent)
			{
				theTreeParent = GameObject.FindGameObjectWithTag("TREEPARENT");
			}
			if (theTreeParent)
			{
				theTreeParent.SetActive(true);
			}
			if (!theWinterParticles)
			{
				theWinterParticles = Tramp.theTramp.winterParticles;
			}
			if (theWinterParticles)
			{
				theWinterParticles.SetActive(false);
			}
			if (Tramp.theTramp)
			{
				Tramp.theTramp.theColdBreath.Stop();
			}
			if (TimeManager.theTimeManager)
			{
				TimeManager.theTimeManager.StartRain();
			}
		}
		if (theTreeColours.Length == 0)
		{
			theTreeColours = FindObjectsOfType<TreeColour>();
		}
		TreeColour[] array = theTreeColours;
		foreach (TreeColour treeColour in array)
		{
			treeColour.SetColor();
		}
		// Null until createLevelData has run at least once; building winter looks are skipped
		// before that.
		if (theCurrentBuildings != null)
		{
			for (int j = 0; j < theCurrentBuildings.Length; j++)
			{
				theCurrentBuildings[j].SetWinter();
			}
		}
		saveGame();
	}

	public void ToggleWinterParticles(bool b)
	{
		if (theWinterParticles)
		{
			theWinterParticles.SetActive(b);
		}
	}

	/// <summary>
	/// Unlike SetWinter, this forces winter on without toggling, so calling it again leaves the
	/// season unchanged. createLevelData uses it to reapply winter visuals to a freshly built
	/// level; it needs theCurrentBuildings to be filled.
	/// </summary>
	public void ActivateWinter()
	{
		isWinter = true;
		daysSinceLastWinterChange = 0;
		if (TimeManager.theTimeManager)
		{
			TimeManager.theTimeManager.StopRain();
		}
		if (!theWinterParticles && TrampSelector.instance)
		{
			theWinterParticles = TrampSelector.instance.theWinterParticles;
		}
		if (theWinterParticles)
		{
			theWinterParticles.SetActive(true);
		}
		if (theTreeParent)
		{
			theTreeParent.SetActive(false);
		}
		if (Tramp.theTramp)
		{
			Tramp.theTramp.theColdBreath.Activate();
		}
		// Rescanned every time because the previous level's TreeColour objects may have been
		// replaced by a reload.
		theTreeColours = FindObjectsOfType<TreeColour>();
		TreeColour[] array = theTreeColours;
		foreach (TreeColour treeColour in array)
		{
			treeColour.SetColor();
		}
		for (int j = 0; j < theCurrentBuildings.Length; j++)
		{
			theCurrentBuildings[j].SetWinter();
		}
		saveGame();
	}

	/// <summary>
	/// Sets a random entry directly, whether or not it is already owned. There is no popup, no
	/// per-type counter and no save.
	/// </summary>
	public void AwardRandomPerk()
	{
		perkCollection[Random.Range(0, perkCollection.Length)] = true;
	}

	/// <summary>
	/// Queued award path. A perk already owned is ignored. If another award is waiting for its
	/// popup, the new perk is added to awardedPerkList and PerkCheckWait will retry it; otherwise
	/// it becomes lastPerkAwarded and PerkAwardWait shows it when the player is free.
	/// </summary>
	public void AwardPerk(thePerks perk)
	{
		if (perkCollection[(int)perk])
		{
			return;
		}
		if (awardedPerkList == null)
		{
			awardedPerkList = new List<thePerks>();
		}
		if (waitingToAwardPerk)
		{
			awardedPerkList.Add(perk);
			StartCoroutine("PerkCheckWait");
			return;
		}
		lastPerkAwarded = perk;
		StartCoroutine("PerkAwardWait");
	}

	/// <summary>
	/// Adds randomly picked shelters to ShelterMenu's closed list, skipping ones already closed, in
	/// three passes. Each pass picks from a random start up to a third of the shelter count. For
	/// example, with 9 shelters and nothing closed, Random.Range(0, 0) returns 0, so the pass makes
	/// picks for num 0, 1 and 2.
	/// </summary>
	public void CloseDownShelterBuildings()
	{
		if (ShelterMenu.instance)
		{
			for (int i = 0; i < 3; i++)
			{
				for (int num = Random.Range(0, ShelterMenu.instance.closedShelterBuildings.Count); num < shelterBuildingBuildings.Count / 3; num++)
				{
					int index = Random.Range(num, shelterBuildingBuildings.Count);
					if (!ShelterMenu.instance.closedShelterBuildings.Contains(shelterBuildingBuildings[index]))
					{
						ShelterMenu.instance.closedShelterBuildings.Add(shelterBuildingBuildings[index]);
					}
				}
			}
		}
	}

	/// <summary>
	/// Grants the perk immediately, with no popup and no wait. It bumps the matching PerkManager
	/// category total and refreshes the prices of an open building menu, since perks can change
	/// them, then saves.
	/// </summary>
	public void AwardPerkNoww(thePerks perk)
	{
		perkCollection[(int)perk] = true;
		switch (PerkManager.instance.GetPerkType(perk))
		{
		case PERK_TYPES.BEGGING:
			PerkManager.instance.beggingPerkTotal++;
			break;
		case PERK_TYPES.BUSKING:
			PerkManager.instance.buskingPerkTotal++;
			break;
		case PERK_TYPES.CRIME:
			PerkManager.instance.crimePerkTotal++;
			break;
		case PERK_TYPES.SCAVENGING:
			PerkManager.instance.scavengingPerkTotal++;
			break;
		case PERK_TYPES.STREET:
			PerkManager.instance.streetPerkTotal++;
			break;
		case PERK_TYPES.SURVIVAL:
			PerkManager.instance.survivalPerkTotal++;
			break;
		case PERK_TYPES.WORKSTUDY:
			PerkManager.instance.workStudyPerkTotal++;
			break;
		}
		if (BuildingMenu.instance && BuildingMenu.isShowing)
		{
			BuildingMenu.instance.UpdatePriceTexts();
		}
		saveGame();
	}

	/// <summary>
	/// Only clears the flag and saves; PerkManager's category totals are left as they are.
	/// </summary>
	public void RemovePerk(thePerks perk)
	{
		perkCollection[(int)perk] = false;
		saveGame();
	}

	/// <summary>
	/// Holds the perk popup until the player is outdoors, able to move and between 6:00 and 20:00,
	/// and keeps waitingToAwardPerk set throughout. If the first check fails, the whole coroutine
	/// restarts after another 1.2 seconds. The perk is recorded, the collect-all achievement is
	/// checked, and the popup, music, new-icon blink and save follow.
	/// </summary>
	private IEnumerator PerkAwardWait()
	{
		waitingToAwardPerk = true;
		yield return new WaitForSeconds(1.2f);
		if (Tramp.theTramp.canMove && TimeManager.hours > 6f && TimeManager.hours < 20f && !IsInBuilding())
		{
			yield return new WaitForSeconds(0.2f);
			// Second gate after a short delay. It waits frame by frame while a menu opens,
			// movement is locked or the hour passes 19, so an award checked at 19:30 waits here.
			while (IsInBuilding() || !Tramp.theTramp.canMove || TimeManager.hours > 19f)
			{
				yield return null;
			}
			// The flag is set here rather than in AwardPerk, so while this perk is pending a
			// repeat AwardPerk for it is queued; when PerkCheckWait retries it later, it is
			// already owned and ignored.
			perkCollection[(int)lastPerkAwarded] = true;
			// Any false entry clears allCollected, so the achievement is only requested once every
			// perk flag is set.
			bool allCollected = true;
			for (int i = 0; i < perkCollection.Length; i++)
			{
				if (!perkCollection[i])
				{
					allCollected = false;
				}
			}
			MusicManager.theMusicManager.DoPerkMusic();
			if (allCollected)
			{
				SteamContoller.instance.AddAchievement(SteamContoller.ACHIEVEMENTS.COLLECTALLPERKS);
			}
			Popup.thePopup.ShowPopup(Popup.POPUP_TYPES.PERK, string.Empty, null, PerkManager.instance.GetPerkType(lastPerkAwarded));
			waitingToAwardPerk = false;
			ShowNewIcon();
			saveGame();
		}
		else
		{
			StartCoroutine("PerkAwardWait");
		}
	}

	public void DeactivateScrapMaster()
	{
		if (allTrash != null)
		{
			for (int i = 0; i < allTrash.Count; i++)
			{
				allTrash[i].DeactivateScrapMaster();
			}
		}
	}

	public void ActivateScrapMaster()
	{
		if (allTrash != null)
		{
			for (int i = 0; i < allTrash.Count; i++)
			{
				allTrash[i].ScrapMasterPickup();
			}
		}
	}

	/// <summary>
	/// Respawns collected scrap at the start of a cycle. Waste-disposal event level 3 or more stops
	/// all respawning; levels 1 to 2 give each inactive piece a 2 in 10 chance, otherwise 4 in 10.
	/// While the scrap-master book is active, respawned pieces are given its pickup effect straight
	/// away.
	/// </summary>
	public void ReactivateScrap()
	{
		if (GovEvent.instance.GetEventLevel(GovEvent.TYPE.WASTE_DISPOSAL) > 2)
		{
			return;
		}
		for (int i = 0; i < allTrash.Count; i++)
		{
			if (allTrash[i].gameObject != null && !allTrash[i].gameObject.activeInHierarchy)
			{
				int respawnChance = 4;
				if (GovEvent.instance && GovEvent.instance.GetEventLevel(GovEvent.TYPE.WASTE_DISPOSAL) > 0)
				{
					respawnChance = 2;
				}
				if (Random.Range(0, 10) < respawnChance)
				{
					allTrash[i].gameObject.SetActive(true);
					if (LibraryMenu.instance && LibraryMenu.instance.currentBookEffect == BOOK_EFFECTS.SCRAP_MASTER)
					{
						allTrash[i].ScrapMasterPickup();
					}
				}
			}
		}
	}

	public void SetBenchesAntiHomeless()
	{
		for (int i = 0; i < benches.Count; i++)
		{
			benches[i].UpdateAntiHomeless();
		}
	}

	public void SetPayPhoneChange()
	{
		for (int i = 0; i < thePayPhones.Count; i++)
		{
			thePayPhones[i].SetRandomChange();
		}
	}

	/// <summary>
	/// Clears every registry from the previous level. Unless sceneHasLoaded is already set, it then
	/// generates the whole street: blocks and a park on each side, background layers, billboards,
	/// furniture, trees, lamps, decor and parked cars. Afterwards it collects the buildings,
	/// applies winter and government events, resets every static menu flag and saves.
	/// </summary>
	private void createLevelData()
	{
		// Shelter numbering and the family shelter count are statics on Building, so they are
		// zeroed before the new level's buildings register.
		Building.shelterNumber = 0;
		if (Building.shelterIDS != null)
		{
			Building.shelterIDS.Clear();
		}
		residentialShelter = null;
		Building.familyShelterCount = 0;
		shelterBuildingBuildings.Clear();
		familyShelterBuildings.Clear();
		thePayPhones.Clear();
		benches.Clear();
		shopBuildings.Clear();
		barBuildings.Clear();
		shelterBuildings.Clear();
		clinicBuildings.Clear();
		subwayBuildings.Clear();
		toiletBuildings.Clear();
		libraryBuildings.Clear();
		realEstateBuildings.Clear();
		jobBuildings.Clear();
		trashBuildings.Clear();
		bankBuildings.Clear();
		laundretteBuildings.Clear();
		policeBuildings.Clear();
		allTrash.Clear();
		allTrashCans.Clear();
		billboards.Clear();
		allAnimatedDecor.Clear();
		Building.previousBuildingTypes?.Clear();
		theTreeColours = null;
		parkDone = false;
		// Everything below runs only once per load. MoveCity and EnterGameFromMenu clear this flag
		// before reloading, and Start on a fresh instance finds it false.
		if (sceneHasLoaded)
		{
			return;
		}
		sceneHasLoaded = true;
		// Reseeds so that, given the same sequence of Random calls, the stored seed reproduces the
		// same rolls. Every Random call below consumes from this sequence, so adding or reordering
		// rolls changes the layout a seed gives.
		if (Random.seed != theRandomSeed)
		{
			Random.InitState(theRandomSeed);
		}
		for (int i = 0; i < 100; i++)
		{
			int sceneIndex = Random.Range(0, resScenes.Length);
			// Roughly 35 picks in 100 are forced into indices 8 to 11, making those blocks more
			// common than the rest.
			if (Random.Range(0, 100) < 35)
			{
				sceneIndex = Random.Range(8, 12);
			}
			theScenes[i] = resScenes[sceneIndex];
		}
		// Right-hand blocks 1 to 49 are spaced 23.4 units apart, so block 49 sits at x 1146.6.
		// Each one gets a background building at random depth. From block 11 onward, each block
		// has a 25% chance to become the one park for this side, once only.
		for (int block = 1; block < 50; block++)
		{
			if (Random.Range(0, 100) < 25 && !parkDone && block > 10)
			{
				parkDone = true;
				Vector3 parkPosition = new Vector3((float)block * 23.4f, 1.65f, 28f);
				parkBuildings.Add(Object.Instantiate(parkObject, parkPosition, Quaternion.identity).transform);
				// Records where the park is. The left-hand pass below overwrites it when it also
				// places a park.
				Tramp.parkXPosition = parkPosition;
				parkPosition = new Vector3((float)block * 23.4f, 7.5f, Random.Range(1050, 1180));
				Object.Instantiate(backgroundBuildings[Random.Range(0, backgroundBuildings.Length)], parkPosition, Quaternion.identity);
				continue;
			}
			Vector3 blockPosition = new Vector3((float)block * 23.4f, 1.65f, 28f);
			Object.Instantiate(theScenes[block], blockPosition, Quaternion.identity);
			blockPosition = new Vector3((float)block * 23.4f, 7.5f, Random.Range(1050, 1180));
			Object.Instantiate(backgroundBuildings[Random.Range(0, backgroundBuildings.Length)], blockPosition, Quaternion.identity);
		}
		// Cleared so the left-hand side can place its own park.
		parkDone = false;
		for (int block = 1; block < 50; block++)
		{
			if (Random.Range(0, 100) < 25 && !parkDone && block > 10)
			{
				parkDone = true;
				Vector3 parkPosition = new Vector3(-((float)block * 23.4f), 1.65f, 28f);
				parkBuildings.Add(Object.Instantiate(parkObject, parkPosition, Quaternion.identity).transform);
				Tramp.parkXPosition = parkPosition;
				parkPosition = new Vector3(-((float)block * 23.4f), 7.5f, Random.Range(1050, 1180));
				Object.Instantiate(backgroundBuildings[Random.Range(0, backgroundBuildings.Length)], parkPosition, Quaternion.identity);
				continue;
			}
			Vector3 blockPosition = new Vector3(-((float)block * 23.4f), 1.65f, 28f);
			Object.Instantiate(theScenes[block], blockPosition, Quaternion.identity);
			blockPosition = new Vector3((float)(-block) * 23.4f, 7.5f, Random.Range(1050, 1180));
			Object.Instantiate(backgroundBuildings[Random.Range(0, backgroundBuildings.Length)], blockPosition, Quaternion.identity);
		}
		// 200 light background buildings every 9.5 units, from x -950 to 940.5, at a random depth
		// between 140 and 239.
		for (int step = -100; step < 100; step++)
		{
			Vector3 position = new Vector3((float)step * 9.5f, 5.9f, Random.Range(140, 240));
			Object.Instantiate(theSmallBackgroundBuildingsLight[Random.Range(0, theSmallBackgroundBuildingsLight.Length)], position, Quaternion.identity);
		}
		for (int step = -100; step < 100; step++)
		{
			// Random.Range with equal integer bounds returns that bound, so every dark background
			// building sits at depth 640.
			Vector3 position = new Vector3((float)step * 9.5f, 5.9f, Random.Range(640, 640));
			Object.Instantiate(theSmallBackgroundBuildingsDark[Random.Range(0, theSmallBackgroundBuildingsDark.Length)], position, Quaternion.identity);
		}
		// Each step scatters bushes at a random spacing factor, giving four bushes per step across
		// this loop and the next.
		for (int step = -100; step < 100; step++)
		{
			Vector3 position = new Vector3((float)step * Random.Range(5f, 14.5f), Random.Range(1.4f, 1.7f), Random.Range(-20, -180));
			Object.Instantiate(backgroundBush, position, Quaternion.identity);
			position = new Vector3((float)step * Random.Range(8f, 20.5f), Random.Range(1.4f, 1.7f), Random.Range(-20, -180));
			Object.Instantiate(backgroundBush, position, Quaternion.identity);
		}
		for (int step = -100; step < 100; step++)
		{
			Vector3 position = new Vector3((float)step * Random.Range(8f, 20.5f), Random.Range(1.4f, 1.7f), Random.Range(-20, -180));
			Object.Instantiate(backgroundBush, position, Quaternion.identity);
			position = new Vector3((float)step * Random.Range(8f, 20.5f), Random.Range(1.4f, 1.7f), Random.Range(-20, -180));
			Object.Instantiate(backgroundBush, position, Quaternion.identity);
		}
		for (int step = -100; step < 100; step++)
		{
			// The integer product spaces background trees 13 to 19 units per step; for example,
			// step -10 with a roll of 15 lands at x -150.
			Vector3 position = new Vector3((float)(step * Random.Range(13, 20)), Random.Range(3f, 3.5f), Random.Range(4, 8));
			Object.Instantiate(backgroundTree, position, Quaternion.identity);
		}
		// Billboard x on the right is (100 / n + 4.5) times a random 3 to 7. For n = 1 that is
		// 104.5 × 3 to 7, giving 313.5 to 731.5; for n = 2 it is 54.5 × 3 to 7, giving 163.5 to
		// 381.5. The loop below mirrors the same values to negative x.
		for (int billboardNumber = 1; billboardNumber < 3; billboardNumber++)
		{
			Vector3 position = new Vector3(((float)(100 / billboardNumber) + 4.5f) * (float)Random.Range(3, 8), -2.4f, 2.2f);
			billboards.Add(Object.Instantiate(billboard, position, Quaternion.identity).GetComponent<DayLabourBillboard>());
		}
		for (int billboardNumber = 1; billboardNumber < 3; billboardNumber++)
		{
			Vector3 position = new Vector3(-(((float)(100 / billboardNumber) + 4.5f) * (float)Random.Range(3, 8)), -2.4f, 2.2f);
			billboards.Add(Object.Instantiate(billboard, position, Quaternion.identity).GetComponent<DayLabourBillboard>());
		}
		// One roll per step decides the street furniture. Below 16 places a bus stop, sign and
		// trash can; 16 to 34 a sign and trash can; 35 to 48 a trash can; 49 to 66 a bench; 67 to
		// 73 a fountain; 74 to 88 a bench; 89 and above nothing. A foreground tree is always
		// added, and lamps follow their own rule.
		for (int step = 1; step < 100; step++)
		{
			int roll = Random.Range(0, 100);
			Vector3 position = new Vector3((float)(step * Random.Range(8, 24)), 1.35f, 26f);
			if (roll < 16)
			{
				position = new Vector3((float)step * 13f, -2.35f, 2.1f);
				Object.Instantiate(busStop, position, Quaternion.identity);
			}
			if (roll < 35)
			{
				position = new Vector3((float)step * 17f, -1.85f, 1.55f);
				Object.Instantiate(streetSign, position, Quaternion.identity);
			}
			if (roll < 49)
			{
				position = new Vector3((float)step * 11f, -2.75f, 1.7f);
				allTrashCans.Add(Object.Instantiate(trash, position, Quaternion.identity).GetComponent<Trash>());
			}
			else if (roll < 74 && roll > 66)
			{
				// Integer division halves step × 31 before the float conversion; for example, step
				// 3 gives 93 / 2 = 46.
				position = new Vector3((float)(step * 31 / 2), -2.39f, 1.65f);
				Object.Instantiate(fountain, position, Quaternion.identity);
			}
			else if (roll < 89)
			{
				position = new Vector3((float)step * 23f, -2.95f, 1.5f);
				benches.Add(Object.Instantiate(bench, position, Quaternion.identity).GetComponent<Bench>());
			}
			position = new Vector3((float)step * (float)Random.Range(12, 18), Random.Range(-2.6f, -3f), Random.Range(-745f, -744f));
			GameObject tree = Object.Instantiate(treeForeground, position, Quaternion.identity);
			// The lookup runs in the right-hand pass only; the left-hand pass below parents its
			// trees to the reference found here.
			if (!theTreeParent)
			{
				theTreeParent = GameObject.FindGameObjectWithTag("TREEPARENT");
			}
			// Parenting every foreground tree under TREEPARENT lets SetWinter and ActivateWinter
			// hide or show them all by toggling that one object.
			tree.transform.parent = theTreeParent.transform;
			// Lamps go on steps divisible by 2 or 3 (2, 3, 4, 6, 8, 9, 10, …), about two steps in
			// three, at step × 20.
			if (step % 2 == 0 || step % 3 == 0)
			{
				position = new Vector3((float)step * 20f, -1.85f, 1.6f);
				Object.Instantiate(lamp, position, Quaternion.identity);
			}
		}
		// Called between the two furniture passes, so its rolls come at this point in the seeded
		// sequence.
		SpawnParkedCars();
		for (int step = 1; step < 100; step++)
		{
			int roll = Random.Range(0, 100);
			// Mirror of the right-hand pass, except that street signs need a roll below 30 rather
			// than 35.
			Vector3 position = new Vector3((float)(-step * Random.Range(14, 24)), 1.35f, 26f);
			if (roll < 16)
			{
				position = new Vector3((float)(-step) * 13f, -2.35f, 2.1f);
				Object.Instantiate(busStop, position, Quaternion.identity);
			}
			if (roll < 30)
			{
				position = new Vector3((float)(-step) * 17f, -1.85f, 1.55f);
				Object.Instantiate(streetSign, position, Quaternion.identity);
			}
			if (roll < 49)
			{
				position = new Vector3((float)(-step) * 11f, -2.75f, 1.7f);
				allTrashCans.Add(Object.Instantiate(trash, position, Quaternion.identity).GetComponent<Trash>());
			}
			else if (roll < 74 && roll > 66)
			{
				position = new Vector3((float)(-step * 31 / 2), -2.39f, 1.65f);
				Object.Instantiate(fountain, position, Quaternion.identity);
			}
			else if (roll < 89)
			{
				position = new Vector3((float)(-step) * 23f, -2.95f, 1.5f);
				benches.Add(Object.Instantiate(bench, position, Quaternion.identity).GetComponent<Bench>());
			}
			position = new Vector3((float)(-step) * (float)Random.Range(12, 18), Random.Range(-2.6f, -3f), Random.Range(-745f, -744f));
			GameObject tree = Object.Instantiate(treeForeground, position, Quaternion.identity);
			tree.transform.parent = theTreeParent.transform;
			if (step % 2 == 0 || step % 3 == 0)
			{
				position = new Vector3((float)(-step) * 20f, -1.85f, 1.6f);
				Object.Instantiate(lamp, position, Quaternion.identity);
			}
		}
		// Scatter decor along the back row. Rolls below 20 skip the step, 20 to 29 use
		// decorations[0], 30 to 59 decorations[1], 60 to 89 decorations[2], and 90 and above place
		// nothing. decorations needs at least three entries.
		for (int step = 1; step < 200; step++)
		{
			int roll = Random.Range(0, 100);
			Vector3 position = new Vector3((float)step * (float)Random.Range(4, 12), (float)Random.Range(-3, -2), 26f);
			if (roll < 20)
			{
				continue;
			}
			if (roll < 30)
			{
				Object.Instantiate(decorations[0], position, Quaternion.identity);
			}
			else if (roll < 60)
			{
				Object.Instantiate(decorations[1], position, Quaternion.identity);
			}
			else if (roll < 90)
			{
				Object.Instantiate(decorations[2], position, Quaternion.identity);
			}
		}
		for (int step = 1; step < 200; step++)
		{
			int roll = Random.Range(0, 100);
			Vector3 position = new Vector3((float)(-step) * (float)Random.Range(4, 12), (float)Random.Range(-3, -2), 26f);
			if (roll < 20)
			{
				continue;
			}
			if (roll < 30)
			{
				Object.Instantiate(decorations[0], position, Quaternion.identity);
			}
			else if (roll < 60)
			{
				Object.Instantiate(decorations[1], position, Quaternion.identity);
			}
			else if (roll < 90)
			{
				Object.Instantiate(decorations[2], position, Quaternion.identity);
			}
		}
		theCurrentBuildings = null;
		// Collected after all instantiation so that buildings inside the spawned blocks are
		// included; bus setup, winter, vendors and the government events below all use this array.
		theCurrentBuildings = FindObjectsOfType<Building>();
		PedestrianManager.currentPeople = 0;
		if (BusManager.instance)
		{
			BusManager.instance.Init(theCurrentBuildings);
		}
		// Outside winter the particles are hidden, looked up by tag if no reference survived the
		// reload. In winter, buildings are switched over and the particles are found by tag,
		// falling back to the Tramp's own object.
		if (!isWinter && theWinterParticles != null)
		{
			theWinterParticles.SetActive(false);
		}
		if (!isWinter && theWinterParticles == null)
		{
			theWinterParticles = GameObject.FindGameObjectWithTag("WINTERPARTICLES");
			if (theWinterParticles != null)
			{
				theWinterParticles.SetActive(false);
			}
		}
		if (isWinter)
		{
			for (int j = 0; j < theCurrentBuildings.Length; j++)
			{
				theCurrentBuildings[j].SetWinter();
			}
			theWinterParticles = GameObject.FindGameObjectWithTag("WINTERPARTICLES");
			if (!theWinterParticles && Tramp.theTramp)
			{
				theWinterParticles = Tramp.theTramp.winterParticles;
			}
			if (theWinterParticles != null)
			{
				theWinterParticles.SetActive(true);
			}
		}
		GenerateVendors();
		// Government event levels above 1 carry over into each new level: welfare cuts close
		// shelters and anti-sleep benches make buildings turn homeless people away.
		if (GovEvent.instance.GetEventLevel(GovEvent.TYPE.WELFARE_CUTS) > 1)
		{
			CloseDownShelterBuildings();
		}
		if (GovEvent.instance.GetEventLevel(GovEvent.TYPE.ANTI_SLEEP_BENCHES) > 1)
		{
			SetBuildingsTurnAwayHomeless();
		}
		if (isWinter)
		{
			ActivateWinter();
		}
		ClinicMenu.instance.GenerateItems();
		if (LibraryMenu.instance)
		{
			// Reapplies the library book effect stored under "currentBookEffect"; a missing key
			// reads as 0.
			LibraryMenu.instance.ActivateBookEffect((BOOK_EFFECTS)PlayerPrefs.GetInt("currentBookEffect"));
		}
		// These isShowing flags are statics that survive a scene load, so they are cleared here or
		// IsInBuilding and the input checks would treat a menu as still open.
		ShelterMenu.isShowing = false;
		Person.someoneIsTalking = false;
		LaundretteMenu.isShowing = false;
		BankMenu.isShowing = false;
		Popup.isShowing = false;
		VendorMenu.isShowing = false;
		PayphoneMenu.isShowing = false;
		SyndicateManager.isShowing = false;
		Person.policeChasing = false;
		LibraryMenu.isShowing = false;
		ToiletMenu.isShowing = false;
		TrashMenu.isShowing = false;
		HouseMenu.isShowing = false;
		NightEvent.isShowing = false;
		BarMenu.isShowing = false;
		JobsMenu.isShowing = false;
		ClinicMenu.isShowing = false;
		BusManager.isShowing = false;
		BuildingMenu.isShowing = false;
		PauseMenu.isShowing = false;
		Tramp.isBusking = false;
		theTreeColours = FindObjectsOfType<TreeColour>();
		saveGame();
		// Forces a collection after the large burst of instantiation so the allocation spike is
		// reclaimed at load time rather than during play.
		GC.Collect();
	}

	/// <summary>
	/// Restarts the staggered turn-on; stopping by name first prevents two passes overlapping.
	/// </summary>
	public void ActivateAnimatedDecor()
	{
		StopCoroutine("DoAnimatedDecor");
		StartCoroutine("DoAnimatedDecor", true);
	}

	/// <summary>
	/// Switches decor one item every 0.15 seconds, so 20 items take about 3 seconds to all change.
	/// </summary>
	private IEnumerator DoAnimatedDecor(bool on)
	{
		WaitForSeconds waiter = new WaitForSeconds(0.15f);
		for (int i = 0; i < allAnimatedDecor.Count; i++)
		{
			if (on)
			{
				allAnimatedDecor[i].TurnOn();
			}
			else
			{
				allAnimatedDecor[i].TurnOff();
			}
			yield return waiter;
		}
	}

	/// <summary>
	/// Records a cigarette and may deepen the addiction. With smoker's lung there is a 5 in 10
	/// chance of falling sick. From the third use, the chance to increase addiction is (2 + uses)
	/// in 12, or (4 + uses) in 12 for a recovering addict, and it only applies while happiness is
	/// below 97. For example, 3 uses give 5/12, and 10 or more uses give certainty. A successful
	/// roll resets the count.
	/// </summary>
	public void HaveASmoke()
	{
		theGameManager.cigUseCount++;
		Tramp.theTramp.hasSmokedToday = true;
		Tramp.theTramp.daysWithoutSmoking = 0;
		if (MaladyManager.instance.HasMalady(MaladyTypes.CIG_SMOKERS_LUNG) && Random.Range(0, 10) < 5)
		{
			Tramp.theTramp.isSick = true;
			Popup.thePopup.ShowPopup(Popup.POPUP_TYPES.SICK);
		}
		int addictionChance = 2;
		if (MaladyManager.instance.HasMalady(MaladyTypes.RECOVERING_ADDICT))
		{
			addictionChance = 4;
		}
		if (theGameManager.cigUseCount > 2 && Random.Range(0, 12) < addictionChance + theGameManager.cigUseCount && Tramp.theTramp.happiness < 97f)
		{
			MaladyManager.instance.IncreaseCigAddiction();
			theGameManager.cigUseCount = 0;
		}
	}

	/// <summary>
	/// With liver damage, each drink removes half the current hunger, truncated toward zero: hunger
	/// 45 loses 22. The addiction roll then works as for cigarettes, using beerUseCount.
	/// </summary>
	public void HaveADrink()
	{
		if (MaladyManager.instance.HasMalady(MaladyTypes.ALC_LIVER_DAMAGE) && Tramp.theTramp.hunger > 0f)
		{
			Tramp.theTramp.changeHunger((int)(0f - Tramp.theTramp.hunger / 2f));
		}
		Tramp.theTramp.hasDrunkToday = true;
		Tramp.theTramp.daysWithoutDrinking = 0;
		SaturationController.instance.DoDrunk();
		theGameManager.beerUseCount++;
		int addictionChance = 2;
		if (MaladyManager.instance.HasMalady(MaladyTypes.RECOVERING_ADDICT))
		{
			addictionChance = 4;
		}
		if (theGameManager.beerUseCount > 2 && Random.Range(0, 12) < addictionChance + theGameManager.beerUseCount && Tramp.theTramp.happiness < 97f)
		{
			MaladyManager.instance.IncreaseAlcAddiction();
			theGameManager.beerUseCount = 0;
		}
	}

	/// <summary>
	/// Turns every animated decor object off in one frame, without the stagger used for turning on.
	/// </summary>
	public void DeactivateAnimatedDecor()
	{
		for (int i = 0; i < allAnimatedDecor.Count; i++)
		{
			allAnimatedDecor[i].TurnOff();
		}
	}

	public void SetBuildingsTurnAwayHomeless()
	{
		for (int i = 0; i < theCurrentBuildings.Length; i++)
		{
			theCurrentBuildings[i].SetWillTurnHomelessAway();
		}
	}

	/// <summary>
	/// Toggling each car off and on runs its disable and enable callbacks before it is moved. x is
	/// a random integer from -100 to 99 times (i + 1) × 6, so the first car lands on a multiple of
	/// 6 between -600 and 594 and later cars spread further out.
	/// </summary>
	public void SpawnParkedCars()
	{
		for (int i = 0; i < parkedCars.Length; i++)
		{
			parkedCars[i].SetActive(false);
			parkedCars[i].SetActive(true);
			Vector3 position = new Vector3((float)(Random.Range(-100, 100) * ((i + 1) * 2) * 3), -3.25f, -6f);
			parkedCars[i].transform.position = position;
		}
	}

	/// <summary>
	/// Raises happiness and adds the drug addiction, showing the became-addicted popup only the
	/// first time. Every third use (count above 2) deepens the addiction and resets the counter.
	/// </summary>
	public void DoDrugs()
	{
		Tramp.theTramp.changeHappiness(InventoryManager.DRUGS_HAPPINESS);
		if (!MaladyManager.instance.HasMalady(MaladyTypes.DRUGS_ADDICT))
		{
			Popup.thePopup.ShowPopup(Popup.POPUP_TYPES.BECAME_ADDICTED);
		}
		MaladyManager.instance.AddMalady(MaladyTypes.DRUGS_ADDICT);
		theGameManager.drugsTakenCount++;
		if (theGameManager.drugsTakenCount > 2)
		{
			MaladyManager.instance.IncreaseDrugsAddiction();
			theGameManager.drugsTakenCount = 0;
		}
		theGameManager.hasTakenDrugsToday = true;
		theGameManager.daysWithoutDrugs = 0;
	}

	/// <summary>
	/// Re-arms itself every two seconds until at least two shelter buildings are registered. It
	/// then links residentialShelter to the shelter whose ID matches residentialShelterID; if
	/// several match, the last one wins.
	/// </summary>
	private IEnumerator FixResidency()
	{
		yield return new WaitForSeconds(2f);
		if (shelterBuildingBuildings.Count < 2)
		{
			StartCoroutine(FixResidency());
		}
		else if (hasResidency && residentialShelter == null)
		{
			for (int i = 0; i < shelterBuildingBuildings.Count; i++)
			{
				if (shelterBuildingBuildings[i].thisShelterID == residentialShelterID)
				{
					residentialShelter = shelterBuildingBuildings[i];
				}
			}
		}
	}

	/// <summary>
	/// Full new-game reset that keeps user options. After PlayerPrefs.DeleteAll it writes back the
	/// cold-warning flag and the speech scale, and SaveOptions restores audio, display and menu
	/// options. The other managers, the static Tramp flags and every field are then reset, a new
	/// seed is drawn, prefs are flushed, and this object is destroyed so that a fresh instance
	/// takes over.
	/// </summary>
	public void Reset()
	{
		MusicManager.theMusicManager.StopMusic();
		PauseMenu.canPause = false;
		PlayerPrefs.DeleteAll();
		if (hasShownColdWarning)
		{
			PlayerPrefs.SetInt("hasShownColdWarning", 1);
		}
		else
		{
			PlayerPrefs.SetInt("hasShownColdWarning", 0);
		}
		PlayerPrefs.SetFloat("speechScale", speechBubbleMaxScale);
		ChoiceBubbles choiceBubbles = FindObjectOfType<ChoiceBubbles>();
		if (choiceBubbles)
		{
			choiceBubbles.End();
		}
		if (StoryManager.instance)
		{
			StoryManager.instance.Reset();
		}
		if (PerkManager.instance)
		{
			PerkManager.instance.Reset();
		}
		syndicateOverpaidCount = 0;
		syndicateUnderpaidCount = 0;
		hasBillsNumber = false;
		hasMaggiesNumber = false;
		hasJoesNumber = false;
		hasDealersNumber = false;
		syndicateDoneToday = false;
		TimeManager.isRaining = false;
		TimeManager.startedRaining = false;
		pepDrinkDays = 0;
		timesHelpedOtherHomeless = 0;
		daysSinceLastClothingWash = 0;
		daysWithoutDrugs = 0;
		foundScratchcardCount = 0;
		hasTakenDrugsToday = false;
		shortStudyUsed = false;
		ProgressionManager.instance.currentCharacterClass = CHARACTER_CLASS.POVERTY;
		currentLibraryBookUsed = false;
		daysWithResidencyNotAtShelter = 0;
		hasResidency = false;
		hasBankAccount = false;
		drugsTakenCount = 0;
		daysWithoutCrime = 0;
		committedCrimeToday = false;
		startingCharacterTraitsDone = false;
		residencyDayCount = 0;
		// Random.value is in [0, 1], so the new seed falls between 0 and 99999; for example, 0.25
		// gives 24999.
		theRandomSeed = (int)(Random.value * 99999f);
		hasFeltColdToday = false;
		daysWithoutResidencyWithAccount = 0;
		residentialShelterID = -99;
		daysWithHighHappiness = 0;
		lowHappinessDays = 0;
		workWarningsRecieved = 0;
		hasWarmedToday = false;
		currentLibraryBookDays = 0;
		energyDrinkDays = 0;
		daysSinceLastRental = 0;
		Tramp.isBusking = false;
		currentWinterDays = 0;
		bookRentalDays = 0;
		MessageBubble.isShowing = false;
		stealCount = 0;
		totalCampStealCount = 0;
		stealSuccessCount = 0;
		didMoveToday = false;
		mobileCredit = MobileMenu.MAX_CREDIT;
		Popup.isShowing = false;
		Person.policeChasing = false;
		policeCaughtCount = 0;
		drugsEventShown = false;
		usedNovelToday = false;
		usedTextbookToday = false;
		daysSincelastStudy = 0;
		usedLibraryToday = false;
		hasStudiedToday = false;
		usingJobSuccessBoost = false;
		isWinter = false;
		scrapCollectCount = 0;
		scrapRecycleCount = 0;
		abuseCount = 0;
		movedAreaCount = 0;
		totalTrashUseCount = 0;
		totalStudyCount = 0;
		totalStudyWhileSadCount = 0;
		daysSinceLastStory = 0;
		InventoryManager.instance.Reset();
		GovEvent.instance.Reset();
		if (PauseMenu.instance != null)
		{
			PauseMenu.instance.SaveData();
		}
		SaveOptions();
		if (Tramp.theTramp)
		{
			Tramp.theTramp.hygieneIncreaseCount = 0;
		}
		ProgressionManager.instance.SaveData();
		isFreshSave = true;
		Tramp.cashAmount = 5f;
		addictedToDrugs = false;
		totalHappinessLost = 0;
		totalCashEarned = 0f;
		Tramp.hasDeoderant = false;
		Tramp.hasGuitar = false;
		Tramp.hasJob = false;
		Tramp.hasNewClothes = false;
		Tramp.hasSleepingBag = false;
		Tramp.hasWorkedToday = false;
		Popup.lowHappinessDone = false;
		Tramp.deoDays = 0;
		Tramp.theTramp.Reset();
		JobsMenu.Reset();
		if (MaladyManager.instance)
		{
			MaladyManager.instance.Reset();
		}
		if (GovEvent.instance)
		{
			GovEvent.instance.Reset();
		}
		TimeManager.hours = 7f;
		TimeManager.minutes = 0f;
		cashAmount = 5f;
		hunger = 100f;
		happiness = 100f;
		hygiene = 100f;
		hasDog = 0;
		dogDayCount = 0;
		dayCount = 0;
		startLeft = false;
		levelTarget = 0;
		isSick = 0;
		daysWorked = 0;
		applicationsMade = 0;
		shelterUseCount = 0;
		begCount = 0;
		trashUseCount = 0;
		cigUseCount = 0;
		beerUseCount = 0;
		policeWarningCount = 0;
		studyLevel = 0f;
		PedestrianManager.currentPolice = 0;
		PedestrianManager.currentPeople = 0;
		for (int i = 0; i < perkCollection.Length; i++)
		{
			perkCollection[i] = false;
		}
		totalCashEarned = 0f;
		PlayerPrefs.Save();
		Object.Destroy(base.gameObject);
	}

	/// <summary>
	/// Writes the option flags as 1 or 0 along with the volumes, vsync, speech scale and fullscreen
	/// state. It does not call PlayerPrefs.Save itself.
	/// </summary>
	public void SaveOptions()
	{
		int value = 0;
		int value2 = 0;
		if (PauseMenu.AutoEatOn)
		{
			value = 1;
		}
		if (PauseMenu.FastStartOn)
		{
			value2 = 1;
		}
		PlayerPrefs.SetInt("Vsync", QualitySettings.vSyncCount);
		PlayerPrefs.SetInt("AutoEat", value);
		PlayerPrefs.SetInt("FastStart", value2);
		PlayerPrefs.SetFloat("MusicVolume", MusicVolume);
		PlayerPrefs.SetFloat("SFXVolume", SFXVolume);
		PlayerPrefs.SetFloat("MasterVolume", MasterVolume);
		PlayerPrefs.SetFloat("speechScale", speechBubbleMaxScale);
		if (Screen.fullScreen)
		{
			PlayerPrefs.SetInt("Fullscreen", 1);
		}
		else
		{
			PlayerPrefs.SetInt("Fullscreen", 0);
		}
	}

	/// <summary>
	/// Harder reset than Reset. It wipes every PlayerPrefs key without restoring options, also
	/// destroys the ProgressionManager object, reseeds Random immediately, and ends by destroying
	/// this object without saving.
	/// </summary>
	public void BigReset()
	{
		drugsEventShown = false;
		MusicManager.theMusicManager.StopMusic(true);
		PauseMenu.canPause = false;
		Person.policeChasing = false;
		usingJobSuccessBoost = false;
		startingCharacterTraitsDone = false;
		hasTakenDrugsToday = false;
		didMoveToday = false;
		hasFeltColdToday = false;
		syndicateDoneToday = false;
		hasMaggiesNumber = false;
		hasBillsNumber = false;
		hasJoesNumber = false;
		hasDealersNumber = false;
		syndicateOverpaidCount = 0;
		syndicateUnderpaidCount = 0;
		pepDrinkDays = 0;
		timesHelpedOtherHomeless = 0;
		totalCampStealCount = 0;
		workWarningsRecieved = 0;
		daysSinceLastClothingWash = 0;
		ProgressionManager.instance.daysSurvivedPreviously = 0;
		abuseCount = 0;
		currentLibraryBookDays = 0;
		daysSinceLastRental = 0;
		bookRentalDays = 0;
		drugsTakenCount = 0;
		theRandomSeed = (int)(Random.value * 99999f);
		Random.InitState(theRandomSeed);
		daysWithoutDrugs = 0;
		savedMentalMaladyA = MaladyTypes.ADHD;
		savedMentalMaladyB = MaladyTypes.ADHD;
		lowHappinessDays = 0;
		daysWithoutCrime = 0;
		committedCrimeToday = false;
		hasResidency = false;
		currentLibraryBookUsed = false;
		daysWithResidencyNotAtShelter = 0;
		hasBankAccount = false;
		residencyDayCount = 0;
		daysWithoutResidencyWithAccount = 0;
		residentialShelterID = -99;
		daysWithHighHappiness = 0;
		foundScratchcardCount = 0;
		shortStudyUsed = false;
		InventoryManager.instance.Reset();
		GovEvent.instance.Reset();
		PlayerPrefs.DeleteAll();
		if (StoryManager.instance)
		{
			StoryManager.instance.Reset();
		}
		if (PerkManager.instance)
		{
			PerkManager.instance.Reset();
		}
		if (Tramp.theTramp)
		{
			Tramp.theTramp.hygieneIncreaseCount = 0;
		}
		energyDrinkDays = 0;
		hasWarmedToday = false;
		Object.Destroy(ProgressionManager.instance.gameObject);
		mobileCredit = MobileMenu.MAX_CREDIT;
		currentWinterDays = 0;
		stealCount = 0;
		movedAreaCount = 0;
		stealSuccessCount = 0;
		policeCaughtCount = 0;
		Tramp.isBusking = false;
		totalTrashUseCount = 0;
		isFreshSave = true;
		usedNovelToday = false;
		usedLibraryToday = false;
		daysSincelastStudy = 0;
		hasStudiedToday = false;
		usedTextbookToday = false;
		Tramp.cashAmount = 5f;
		addictedToDrugs = false;
		totalHappinessLost = 0;
		totalCashEarned = 0f;
		isWinter = false;
		scrapCollectCount = 0;
		scrapRecycleCount = 0;
		totalStudyWhileSadCount = 0;
		Tramp.hasDeoderant = false;
		Tramp.hasGuitar = false;
		Tramp.hasJob = false;
		Tramp.hasNewClothes = false;
		Tramp.hasSleepingBag = false;
		Tramp.hasWorkedToday = false;
		Popup.lowHappinessDone = false;
		Tramp.deoDays = 0;
		totalStudyCount = 0;
		totalCampStealCount = 0;
		Tramp.theTramp.Reset();
		JobsMenu.Reset();
		TimeManager.hours = 7f;
		TimeManager.minutes = 0f;
		if (MaladyManager.instance)
		{
			MaladyManager.instance.Reset();
		}
		cashAmount = 5f;
		hunger = 100f;
		happiness = 100f;
		hygiene = 100f;
		hasDog = 0;
		dogDayCount = 0;
		dayCount = 0;
		startLeft = false;
		levelTarget = 0;
		isSick = 0;
		daysWorked = 0;
		applicationsMade = 0;
		shelterUseCount = 0;
		begCount = 0;
		trashUseCount = 0;
		cigUseCount = 0;
		beerUseCount = 0;
		policeWarningCount = 0;
		studyLevel = 0f;
		PedestrianManager.currentPolice = 0;
		PedestrianManager.currentPeople = 0;
		for (int i = 0; i < perkCollection.Length; i++)
		{
			perkCollection[i] = false;
		}
		totalCashEarned = 0f;
		Object.Destroy(base.gameObject);
	}

	/// <summary>
	/// Restores state from PlayerPrefs. With no save, it draws a seed, marks the save fresh and
	/// returns. Otherwise it reads every stored field, loads the other managers in turn, maps the
	/// stored job number back to a job, and pushes stats and position onto Tramp if one exists.
	/// Keys that are absent fall back to the defaults given here or to 0.
	/// </summary>
	private void loadGame()
	{
		saveExists = PlayerPrefs.GetInt("saveExists");
		if (saveExists == 0)
		{
			// The product is truncated to an int; for example, 5000 × 0.5 gives seed 2500. The
			// range is 0 to 9998.
			theRandomSeed = (int)((float)Random.Range(0, 9999) * Random.value);
			Random.InitState(theRandomSeed);
			isFreshSave = true;
			return;
		}
		isFreshSave = false;
		MessageBubble.amountOfBubbles = 0;
		int currentSeed = theRandomSeed;
		theRandomSeed = PlayerPrefs.GetInt("theSeed", 5000);
		print("current Seed:  " + currentSeed);
		print("saved Seed:  " + theRandomSeed);
		// Reseeds only when the stored seed differs from the static one already in memory, which
		// is the case on the first load after launch.
		if (currentSeed != theRandomSeed)
		{
			Random.InitState(theRandomSeed);
		}
		if (PlayerPrefs.GetInt("hasShownColdWarning") == 1)
		{
			hasShownColdWarning = true;
		}
		daysSinceLastClothingWash = PlayerPrefs.GetInt("daysSinceLastClothingWash");
		hunger = PlayerPrefs.GetFloat("hunger", 100f);
		happiness = PlayerPrefs.GetFloat("happiness", 100f);
		hygiene = PlayerPrefs.GetFloat("hygiene", 100f);
		totalHappinessLost = PlayerPrefs.GetInt("totalHappinessLost");
		crimeLevel = PlayerPrefs.GetInt("crimeLevel");
		homelessRep = PlayerPrefs.GetInt("homelessRep");
		savedPosition = PlayerPrefs.GetFloat("savedPosition");
		energyDrinkDays = PlayerPrefs.GetInt("energyDrinkDays");
		timesHelpedOtherHomeless = PlayerPrefs.GetInt("timesHelpedOtherHomeless");
		if (PlayerPrefs.GetInt("syndicateAllowed") == 1)
		{
			syndicateAllowed = true;
		}
		else
		{
			syndicateAllowed = false;
		}
		if (PlayerPrefs.GetInt("billTeachingAllowed") == 1)
		{
			billTeachingAllowed = true;
		}
		else
		{
			billTeachingAllowed = false;
		}
		if (PlayerPrefs.GetInt("joeSupportAllowed") == 1)
		{
			joeSupportAllowed = true;
		}
		else
		{
			joeSupportAllowed = false;
		}
		if (PlayerPrefs.GetInt("syndicateDoneToday") == 1)
		{
			syndicateDoneToday = true;
		}
		else
		{
			syndicateDoneToday = false;
		}
		if (PlayerPrefs.GetInt("hasEatenToday") == 1)
		{
			hasEatenToday = true;
		}
		else
		{
			hasEatenToday = false;
		}
		if (PocketManager.instance)
		{
			PocketManager.instance.LoadData();
		}
		if (PlayerPrefs.GetInt("hasMaggiesNumber") == 1)
		{
			hasMaggiesNumber = true;
		}
		if (PlayerPrefs.GetInt("hasJoesNumber") == 1)
		{
			hasJoesNumber = true;
		}
		if (PlayerPrefs.GetInt("hasBillsNumber") == 1)
		{
			hasBillsNumber = true;
		}
		if (PlayerPrefs.GetInt("hasDealersNumber") == 1)
		{
			hasDealersNumber = true;
		}
		daysWithoutDrugs = PlayerPrefs.GetInt("daysWithoutDrugs");
		speechBubbleMaxScale = PlayerPrefs.GetFloat("speechScale", 0.39f);
		savedMentalMaladyA = (MaladyTypes)PlayerPrefs.GetInt("savedMentalMaladyA", 21);
		savedMentalMaladyB = (MaladyTypes)PlayerPrefs.GetInt("savedMentalMaladyB", 21);
		drugsTakenCount = PlayerPrefs.GetInt("drugsTakenCount");
		pepDrinkDays = PlayerPrefs.GetInt("pepDrinkDays");
		if (PlayerPrefs.GetInt("hasTakenDrugsToday") == 1)
		{
			hasTakenDrugsToday = true;
		}
		else
		{
			hasTakenDrugsToday = false;
		}
		if (PlayerPrefs.GetInt("eatReminder", 0) < 2)
		{
			eatReminderOn = true;
		}
		else
		{
			eatReminderOn = false;
		}
		syndicateOverpaidCount = PlayerPrefs.GetInt("syndicateOverpaidCount");
		syndicateUnderpaidCount = PlayerPrefs.GetInt("syndicateUnderpaidCount");
		foundScratchcardCount = PlayerPrefs.GetInt("foundScratchcardCount");
		if (PlayerPrefs.GetInt("startingCharacterTraitsDone") == 1)
		{
			startingCharacterTraitsDone = true;
		}
		else
		{
			startingCharacterTraitsDone = false;
		}
		if (PlayerPrefs.GetInt("shortStudyUsed") == 1)
		{
			shortStudyUsed = true;
		}
		currentSavedVeteranItem = PlayerPrefs.GetInt("currentSavedVeteranItem", 22);
		daysWithoutCrime = PlayerPrefs.GetInt("daysWithoutCrime");
		if (PlayerPrefs.GetInt("committedCrimeToday") == 1)
		{
			committedCrimeToday = true;
		}
		else
		{
			committedCrimeToday = false;
		}
		if (PlayerPrefs.GetInt("currentLibraryBookUsed") == 1)
		{
			currentLibraryBookUsed = true;
		}
		else
		{
			currentLibraryBookUsed = false;
		}
		lowHappinessDays = PlayerPrefs.GetInt("lowHappinessDays");
		workWarningsRecieved = PlayerPrefs.GetInt("workWarningsRecieved");
		daysSinceLastStory = PlayerPrefs.GetInt("daysSinceLastStory");
		daysWithResidencyNotAtShelter = PlayerPrefs.GetInt("daysWithResidencyNotAtShelter");
		residencyDayCount = PlayerPrefs.GetInt("residencyDayCount");
		residentialShelterID = PlayerPrefs.GetInt("residentialShelterID", -99);
		if (PlayerPrefs.GetInt("hasResidency") == 1)
		{
			hasResidency = true;
		}
		else
		{
			hasResidency = false;
		}
		if (PlayerPrefs.GetInt("hasBankAccount") == 1)
		{
			hasBankAccount = true;
		}
		else
		{
			hasBankAccount = false;
		}
		daysWithoutResidencyWithAccount = PlayerPrefs.GetInt("daysWithoutResidencyWithAccount");
		totalCampStealCount = PlayerPrefs.GetInt("totalCampStealCount");
		currentWinterDays = PlayerPrefs.GetInt("currentWinterDays");
		daysSinceLastWinterChange = PlayerPrefs.GetInt("daysSinceLastWinterChange");
		mobileCredit = PlayerPrefs.GetInt("mobileCredit", 20);
		cashAmount = PlayerPrefs.GetFloat("cash", 5f);
		totalCashEarned = PlayerPrefs.GetFloat("totalCash");
		scrapCollectCount = PlayerPrefs.GetInt("scrapCollectionCount");
		scrapRecycleCount = PlayerPrefs.GetInt("scrapRecycleCount");
		abuseCount = PlayerPrefs.GetInt("abuseCount");
		stealCount = PlayerPrefs.GetInt("stealCount");
		stealSuccessCount = PlayerPrefs.GetInt("stealSuccessCount");
		movedAreaCount = PlayerPrefs.GetInt("movedAreaCount");
		totalTrashUseCount = PlayerPrefs.GetInt("totalTrashUseCount");
		totalStudyCount = PlayerPrefs.GetInt("totalStudyCount");
		totalStudyWhileSadCount = PlayerPrefs.GetInt("totalStudyWhileSadCount");
		policeCaughtCount = PlayerPrefs.GetInt("policeCaughtCount");
		daysWithHighHappiness = PlayerPrefs.GetInt("daysWithHighHappiness");
		currentLibraryBookDays = PlayerPrefs.GetInt("currentLibraryBookDays");
		daysSinceLastRental = PlayerPrefs.GetInt("daysSinceLastRental");
		bookRentalDays = PlayerPrefs.GetInt("bookRentalDays");
		hasDog = PlayerPrefs.GetInt("hasDog");
		dayCount = PlayerPrefs.GetInt("dayCount");
		isSick = PlayerPrefs.GetInt("isSick");
		// Past day 5, both sleep flags count as done even when the stored flag is 0; for example,
		// dayCount 6 sets hasSleptShelter.
		if (PlayerPrefs.GetInt("hasSleptShelter") == 1 || dayCount > 5)
		{
			hasSleptShelter = true;
		}
		else
		{
			hasSleptShelter = false;
		}
		if (PlayerPrefs.GetInt("hasSleptOutside") == 1 || dayCount > 5)
		{
			hasSleptOutside = true;
		}
		else
		{
			hasSleptOutside = false;
		}
		dogHunger = PlayerPrefs.GetFloat("dogHunger", 100f);
		studyLevel = PlayerPrefs.GetFloat("studyLevel");
		trashCount = PlayerPrefs.GetFloat("trashCount");
		daysWorked = PlayerPrefs.GetInt("daysWorked");
		applicationsMade = PlayerPrefs.GetInt("applicationsMade");
		shelterUseCount = PlayerPrefs.GetInt("shelterUseCount");
		begCount = PlayerPrefs.GetInt("begCount");
		trashUseCount = PlayerPrefs.GetInt("trashUseCount");
		cigUseCount = PlayerPrefs.GetInt("cigUseCount");
		beerUseCount = PlayerPrefs.GetInt("beerUseCount");
		policeWarningCount = PlayerPrefs.GetInt("policeWarningCount");
		// This and the following flags are only ever set true here, so a value already true in
		// memory is not cleared by a stored 0.
		if (PlayerPrefs.GetInt("startBonusDone") == 1)
		{
			startBonusDone = true;
		}
		if (PlayerPrefs.GetInt("addictedToDrugs") == 1)
		{
			addictedToDrugs = true;
		}
		if (PlayerPrefs.GetInt("isWinter", 0) == 1)
		{
			isWinter = true;
		}
		if (PlayerPrefs.GetInt("hasGuitar") == 1)
		{
			Tramp.hasGuitar = true;
		}
		if (PlayerPrefs.GetInt("hasNewClothes") == 1)
		{
			Tramp.hasNewClothes = true;
		}
		Tramp.dailyIssueCount = PlayerPrefs.GetInt("dailyPapers");
		if (PlayerPrefs.GetInt("hasJob") == 1)
		{
			Tramp.hasJob = true;
		}
		if (MaladyManager.instance)
		{
			MaladyManager.instance.LoadData();
		}
		if (StoryManager.instance)
		{
			StoryManager.instance.LoadData();
		}
		if (BankMenu.instance)
		{
			BankMenu.instance.LoadData();
		}
		for (int i = 0; i < perkCollection.Length; i++)
		{
			if (PlayerPrefs.GetInt("PERKS" + i, 0) == 1)
			{
				perkCollection[i] = true;
			}
		}
		if (PerkManager.instance)
		{
			PerkManager.instance.LoadData();
		}
		// The job numbers here must match the mapping in saveGame: 0 big issue, 1 construction, 2
		// shop assistant, 3 cafe, 4 fast food, 5 street cleaner. -1 or any other value leaves
		// currentJob unchanged.
		switch (PlayerPrefs.GetInt("jobType", -1))
		{
		case 0:
			JobsMenu.currentJob = JobsMenu.jobTypes.BIG_ISSUE;
			break;
		case 1:
			JobsMenu.currentJob = JobsMenu.jobTypes.CONSTRUCTION;
			break;
		case 2:
			JobsMenu.currentJob = JobsMenu.jobTypes.SHOP_ASSISTANT;
			break;
		case 3:
			JobsMenu.currentJob = JobsMenu.jobTypes.CAFE;
			break;
		case 4:
			JobsMenu.currentJob = JobsMenu.jobTypes.FAST_FOOD;
			break;
		case 5:
			JobsMenu.currentJob = JobsMenu.jobTypes.STREET_CLEANER;
			break;
		}
		// Restores the world position only within the same city and only inside (-650, 650). A
		// savedPosition in range, applied below, then overrides it.
		if (!movedToNewCity && Tramp.theTramp)
		{
			float @float = PlayerPrefs.GetFloat("worldPosition");
			if (@float > -650f && @float < 650f)
			{
				Tramp.theTramp.transform.position = new Vector3(@float, Tramp.theTramp.transform.position.y, Tramp.theTramp.transform.position.z);
			}
		}
		if (Tramp.theTramp)
		{
			Tramp.theTramp.hygieneIncreaseCount = PlayerPrefs.GetInt("hygieneIncreaseCount");
			Tramp.theTramp.happiness = happiness;
			Tramp.theTramp.hunger = hunger;
			Tramp.theTramp.hygiene = hygiene;
			Tramp.theTramp.crimeLevel = crimeLevel;
			Tramp.theTramp.homelessReputation = homelessRep;
			if (savedPosition > -650f && savedPosition < 650f)
			{
				Tramp.theTramp.transform.position = new Vector3(savedPosition, Tramp.theTramp.transform.position.y, Tramp.theTramp.transform.position.z);
			}
			Tramp.theTramp.dogHunger = dogHunger;
			Tramp.theTramp.study = studyLevel;
			Tramp.theTramp.trashCount = trashCount;
			// The change calls with no arguments make Tramp apply the just-assigned stat values.
			Tramp.theTramp.changeHappiness();
			Tramp.theTramp.changeHunger();
			Tramp.theTramp.changeHygiene();
			Tramp.theTramp.policeWarningCount = policeWarningCount;
		}
		Tramp.cashAmount = cashAmount;
		if (PauseMenu.instance)
		{
			PauseMenu.instance.LoadData();
		}
	}

	public void ShowRewardIcon(RewardPopIcon.RewardType theType)
	{
		RewardPopIcon rewardPopIcon = Object.Instantiate(theRewardPopIcon);
		rewardPopIcon.DoReward(theType);
	}

	/// <summary>
	/// Writes the full game state to PlayerPrefs. PrepareValues runs first so that the stat fields
	/// hold Tramp's current values, then flags are stored as 1 or 0 along with counters, work
	/// buffs, job, perks and position. Each manager present saves its own data in the middle. It
	/// does not call PlayerPrefs.Save.
	/// </summary>
	public void saveGame()
	{
		PrepareValues();
		PlayerPrefs.SetInt("saveExists", 1);
		PlayerPrefs.SetInt("theSeed", theRandomSeed);
		if (hasEatenToday)
		{
			PlayerPrefs.SetInt("hasEatenToday", 1);
		}
		else
		{
			PlayerPrefs.SetInt("hasEatenToday", 0);
		}
		if (hasShownColdWarning)
		{
			PlayerPrefs.SetInt("hasShownColdWarning", 1);
		}
		else
		{
			PlayerPrefs.SetInt("hasShownColdWarning", 0);
		}
		if (hasSleptOutside)
		{
			PlayerPrefs.SetInt("hasSleptOutside", 1);
		}
		else
		{
			PlayerPrefs.SetInt("hasSleptOutside", 0);
		}
		if (hasSleptShelter)
		{
			PlayerPrefs.SetInt("hasSleptShelter", 1);
		}
		else
		{
			PlayerPrefs.SetInt("hasSleptShelter", 0);
		}
		PlayerPrefs.SetFloat("hunger", hunger);
		PlayerPrefs.SetFloat("happiness", happiness);
		PlayerPrefs.SetFloat("hygiene", hygiene);
		PlayerPrefs.SetFloat("cash", cashAmount);
		PlayerPrefs.SetFloat("savedPosition", savedPosition);
		if (startingCharacterTraitsDone)
		{
			PlayerPrefs.SetInt("startingCharacterTraitsDone", 1);
		}
		else
		{
			PlayerPrefs.SetInt("startingCharacterTraitsDone", 0);
		}
		if (syndicateAllowed)
		{
			PlayerPrefs.SetInt("syndicateAllowed", 1);
		}
		else
		{
			PlayerPrefs.SetInt("syndicateAllowed", 0);
		}
		if (billTeachingAllowed)
		{
			PlayerPrefs.SetInt("billTeachingAllowed", 1);
		}
		else
		{
			PlayerPrefs.SetInt("billTeachingAllowed", 0);
		}
		if (joeSupportAllowed)
		{
			PlayerPrefs.SetInt("joeSupportAllowed", 1);
		}
		else
		{
			PlayerPrefs.SetInt("joeSupportAllowed", 0);
		}
		if (PocketManager.instance)
		{
			PocketManager.instance.SaveData();
		}
		PlayerPrefs.SetInt("daysWithoutDrugs", daysWithoutDrugs);
		PlayerPrefs.SetInt("timesHelpedOtherHomeless", timesHelpedOtherHomeless);
		PlayerPrefs.SetInt("pepDrinkDays", pepDrinkDays);
		if (syndicateDoneToday)
		{
			PlayerPrefs.SetInt("syndicateDoneToday", 1);
		}
		else
		{
			PlayerPrefs.SetInt("syndicateDoneToday", 0);
		}
		if (hasBillsNumber)
		{
			PlayerPrefs.SetInt("hasBillsNumber", 1);
		}
		else
		{
			PlayerPrefs.SetInt("hasBillsNumber", 0);
		}
		if (hasMaggiesNumber)
		{
			PlayerPrefs.SetInt("hasMaggiesNumber", 1);
		}
		else
		{
			PlayerPrefs.SetInt("hasMaggiesNumber", 0);
		}
		if (hasJoesNumber)
		{
			PlayerPrefs.SetInt("hasJoesNumber", 1);
		}
		else
		{
			PlayerPrefs.SetInt("hasJoesNumber", 0);
		}
		PlayerPrefs.SetInt("syndicateOverpaidCount", syndicateOverpaidCount);
		PlayerPrefs.SetInt("syndicateUnderpaidCount", syndicateUnderpaidCount);
		if (hasDealersNumber)
		{
			PlayerPrefs.SetInt("hasDealersNumber", 1);
		}
		else
		{
			PlayerPrefs.SetInt("hasDealersNumber", 0);
		}
		if (hasTakenDrugsToday)
		{
			PlayerPrefs.SetInt("hasTakenDrugsToday", 1);
		}
		else
		{
			PlayerPrefs.SetInt("hasTakenDrugsToday", 0);
		}
		PlayerPrefs.SetInt("daysSinceLastClothingWash", daysSinceLastClothingWash);
		PlayerPrefs.SetFloat("totalCash", totalCashEarned);
		PlayerPrefs.SetInt("drugsTakenCount", drugsTakenCount);
		PlayerPrefs.SetFloat("speechScale", speechBubbleMaxScale);
		PlayerPrefs.SetInt("currentLibraryBookDays", currentLibraryBookDays);
		PlayerPrefs.SetInt("daysSinceLastRental", daysSinceLastRental);
		PlayerPrefs.SetInt("bookRentalDays", bookRentalDays);
		PlayerPrefs.SetInt("foundScratchcardCount", foundScratchcardCount);
		if (shortStudyUsed)
		{
			PlayerPrefs.SetInt("shortStudyUsed", 1);
		}
		else
		{
			PlayerPrefs.SetInt("shortStudyUsed", 0);
		}
		PlayerPrefs.SetInt("savedMentalMaladyA", (int)savedMentalMaladyA);
		PlayerPrefs.SetInt("savedMentalMaladyB", (int)savedMentalMaladyB);
		if (currentLibraryBookUsed)
		{
			PlayerPrefs.SetInt("currentLibraryBookUsed", 1);
		}
		else
		{
			PlayerPrefs.SetInt("currentLibraryBookUsed", 0);
		}
		PlayerPrefs.SetInt("daysWithoutCrime", daysWithoutCrime);
		if (committedCrimeToday)
		{
			PlayerPrefs.SetInt("committedCrimeToday", 1);
		}
		else
		{
			PlayerPrefs.SetInt("committedCrimeToday", 0);
		}
		PlayerPrefs.SetInt("currentSavedVeteranItem", currentSavedVeteranItem);
		PlayerPrefs.SetInt("stealCount", stealCount);
		PlayerPrefs.SetInt("stealSuccessCount", stealSuccessCount);
		PlayerPrefs.SetInt("scrapCollectionCount", scrapCollectCount);
		PlayerPrefs.SetInt("scrapRecycleCount", scrapRecycleCount);
		PlayerPrefs.SetInt("abuseCount", abuseCount);
		PlayerPrefs.SetInt("movedAreaCount", movedAreaCount);
		PlayerPrefs.SetInt("totalTrashUseCount", totalTrashUseCount);
		PlayerPrefs.SetInt("totalStudyCount", totalStudyCount);
		PlayerPrefs.SetInt("totalStudyWhileSadCount", totalStudyWhileSadCount);
		PlayerPrefs.SetInt("energyDrinkDays", energyDrinkDays);
		PlayerPrefs.SetInt("currentWinterDays", currentWinterDays);
		PlayerPrefs.SetInt("workWarningsRecieved", workWarningsRecieved);
		PlayerPrefs.SetInt("daysWithHighHappiness", daysWithHighHappiness);
		// Up to five work buffs are written to slots WORKBUFF1 to WORKBUFF5. Buffs beyond the
		// fifth are not stored, and slots above the current count keep whatever they held before.
		if (JobsMenu.theJobsMenu && JobsMenu.theJobsMenu.currentWorkBuffs != null)
		{
			if (JobsMenu.theJobsMenu.currentWorkBuffs.Count > 0)
			{
				PlayerPrefs.SetInt("WORKBUFF1", (int)JobsMenu.theJobsMenu.currentWorkBuffs[0]);
			}
			if (JobsMenu.theJobsMenu.currentWorkBuffs.Count > 1)
			{
				PlayerPrefs.SetInt("WORKBUFF2", (int)JobsMenu.theJobsMenu.currentWorkBuffs[1]);
			}
			if (JobsMenu.theJobsMenu.currentWorkBuffs.Count > 2)
			{
				PlayerPrefs.SetInt("WORKBUFF3", (int)JobsMenu.theJobsMenu.currentWorkBuffs[2]);
			}
			if (JobsMenu.theJobsMenu.currentWorkBuffs.Count > 3)
			{
				PlayerPrefs.SetInt("WORKBUFF4", (int)JobsMenu.theJobsMenu.currentWorkBuffs[3]);
			}
			if (JobsMenu.theJobsMenu.currentWorkBuffs.Count > 4)
			{
				PlayerPrefs.SetInt("WORKBUFF5", (int)JobsMenu.theJobsMenu.currentWorkBuffs[4]);
			}
		}
		PlayerPrefs.SetInt("daysWithResidencyNotAtShelter", daysWithResidencyNotAtShelter);
		PlayerPrefs.SetInt("residencyDayCount", residencyDayCount);
		PlayerPrefs.SetInt("residentialShelterID", residentialShelterID);
		if (hasResidency)
		{
			PlayerPrefs.SetInt("hasResidency", 1);
		}
		else
		{
			PlayerPrefs.SetInt("hasResidency", 0);
		}
		if (hasBankAccount)
		{
			PlayerPrefs.SetInt("hasBankAccount", 1);
		}
		else
		{
			PlayerPrefs.SetInt("hasBankAccount", 0);
		}
		PlayerPrefs.SetInt("daysWithoutResidencyWithAccount", daysWithoutResidencyWithAccount);
		PlayerPrefs.SetInt("totalCampStealCount", totalCampStealCount);
		if (startBonusDone)
		{
			PlayerPrefs.SetInt("startBonusDone", 1);
		}
		else
		{
			PlayerPrefs.SetInt("startBonusDone", 0);
		}
		PlayerPrefs.SetInt("mobileCredit", mobileCredit);
		PlayerPrefs.SetInt("policeCaughtCount", policeCaughtCount);
		if (Tramp.theTramp)
		{
			PlayerPrefs.SetInt("hygieneIncreaseCount", Tramp.theTramp.hygieneIncreaseCount);
		}
		PlayerPrefs.SetInt("lowHappinessDays", lowHappinessDays);
		PlayerPrefs.SetInt("crimeLevel", crimeLevel);
		PlayerPrefs.SetInt("homelessRep", homelessRep);
		PlayerPrefs.SetInt("totalHappinessLost", totalHappinessLost);
		PlayerPrefs.SetInt("hasDog", hasDog);
		PlayerPrefs.SetInt("dayCount", dayCount);
		PlayerPrefs.SetInt("isSick", isSick);
		PlayerPrefs.SetInt("daysSinceLastWinterChange", daysSinceLastWinterChange);
		PlayerPrefs.SetFloat("trashCount", trashCount);
		PlayerPrefs.SetFloat("dogHunger", dogHunger);
		PlayerPrefs.SetFloat("studyLevel", studyLevel);
		PlayerPrefs.SetInt("policeWarningCount", policeWarningCount);
		// As with hasGuitar and hasNewClothes below, the key is written only when the flag is
		// true.
		if (addictedToDrugs)
		{
			PlayerPrefs.SetInt("addictedToDrugs", 1);
		}
		if (isWinter)
		{
			PlayerPrefs.SetInt("isWinter", 1);
		}
		else
		{
			PlayerPrefs.SetInt("isWinter", 0);
		}
		if (Tramp.hasGuitar)
		{
			PlayerPrefs.SetInt("hasGuitar", 1);
		}
		if (Tramp.hasNewClothes)
		{
			PlayerPrefs.SetInt("hasNewClothes", 1);
		}
		if (InventoryManager.instance)
		{
			// The stored paper count is the inventory's PAPERS total; loadGame reads it back into
			// Tramp.dailyIssueCount.
			PlayerPrefs.SetInt("dailyPapers", InventoryManager.instance.GetItemCount(ITEM_TYPES.PAPERS));
		}
		PlayerPrefs.SetInt("daysWorked", daysWorked);
		PlayerPrefs.SetInt("applicationsMade", applicationsMade);
		PlayerPrefs.SetInt("shelterUseCount", shelterUseCount);
		PlayerPrefs.SetInt("begCount", begCount);
		PlayerPrefs.SetInt("trashUseCount", trashUseCount);
		PlayerPrefs.SetInt("cigUseCount", cigUseCount);
		PlayerPrefs.SetInt("beerUseCount", beerUseCount);
		PlayerPrefs.SetInt("daysSinceLastStory", daysSinceLastStory);
		if (InventoryManager.instance)
		{
			InventoryManager.instance.SaveData();
		}
		if (PerkManager.instance)
		{
			PerkManager.instance.SaveData();
		}
		if (StoryManager.instance)
		{
			StoryManager.instance.SaveData();
		}
		if (MaladyManager.instance)
		{
			MaladyManager.instance.SaveData();
		}
		if (BankMenu.instance)
		{
			BankMenu.instance.SaveData();
		}
		if (Tramp.hasJob)
		{
			PlayerPrefs.SetInt("hasJob", 1);
			switch (JobsMenu.currentJob)
			{
			case JobsMenu.jobTypes.BIG_ISSUE:
				PlayerPrefs.SetInt("jobType", 0);
				break;
			case JobsMenu.jobTypes.CONSTRUCTION:
				PlayerPrefs.SetInt("jobType", 1);
				break;
			case JobsMenu.jobTypes.CAFE:
				PlayerPrefs.SetInt("jobType", 3);
				break;
			case JobsMenu.jobTypes.SHOP_ASSISTANT:
				PlayerPrefs.SetInt("jobType", 2);
				break;
			case JobsMenu.jobTypes.FAST_FOOD:
				PlayerPrefs.SetInt("jobType", 4);
				break;
			case JobsMenu.jobTypes.STREET_CLEANER:
				PlayerPrefs.SetInt("jobType", 5);
				break;
			default:
				PlayerPrefs.SetInt("jobType", -1);
				break;
			}
		}
		else
		{
			PlayerPrefs.SetInt("hasJob", 0);
			PlayerPrefs.SetInt("jobType", -1);
		}
		for (int i = 0; i < perkCollection.Length; i++)
		{
			if (perkCollection[i])
			{
				PlayerPrefs.SetInt("PERKS" + i, 1);
			}
			else
			{
				PlayerPrefs.SetInt("PERKS" + i, 0);
			}
		}
		if (Tramp.theTramp)
		{
			// Positions outside (-650, 650) are stored as 0, so the next load starts at the centre
			// instead.
			if (Tramp.theTramp.transform.position.x > -650f && Tramp.theTramp.transform.position.x < 650f)
			{
				PlayerPrefs.SetFloat("worldPosition", Tramp.theTramp.transform.position.x);
			}
			else
			{
				PlayerPrefs.SetFloat("worldPosition", 0f);
			}
		}
	}

	/// <summary>
	/// Keeps the stored energy days within 0 to 2. For example, 1 + 3 gives 4, which is capped to
	/// 2, and a change of -5 from 1 gives 0.
	/// </summary>
	public void AddEnergyDays(int days)
	{
		energyDrinkDays += days;
		if (energyDrinkDays > 2)
		{
			energyDrinkDays = 2;
		}
		if (energyDrinkDays < 0)
		{
			energyDrinkDays = 0;
		}
	}

	/// <summary>
	/// Same removal as a city move, except that it uses the event-specific popup and does nothing
	/// if there is no residency.
	/// </summary>
	public void LoseResidency()
	{
		if (hasResidency)
		{
			hasResidency = false;
			residencyDayCount = 0;
			InventoryManager.instance.RemoveItemFromInventory(ITEM_TYPES.RESIDENCY_CARD, 1);
			InventoryManager.instance.RemoveItemFromInventory(ITEM_TYPES.LIBRARY_CARD, 1);
			Popup.thePopup.ShowPopup(Popup.POPUP_TYPES.RESIDENCY_LOST_VIA_EVENT);
		}
	}

	/// <summary>
	/// Copies Tramp's live stats and position into the save fields. Without a Tramp, it schedules a
	/// retry one second later, and the save that called it goes ahead with the existing field
	/// values.
	/// </summary>
	private void PrepareValues()
	{
		if (Tramp.theTramp)
		{
			hunger = Tramp.theTramp.hunger;
			happiness = Tramp.theTramp.happiness;
			hygiene = Tramp.theTramp.hygiene;
			cashAmount = Tramp.cashAmount;
			policeWarningCount = Tramp.theTramp.policeWarningCount;
			dogHunger = Tramp.theTramp.dogHunger;
			studyLevel = Tramp.theTramp.study;
			crimeLevel = (int)Tramp.theTramp.crimeLevel;
			homelessRep = (int)Tramp.theTramp.homelessReputation;
			savedPosition = Tramp.theTramp.transform.position.x;
			// Writes the copied values back onto Tramp; for reputation this replaces the live
			// float with the truncated int.
			Tramp.theTramp.dogHunger = dogHunger;
			Tramp.theTramp.homelessReputation = homelessRep;
			if (Tramp.theTramp.isSick)
			{
				isSick = 1;
			}
			else
			{
				isSick = 0;
			}
		}
		else
		{
			StopCoroutine("PrepareValuesAgain");
			StartCoroutine("PrepareValuesAgain");
		}
	}

	private IEnumerator PrepareValuesAgain()
	{
		yield return new WaitForSeconds(1f);
		PrepareValues();
	}

	/// <summary>
	/// Restarts the notice display with the given text.
	/// </summary>
	public void WarningTextSaySomething(string s)
	{
		StopCoroutine("warningTextWait");
		StartCoroutine(warningTextWait(s));
	}

	public void HideWarningText()
	{
		StopCoroutine("warningTextWait");
		StopCoroutine("StopWarningTextNow");
		StartCoroutine("StopWarningTextNow");
	}

	/// <summary>
	/// Fades the notice to clear in about a third of a second (t advances by three times the frame
	/// time).
	/// </summary>
	private IEnumerator StopWarningTextNow()
	{
		for (float t = 0f; t < 1f; t += Time.deltaTime * 3f)
		{
			if (warningText)
			{
				Color color = Color.Lerp(warningText.color, Color.clear, t);
				warningText.color = color;
			}
			yield return null;
		}
	}

	/// <summary>
	/// Waits until no menu or pause screen is open, then sets the text, fades it in, holds it and
	/// fades it out. Each fade lasts about speed seconds, since t advances by frame time divided by
	/// speed. The normal text takes about 4 s in, a 2 s hold and 4 s out; the choice prompt takes
	/// 1.7 s, 0.3 s and 1.7 s. Lerping from the current colour means most of each change happens
	/// early in the fade.
	/// </summary>
	private IEnumerator warningTextWait(string s)
	{
		while (IsInBuilding() || PauseMenu.isShowing)
		{
			yield return null;
		}
		float waitTime = 2f;
		float speed = 4f;
		if (s == "Choose a response")
		{
			waitTime = 0.3f;
			speed = 1.7f;
		}
		if (!warningText)
		{
			// The notice text is found by the WARNINGTEXT tag if the reference was lost, for
			// example across a reload.
			warningText = GameObject.FindGameObjectWithTag("WARNINGTEXT").GetComponent<Text>();
		}
		warningText.text = s;
		for (float t = 0f; t < 1f; t += Time.deltaTime / speed)
		{
			Color newColor = Color.Lerp(warningText.color, Color.white, t);
			warningText.color = newColor;
			yield return null;
		}
		yield return new WaitForSeconds(waitTime);
		for (float t = 0f; t < 1f; t += Time.deltaTime / speed)
		{
			Color newColor = Color.Lerp(warningText.color, Color.clear, t);
			warningText.color = newColor;
			yield return null;
		}
	}

	/// <summary>
	/// Retries one queued perk every three seconds. Once no award is pending, it hands the newest
	/// queued perk to AwardPerk, which starts a fresh popup. Each queued award runs its own chain.
	/// For example, with A pending and B then C queued, C is shown after A, and the other chain
	/// keeps retrying until B is shown.
	/// </summary>
	private IEnumerator PerkCheckWait()
	{
		yield return new WaitForSeconds(3f);
		if (!waitingToAwardPerk && awardedPerkList.Count > 0)
		{
			AwardPerk(awardedPerkList[awardedPerkList.Count - 1]);
			awardedPerkList.RemoveAt(awardedPerkList.Count - 1);
		}
		else if (awardedPerkList.Count > 0)
		{
			StartCoroutine("PerkCheckWait");
		}
	}

	/// <summary>
	/// Debug shortcuts that run only in the Windows editor. R is checked twice, so a single press
	/// both grants residency and raises begging progress.
	/// </summary>
	private void Update()
	{
		if (Application.platform != RuntimePlatform.WindowsEditor)
		{
			return;
		}
		if (Input.GetKeyDown(KeyCode.Q))
		{
			Tramp.theTramp.giveCash(10f);
			InventoryManager.instance.AddItemToInventory(ITEM_TYPES.MAGAZINE, 20);
			Tramp.theTramp.changeReputation(100f);
			Tramp.theTramp.changeStudy(100f);
			Tramp.theTramp.changeHappiness(100);
			Tramp.theTramp.changeHygiene(100);
		}
		if (Input.GetKeyDown(KeyCode.H))
		{
			InventoryManager.instance.AddItemToInventory(ITEM_TYPES.TRASH, 2);
		}
		if (Input.GetKeyDown(KeyCode.L))
		{
			DeactivateScrapMaster();
		}
		if (Input.GetKeyDown(KeyCode.R))
		{
			hasResidency = true;
			InventoryManager.instance.AddItemToInventory(ITEM_TYPES.RESIDENCY_CARD, 1);
		}
		if (Input.GetKeyDown(KeyCode.K))
		{
			TrampSelector.instance.uiCam.enabled = !TrampSelector.instance.uiCam.enabled;
		}
		if (Input.GetKeyDown(KeyCode.U))
		{
			InventoryManager.instance.DebugAddAllItems();
		}
		if (Input.GetKeyDown(KeyCode.G))
		{
			GovEvent.instance.CreateEvent();
		}
		if (Input.GetKeyDown(KeyCode.R))
		{
			PerkManager.instance.IncreaseBegging(30);
		}
		if (Input.GetKeyDown(KeyCode.T))
		{
			TimeManager.hours = 20f;
			TimeManager.minutes = 45f;
		}
		if (Input.GetKeyDown(KeyCode.J))
		{
			Tramp.theTramp.giveCash(200f);
			Tramp.hasJob = true;
			JobsMenu.currentJob = JobsMenu.jobTypes.CAFE;
		}
		if (Input.GetKeyDown(KeyCode.B))
		{
			Tramp.theTramp.startBusking();
		}
		if (Input.GetKeyDown(KeyCode.Y))
		{
			Tramp.theTramp.changeHappiness(-101);
		}
		if (Input.GetKeyDown(KeyCode.N))
		{
			AwardAllPerks();
		}
	}

	/// <summary>
	/// Gives the dog. The DOG perk goes through the queued popup path, but hasDog and the dog's
	/// hunger are set at once and the state is saved.
	/// </summary>
	public void ActivateDog()
	{
		AwardPerk(thePerks.DOG);
		hasDog = 1;
		Dog.theDog.begin();
		Tramp.theTramp.changeDogHunger(100f);
		SteamContoller.instance.AddAchievement(SteamContoller.ACHIEVEMENTS.DOG);
		saveGame();
	}

	/// <summary>
	/// Removes the dog and clears the DOG and LOVE perk flags directly, without a popup. The dog is
	/// hidden both before and after begin so it stays invisible.
	/// </summary>
	public void DeactivateDog()
	{
		theGameManager.hasDog = 0;
		theGameManager.perkCollection[(int)thePerks.DOG] = false;
		theGameManager.perkCollection[(int)thePerks.LOVE] = false;
		Dog dog = Object.FindObjectOfType<Dog>();
		dog.setVisibility(false);
		dog.begin();
		dog.setVisibility(false);
		saveGame();
	}

	/// <summary>
	/// Each contact shows its own popup and sets its own flag; the save makes the new number
	/// persist.
	/// </summary>
	public void AddPhoneNumber(PHONE_NUMBERS thePhoneNumber)
	{
		switch (thePhoneNumber)
		{
		case PHONE_NUMBERS.BILL:
			Popup.thePopup.ShowPopup(Popup.POPUP_TYPES.GOT_BILLS_NUMBER);
			hasBillsNumber = true;
			break;
		case PHONE_NUMBERS.MAGGIE:
			Popup.thePopup.ShowPopup(Popup.POPUP_TYPES.GOT_MAGGIES_NUMBER);
			hasMaggiesNumber = true;
			break;
		case PHONE_NUMBERS.JOE:
			Popup.thePopup.ShowPopup(Popup.POPUP_TYPES.GOT_JOES_NUMBER);
			hasJoesNumber = true;
			break;
		case PHONE_NUMBERS.DEALER:
			Popup.thePopup.ShowPopup(Popup.POPUP_TYPES.GOT_DEALERS_NUMBER);
			hasDealersNumber = true;
			break;
		}
		saveGame();
	}

	/// <summary>
	/// An amount of 0, the default, adds one; any other amount is added as given, including
	/// negative values.
	/// </summary>
	public void IncreaseCampStealCount(int amount = 0)
	{
		if (amount == 0)
		{
			totalCampStealCount++;
		}
		else
		{
			totalCampStealCount += amount;
		}
	}

	/// <summary>
	/// True when any building or interaction menu is open, or the bus is moving; otherwise the
	/// result is ShelterMenu.isShowing. It dereferences BusManager.instance, so that object must
	/// exist.
	/// </summary>
	public bool IsInBuilding()
	{
		if (!ClinicMenu.isShowing && !SyndicateManager.isShowing && !LaundretteMenu.isShowing && !PayphoneMenu.isShowing && !ParkedCarMenu.isShowing && !TrashFireMenu.isShowing && !DayLabourManager.isShowing && !BankMenu.isShowing && !VendorMenu.isShowing && !BusManager.instance.busMoving && !SubwayMenu.isShowing && !ParkMenu.isShowing && !PoliceMenu.isShowing && !JobsMenu.isShowing && !BuildingMenu.isShowing && !ToiletMenu.isShowing && !TrashMenu.isShowing && !PrisonEvent.isShowing && !LibraryMenu.isShowing && !BarMenu.isShowing && !HouseMenu.isShowing)
		{
			return ShelterMenu.isShowing;
		}
		return true;
	}

	/// <summary>
	/// Shows the pocket menu and enables the pause button with the "on" sprite. It takes the button
	/// from Tramp when none is assigned and returns quietly if neither is available.
	/// </summary>
	public void TogglePauseOn()
	{
		if (!pauseButton && Tramp.theTramp && Tramp.theTramp.pauseButton)
		{
			pauseButton = Tramp.theTramp.pauseButton.GetComponent<Image>();
		}
		else if (!pauseButton)
		{
			return;
		}
		Tooltip.theTooltip.Hide();
		if (!thePauseButtonComponent)
		{
			thePauseButtonComponent = pauseButton.GetComponent<Button>();
		}
		if (PauseMenu.instance)
		{
			PauseMenu.instance.FadePocketMenuIn();
		}
		pauseButton.sprite = pauseOnSprite;
		thePauseButtonComponent.enabled = true;
	}

	/// <summary>
	/// Mirror of TogglePauseOn: fades the pocket menu out and disables the button with the "off"
	/// sprite.
	/// </summary>
	public void TogglePauseOff()
	{
		if (!pauseButton && Tramp.theTramp)
		{
			pauseButton = Tramp.theTramp.pauseButton.GetComponent<Image>();
		}
		else if (!pauseButton)
		{
			return;
		}
		Tooltip.theTooltip.Hide();
		if (!thePauseButtonComponent)
		{
			thePauseButtonComponent = pauseButton.GetComponent<Button>();
		}
		if (PauseMenu.instance)
		{
			PauseMenu.instance.FadePocketMenuOut();
		}
		pauseButton.sprite = pauseOffSprite;
		thePauseButtonComponent.enabled = false;
	}

	/// <summary>
	/// Blinks the "new" marker, locating it by the NEWIMAGE tag if no reference is held. Calls made
	/// while a blink is running are ignored.
	/// </summary>
	public void ShowNewIcon()
	{
		if (!newIsShowing)
		{
			if (!newImage)
			{
				newImage = GameObject.FindGameObjectWithTag("NEWIMAGE").GetComponent<Image>();
			}
			StopCoroutine("NewImageFader");
			StartCoroutine("NewImageFader");
		}
	}

	/// <summary>
	/// Punches the icon downward, fades it in over about a second, and blinks it with five 0.3
	/// second switches. It then holds for 2.5 seconds and fades out over about a second, roughly
	/// six seconds in all.
	/// </summary>
	private IEnumerator NewImageFader()
	{
		iTween.Stop(newImage.gameObject);
		iTween.PunchPosition(newImage.gameObject, Vector3.down, 1.3f);
		newIsShowing = true;
		newImage.color = Color.clear;
		for (float t = 0f; t < 1f; t += Time.deltaTime)
		{
			newImage.color = Color.Lerp(Color.clear, Color.white, t);
			yield return null;
		}
		newImage.color = Color.clear;
		yield return new WaitForSeconds(0.3f);
		newImage.color = Color.white;
		yield return new WaitForSeconds(0.3f);
		newImage.color = Color.clear;
		yield return new WaitForSeconds(0.3f);
		newImage.color = Color.white;
		yield return new WaitForSeconds(0.3f);
		newImage.color = Color.clear;
		yield return new WaitForSeconds(0.3f);
		newImage.color = Color.white;
		yield return new WaitForSeconds(2.5f);
		for (float t = 0f; t < 1f; t += Time.deltaTime)
		{
			newImage.color = Color.Lerp(Color.white, Color.clear, t);
			yield return null;
		}
		newIsShowing = false;
	}

	/// <summary>
	/// Reads the flag for the perk's enum value. Perks queued in AwardPerk or still waiting in
	/// PerkAwardWait read false until their popup is shown.
	/// </summary>
	public bool HasPerk(thePerks thePerk)
	{
		return perkCollection[(int)thePerk];
	}

	/// <summary>
	/// Turns vendors on for every building in theCurrentBuildings; the random value drawn still
	/// advances the seeded sequence.
	/// </summary>
	public void GenerateVendors()
	{
		Building[] array = theCurrentBuildings;
		foreach (Building building in array)
		{
			float value = Random.value;
			building.ToggleVendors(true);
		}
	}

	/// <summary>
	/// Random.Range(0, 5) returns 0 to 4, so each of the five perks has a 1 in 5 chance, and 0
	/// falls to the default HEALTHY case. The award goes through the queued popup path.
	/// </summary>
	public void AwardStartBonusPerk()
	{
		switch (Random.Range(0, 5))
		{
		default:
			AwardPerk(thePerks.HEALTHY);
			break;
		case 1:
			AwardPerk(thePerks.AMBITION);
			break;
		case 2:
			AwardPerk(thePerks.THIEF);
			break;
		case 3:
			AwardPerk(thePerks.RECYCLER);
			break;
		case 4:
			AwardPerk(thePerks.CHARISMA);
			break;
		}
	}

	/// <summary>
	/// Sets every perk flag directly, without popups, category totals or a save.
	/// </summary>
	public void AwardAllPerks()
	{
		for (int i = 0; i < perkCollection.Length; i++)
		{
			perkCollection[i] = true;
		}
	}

	/// <summary>
	/// Case-sensitive replacements run in the listed order, so only the exact casings listed are
	/// masked; each match becomes a run of X characters.
	/// </summary>
	public string ReplaceSwears(string s)
	{
		s = s.Replace("fuck", "XXXX");
		s = s.Replace("shit", "XXXX");
		s = s.Replace("fucker", "XXXXXX");
		s = s.Replace("Fuck", "XXXX");
		s = s.Replace("FUCK", "XXXX");
		s = s.Replace("SHIT", "XXXX");
		s = s.Replace("prick", "XXXXX");
		s = s.Replace("Shit", "XXXX");
		s = s.Replace("cunt", "XXXXX");
		s = s.Replace("Cunt", "XXXXX");
		return s;
	}
}
