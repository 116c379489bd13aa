/*
 * Each perk button shows either its perk's sprite, if unlocked, or a question mark. While the
 * pointer is over an unlocked perk, its description goes into a shared text. Setup runs half a
 * second after Start and retries every half second until the game manager exists. Unlocked state
 * is read from the game manager's perkCollection, indexed by the enum value. Locked buttons move
 * to the end of their parent and unlocked ones to the front.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;

public class PerkButton : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler
{
	/// <summary>
	/// The numeric values are used as indexes into perkCollection and cast to GameManager.thePerks,
	/// so they must stay aligned with both. For example, HOME is slot 23.
	/// </summary>
	public enum perkType
    {
        DOG = 0,
        LOVE = 1, 
        STREETSAVVY = 2,
        SURVIVOR = 3,
        EXPLORER = 4,
        TRAVELLER = 5,
        WORKETHICS = 6,
        EMPLOYEE = 7,
        EXPERIENCED = 8,
        PRO = 9,
        SHELTERED = 10,
        SHELTER_REG = 11,
        BEGGAR = 12,
        M_BEGGAR = 13,
        STRONG_STOMACH = 14,
        FORAGER = 15,
        HEALTHY = 16,
        CIG_ADDICT = 17,
        ALC_ADDICT = 18,
        CHARISMA = 19,
        CHARM = 20,
        AMATEUR = 21,
        PERFORMER = 22,
        HOME = 23,
        COLLECTOR = 24,
        RECYCLER = 25,
        SIZE_UP = 26,
        HEART_OF_STONE = 27,
        EMOTIONAL_WALL = 28,
        THIEF = 29,
        VAGRANT = 30,
        SLIPPERY = 31,
        DUMPSTER_DIVER = 32,
        LOOKOUT = 33,
        PRACTICALLY_INVISIBLE = 34,
        STUDENT = 35,
        AMBITION = 36,
		SMOOTH_TALKER = 37,
		BEGUILER = 38,
		MANIPULATOR = 39,
		CONCEALMENT = 40,
		TOLERATED = 41,
		HARMLESS = 42,
		DRIFTER = 43,
		THRILL_SEEKER = 44,
		IRON_STOMACH = 45,
		HIKER = 46,
		STRONG_LEGS = 47,
		WILLPOWER = 48,
		CONSERVER = 49,
		SURVIVALIST = 50,
		CONNECTED = 51,
		BENCH_WARMER = 52,
		ALERT = 53,
		SOCIAL = 54,
		ROUGH_SLEEPER = 55,
		CITY_PHOBE = 56,
		PRIDE = 57,
		STRONG_BACK = 58,
		JUNKER = 59,
		SCROUNGER = 60,
		GATHERER = 61,
		MORSEL_MASTER = 62,
		HARD_WORKER = 63,
		LIBRARY_REGULAR = 64,
		GOOD_MEMORY = 65,
		CONFIDENCE = 66,
		CROWD_PLEASER = 67,
		STREET_BARD = 68,
		TALENTED = 69,
		ARTIST = 70,
		ENCORED = 71,
		SHOW_OFF = 72,
		MUSICIAN = 73,
		IMPROVISOR = 74,
		HUMILITY = 75,
		NEEDY = 76,
		AGILE = 77,
		SNEAKY = 78,
		RATIONER = 79,
		SUSTAINED = 80,
		VERMIN_HATER = 81,
		BENCHED = 82,
		SALVAGER = 83,
		RUMMAGER = 84,
		CAUTIOUS_WORKER = 85,
		TWO_ENDED_CANDLE = 86,
		SILVER_TONGUE = 87,
		TENACITY = 88,
		SHAMELESS = 89,
		SMALL_FRY = 90,
		WARMER = 91,
		DISCIPLINE = 92,
		HAGGLER = 93,
		STOIC = 94,
		SCRUFFY = 95,
		TRASH_MASTER = 96,
		FOCUSED = 97,
		BOOKWORM = 98,
		GRATEFUL = 99,
		MARTYR = 100,
		EARLY_BIRD = 101,
		OPPORTUNIST = 102,
		POWER_WALKER = 103,
		ABSTAINER = 104,
		NOMAD = 105,
		DETERMINED = 106,
		PRECISE_PICKER = 107,
		HOARDER = 108,
		WELL_READ = 109,
		INSIGHT = 110,
		MAGGIE_SPECIAL = 111,
		JOE_SPECIAL = 112,
		BILL_SPECIAL = 113,
		MORSEL_MISER = 114,
		EXPLOITER = 115,
		GOURMAND = 116,
		PLUVIORRO = 117,
		EARNER = 118,
		DEPRIVED = 119,
		PEACEFUL_SLEEPER = 120,
		OUSTED = 121,
		HEAVY_SLEEPER = 122,
		PERMISSIVE_PRONE = 123,
		STEALTHY = 124,
		DESPERATION = 125,
		TOTTER = 126,
		SCOURER = 127,
		FASTIDIOUS = 128,
		HYPER_FOCUS = 129,
		LABOURER = 130,
		BLAGGER = 131
    }
	
	public Text descriptionText;
	public Text questionMarkText;
	public Image buttonImage;

    public Sprite lockedImage;
	
	public perkType thePerk;
	public Sprite[] unlockedImages;

    private Button theButton;

    private string theDescriptionText;
	
	private bool unlocked;

    // Use this for initialization
    void Start ()
	{
        theButton = GetComponent<Button>();
		// The question mark text ignores raycasts, so it never catches the pointer.
		questionMarkText.raycastTarget = false;
		StartCoroutine ("init");
	}
	
	private IEnumerator init()
	{
		yield return new WaitForSeconds(0.5f);
		setupPerks ();
	}
	
	public void OnPointerEnter(PointerEventData eData)
	{
		updateInfo ();
	}

	public void OnPointerExit(PointerEventData eData)
	{
		ResetText ();
	}

	public void setupPerks()
	{
        // Fetched before the game manager check, so every retry fetches the description again.
        theDescriptionText = PerkManager.instance.GetPerkDescriptionText(PerkManager.instance.ConvertPerkButtonType(thePerk));

        // The game manager is not up yet, so setup is tried again after another 0.5 seconds.
        if (!GameManager.theGameManager)
        {
            StartCoroutine("init");
            return;
        }
		// Reset on each call, so a perk missing from the collection is shown as locked.
		unlocked = false;
		if(GameManager.theGameManager.perkCollection[((int)thePerk)] == true)
		{
            buttonImage.sprite = PerkManager.instance.GetPerkSprite((GameManager.thePerks)thePerk);
			unlocked = true;
		}

	
		if(!unlocked)
		{
            // Locked buttons hide their image and drop raycasts, leaving only the question mark.
            buttonImage.raycastTarget = false;
			buttonImage.enabled = false;
			questionMarkText.text = "?";
			// Sending locked perks to the end and unlocked ones to the front lists the unlocked
			// perks first among their siblings.
			transform.SetAsLastSibling();
			return;
		}
		else
		{
			buttonImage.raycastTarget = true;
			descriptionText.text = "Hover over a perk for a description";
			buttonImage.enabled = true;
			questionMarkText.text = string.Empty;
			transform.SetAsFirstSibling();
		}
	}

	public void updateInfo()
	{
		// Hovering a locked perk leaves the text unchanged, but leaving it still resets the text
		// through ResetText.
		if(unlocked)
		{
			descriptionText.text = theDescriptionText;
		}
	}

	public void ResetText ()
	{
		descriptionText.text = "Hover over a perk for a description";
	}
}
