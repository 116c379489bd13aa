/*
 * Drives one modal popup that reports game events, asks yes or no questions and runs timed
 * activities with a clock. ShowPopup is the entry point. If another screen or popup is blocking,
 * the request goes to the QueuePopup coroutine, which polls every frame and calls ShowPopup again.
 * Otherwise SetupUI chooses the buttons and icon, SetupText fills in the text and often applies
 * the event's effect on the game, a sound plays and the Fade coroutine fades the popup in.
 * YesButton, NoButton and ResumeButton apply the player's choice and call Hide, which fades out.
 * The static isShowing flag is the lock that every other path checks before showing.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

/// <summary>
/// One instance registers itself in thePopup when it wakes. Every switch in this class reads
/// theType, which holds whichever popup was set up last.
/// </summary>
public class Popup : MonoBehaviour
{

	/// <summary>
	/// Each value picks the button layout in SetupUI, the title, body and side effects in
	/// SetupText, the sound in ShowPopup, and the outcome in the button handlers. A value that a
	/// switch does not list simply gets no special handling there. For example, START_BONUS gets no
	/// buttons from SetupUI and only swaps in its own object.
	/// </summary>
	public enum POPUP_TYPES{GENERAL, ADDICTED_ALC, SICK, CURED, BENCH, TRASH, JOB, STUDY, FIRED,
						    PERK, EXIT, DOG_HUNGRY, BENCH_REWARD, LOW_HAPPINESS, WITHDRAWAL_SMOKE,
						    WITHDRAWAL_DRINK, TUTORIAL, STEAL_SUCCESS, STEAL_FAIL, POLICE_EYE, NO_SHOP,
						    SURE_TO_SLEEP, OTHER_TRAMP, SCRATCHCARD, BECAME_ADDICTED, DRUG_WITHDRAWAL, QUIT, RESET,
						    ADDICTED_SMOKE, NO_ADDICT_DRINK, NO_ADDICT_SMOKE, CHARITY, ANTI_HOMELESS_BENCH, CITY_EVENT_POLICE,
						    CITY_EVENT_WELFARE, CITY_EVENT_ANTI_HOMELESS_BENCHES, CITY_EVENT_WASTE_DISPOSAL, CITY_EVENT_INFLATION,
						    CITY_EVENT_TABLOID, CITY_EVENT_PEST, PEST, START_BONUS, PARK_PICNIC_SEARCH, PARK_PICNIC_BEG, PARK_MYSTERY,
							CAMP_STEAL, CAMP_STEAL_FAIL, LIBRARY_BOOK_EFFECT, JAIL_ITEM_GONE, WORKBUFF_BEING_WATCHED, WORKBUFF_SORE_BACK,
							WORKBUFF_PUNCTUAL, WORKBUFF_PAYRISE, WORKBUFF_DISLIKED, WORKBUFF_TRUSTED, WORK_WARNING, WORK_WARNING_LATE,PERK_CHOICE,
							MALADY_DEPRESSION, MALADY_ALC_HEADACHES, MALADY_ALC_TOLERANCE, MALADY_ALC_LIVER, MALADY_CIG_STRESS, MALADY_CIG_APPETITE, MALADY_CIG_SMOKERSLUNG,
							RESIDENCY_LOST, ACCOUNT_BLOCKED, RESIDENCY_GAIN, DAY_LABOUR_PROMPT, CHARACTER_UNLOCK, MAGAZINE_REWARD, TOILET_CLOSED, DAY_LABOUR_BAD_EVENT, DAY_LABOUR_REWARD,
							MALADY_PARANOIA, MALADY_ANXIETY, MALADY_LEARNING_DIFFICULTIES, MALADY_SOCIALLY_INEPT, MALADY_AUTISM, MALADY_ADHD, MALADY_SCHIZOPHRENIA, MALADY_BI_POLAR, DELUSION_NO_TOILETS, DELUSION_NO_SHELTERS, DELUSION_NO_LIBRARIES,
							SENSORY_OVERLOAD_JOB, DAY_LABOUR_TOO_LATE, SIGN_DESTROYED, ITEM_LOST, MAIN_MENU_PROMPT, PARKED_CAR_PROMPT, PARKED_CAR_REWARD, MALADY_DRUGS_EMPTY, MALADY_DRUGS_BROKEN, NO_ADDICT_DRUGS, DRUG_DEALER, MALADY_DIRTY_CLOTHES, MALADY_INJURED, MALADY_HAGGARD, INJURED_CURED, HAGGARD_CURED,
							WASHING_CLOTHES, JOB_EVENT, JOB_EVENT_CHOICE, RESIDENCY_LOST_VIA_EVENT, FIRED_AFTER_WARNING, WASHING_CLOTHES_PREMIUM, BUS_NEW_AREA,
							GOT_BILLS_NUMBER, GOT_MAGGIES_NUMBER, GOT_JOES_NUMBER, GOT_DEALERS_NUMBER, BILL_TEACHING, JOE_SUPPORT, PERIOD, COLD_WARNING}
        /// <summary>
        /// Set true by ShowPopup and by Fade when fading in, and cleared only when a fade-out
        /// finishes or HideFast runs. While it is true, ShowPopup and QueuePopup send any new
        /// request to the queue. As a result, a popup requested from inside SetupText waits until
        /// the current one is gone.
        /// </summary>
        public static bool isShowing;

		/// <summary>
		/// Assigned in Awake, so the instance that woke most recently is the one every static
		/// caller reaches.
		/// </summary>
		public static Popup thePopup;

        /// <summary>
        /// DoClock pauses frame by frame while this is true. SetupUI clears it each time a popup is
        /// set up.
        /// </summary>
        public bool interrupted;

		/// <summary>
		/// Read by the OTHER_TRAMP text, by YesButton (GiveCash) and by NoButton (Talk). It must be
		/// assigned before an OTHER_TRAMP popup is shown, because all of those paths dereference it
		/// without a check.
		/// </summary>
		public static OtherTramp currentOtherTramp;

		/// <summary>
		/// Set by TrashYes when eating from the trash makes the tramp ill. When a TRASH popup fades
		/// out, Fade reads it and raises the follow-up illness.
		/// </summary>
		private bool trampMadeIll;
		/// <summary>
		/// Chosen at random in SetupText for BILL_TEACHING. ResumeButton reads it later to award
		/// that perk category, so the text the player sees and the reward always match.
		/// </summary>
		private PERK_TYPES currentTeachingType;

		public POPUP_TYPES theType;
		/// <summary>
		/// Yes, no and single-OK buttons. SetupUI hides all three on every show and then turns on
		/// the set that fits the type.
		/// </summary>
		public Button posButton;
		public Button negButton;
		public Button resButton;
		public Text theTitleText;
		public Text theBodyText;
		public Image theIconImage;
		/// <summary>
		/// Icon sprites picked by type. Their displayed size is always taken from the sprite's
		/// textureRect, so the sprite's pixel size controls how large the icon appears.
		/// </summary>
		public Sprite theStudySprite;
		public Sprite theSadSprite;
		public Sprite theHappySprite;
		public Sprite shelterSprite;
		public Sprite shopSprite;
		public Sprite workSprite;
		public Sprite bagSprite;
		public Sprite dirtyClothesSprite;
		public Sprite policeSprite;
		public Sprite sickSprite;
		public Sprite drugsSprite;
		public Sprite newsSprite;
		public Sprite clothingSprite;
		public Sprite hungerSprite;
		public Sprite jobSprite;
		public Sprite ratSprite;
		public Sprite libraryBookSprite;
		public Sprite hygieneSprite;
		public Sprite workBuffSprite;
		public Sprite cashUpSprite;
		public Sprite cashDownSprite;
		public Sprite injuredSprite;
		public Sprite perkSprite;
		public Sprite coldSprite;
		/// <summary>
		/// Progress clock for timed activities. DoClock drives its fillAmount from 0 to 1.
		/// </summary>
		public Image theClock;
		/// <summary>
		/// Set once the player has dismissed a popup with ResumeButton, or when a perk choice could
		/// not be built. ResumeButton refuses to act again while it is set. ShowPopup clears it.
		/// </summary>
		private bool finished;

		public static bool lowHappinessDone;
		/// <summary>
		/// BenchLay moves the tramp to this object's x position when the player lies on a bench.
		/// </summary>
		public GameObject thePositionObject;
		/// <summary>
		/// The icon's resting y, captured once in Awake. ShowPopup's customSize raises the icon by
		/// a third of the size, and SetupUI restores this value on every show so the shift does not
		/// carry over to the next popup.
		/// </summary>
		public float iconYPosition;

		/// <summary>
		/// This group's alpha, interactable and blocksRaycasts are what actually show or hide the
		/// popup and let it take clicks. Fade animates the alpha.
		/// </summary>
		private CanvasGroup theCanvas;

		/// <summary>
		/// Guards YesButton and ResumeButton against double presses, and ShowPopup resets it.
		/// TUTORIAL is exempt because the same buttons step through its pages.
		/// </summary>
		private bool selectionFinished;

		private PerkButton thePerkButton;
		/// <summary>
		/// Holds the type that was current when each QueuePopup started. For BENCH, TRASH and
		/// OTHER_TRAMP it stops a second wait from being queued behind the same popup.
		/// </summary>
		private List<POPUP_TYPES> queuedTypes = new List<POPUP_TYPES>();

		/// <summary>
		/// Next tutorial page, 0 to 5. When it reaches 6, the next call finishes the tutorial. Hide
		/// resets it to 0.
		/// </summary>
		private int tutorialCounter;

		private Text yesButtonText;
		private Text noButtonText;
		private Text resButtonText;
		private string yesButtonString;
		private string noButtonString;
		private string resButtonString;
		/// <summary>
		/// Roll from 0 to 99, made in trashMessage whenever food is found in the trash. TrashYes
		/// adjusts it and makes the tramp ill when it ends below 29. The starting value of 100 is
		/// far above that threshold. Example: a roll of 20 plus the STRONG_STOMACH bonus of 18
		/// gives 38, so the tramp stays healthy.
		/// </summary>
		private int sickChance = 100;

		/// <summary>
		/// Only one of these three roots is shown at a time: startBonusObject for START_BONUS,
		/// perkAwardMenuObject for PERK_CHOICE and popupObject for everything else.
		/// </summary>
		public GameObject startBonusObject;
		public GameObject perkAwardMenuObject;
		public GameObject popupObject;

        /// <summary>
        /// Set by DoClock for each job event. When true, the event goes to PopupInterrupter instead
        /// of a follow-up JOB_EVENT popup.
        /// </summary>
        private bool shouldBeInterrupted;
		private bool doneEvent;

		/// <summary>
		/// Set by StopWorkingEarly. The next JOB reward text halves the pay it shows and clears the
		/// flag again.
		/// </summary>
		private bool stoppedEarly;

		/// <summary>
		/// Caches the canvas group, the button labels and the icon's resting y. ShowPopup and
		/// SetupText use these, so Awake must run before the first popup is shown.
		/// </summary>
		void Awake()
		{
			Popup.thePopup = this;
			theCanvas = gameObject.GetComponent<CanvasGroup>();
			thePerkButton = FindObjectOfType<PerkButton>();
			yesButtonText = posButton.GetComponentInChildren<Text>();
			noButtonText = negButton.GetComponentInChildren<Text>();
			resButtonText = resButton.GetComponentInChildren<Text>();
			iconYPosition = theIconImage.transform.localPosition.y;
		}

		/// <summary>
		/// Resets the buttons, icon and clock to hidden, then enables what the current type needs.
		/// For TRASH it also applies the hygiene loss straight away, before any text is shown.
		/// ShowPopup calls it before SetupText, so the text code can still override the icon and
		/// buttons set here.
		/// </summary>
		private void SetupUI()
		{
			interrupted = false;
			if(posButton){posButton.gameObject.SetActive(false);}
			if(negButton){negButton.gameObject.SetActive(false);}
			if(resButton){resButton.gameObject.SetActive(false);}
			if(theIconImage){theIconImage.enabled = false;}
			if(theClock){theClock.enabled=false;}
			trampMadeIll = false;

			if(theIconImage)
			{
				// Undoes the upward shift that a previous customSize in ShowPopup may have left on
				// the icon.
				theIconImage.transform.localPosition = new Vector3(theIconImage.transform.localPosition.x,iconYPosition,theIconImage.transform.localPosition.z);
				theIconImage.color = Color.white;
			}

			switch(theType)
			{
				case POPUP_TYPES.ADDICTED_ALC:
				case POPUP_TYPES.CURED:
				case POPUP_TYPES.FIRED:
				case POPUP_TYPES.DOG_HUNGRY:
				case POPUP_TYPES.BENCH_REWARD:
				case POPUP_TYPES.STEAL_SUCCESS:
				case POPUP_TYPES.POLICE_EYE:
				case POPUP_TYPES.NO_SHOP:
				case POPUP_TYPES.BECAME_ADDICTED:
				case POPUP_TYPES.ADDICTED_SMOKE:
				case POPUP_TYPES.NO_ADDICT_DRINK:
				case POPUP_TYPES.NO_ADDICT_SMOKE:
				case POPUP_TYPES.CHARITY:
				case POPUP_TYPES.ANTI_HOMELESS_BENCH:
				case POPUP_TYPES.CITY_EVENT_POLICE:
				case POPUP_TYPES.CITY_EVENT_WELFARE:
				case POPUP_TYPES.CITY_EVENT_ANTI_HOMELESS_BENCHES:
				case POPUP_TYPES.CITY_EVENT_WASTE_DISPOSAL:
				case POPUP_TYPES.CITY_EVENT_INFLATION:
				case POPUP_TYPES.CITY_EVENT_TABLOID:
				case POPUP_TYPES.CITY_EVENT_PEST:
				case POPUP_TYPES.PEST:
				case POPUP_TYPES.PARK_PICNIC_SEARCH:
				case POPUP_TYPES.PARK_PICNIC_BEG:
				case POPUP_TYPES.PARK_MYSTERY:
				case POPUP_TYPES.CAMP_STEAL:
				case POPUP_TYPES.CAMP_STEAL_FAIL:
				case POPUP_TYPES.WORK_WARNING:
				case POPUP_TYPES.WORK_WARNING_LATE:
				case POPUP_TYPES.MALADY_DEPRESSION:
				case POPUP_TYPES.MALADY_ALC_HEADACHES:
				case POPUP_TYPES.MALADY_ALC_TOLERANCE:
				case POPUP_TYPES.MALADY_ALC_LIVER:
				case POPUP_TYPES.MALADY_CIG_STRESS:
				case POPUP_TYPES.MALADY_CIG_APPETITE:
				case POPUP_TYPES.MALADY_CIG_SMOKERSLUNG:
				case POPUP_TYPES.RESIDENCY_LOST:
				case POPUP_TYPES.ACCOUNT_BLOCKED:
				case POPUP_TYPES.RESIDENCY_GAIN:
				case POPUP_TYPES.CHARACTER_UNLOCK:
				case POPUP_TYPES.TOILET_CLOSED:
				case POPUP_TYPES.DAY_LABOUR_REWARD:
				case POPUP_TYPES.MALADY_PARANOIA:
				case POPUP_TYPES.MALADY_ANXIETY:
				case POPUP_TYPES.MALADY_LEARNING_DIFFICULTIES:
				case POPUP_TYPES.MALADY_SOCIALLY_INEPT:
				case POPUP_TYPES.MALADY_AUTISM:
				case POPUP_TYPES.MALADY_ADHD:
				case POPUP_TYPES.MALADY_SCHIZOPHRENIA:
				case POPUP_TYPES.MALADY_BI_POLAR:
				case POPUP_TYPES.DELUSION_NO_TOILETS:
				case POPUP_TYPES.DELUSION_NO_SHELTERS:
				case POPUP_TYPES.DELUSION_NO_LIBRARIES:
				case POPUP_TYPES.SENSORY_OVERLOAD_JOB:
				case POPUP_TYPES.DAY_LABOUR_TOO_LATE:
				case POPUP_TYPES.SIGN_DESTROYED:
				case POPUP_TYPES.ITEM_LOST:
				case POPUP_TYPES.PARKED_CAR_REWARD:
				case POPUP_TYPES.MALADY_DRUGS_EMPTY:
				case POPUP_TYPES.MALADY_DRUGS_BROKEN:
				case POPUP_TYPES.NO_ADDICT_DRUGS:
				case POPUP_TYPES.MALADY_DIRTY_CLOTHES:
				case POPUP_TYPES.MALADY_INJURED:
				case POPUP_TYPES.MALADY_HAGGARD:
				case POPUP_TYPES.INJURED_CURED:
				case POPUP_TYPES.HAGGARD_CURED:
				case POPUP_TYPES.JOB_EVENT:
				case POPUP_TYPES.RESIDENCY_LOST_VIA_EVENT:
				case POPUP_TYPES.FIRED_AFTER_WARNING:
				case POPUP_TYPES.GOT_BILLS_NUMBER:
				case POPUP_TYPES.GOT_MAGGIES_NUMBER:
				case POPUP_TYPES.GOT_JOES_NUMBER:
				case POPUP_TYPES.GOT_DEALERS_NUMBER:
				case POPUP_TYPES.BILL_TEACHING:
				case POPUP_TYPES.JOE_SUPPORT:
				case POPUP_TYPES.PERIOD:

				// These types get only the OK button. Their icon stays hidden unless SetupText or
				// an iconSprite passed to ShowPopup turns it on.
				resButton.gameObject.SetActive(true);
				break;

				case POPUP_TYPES.COLD_WARNING:
				resButton.gameObject.SetActive(true);
				theIconImage.sprite = coldSprite;
				theIconImage.enabled = true;
				break;

				case POPUP_TYPES.WORKBUFF_BEING_WATCHED:
				case POPUP_TYPES.WORKBUFF_SORE_BACK:
				case POPUP_TYPES.WORKBUFF_PUNCTUAL:
				case POPUP_TYPES.WORKBUFF_PAYRISE:
				case POPUP_TYPES.WORKBUFF_DISLIKED:
				case POPUP_TYPES.WORKBUFF_TRUSTED:
				resButton.gameObject.SetActive(true);
				theIconImage.enabled = true;
				theIconImage.sprite = workBuffSprite;
				break;

				case POPUP_TYPES.STEAL_FAIL:
				resButton.gameObject.SetActive(true);
				theIconImage.enabled = true;
				theIconImage.sprite = policeSprite;
				break;

				case POPUP_TYPES.LIBRARY_BOOK_EFFECT:
				resButton.gameObject.SetActive(true);
				theIconImage.enabled = true;
				theIconImage.sprite = libraryBookSprite;
				break;

				case POPUP_TYPES.SICK:
				theIconImage.enabled = true;
				resButton.gameObject.SetActive(true);
				theIconImage.sprite = sickSprite;
				break;

				case POPUP_TYPES.JOB:
				case POPUP_TYPES.STUDY:
                case POPUP_TYPES.WASHING_CLOTHES:
				case POPUP_TYPES.WASHING_CLOTHES_PREMIUM:
				// Timed activities start with the clock and no buttons. SetupText turns on the OK
				// button only in the second phase, once Time.timeScale is back to 1.
				theClock.enabled = true;
				break;

				case POPUP_TYPES.LOW_HAPPINESS:
				case POPUP_TYPES.WITHDRAWAL_SMOKE:
				case POPUP_TYPES.WITHDRAWAL_DRINK:

				case POPUP_TYPES.DRUG_WITHDRAWAL:
				case POPUP_TYPES.DAY_LABOUR_BAD_EVENT:
				theIconImage.enabled = true;
				resButton.gameObject.SetActive(true);
				theIconImage.sprite = theSadSprite;
				break;

				case POPUP_TYPES.BENCH:
				case POPUP_TYPES.TUTORIAL:
				case POPUP_TYPES.SURE_TO_SLEEP:
				case POPUP_TYPES.OTHER_TRAMP:
				case POPUP_TYPES.QUIT:
				case POPUP_TYPES.RESET:
				case POPUP_TYPES.MAIN_MENU_PROMPT:
				case POPUP_TYPES.PARKED_CAR_PROMPT:
				case POPUP_TYPES.DRUG_DEALER:
				case POPUP_TYPES.JOB_EVENT_CHOICE:
				case POPUP_TYPES.BUS_NEW_AREA:
				posButton.gameObject.SetActive(true);
				negButton.gameObject.SetActive(true);

				// The yes button gives £1 in YesButton, so it is hidden when the player holds less
				// than 1.0 cash.
				if(theType == POPUP_TYPES.OTHER_TRAMP && Tramp.cashAmount < 1.0f)
				{
					posButton.gameObject.SetActive(false);
				}

				break;

				case POPUP_TYPES.DAY_LABOUR_PROMPT:

				// The yes button, which starts the wait, appears only before CLOSED_HOUR.
				// SetupText adds a matching "too late" line to the body using the same hour test.
				if(TimeManager.hours < DayLabourManager.CLOSED_HOUR)
				{
				posButton.gameObject.SetActive(true);
				}

				negButton.gameObject.SetActive(true);

				break;



				case POPUP_TYPES.TRASH:
				posButton.gameObject.SetActive(true);
				negButton.gameObject.SetActive(true);
				theIconImage.sprite = hygieneSprite;

				float gloveFind = 0;
				// Random.Range with int arguments excludes the maximum, so the base loss is -7 to
				// -9. Example: a roll of 8 gives -8. A reality level above 1 makes it -14, and a
				// litter picker then brings it to -10. PRECISE_PICKER adds 3, while SCOURER and
				// TRASH_MASTER each subtract another 4.
				int remove = -(Random.Range(7,10));
				if(ProgressionManager.instance.currentRealityLevel > 1)
				{
					remove -= 6;
				}
				if(InventoryManager.instance.GetItemCount(ITEM_TYPES.GLOVES) > 0)
				{
					// With gloves, the roll is a whole number from 0 to 12. Values from 5 up, 8
					// chances in 13, skip the hygiene loss. Without gloves gloveFind stays 0, so
					// this check never prevents the loss.
					gloveFind = Random.Range(0,13);
				}
				if(InventoryManager.instance.GetItemCount(ITEM_TYPES.LITTER_PICKER) > 0)
				{
					remove += 4;
				}
				if(GameManager.theGameManager.HasPerk(GameManager.thePerks.PRECISE_PICKER))
				{
					remove += 3;
				}
				if(GameManager.theGameManager.HasPerk(GameManager.thePerks.SCOURER))
				{
					remove -= 4;
				}
				if(GameManager.theGameManager.HasPerk(GameManager.thePerks.TRASH_MASTER))
				{
					remove -= 4;
				}

				// Hygiene is lost only when all three protections are absent: no deodorant, a
				// glove roll under 5 and no sanitizer uses left. The hygiene icon is shown only
				// when the loss actually happens.
				if(!Tramp.hasDeoderant && gloveFind < 5 && Tramp.theTramp.sanitizerCountRemaining == 0)
				{
					theIconImage.enabled = true;
					Tramp.theTramp.changeHygiene(remove);
				}
				else
				{
					theIconImage.enabled = false;
				}

				break;

				case POPUP_TYPES.EXIT:
				case POPUP_TYPES.SCRATCHCARD:
				case POPUP_TYPES.MAGAZINE_REWARD:
				resButton.gameObject.SetActive(true);
				break;

				case POPUP_TYPES.PERK:
				resButton.gameObject.SetActive(true);
				theIconImage.enabled = true;
				// The icon is the sprite of whichever perk GameManager recorded as awarded last.
				theIconImage.sprite = PerkManager.instance.GetPerkSprite(GameManager.theGameManager.lastPerkAwarded);
				break;

				case POPUP_TYPES.JAIL_ITEM_GONE:
				resButton.gameObject.SetActive(true);
				theIconImage.enabled = true;
				break;
			}

			// Sizes the icon to the sprite's own pixel size. SetupText applies its own size tiers
			// afterwards, and those win when the icon is still enabled.
			if(theIconImage.enabled && theIconImage.sprite != null)
			{
				theIconImage.GetComponent<RectTransform>().SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal,theIconImage.sprite.textureRect.width);
				theIconImage.GetComponent<RectTransform>().SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical,theIconImage.sprite.textureRect.height);
			}
		}

		/// <summary>
		/// Shows the caller's body text. Only the types below get a title or extra handling here.
		/// The parameterless SetupText, with all its side effects, runs only for JOB_EVENT and
		/// JAIL_ITEM_GONE.
		/// </summary>
		private void SetupText(string someText)
		{
			theBodyText.text = someText;
			if(theType == POPUP_TYPES.SICK)
			{
				theTitleText.text = "ILLNESS";
			}

			if(theType == POPUP_TYPES.JOB_EVENT || theType == POPUP_TYPES.JAIL_ITEM_GONE)
			{
				// For these two types the parameterless overload sets the button labels and the
				// title only, so the caller's body text survives.
				SetupText();
			}
			if(theType == POPUP_TYPES.CHARACTER_UNLOCK)
			{
				theTitleText.text = "NEW STORY";
				// Shows the unlock icon at three times its sprite size. ShowPopup runs this before
				// it applies iconSprite, so an icon passed by the caller replaces this sprite and
				// this size.
				theIconImage.GetComponent<RectTransform>().SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal,theIconImage.sprite.textureRect.width*3);
				theIconImage.GetComponent<RectTransform>().SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical,theIconImage.sprite.textureRect.height*3);
			}
		}

		/// <summary>
		/// Resets the button labels to NO, YES and OK in white, then fills in the title and body
		/// for theType. Many cases also change the game here: they pay cash, add items, change
		/// stats, reset counters or save. Because of this, each call repeats those effects.
		/// ShowPopup calls this only when no custom text is given.
		/// </summary>
		public void SetupText()
		{
			noButtonText.text = "NO";
			yesButtonText.text = "YES";
			resButtonText.text = "OK";
			noButtonText.color = Color.white;
			yesButtonText.color = Color.white;

			switch(theType)
			{
				case POPUP_TYPES.TUTORIAL:
				theTitleText.text = "TUTORIAL?";
				theBodyText.text = "If this's yer first time, I got a few tips on survivin' out here.";
				negButton.GetComponentInChildren<Text>().text = "NAH";
				posButton.GetComponentInChildren<Text>().text = "SURE";
				break;

				case POPUP_TYPES.COLD_WARNING:
				theTitleText.text = "FREEZING";
				theBodyText.text = "You're freezing! If you don't stay warmed in winter you'll lose happiness VERY rapidly!\n\nSpend time in libraries, toilets or other buildings to warm up quickly!";
				break;

				case POPUP_TYPES.BUS_NEW_AREA:
				theTitleText.text = "MOVE TO NEW AREA?";
				theBodyText.text = "This will move you to a new part of the city and you cannot return. Are you sure?";
				negButton.GetComponentInChildren<Text>().text = "NO";
				posButton.GetComponentInChildren<Text>().text = "YES";
				break;

				case POPUP_TYPES.HAGGARD_CURED:
				theTitleText.text = "NO LONGER HAGGARD";
				theBodyText.text = "You've been eating well lately and so you're no longer haggard";
				break;

				case POPUP_TYPES.PERIOD:
				theTitleText.text = "TIME OF THE MONTH";
				theBodyText.text = "Your period has started. Hygiene will decrease faster until you can take care of yourself with a sanitaries item";
				break;

				case POPUP_TYPES.BILL_TEACHING:
				theTitleText.text = "WISE WORDS";
				theIconImage.sprite = perkSprite;
				theIconImage.enabled = true;

				// Starts at SCAVENGING. A first roll under 0.4 picks STREET. Otherwise a second,
				// separate roll above 0.5 picks SURVIVAL. Overall the odds are 40% STREET, 30%
				// SURVIVAL and 30% SCAVENGING.
				currentTeachingType = PERK_TYPES.SCAVENGING;

				if(Random.value < 0.4f)
				{
					currentTeachingType = PERK_TYPES.STREET;
				}
				else if(Random.value > 0.5f)
				{
					currentTeachingType = PERK_TYPES.SURVIVAL;
				}

				// The default branch covers SCAVENGING, so every possible currentTeachingType has
				// a line of text.
				switch(currentTeachingType)
				{
					default:
					theBodyText.text = "Ok, so here's some tips on 'ow best to forage out there...";
					break;

					case PERK_TYPES.STREET:
					theBodyText.text = "Listen up, ya need to know 'ow best stay safe out there...";
					break;

					case PERK_TYPES.SURVIVAL:
					theBodyText.text = "Alrighty, let's teach ya 'ow to survive...";
					break;
				}

				break;

				case POPUP_TYPES.GOT_BILLS_NUMBER:
				theTitleText.text = "NEW PHONE NUMBER";
				theBodyText.text = "You can now call Bill to find out where he is and more..";
				break;

				case POPUP_TYPES.GOT_MAGGIES_NUMBER:
				theTitleText.text = "NEW PHONE NUMBER";
				theBodyText.text = "You can now call Maggie to find out where she is and more..";
				break;

				case POPUP_TYPES.GOT_JOES_NUMBER:
				theTitleText.text = "NEW PHONE NUMBER";
				theBodyText.text = "You can now call Joe to find out where he is and more..";
				break;

				case POPUP_TYPES.GOT_DEALERS_NUMBER:
				theTitleText.text = "NEW PHONE NUMBER";
				theBodyText.text = "You can now call the dealer to find out where he is and pick up...";
				break;

				case POPUP_TYPES.INJURED_CURED:
				theTitleText.text = "NO LONGER INJURED";
				theBodyText.text = "Your wounds have healed and you're no longer injured";
				break;

				case POPUP_TYPES.MALADY_DIRTY_CLOTHES:
				theTitleText.text = "NEW MALADY";
				theBodyText.text = "You haven't cleaned your clothes for a while. Hygiene is now capped at 50 until you visit the laundrette...";
				theIconImage.sprite = dirtyClothesSprite;
				break;

				case POPUP_TYPES.MALADY_HAGGARD:
				theTitleText.text = "NEW MALADY";
				theBodyText.text = "You've been starving too much and have become haggard. Walking reduces hunger more, but begging success is increased...";
				break;

				case POPUP_TYPES.MALADY_INJURED:
				theTitleText.text = "NEW MALADY";
				theBodyText.text = "You have been injured. Walk speed is decreased for a day.";
				theIconImage.sprite = injuredSprite;
				break;

				case POPUP_TYPES.JOB_EVENT:
				case POPUP_TYPES.JOB_EVENT_CHOICE:
				theTitleText.text = "JOB EVENT";
				break;

				case POPUP_TYPES.PARKED_CAR_PROMPT:
				theTitleText.text = "PARKED CAR";
				theBodyText.text = "There's a car parked here. There could be things inside, but getting in will be very risky...\n\nDon't let police see you do this!";
				negButton.GetComponentInChildren<Text>().text = "LEAVE IT";
				posButton.GetComponentInChildren<Text>().text = "BREAK IN";
				break;

				case POPUP_TYPES.PARKED_CAR_REWARD:
				theTitleText.text = "STEALING";

				// The reward is given as soon as the popup is set up, based on the item that
				// ParkedCarMenu's current car holds.
				switch(ParkedCarMenu.instance.currentParkedCar.currentItem)
				{
					case ParkedCar.PARKED_CAR_ITEMS.CASH:
						// Int arguments give a whole amount from 9 to 14, stored as a float, so
						// the text reads, for example, "£12.00".
						float cash = Random.Range(9,15);
						theBodyText.text = "You found £"+cash.ToString("F2")+" inside the car!";
						Tramp.theTramp.giveCash(cash);
						break;

					case ParkedCar.PARKED_CAR_ITEMS.FOOD:
					// Adds 2 or 3 random food items. The icon ends up holding the sprite of the
					// last one added.
					int howManyFood = Random.Range(2,4); //2-3
						for(int i=0; i<howManyFood;i++)
						{
							ITEM_TYPES foodType = InventoryManager.instance.GetRandomFoodReward();
							theIconImage.sprite = InventoryManager.instance.GetSpriteForItem(foodType);
							InventoryManager.instance.AddItemToInventory(foodType,1);
						}
						theBodyText.text = "You found some food inside the car!";
						break;

					case ParkedCar.PARKED_CAR_ITEMS.RADIO:
						theBodyText.text = "There's nothing here. But you can take the radio for trading...";
						theIconImage.sprite = InventoryManager.instance.GetSpriteForItem(ITEM_TYPES.RADIO);
						theIconImage.enabled = true;
						// Only the radio branch turns the icon and its game object on, so the
						// radio sprite is shown.
						theIconImage.gameObject.SetActive(true);
						InventoryManager.instance.AddItemToInventory(ITEM_TYPES.RADIO,1);
						break;
				}



				break;

				case POPUP_TYPES.MALADY_DRUGS_BROKEN:
				theTitleText.text = "NEW MALADY";
				theBodyText.text = "Your substance abuse is pushing your body to its limit...";
				break;

				case POPUP_TYPES.MALADY_DRUGS_EMPTY:
				theTitleText.text = "NEW MALADY";
				theBodyText.text = "The world seems emptier now... why even try connecting with it?";
				break;

				case POPUP_TYPES.DAY_LABOUR_TOO_LATE:
				theTitleText.text = "DAY LABOUR";
				theBodyText.text = "You can wait here for risky work, but it's too late now.\n\nCome back before 2:00PM";
				break;

				case POPUP_TYPES.MAIN_MENU_PROMPT:
				theTitleText.text = "RETURN TO MAIN MENU?";
				theBodyText.text = "Are you sure you want to return to the main menu?\n\nProgress since your last night will be lost.";
				break;

				case POPUP_TYPES.ITEM_LOST:
				theTitleText.text = "ITEM LOST";
				theBodyText.text = "Something was stolen in the night...";
				break;

				case POPUP_TYPES.SIGN_DESTROYED:
				theTitleText.text = "SIGN RUINED";
				theBodyText.text = "Your sign was destroyed in the rain.";
				// The popup itself removes one begging sign as it appears. BENCH_REWARD raises
				// this popup after a rainy night on a bench.
				InventoryManager.instance.RemoveItemFromInventory(ITEM_TYPES.BEGGING_SIGN,1);
				break;

				case POPUP_TYPES.SENSORY_OVERLOAD_JOB:
				theTitleText.text = "SENSORY OVERLOAD";
				string theText = string.Empty;
				// Body text depends on the current job. A job that is not listed here leaves the
				// body empty.
				switch(JobsMenu.currentJob)
				{
					case JobsMenu.jobTypes.CAFE:
					theText = "The chink of cutlery on plates, the voices, the lights... \n\nI had an episode again. All I could do was shriek and scratch my arms... I just needed to get it out of my system. I wish they could understand.";
					break;
					case JobsMenu.jobTypes.CONSTRUCTION:
					theText = "The hammers. The drills. All this noise... I can't take it.\n\nThey found me rocking behind a wall; I just needed to get it out of my system. ...I wish they could understand.";
					break;
					case JobsMenu.jobTypes.FAST_FOOD:
					theText = "The chatter of busy servers, the constant orders, the managers shouting...\n\nI had to go outside to stamp & scream it away... I wish they could understand.";
					break;
					case JobsMenu.jobTypes.SHOP_ASSISTANT:
					theText = "Too many people. Demanding customers, bright lights and chaos...\n\nI cried out... everyone stared. I wish they could understand.";
					break;
					case JobsMenu.jobTypes.STREET_CLEANER:
					theText = "The smells, the staring, the cars...\n\nI'm not trying to hurt myself... I just needed to beat it out of my chest. I wish they could understand...";
					break;
				}
				theBodyText.text = theText;
				break;

				case POPUP_TYPES.DELUSION_NO_LIBRARIES:
				theTitleText.text = "THEY ARE WATCHING";
				theBodyText.text = "The library. I saw one of them go in... are they getting closer?\n\nProbably best not to go near there...";
				break;

				case POPUP_TYPES.DELUSION_NO_SHELTERS:
				theTitleText.text = "THEY ARE WATCHING";
				theBodyText.text = "They're in the shelter now! I don't think they saw me this time.\n\nBut... I'm not risking it by going in there tonight!";
				break;

				case POPUP_TYPES.DELUSION_NO_TOILETS:
				theTitleText.text = "THEY ARE WATCHING";
				theBodyText.text = "I Just saw one of them go in the toilets!\nProbably to install their camera behind the mirror.\n\nI can't risk going in there today...";
				break;

				case POPUP_TYPES.MALADY_ADHD:
				theTitleText.text = "MENTAL HEALTH";
				theBodyText.text = "You have ADHD. Brain drain effects are worse & studying takes longer.";
				break;

				case POPUP_TYPES.MALADY_ANXIETY:
				theTitleText.text = "MENTAL HEALTH";
				theBodyText.text = "You have ANXIETY. Negative effects from interactions with pedestrians and police are much worse.";
				break;

				case POPUP_TYPES.MALADY_AUTISM:
				theTitleText.text = "MENTAL HEALTH";
				theBodyText.text = "You have AUSTIM. You may suffer from sensory overload events.";
				break;

				case POPUP_TYPES.MALADY_BI_POLAR:
				theTitleText.text = "MENTAL HEALTH";
				theBodyText.text = "You have BI-POLAR disorder. Each day, become manic or depressive.";
				break;

				case POPUP_TYPES.MALADY_LEARNING_DIFFICULTIES:
				theTitleText.text = "MENTAL HEALTH";
				theBodyText.text = "You have LEARNING DIFFICULTIES. Studying is less effective.";
				break;

				case POPUP_TYPES.MALADY_PARANOIA:
				theTitleText.text = "MENTAL HEALTH";
				theBodyText.text = "You have PARANOIA. You lose happiness when you use shelters.";
				break;

				case POPUP_TYPES.MALADY_SCHIZOPHRENIA:
				theTitleText.text = "MENTAL HEALTH";
				theBodyText.text = "You have SCHIZOPHRENIA. You may suffer from delusion events.";
				break;

				case POPUP_TYPES.MALADY_SOCIALLY_INEPT:
				theTitleText.text = "MENTAL HEALTH";
				theBodyText.text = "You have SOCIAL ANXIETY. Begging is less effective.";
				break;

				case POPUP_TYPES.TOILET_CLOSED:
				theTitleText.text = "TOILET CLOSED";
				theBodyText.text = "Public toilets are closed after 8PM.";
				break;

				case POPUP_TYPES.RESIDENCY_GAIN:
				theTitleText.text = "RESIDENT STATUS GAINED";
				theBodyText.text = "You now have residency at this shelter.\n\nYou have increased hunger recovery and access to a bank account, as long as you don't leave the area...";
				break;

				case POPUP_TYPES.RESIDENCY_LOST:
				theTitleText.text = "RESIDENT STATUS LOST";
				theBodyText.text = "It's been a long time since you last stayed at your residence shelter.\n\nYour residency has been revoked.";
				break;

				case POPUP_TYPES.RESIDENCY_LOST_VIA_EVENT:
				theTitleText.text = "RESIDENT STATUS LOST";
				theBodyText.text = "Your residency status has been revoked...";
				break;

				case POPUP_TYPES.ACCOUNT_BLOCKED:
				theTitleText.text = "BANK ACCOUNT BLOCKED";
				theBodyText.text = "Your bank discovered that you no longer have a residential address or proof of identity.\n\nYou are now blocked from your bank account until you gain residency again.";
				break;

				case POPUP_TYPES.POLICE_EYE:
				theTitleText.text = "KNOWN TO POLICE";
				theBodyText.text = "You are now known by the police.\n\nAttracting attention again may get you arrested.";
				break;

				case POPUP_TYPES.CHARACTER_UNLOCK:
				theTitleText.text = "ANOTHER STORY";
				theBodyText.text = "A new story has been unlocked...";
				MusicManager.theMusicManager.DoPerkSound();
				break;

				case POPUP_TYPES.WORK_WARNING:
				theTitleText.text = "OFFICIAL WARNING";
				theBodyText.text = "You have been performing poorly at your job.\n\nIf this continues, you will be fired. Try keeping hygiene and happiness higher.";
				break;

				case POPUP_TYPES.WORK_WARNING_LATE:
				theTitleText.text = "OFFICIAL WARNING";
				theBodyText.text = "You failed to arrive to work on time.\n\nIf this continues you will be fired.";
				break;

				case POPUP_TYPES.QUIT:
				theTitleText.text = "QUIT";
				theBodyText.text = "Are you sure you want to quit? You will lose any progress since the last night.";
				break;

				case POPUP_TYPES.MALADY_DEPRESSION:
				theTitleText.text = "NEW MALADY";
				theBodyText.text = MaladyManager.instance.GetText(MaladyTypes.DEPRESSION);
				break;

				case POPUP_TYPES.MALADY_ALC_HEADACHES:
				theTitleText.text = "NEW MALADY";
				theBodyText.text = MaladyManager.instance.GetText(MaladyTypes.ALC_HEADACHES);
				break;

				case POPUP_TYPES.MALADY_ALC_LIVER:
				theTitleText.text = "NEW MALADY";
				theBodyText.text = MaladyManager.instance.GetText(MaladyTypes.ALC_LIVER_DAMAGE);
				break;

				case POPUP_TYPES.MALADY_ALC_TOLERANCE:
				theTitleText.text = "NEW MALADY";
				theBodyText.text = MaladyManager.instance.GetText(MaladyTypes.ALC_TOLERANCE);
				break;

				case POPUP_TYPES.MALADY_CIG_APPETITE:
				theTitleText.text = "NEW MALADY";
				theBodyText.text = MaladyManager.instance.GetText(MaladyTypes.CIG_APPETITE_LOSS);
				break;

				case POPUP_TYPES.MALADY_CIG_SMOKERSLUNG:
				theTitleText.text = "NEW MALADY";
				theBodyText.text = MaladyManager.instance.GetText(MaladyTypes.CIG_SMOKERS_LUNG);
				break;

				case POPUP_TYPES.MALADY_CIG_STRESS:
				theTitleText.text = "NEW MALADY";
				theBodyText.text = MaladyManager.instance.GetText(MaladyTypes.CIG_STRESSED);
				break;

				case POPUP_TYPES.NO_ADDICT_DRINK:
				theTitleText.text = "INNER STRENGTH";
				theBodyText.text = "You are no longer addicted to alcohol.";
				// Each cured addiction resets the counter of its own substance.
				GameManager.theGameManager.beerUseCount = 0;
				break;

				case POPUP_TYPES.NO_ADDICT_DRUGS:
				theTitleText.text = "INNER STRENGTH";
				theBodyText.text = "You are no longer addicted to bliss.";

				// The achievement is granted only when the achievement controller instance exists.
				if(SteamContoller.instance){SteamContoller.instance.AddAchievement(SteamContoller.ACHIEVEMENTS.BEAT_BLISS_ADDICTION);}

				ProgressionManager.instance.CheckCharacterUnlocks(GameManager.CHARACTER_CLASS.ADDICT);
				GameManager.theGameManager.drugsTakenCount = 0;
				break;

				case POPUP_TYPES.NO_ADDICT_SMOKE:
				theTitleText.text = "INNER STRENGTH";
				theBodyText.text = "You are no longer addicted to smoking.";
				GameManager.theGameManager.cigUseCount = 0;
				break;

				case POPUP_TYPES.RESET:
				theTitleText.text = "REALLY, REALLY, RESET?!";
				theBodyText.text = "Are you really sure you want to reset? This will reset EVERYTHING.\n\nIf you want to begin a new run, you should head to the main menu and ABANDON RUN.";
				break;

				case POPUP_TYPES.SURE_TO_SLEEP:
				theTitleText.text = "SLEEPING EARLY";
				theBodyText.text = "Are you really sure you want to end the day early?";
				break;

				case POPUP_TYPES.WORKBUFF_BEING_WATCHED:
				theTitleText.text = "JOB TRAIT GAINED";
				theBodyText.text = "Some of the other staff have seen you doing things in the streets. Now the manager is watching you.";
				break;

				case POPUP_TYPES.WORKBUFF_DISLIKED:
				theTitleText.text = "JOB TRAIT GAINED";
				theBodyText.text = "Your low hygiene at work has caused some staff to dislike you.";
				break;

				case POPUP_TYPES.WORKBUFF_PAYRISE:
				theTitleText.text = "JOB TRAIT GAINED";
				theBodyText.text = "You always arrive at work clean and motivated. You've been given a payrise!";
				break;

				case POPUP_TYPES.WORKBUFF_PUNCTUAL:
				theTitleText.text = "JOB TRAIT GAINED";
				theBodyText.text = "Your punctuality has been noticed by the management!";
				break;

				case POPUP_TYPES.WORKBUFF_SORE_BACK:
				theTitleText.text = "JOB TRAIT GAINED";
				theBodyText.text = "Working while in a bad state has given you a sore back...";
				break;

				case POPUP_TYPES.WORKBUFF_TRUSTED:
				theTitleText.text = "JOB TRAIT GAINED";
				theBodyText.text = "Now that you've been at work for awhile, the other staff trust you.";
				break;

				case POPUP_TYPES.PEST:
				theTitleText.text = "PESTS";
				// The roll is 0 to 9: 0 to 2 (30%) shows the pests text, 3 to 5 (30%) the fox text
				// and 6 to 9 (40%) the rat text. The text is the only effect here. No food is
				// removed in this method.
				int whatHappens = Random.Range(0,10);
				if(whatHappens < 3)
				{
					theBodyText.text = "Some of your food was eaten by pests in the night...";
				}
				else if(whatHappens < 6)
				{
					theBodyText.text = "You awake to find a fox rummaging through your pack.\n\nIt runs away with some of your food.";
				}
				else if(whatHappens < 10)
				{
					theBodyText.text = "A Rat has found it's way into your belongings.\n\nSome of your food has gone.";
				}
				break;

				case POPUP_TYPES.SCRATCHCARD:
				theTitleText.text = "SCRATCHCARD";
				// The roll is 0 to 999. Under 7 (0.7%) wins £25. 7 to 26 (2%) wins £10. 27 to 80
				// (5.4%) wins £5. 81 to 340 (26%) wins £1. The remaining 65.9% wins nothing. A
				// losing card costs 2 happiness only when no free card found in the trash is left.
				int scratchCardType = Random.Range(0,1000);
				theIconImage.gameObject.SetActive(true);

				if(scratchCardType < 7)
				{
					theBodyText.text = "Holy shit! You won £25! This, is a very good day.";
					Tramp.theTramp.changeHappiness(4,false,0);
					Tramp.theTramp.giveCash(25);
				}
				else if(scratchCardType < 26.5f)
				{
					theBodyText.text = "Wow! You won £10! Not a bad prize at all!";
					theIconImage.sprite = theHappySprite;
					Tramp.theTramp.changeHappiness(2,false,0);
					Tramp.theTramp.giveCash(10);
				}
				else if(scratchCardType < 80.5f)
				{
					theBodyText.text = "You won £5! Well, it's better than nothing.";
					theIconImage.sprite = theHappySprite;
					Tramp.theTramp.changeHappiness(2,false,0);
					Tramp.theTramp.giveCash(5);
				}
				else if(scratchCardType < 340.5f)
				{
					theBodyText.text = "£1... Bah, might as well just buy another scratchcard.";
					theIconImage.sprite = theHappySprite;
					Tramp.theTramp.changeHappiness(1,false,0);
					Tramp.theTramp.giveCash(1);
				}
				else if(GameManager.theGameManager.foundScratchcardCount > 0)
				{
					theIconImage.gameObject.SetActive(false);
					theBodyText.text = "Bah, nothing! At least I didn't spend cash for this scratchcard.";
				}
				else
				{
					theBodyText.text = "Nothing. The wasted change throws you into a wave of disappointment.";
					theIconImage.sprite = theSadSprite;
					Tramp.theTramp.changeHappiness(-2,false,0);
				}
				// Cards found in the trash are counted in foundScratchcardCount, and each scratch
				// uses one up. That count is read before the decrement to decide whether a loss
				// hurts happiness.
				if(GameManager.theGameManager.foundScratchcardCount > 0)
				{
					GameManager.theGameManager.foundScratchcardCount--;
				}

			break;

			case POPUP_TYPES.MAGAZINE_REWARD:
			// The roll is 0 to 99. Under 25 gives happiness, 25 to 54 gives study, and 55 or more
			// gives perk progress, a 25/30/45 split. Once every perk is owned the roll drops by
			// 50, so the split becomes 75% happiness, 25% study and no perk progress.
			int whatToDo = Random.Range(0,100);
				theTitleText.text = "MAGAZINE";

				if(PerkManager.instance.HasAllPerks())
				{
					whatToDo -= 50;
				}

				if(whatToDo < 25)
				{
					theBodyText.text = "An entertaining read has made you happier!";
					theIconImage.sprite = theHappySprite;
					// Happiness rises by 3 to 5.
					Tramp.theTramp.changeHappiness(Random.Range(3,6),false,0);
				}
				else if(whatToDo < 55)
				{
					theBodyText.text = "Reading some interesting articles has increased your study!";
					theIconImage.sprite = theStudySprite;
					if(GameManager.theGameManager.HasPerk(GameManager.thePerks.BOOKWORM))
					{
						// BOOKWORM gives 4 to 6 study, against 2 to 3 without the perk.
						Tramp.theTramp.changeStudy(Random.Range(4,7));
					}
					else
					{
						Tramp.theTramp.changeStudy(Random.Range(2,4));
					}
				}
				else
				{
					theBodyText.text = "Reading about true stories has taught you some things about life.\nYour next perk will be awarded even sooner!";
					theIconImage.sprite = perkSprite;

					int whichPerk = Random.Range(0,7);
					if(whichPerk == 6 && InventoryManager.instance.GetItemCount(ITEM_TYPES.GUITAR) < 1)
					{
						whichPerk++;
					}

					bool valid = false;
					while(!valid)
					{
						switch((PERK_TYPES)whichPerk)
						{
							case PERK_TYPES.BEGGING:
							if(PerkManager.instance.beggingPerkTotal < 10){valid = true;}
							break;
							case PERK_TYPES.BUSKING:
							if(PerkManager.instance.buskingPerkTotal < 10){valid = true;}
							break;
							case PERK_TYPES.CRIME:
							if(PerkManager.instance.crimePerkTotal < 10){valid = true;}
							break;
							case PERK_TYPES.SCAVENGING:
							if(PerkManager.instance.scavengingPerkTotal < 10){valid = true;}
							break;
							case PERK_TYPES.STREET:
							if(PerkManager.instance.streetPerkTotal < 10){valid = true;}
							break;
							case PERK_TYPES.SURVIVAL:
							if(PerkManager.instance.survivalPerkTotal < 10){valid = true;}
							break;
							case PERK_TYPES.WORKSTUDY:
							if(PerkManager.instance.workStudyPerkTotal < 10){valid = true;}
							break;
						}
						whichPerk = Random.Range(0,7);
					}

					// Adds 20 to 29 progress to the category given by the final value of
					// whichPerk.
					switch((PERK_TYPES)whichPerk)
					{
						case PERK_TYPES.BEGGING:
						PerkManager.instance.IncreaseBegging(Random.Range(20,30));
						break;
						case PERK_TYPES.BUSKING:
						PerkManager.instance.IncreaseBusking(Random.Range(20,30));
						break;
						case PERK_TYPES.CRIME:
						PerkManager.instance.IncreaseCrime(Random.Range(20,30));
						break;
						case PERK_TYPES.SCAVENGING:
						PerkManager.instance.IncreaseScavenging(Random.Range(20,30));
						break;
						case PERK_TYPES.STREET:
						PerkManager.instance.IncreaseStreet(Random.Range(20,30));
						break;
						case PERK_TYPES.SURVIVAL:
						PerkManager.instance.IncreaseSurvival(Random.Range(20,30));
						break;
						case PERK_TYPES.WORKSTUDY:
						PerkManager.instance.IncreaseWorkStudy(Random.Range(20,30));
						break;
					}
				}
				// Magazine results always show their icon, whichever branch ran.
				theIconImage.enabled = true;
				theIconImage.gameObject.SetActive(true);
				break;


				case  POPUP_TYPES.OTHER_TRAMP:
				theTitleText.text = "STRANGER ON THE STREETS";
				// The body text follows the relationship status. The title is changed to the
				// character's name only once the player has met them.
				switch(StoryManager.instance.GetRelationshipStatus(currentOtherTramp.characterType))
				{
					case RelationshipStatus.HATED:
						theBodyText.text = "It might be best not to approach them after what you did before...";
					break;
					case RelationshipStatus.LIKED:
						theBodyText.text = "Maybe they're in a good mood...?";
					break;
					case RelationshipStatus.TRUSTED:
						theBodyText.text = "Ah, a friendly face...";
					break;
					default:
						theBodyText.text = "So you're not the only one who's down on their luck out here...";
					break;
				}

				switch(currentOtherTramp.characterType)
				{
					case TRAMP_TYPES.MAGGIE:
					if(StoryManager.instance.metMaggie){theTitleText.text = "MAGGIE";}
					break;

					case TRAMP_TYPES.JOE:
					if(StoryManager.instance.metJoe){theTitleText.text = "JOE";}
					break;

					case TRAMP_TYPES.BILL:
					if(StoryManager.instance.metBill){theTitleText.text = "BILL";}
					break;
				}

				// This type repurposes the buttons: the no button starts a talk, the yes button
				// gives £1 and the OK button reads IGNORE.
				noButtonText.text = "TALK";
				yesButtonText.text = "GIVE £1";
				resButtonText.text = "IGNORE";
				break;

				case POPUP_TYPES.DRUG_DEALER:
				theTitleText.text = "THE DEALER";
				theBodyText.text = "You need something? I got what you need. £7 or trade something.";
				noButtonText.text = "NAH";

				// A radio in the inventory takes priority, and the yes button becomes a trade.
				// Otherwise the label reads BLISS £7 and turns red when the player cannot afford
				// it. The next SetupText call resets the colour to white.
				if(InventoryManager.instance.GetItemCount(ITEM_TYPES.RADIO) > 0)
				{
					yesButtonText.text = "TRADE RADIO";
				}
				else
				{
					if(Tramp.cashAmount >= 7)
					{
						yesButtonText.text = "BLISS £7";
					}
					else
					{
						yesButtonText.text = "BLISS £7";
						yesButtonText.color = Color.red;
					}
				}



				resButtonText.text = "IGNORE";
				break;

				case POPUP_TYPES.NO_SHOP:
				theTitleText.text = "LAYING LOW";
				theBodyText.text = "You need to lay low for today. You should come back to the shop tomorrow.";
				break;

				case POPUP_TYPES.ANTI_HOMELESS_BENCH:
				theTitleText.text = "BENCH";
				theBodyText.text = "I might have been able to sleep here...\n\nBut this is one of those strange angled benches that's meant to stop people like me from resting on it.";
				break;

				case POPUP_TYPES.ADDICTED_ALC:
				theTitleText.text = "ADDICTION";
				theBodyText.text = "You will lose happiness whenever you go a day without drinking.\n\nUnless you can survive without it for a few days...";
				break;

				case POPUP_TYPES.ADDICTED_SMOKE:
				theTitleText.text = "ADDICTION";
				theBodyText.text = "You will lose happiness whenever you go a day without smoking.\n\nUnless you can survive without it for a few days...";
				break;

				case POPUP_TYPES.WITHDRAWAL_DRINK:
				theTitleText.text = "WITHDRAWAL";
				theBodyText.text = "You didn't drink yesterday. You suffer from withdrawal.";
				break;

				case POPUP_TYPES.WITHDRAWAL_SMOKE:
				theTitleText.text = "WITHDRAWAL";
				theBodyText.text = "You didn't smoke yesterday. You suffer from withdrawal.";
				break;

				case POPUP_TYPES.TRASH:
				trampMadeIll = false;
				// trashMessage rolls the search result, and the ill flag is cleared first so only
				// this search's choice can set it.
				trashMessage();
				break;

				case POPUP_TYPES.SICK:
				theTitleText.text = "ILLNESS";
				theBodyText.text = "You have become ill. Your hunger will decrease faster.";
				break;

				case POPUP_TYPES.CURED:
				theTitleText.text = "FEELING BETTER";
				theBodyText.text = "You are no longer ill.";
				break;

				case POPUP_TYPES.BECAME_ADDICTED:
				theTitleText.text = "BLISS";
				theBodyText.text = "You feel at peace. But the pain is coming...";
				break;

				case POPUP_TYPES.DRUG_WITHDRAWAL:
				theTitleText.text = "WITHDRAWAL";
				theBodyText.text = "The anxiety. The pain. The misery. The emptiness of all.";
				// Active counselling halves the hit to -6 instead of -12 and is used up by it.
				if(GameManager.theGameManager.addictionCounsellingActive)
				{
					GameManager.theGameManager.addictionCounsellingActive = false;
					Tramp.theTramp.changeHappiness(-6,false,0);

				}
				else
				{
					Tramp.theTramp.changeHappiness(-12,false,0);
				}
				break;

				case POPUP_TYPES.STUDY:
				theTitleText.text = "STUDY";
				// STUDY is shown in two phases, told apart only by Time.timeScale. While time is
				// sped up, the clock runs. When the popup is shown again at normal speed, the
				// reward is given through ShowReward and the OK button appears.
				if(Time.timeScale == 1)
				{
					DoRewardIcon();
					resButton.gameObject.SetActive(true);
					if(LibraryMenu.instance)
					{
						LibraryMenu.instance.SetCanUse();
					}

				}
				else
				{
				StartClock();
				theBodyText.text = "Studying..";
				}
				break;

				case POPUP_TYPES.WASHING_CLOTHES:
				theTitleText.text = "LAUNDRY";
				if(Time.timeScale == 1)
				{
					// Washing clears the dirty-clothes malady, raises hygiene by 100 and shows the
					// laundrette's buttons again, so the player can wash again or leave.
					if(MaladyManager.instance.HasMalady(MaladyTypes.DIRTY_CLOTHES))
					{
						MaladyManager.instance.RemoveMalady(MaladyTypes.DIRTY_CLOTHES);
					}

					DoRewardIcon();
					LaundretteMenu.instance.washButton.SetActive(true);
					LaundretteMenu.instance.leaveButtonObject.SetActive(true);
					LaundretteMenu.instance.premiumWashButton.SetActive(true);
					Tramp.theTramp.changeHygiene(100);
					theBodyText.text = "Your clothes are fresh and clean!";
					resButton.gameObject.SetActive(true);

					if(LaundretteMenu.instance)
					{
						LaundretteMenu.instance.SetCanUse();
					}

				}
				else
				{
					StartClock();
					theBodyText.text = "Washing clothes...";
				}
				break;

				case POPUP_TYPES.WASHING_CLOTHES_PREMIUM:
				theTitleText.text = "LAUNDRY";
				if(Time.timeScale == 1)
				{
					if(MaladyManager.instance.HasMalady(MaladyTypes.DIRTY_CLOTHES))
					{
						MaladyManager.instance.RemoveMalady(MaladyTypes.DIRTY_CLOTHES);
					}

					DoRewardIcon();
					LaundretteMenu.instance.premiumWashButton.SetActive(true);
					LaundretteMenu.instance.washButton.SetActive(true);
					LaundretteMenu.instance.leaveButtonObject.SetActive(true);
					Tramp.theTramp.changeHygiene(100);
					theBodyText.text = "Your clothes are fresh and clean! The premium wash practically makes them look new!";
					resButton.gameObject.SetActive(true);

					if(LaundretteMenu.instance)
					{
						LaundretteMenu.instance.SetCanUse();
					}

				}
				else
				{
					StartClock();
					theBodyText.text = "Washing clothes...";
				}
				break;

				case POPUP_TYPES.FIRED:
				theTitleText.text = "FIRED";
				theBodyText.text = "You've been fired from your job.";
				break;

				case POPUP_TYPES.FIRED_AFTER_WARNING:
				theTitleText.text = "FIRED";
				theBodyText.text = "After many warnings about your hygiene and motivation, you've been fired from your job.";
				break;

				case POPUP_TYPES.DOG_HUNGRY:
				theTitleText.text = "CARING FOR A FRIEND";
				theBodyText.text = "The dog is getting hungry. You should find some dog food in the shops.";
				break;

				case POPUP_TYPES.EXIT:
				theTitleText.text = "MOVING ON";
				theBodyText.text = "You're approaching the outskirts of the city.\n\nIf you continue you will move to another area.";
				break;

				case POPUP_TYPES.LOW_HAPPINESS:
				theTitleText.text = "LOW HAPPINESS";
				theBodyText.text = "Your happiness is low. You won't be able to go on if it runs out...";
				break;

				case POPUP_TYPES.BENCH_REWARD:
				theTitleText.text = "SLEEPING ROUGH";

				// Under one hour on the bench gives nothing. Otherwise the result is hours times
				// 0.30 to 0.45. Example: 5 hours times 0.4 is 2.0. BENCHED makes it 3.0, a sign
				// adds 0.04 for 3.04, and a cup multiplies by 1.3 for £3.95. Street progress rises
				// by (int)(5*1.5), which is 7.
				if(Tramp.theTramp.benchHours < 1)
				{
					theBodyText.text = "No one left you anything. Maybe if you stayed for longer...";
				}
				else
				{



						float result = Tramp.theTramp.benchHours*Random.Range(0.30f,0.45f);
						if(result <= 0){result = Random.Range(0.01f,0.10f);}

						if(GameManager.theGameManager.HasPerk(GameManager.thePerks.BENCHED))
						{
							result *= 1.5f;
						}

						PerkManager.instance.IncreaseStreet((int)(Tramp.theTramp.benchHours*1.5f));

						if(InventoryManager.instance.GetItemCount(ITEM_TYPES.BEGGING_SIGN) > 0)
						{
							result += 0.04f;
							if(InventoryManager.instance.GetItemCount(ITEM_TYPES.CUP) > 0)
							{
								// Each cup is used up by one night's takings.
								InventoryManager.instance.RemoveItemFromInventory(ITEM_TYPES.CUP,1);
								result *= 1.3f;
								theBodyText.text = "People left you some money while you slept.\n\nThanks to your sign, your cup is filled with change!\n\n£"+result.ToString("F2");
							}
							else
							{
								theBodyText.text = "People left you some money while you slept.\n\nThanks to your sign, you got some extra change!\n\n£"+result.ToString("F2");
							}
						}
						else if(InventoryManager.instance.GetItemCount(ITEM_TYPES.CUP) > 0)
						{
							InventoryManager.instance.RemoveItemFromInventory(ITEM_TYPES.CUP,1);
							result *= 1.3f;
							theBodyText.text = "People left you some money while you slept.\n\nYour cup is filled with change!\n\n£"+result.ToString("F2");
						}
						else
						{
							theBodyText.text = "People left you some money while you slept.\n\n£"+result.ToString("F2");
						}




						Tramp.theTramp.giveCash(result);
						// At £2.25 or more, there is a 60% chance (a roll of 0 to 5 out of 0 to 9)
						// of gaining 1 happiness.
						if(result >= 2.25f && Random.Range(0,10) < 6)
						{
							Tramp.theTramp.changeHappiness(1,false,0);
						}
						// Clearing the hours stops the same night's takings from being collected
						// twice.
						Tramp.theTramp.benchHours = 0;


						if(Tramp.theTramp.beggingSignDestroyed)
						{
							// isShowing is already true at this point, so this request is queued
							// and the sign popup appears after the reward popup closes.
							this.ShowPopup(POPUP_TYPES.SIGN_DESTROYED, string.Empty);
						}

						Tramp.theTramp.beggingSignDestroyed = false;
					}
				break;

				case POPUP_TYPES.DAY_LABOUR_PROMPT:
				theTitleText.text = "WAIT FOR DAY LABOUR?";
				theBodyText.text = "Wait here for passing vehicles to offer a day of work.\n\nDay Labour can be risky and others may compete for the same work.";

				if(TimeManager.hours >= DayLabourManager.CLOSED_HOUR)
				{
					theBodyText.text +="\nHowever, it's too late for this today.";
				}


				break;

				case POPUP_TYPES.DAY_LABOUR_BAD_EVENT:
				theTitleText.text = "DAY LABOUR COMPLETE!";

				// ABUSE pays the wages and costs 4 happiness. INJURY pays the wages, adds the
				// INJURED malady and costs 2 happiness. NO_PAY gives nothing. Every outcome still
				// adds 10 work and study progress.
				switch(DayLabourManager.instance.currentJob.theBadEvent)
				{
					case DayLabourManager.LABOUR_EVENTS.ABUSE:
						theBodyText.text = "The labour is done... but you were hassled and abused while you worked.\n\nEarned £"+DayLabourManager.instance.currentJob.wages.ToString("F2")+"!";
						Tramp.theTramp.changeHappiness(-4,false,0);
						Tramp.theTramp.giveCash(DayLabourManager.instance.currentJob.wages);

						break;
					case DayLabourManager.LABOUR_EVENTS.INJURY:
						theBodyText.text = "The labour is done... but you suffered an injury while you worked.\n\nEarned £"+DayLabourManager.instance.currentJob.wages.ToString("F2")+"!";
						Tramp.theTramp.giveCash(DayLabourManager.instance.currentJob.wages);
						MaladyManager.instance.AddMalady(MaladyTypes.INJURED);
						Tramp.theTramp.changeHappiness(-2,false,0);
						break;
					case DayLabourManager.LABOUR_EVENTS.NO_PAY:
						theBodyText.text = "The labour is done... but I can't actually afford to pay you. Sorry!";
						break;
				}

				PerkManager.instance.IncreaseWorkStudy(10);

				break;

				case POPUP_TYPES.DAY_LABOUR_REWARD:
				theTitleText.text = "DAY LABOUR COMPLETE!";
				switch(DayLabourManager.instance.currentJob.jobType)
				{
					case DayLabourManager.JOB_TYPES.FACTORY_WORK:
						theBodyText.text = "You finished a shift on the factory floor.\n\nEarned £"+DayLabourManager.instance.currentJob.wages.ToString("F2")+"!";
						break;
					case DayLabourManager.JOB_TYPES.HOUSEKEEPING:
						theBodyText.text = "You spent time cleaning the house of someone with a better life.\n\nEarned £"+DayLabourManager.instance.currentJob.wages.ToString("F2")+"!";
						break;
					case DayLabourManager.JOB_TYPES.ODD_JOBS:
						theBodyText.text = "You finished some handy work & odd jobs for a stranger.\n\nEarned £"+DayLabourManager.instance.currentJob.wages.ToString("F2")+"!";
						break;
				}
				// A normal day of labour always pays the job's wages and adds 15 work and study
				// progress, whatever the job type.
				Tramp.theTramp.giveCash(DayLabourManager.instance.currentJob.wages);
				PerkManager.instance.IncreaseWorkStudy(15);
				break;

				case POPUP_TYPES.JAIL_ITEM_GONE:
				theTitleText.text = "ITEM CONFISCATED";
				break;

				case POPUP_TYPES.BENCH:
				theTitleText.text = "BENCH";
				theBodyText.text = "It may not be great shelter, but I could rest here for awhile...";
				break;

				case POPUP_TYPES.CITY_EVENT_POLICE:
				theTitleText.text = "- CITY EVENT -\nPOLICE FUNDING";

				// Levels 1 and 3 have their own text. Any other level shows the general funding
				// message.
				switch(GovEvent.instance.GetEventLevel(GovEvent.TYPE.POLICE_FUNDING))
				{
					default:
					theBodyText.text = "\nThe city has increased funding for police, more cops are now patrolling the city...";
					break;
					case 1:
					theBodyText.text = "\nThe city has ordered Police to now actively stop homeless from searching people''s trash...";
					break;
					case 3:
					theBodyText.text = "\nThe city is forcing arrest quotas on their police...";
					break;
				}

				theIconImage.sprite = policeSprite;
				theIconImage.enabled = true;
				break;

				case POPUP_TYPES.CITY_EVENT_PEST:
				theTitleText.text = "- CITY EVENT -\nPESTS";
				theBodyText.text = "\nThe city has become infested with more scavenging rats and foxes...";
				theIconImage.sprite = ratSprite;
				theIconImage.enabled = true;
				break;

				case POPUP_TYPES.CITY_EVENT_TABLOID:
				theTitleText.text = "- CITY EVENT -\nTABLOID SLUR";
				// The roll is 0 to 9: 0 to 2 (30%), 3 to 6 (40%) and 7 to 9 (30%) pick the three
				// stories. The effect on people's kindness is not applied here.
				int whichEvent = Random.Range(0,10);
				if(whichEvent < 3)
				{
					theBodyText.text = "\nA tabloid paper has printed a story about how some homeless people secretly live in mansions.\n\nPeople are less kind...";
				}
				else if(whichEvent < 7)
				{
					theBodyText.text = "\nA tabloid paper has printed a story about how many homeless people make more than the average wage by begging.\n\nPeople are less kind...";
				}
				else if(whichEvent < 10)
				{
					theBodyText.text = "\nA tabloid paper has printed a story about how many homeless also live on welfare in homes paid for by taxes.\n\nPeople are less kind...";
				}
				theIconImage.sprite = newsSprite;
				theIconImage.enabled = true;
				break;

				case POPUP_TYPES.CITY_EVENT_INFLATION:
				theTitleText.text = "- CITY EVENT -\nINFLATION";
				theBodyText.text = "\nA bad economy in the city has caused shop prices to increase...";
				theIconImage.sprite = theSadSprite;
				theIconImage.enabled = true;
				break;

				case POPUP_TYPES.CITY_EVENT_ANTI_HOMELESS_BENCHES:
				theTitleText.text = "- CITY EVENT -\nANTI-HOMELESS MEASURES";
				theBodyText.text = "\nThe city are making moves to get rid of homeless in certain areas...";
				// At level 2 of this event, showing the popup is what makes buildings start
				// turning homeless people away.
				if(GovEvent.instance.GetEventLevel(GovEvent.TYPE.ANTI_SLEEP_BENCHES) == 2)
				{
					GameManager.theGameManager.SetBuildingsTurnAwayHomeless();
				}
				theIconImage.sprite = theSadSprite;
				theIconImage.enabled = true;
				break;

				case POPUP_TYPES.CITY_EVENT_WASTE_DISPOSAL:
				theTitleText.text = "- CITY EVENT -\nWASTE DISPOSAL FUNDING";
				theBodyText.text = "\nThe city has increased funding for waste disposal, there's less scrap on the streets and more trashcans are empty...";
				theIconImage.sprite = theSadSprite;
				theIconImage.enabled = true;
				break;

				case POPUP_TYPES.CITY_EVENT_WELFARE:
				theTitleText.text = "- CITY EVENT -\nWELFARE CUTS";
				theBodyText.text = "\nThe city has made cuts to welfare, resulting in shelters being less effective...";
				// At welfare-cut level 2, showing the popup closes the shelter buildings.
				if(GovEvent.instance.GetEventLevel(GovEvent.TYPE.WELFARE_CUTS) == 2)
				{
					GameManager.theGameManager.CloseDownShelterBuildings();
				}
				theIconImage.sprite = theSadSprite;
				theIconImage.enabled = true;
				break;

				case POPUP_TYPES.JOB:
				theTitleText.text = "JOB";
				// Like STUDY, JOB has two phases. With time sped up, the clock runs and shows
				// WORKING. At normal speed, it shows the pay text and the OK button, and
				// ResumeButton pays the money.
				if(Time.timeScale != 1)
				{
					theBodyText.text = "WORKING...";
					StartClock();
				}
				else if(Time.timeScale == 1)
				{
					resButton.gameObject.SetActive(true);

					// Picks one of three descriptions per job: under 3 (30%) the first
					// alternative, 3 to 6 (40%) the second, and 7 to 9 (30%) the default.
					int theMessage = Random.Range(0,10);
					string theReward = string.Empty;

					float multiplier = 1;
					// A pay rise gives 1.15 and leaving early halves the amount. Example: the
					// cafe's 18 becomes 18 × 1.15 × 0.5 = £10.35 in the text. stoppedEarly is
					// cleared here, so the halving applies once.
					if(JobsMenu.theJobsMenu && JobsMenu.theJobsMenu.HasWorkBuff(WORK_BUFFS.PAY_RISE)){multiplier = 1.15f;}
					if(stoppedEarly){multiplier *= 0.5f;stoppedEarly = false;}

					switch(JobsMenu.currentJob)
					{
						case JobsMenu.jobTypes.CAFE:
						theReward = "You washed dishes and scrubbed floors.\n\nEarned £"+(18f*multiplier).ToString("F2");
						if(theMessage < 3){theReward = "You waited on tables and took orders.\n\nEarned £"+(18f*multiplier).ToString("F2");}
						else if(theMessage < 7){theReward = "You served food and prepared sandwiches.\n\nEarned £"+(18f*multiplier).ToString("F2");}
						break;
						case JobsMenu.jobTypes.CONSTRUCTION:
						theReward = "You carried bricks through the work site.\n\nEarned £"+(21.25f*multiplier).ToString("F2");
						if(theMessage < 3){theReward = "You moved dirt out of the construction area.\n\nEarned £"+(21.25f*multiplier).ToString("F2");}
						else if(theMessage < 7){theReward = "You dug out some rock dirt.\n\nEarned £"+(21.25f*multiplier).ToString("F2");}
						break;
						case JobsMenu.jobTypes.SHOP_ASSISTANT:
						theReward = "You spent the afternoon stacking shelves.\n\nEarned £"+(16.25f*multiplier).ToString("F2");
						if(theMessage < 3){theReward = "You mopped the floors.\n\nEarned £"+(16.25f*multiplier).ToString("F2");}
						else if(theMessage < 7){theReward = "You spent your day serving customers.\n\nEarned £"+(16.25f*multiplier).ToString("F2");}
						break;
						case JobsMenu.jobTypes.FAST_FOOD:
						theReward = "You spent the day flipping burgers.\n\nEarned £"+(11f*multiplier).ToString("F2");
						if(theMessage < 3){theReward = "You spent the day working the deep fat frier.\n\nEarned £"+(11f*multiplier).ToString("F2");}
						else if(theMessage < 7){theReward = "You spent your day serving food to customers.\n\nEarned £"+(11f*multiplier).ToString("F2");}
						break;
						case JobsMenu.jobTypes.STREET_CLEANER:
						theReward = "You spent the day mopping floors.\n\nEarned £"+(13.5f*multiplier).ToString("F2");
						if(theMessage < 3){theReward = "You spent the day hoovering and dusting.\n\nEarned £"+(13.5f*multiplier).ToString("F2");}
						else if(theMessage < 7){theReward = "You spent your day wiping down surfaces.\n\nEarned £"+(13.5f*multiplier).ToString("F2");}
						break;
					}

					if(JobsMenu.currentJob != JobsMenu.jobTypes.NONE)
					{
						// A warning is possible only when hygiene is under 23 or happiness is
						// under 70. Its chance comes from both stats. Example: happiness 40 and
						// hygiene 20 give 60 + 10 + 5 = 75, so rolls of 76 to 99, a 24% chance,
						// bring a warning and cost 3 happiness. Otherwise the work buffs are
						// checked instead.
						if(Tramp.theTramp.hygiene < 23 || Tramp.theTramp.happiness < 70)
						{
							int workWarningChance = (int)(60 + ((Tramp.theTramp.happiness*0.25f)+(Tramp.theTramp.hygiene*0.25f)));
							if(Random.Range(0,100) > workWarningChance)
							{
								Tramp.theTramp.changeHappiness(-3,false,0);
								GameManager.theGameManager.workWarningsRecieved++;
								JobsMenu.theJobsMenu.CheckJobWarnings();
							}
							else
							{
								JobsMenu.theJobsMenu.CheckWorkBuffs();
							}
						}
						else
						{
							JobsMenu.theJobsMenu.CheckWorkBuffs();
						}
					}



					JobsMenu.theJobsMenu.updateText();

						theBodyText.text = theReward;
				}
				break;

				case POPUP_TYPES.PERK:
				theTitleText.text = "NEW PERK";
				SetupPerkText();
				break;

				case POPUP_TYPES.STEAL_SUCCESS:
				theTitleText.text = "STEALING";
				// The roll is 0 to 4, and both 0 and 4 fall to the default message. Every success
				// raises both steal counters, adds 8 to 19 crime progress, and with THRILL_SEEKER
				// adds 1 to 3 happiness.
				int whichSuccessMessage = Random.Range(0,5);

				switch(whichSuccessMessage)
				{
					default:
					theBodyText.text = "You stole from the shop. A line has been crossed.";
					break;
					case 1:
					theBodyText.text = "You successfully stole from the shop.";
					break;
					case 2:
					theBodyText.text = "You have stolen an item without being caught.";
					break;
					case 3:
					theBodyText.text = "Success! They didn't see you this time...";
					break;
				}

				GameManager.theGameManager.stealCount++;
				GameManager.theGameManager.stealSuccessCount++;
				PerkManager.instance.IncreaseCrime(Random.Range(8,20));

				if(GameManager.theGameManager.HasPerk(GameManager.thePerks.THRILL_SEEKER))
				{
					Tramp.theTramp.changeHappiness(Random.Range(1,4),false,0);
				}
				break;

				case POPUP_TYPES.STEAL_FAIL:
				theTitleText.text = "STEALING";

				// The roll is 0 to 3, and 3 falls to the default message. With SLIPPERY, rolls of
				// 91 to 99 (9%) switch to message 10. In that case hasStolenToday stays false, so
				// shops do not turn the player away.
				int whichSuccessMessage2 = Random.Range(0,4);

				if(GameManager.theGameManager.HasPerk(GameManager.thePerks.SLIPPERY))
				{
					if(Random.Range(0,100) > 90){whichSuccessMessage2 = 10;};
				}

				switch(whichSuccessMessage2)
				{
					default:
					theBodyText.text = "You were caught stealing. You'll have to lay low today...";
					break;
					case 1:
					theBodyText.text = "No luck this time... Now you need to wait until tomorrow to enter a shop again.";
					break;
					case 2:
					theBodyText.text = "Time to run. You were caught trying to steal.";
					break;
					case 10:
					theBodyText.text = "Damn, you were caught. But they didn't see your face...";
					break;
				}

				GameManager.theGameManager.stealCount++;
				// Each failure adds 9 to 13 crime progress and 15 crime. Without SHAMELESS it also
				// costs 1 or 2 happiness. The game is then saved at once, so the outcome is kept.
				PerkManager.instance.IncreaseCrime(Random.Range(9,14));

				if(!GameManager.theGameManager.HasPerk(GameManager.thePerks.SHAMELESS))
				{
					Tramp.theTramp.changeHappiness(-Random.Range(1,3),false,0);
				}

				if(whichSuccessMessage2 != 10)
				{
					GameManager.theGameManager.hasStolenToday = true;
				}
				Tramp.theTramp.changeCrime(15f);
				GameManager.theGameManager.saveGame();
				break;

				case POPUP_TYPES.JOE_SUPPORT:
				theTitleText.text = "STREET SPONSOR";
				theBodyText.text = "It's good to have someone you can depend on.\n\nYou talk through your cravings until they scream in your mind a little less...";
				// Sets the counselling flag. The next withdrawal popup or withdrawal dismissal
				// uses it up for a halved penalty.
				GameManager.theGameManager.addictionCounsellingActive = true;

				break;

				case POPUP_TYPES.CHARITY:
				theTitleText.text = "CHARITY";
				switch(CharityEvent.instance.theEventType)
				{
					case CharityEvent.TYPES.CLOTHING_DRIVE:
					theBodyText.text = "You got a new item! Check your inventory.";
					ITEM_TYPES clothingItem = InventoryManager.instance.GetRandomClothingReward();

					// A BEER result from the clothing reward is shown as "nothing useful", and no
					// item is given.
					if(clothingItem == ITEM_TYPES.BEER)
					{
						theIconImage.enabled = false;
						theBodyText.text = "You were unable to get anything useful...";
					}
					else
					{
						theIconImage.sprite = InventoryManager.instance.GetSpriteForItem(clothingItem);
						theIconImage.enabled = true;
						InventoryManager.instance.AddItemToInventory(clothingItem,1);
					}

					break;
					case CharityEvent.TYPES.ADDICTION_COUNCILLING:
					theBodyText.text = "Support from addiction counselling has steeled your resolve!\n\nTime until being cured of addiction is reduced and your withdrawal effects are lessened for one day.";
					theIconImage.sprite = theHappySprite;
					// Counselling counts as one extra clean day for each substance. A cure happens
					// when the day count goes past the recovery time. Example: a recovery time of
					// 3 with 3 clean days becomes 4, which is greater than 3, so the addiction is
					// cured. Each cure popup is queued behind this one.
					Tramp.theTramp.daysWithoutDrinking++;
					Tramp.theTramp.daysWithoutSmoking++;
					GameManager.theGameManager.daysWithoutDrugs++;
					GameManager.theGameManager.addictionCounsellingActive = true;

					if(MaladyManager.instance.HasMalady(MaladyTypes.ALC_ADDICT) && Tramp.theTramp.daysWithoutDrinking > MaladyManager.instance.GetAlcRecoveryTime())
					{
						MaladyManager.instance.RemoveAlcAddiction();
						thePopup.ShowPopup(POPUP_TYPES.NO_ADDICT_DRINK, string.Empty);
						Tramp.theTramp.daysWithoutDrinking = 0;
						GameManager.theGameManager.saveGame();
					}

					if(MaladyManager.instance.HasMalady(MaladyTypes.DRUGS_ADDICT) && !GameManager.theGameManager.hasTakenDrugsToday && GameManager.theGameManager.daysWithoutDrugs > MaladyManager.instance.GetDrugsRecoveryTime())
					{
						MaladyManager.instance.RemoveDrugAddiction();
						thePopup.ShowPopup(POPUP_TYPES.NO_ADDICT_DRUGS, string.Empty);
					GameManager.theGameManager.saveGame();
					}

					if(MaladyManager.instance.HasMalady(MaladyTypes.CIG_ADDICT) && Tramp.theTramp.daysWithoutSmoking > MaladyManager.instance.GetCigRecoveryTime())
					{
						MaladyManager.instance.RemoveCigAddiction();
						thePopup.ShowPopup(POPUP_TYPES.NO_ADDICT_SMOKE, string.Empty);
						Tramp.theTramp.daysWithoutSmoking = 0;
						GameManager.theGameManager.saveGame();
					}
					theIconImage.enabled = true;
					break;
					case CharityEvent.TYPES.FOOD_DRIVE:
					theBodyText.text = "You got some food items! Check your inventory.";
					ITEM_TYPES foodIcon1 = InventoryManager.instance.GetRandomFoodReward();
					ITEM_TYPES foodIcon2 = InventoryManager.instance.GetRandomFoodReward();
					InventoryManager.instance.AddItemToInventory(foodIcon1,1);

					// TRUST_ISSUES weakens several charity rewards: the second food item is
					// withheld, study is 4 to 6 instead of 7 to 10, hunger is 50 instead of 100,
					// happiness is 7 instead of 12, and one food stamp is given instead of two.
					if(!MaladyManager.instance.HasMalady(MaladyTypes.TRUST_ISSUES))
					{
					InventoryManager.instance.AddItemToInventory(foodIcon2,1);
					}

					theIconImage.sprite = InventoryManager.instance.GetSpriteForItem(foodIcon1);
					theIconImage.enabled = true;
					break;
					case CharityEvent.TYPES.EDUCATIONAL_CLASS:
					theBodyText.text = "You took a free educational class and gained some study!";

					if(!MaladyManager.instance.HasMalady(MaladyTypes.TRUST_ISSUES))
					{
					Tramp.theTramp.changeStudy(Random.Range(7,11));
					}
					else
					{
						Tramp.theTramp.changeStudy(Random.Range(4,7));
					}

					theIconImage.sprite = theStudySprite;
					theIconImage.enabled = true;
					break;
					case CharityEvent.TYPES.JOB_ASSISTANCE:
					theBodyText.text = "You had a session with a job counseller, your next application will have a better success chance!";
					GameManager.theGameManager.usingJobSuccessBoost = true;
					theIconImage.sprite = jobSprite;
					theIconImage.enabled = true;
					break;
					case CharityEvent.TYPES.SOUP_KITCHEN:
					theBodyText.text = "You filled your stomach in the soup kitchen, leaving you feeling satisfied!";


					if(!MaladyManager.instance.HasMalady(MaladyTypes.TRUST_ISSUES))
					{
						Tramp.theTramp.changeHunger(100);
						Tramp.theTramp.changeHappiness(3,false,0);
					}
					else
					{
						Tramp.theTramp.changeHunger(50);
						Tramp.theTramp.changeHappiness(1,false,0);
					}


					theIconImage.sprite = hungerSprite;
					theIconImage.enabled = true;
					break;
					case CharityEvent.TYPES.MEDICAL_CHECK:
					theBodyText.text = "You got a checkup and feel a bit healthier, your next illness is prevented";
					// Sets the vitamins flag. TrashYes uses it up to cancel one illness from bad
					// food.
					Tramp.theTramp.takenVitamins = true;
					theIconImage.sprite = drugsSprite;
					theIconImage.enabled = true;
					break;
					case CharityEvent.TYPES.SUPPORT_GROUP:
					theBodyText.text = "Opening up with others has made you feel happier";

					if(!MaladyManager.instance.HasMalady(MaladyTypes.TRUST_ISSUES))
					{
						Tramp.theTramp.changeHappiness(12,false,0);
					}
					else
					{
						Tramp.theTramp.changeHappiness(7,false,0);
					}

					theIconImage.sprite = theHappySprite;
					theIconImage.enabled = true;
					break;
					case CharityEvent.TYPES.FOOD_STAMPS:
					theBodyText.text = "You got some food stamps!";
					if(!MaladyManager.instance.HasMalady(MaladyTypes.TRUST_ISSUES))
					{
					InventoryManager.instance.AddItemToInventory(ITEM_TYPES.FOOD_STAMP,2);
					}
					else
					{
						InventoryManager.instance.AddItemToInventory(ITEM_TYPES.FOOD_STAMP,1);
					}
					theIconImage.sprite = InventoryManager.instance.GetSpriteForItem(ITEM_TYPES.FOOD_STAMP);
					theIconImage.enabled = true;
					break;
				}
				break;

				case POPUP_TYPES.PARK_PICNIC_BEG:
				theTitleText.text = "BEGGING IN THE PARK";
				// Food comes with about a 35% chance. Otherwise the roll is 0 to 2: 0 costs 1
				// happiness, 1 costs 2, and 2 means the player was ignored and the icon stays off.
				if(Random.value > 0.65f)
				{

					ITEM_TYPES foodIcon1 = InventoryManager.instance.GetRandomFoodReward();
					string foodName = InventoryManager.instance.GetItemName(foodIcon1);
					theBodyText.text = "You were lucky and got a "+foodName+"!";
						theIconImage.sprite = InventoryManager.instance.GetSpriteForItem(foodIcon1);
					theIconImage.enabled = true;
					InventoryManager.instance.AddItemToInventory(foodIcon1,1);
				}
				else
				{

					int whateven = Random.Range(0,3);
					switch(whateven)
					{
						default:
						theBodyText.text = "Everyone just ignored you...";
						break;
						case 0:
						theBodyText.text = "You were shooed away by an angry parent...";
						Tramp.theTramp.changeHappiness(-1,false,0);
						theIconImage.enabled = true;
						break;
						case 1:
						theBodyText.text ="You are pelted with angry shouts and insults for disturbing people!";
						Tramp.theTramp.changeHappiness(-2,false,0);
						theIconImage.enabled = true;
						break;
					}
				theIconImage.sprite = theSadSprite;
				}
				break;

				case POPUP_TYPES.PARK_PICNIC_SEARCH:
				theTitleText.text = "SEARCHING PICNIC AREA";
				// The search finds something 30% of the time, or 20% in winter. The 0 to 11 roll
				// then picks the result: 1, 2 and 7 give scrap (3 in 12), 3 gives a blanket, 4
				// gives beer, and the other seven values give food. If the player already owns a
				// blanket, a roll of 3 becomes 4, so the result is beer.
				float foodChance = 0.3f;
				if(GameManager.theGameManager.isWinter){foodChance = 0.2f;}
				if(Random.value < foodChance)
				{
					int whateven = Random.Range(0,12);
					if(whateven == 3 && InventoryManager.instance.GetItemCount(ITEM_TYPES.BLANKET) > 0)
					{
						whateven += 1;
					}

					switch(whateven)
					{
						default:
						ITEM_TYPES foodIcon1 = InventoryManager.instance.GetRandomFoodReward();
						string foodName = InventoryManager.instance.GetItemName(foodIcon1);
						theBodyText.text = "What luck, you found an unspoiled "+foodName+"!";
						theIconImage.sprite = InventoryManager.instance.GetSpriteForItem(foodIcon1);
						theIconImage.enabled = true;
						InventoryManager.instance.AddItemToInventory(foodIcon1,1);
						break;

						case 1:
						case 2:
						case 7:
						foodIcon1 = ITEM_TYPES.TRASH;
						theBodyText.text = "Hmm, nothing useful left here today, but you manage to find some things to recycle.";
						theIconImage.sprite = InventoryManager.instance.GetSpriteForItem(foodIcon1);
						theIconImage.enabled = true;
						int howMuchScrap = Random.Range(6,13);

						// The scrap amount shrinks one at a time until the inventory accepts it.
						while(!InventoryManager.instance.CanAddScrap(howMuchScrap))
						{
							howMuchScrap--;
						}

						InventoryManager.instance.AddItemToInventory(foodIcon1,howMuchScrap);
						break;

						case 3:
						foodIcon1 = ITEM_TYPES.BLANKET;
						theBodyText.text = "Amazing, someone left a blanket here! You're feeling warmer already...";
						theIconImage.sprite = InventoryManager.instance.GetSpriteForItem(foodIcon1);
						theIconImage.enabled = true;
						InventoryManager.instance.AddItemToInventory(foodIcon1,1);
						break;

						case 4:
						foodIcon1 = ITEM_TYPES.BEER;
						theBodyText.text = "Looks like someone had a party, there's some leftover beer!";
						theIconImage.sprite = InventoryManager.instance.GetSpriteForItem(foodIcon1);
						theIconImage.enabled = true;
						// Random.Range(1,2) with ints always returns 1, so exactly one beer is
						// added.
						InventoryManager.instance.AddItemToInventory(foodIcon1,Random.Range(1,2));
						break;


					}
				}
				else
				{
					theBodyText.text = "Damn. There's nothing here.";
				}
				break;

				case POPUP_TYPES.PARK_MYSTERY:
				theTitleText.text = "PARK EVENT";
				// Text comes from MysteryParkEvent's current event. That event applies any effect
				// itself.
				theBodyText.text = MysteryParkEvent.instance.currentEventText;
				break;

				case POPUP_TYPES.CAMP_STEAL:
				case POPUP_TYPES.CAMP_STEAL_FAIL:
				theTitleText.text = "STEALING";
				break;

				case POPUP_TYPES.LIBRARY_BOOK_EFFECT:

				theTitleText.text = "LIBRARY BOOK";
				switch(LibraryMenu.instance.currentBookEffect)
				{
					case BOOK_EFFECTS.CONCENTRATION:
					theBodyText.text = "Reading has given your CONCENTRATION a boost!";
					break;
					case BOOK_EFFECTS.IDEALISM:
					theBodyText.text = "Reading has made you feel a little more IDEALISTIC!";
					break;
					case BOOK_EFFECTS.INSPIRATION:
					theBodyText.text = "Reading has INSPIRED you to study more!";
					break;
					case BOOK_EFFECTS.MUSIC_THEORY:
					theBodyText.text = "Reading has taught you something about MUSIC THEORY!";
					break;
					case BOOK_EFFECTS.PEOPLE_SKILLS:
					theBodyText.text = "Reading has taught you something about PEOPLE SKILLS!";
					break;
					case BOOK_EFFECTS.REALISM:
					theBodyText.text = "Reading has made you feel a little more REALISTIC!";
					break;
					case BOOK_EFFECTS.SCRAP_MASTER:
					theBodyText.text = "Reading has taught you new methods of collecting SCRAP!";
					break;
					case BOOK_EFFECTS.SURVIVAL_SKILLS:
					theBodyText.text = "Reading has taught you some things about STAYING WARM!";
					break;
				}
				break;
			}

			// The final size depends on the sprite's size. If either side is over 42 px, the icon
			// is shown at its own size. If either side is 32 px or more, it is shown at 1.5×,
			// truncated. Anything smaller is shown at 2.5×. Examples: 64×64 stays 64×64, 32×24
			// becomes 48×36 and 16×16 becomes 40×40. The hygiene sprite is always shown at its own
			// size. This needs a sprite whenever the icon is enabled.
			if(theIconImage.enabled)
			{

				if(theIconImage.sprite.textureRect.width > 42 || theIconImage.sprite.textureRect.height > 42)
				{
					theIconImage.GetComponent<RectTransform>().SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal,theIconImage.sprite.textureRect.width*1f);
					theIconImage.GetComponent<RectTransform>().SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical,theIconImage.sprite.textureRect.height*1f);
				}
				else if(theIconImage.sprite.textureRect.width >= 32 || theIconImage.sprite.textureRect.height >= 32)
				{
					theIconImage.GetComponent<RectTransform>().SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal,(int)(theIconImage.sprite.textureRect.width*1.5f));
					theIconImage.GetComponent<RectTransform>().SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical,(int)(theIconImage.sprite.textureRect.height*1.5f));
				}
				else
				{
					theIconImage.GetComponent<RectTransform>().SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal,theIconImage.sprite.textureRect.width*2.5f);
					theIconImage.GetComponent<RectTransform>().SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical,theIconImage.sprite.textureRect.height*2.5f);
				}
				if(theIconImage.sprite == hygieneSprite)
				{
					theIconImage.GetComponent<RectTransform>().SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal,theIconImage.sprite.textureRect.width*1f);
					theIconImage.GetComponent<RectTransform>().SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical,theIconImage.sprite.textureRect.height*1f);
				}

			// Gives the icon a short scale punch each time it is set up.
			iTween.PunchScale(theIconImage.gameObject,new Vector3(1.08f,1.08f,1.08f),1.2f);
			}

		}

		/// <summary>
		/// Turns GameManager's last awarded perk into body text. A perk that is not listed leaves
		/// the body empty.
		/// </summary>
		private void SetupPerkText()
		{
			string perkText = string.Empty;
			switch(GameManager.theGameManager.lastPerkAwarded)
			{
				case GameManager.thePerks.DOG:
				perkText = "'Dog' perk awarded! Check your inventory.";
				break;

				case GameManager.thePerks.LOVE:
				perkText = "'Love' perk awarded! Check your inventory.";
				break;

				case GameManager.thePerks.STREETSAVVY:
				perkText = "'Street Savvy' perk awarded! Check your inventory.";
				break;

				case GameManager.thePerks.SURVIVOR:
				perkText = "'Survivor' perk awarded! Check your inventory.";
				break;

				case GameManager.thePerks.EXPLORER:
				perkText = "'Explorer' perk awarded! Check your inventory.";
				break;

				case GameManager.thePerks.TRAVELLER:
				perkText = "'Traveller' perk awarded! Check your inventory.";
				break;

				case GameManager.thePerks.WORKETHICS:
				perkText = "'Work Ethics' perk awarded! Check your inventory.";
				break;

				case GameManager.thePerks.EMPLOYEE:
				perkText = "'Employee' perk awarded! Check your inventory.";
				break;

				case GameManager.thePerks.EXPERIENCED:
				perkText = "'Experienced' perk awarded! Check your inventory.";
				break;

				case GameManager.thePerks.PRO:
				perkText = "'Pro' perk awarded! Check your inventory.";
				break;

				case GameManager.thePerks.SHELTERED:
				perkText = "'Sheltered' perk awarded! Check your inventory.";
				break;

				case GameManager.thePerks.SHELTER_REG:
				perkText = "'Shelter Regular' perk awarded! Check your inventory.";
				break;

				case GameManager.thePerks.BEGGAR:
				perkText = "'Beggar' perk awarded! Check your inventory.";
				break;

				case GameManager.thePerks.M_BEGGAR:
				perkText = "'Master Beggar' perk awarded! Check your inventory.";
				break;

				case GameManager.thePerks.STRONG_STOMACH:
				perkText = "'Strong Stomach' perk awarded! Check your inventory.";
				break;

				case GameManager.thePerks.FORAGER:
				perkText = "'Forager' perk awarded! Check your inventory.";
				break;

				case GameManager.thePerks.HEALTHY:
				perkText = "'Healthy' perk awarded! Check your inventory.";
				break;

				case GameManager.thePerks.CIG_ADDICT:
				perkText = "You are now addicted to smoking. You will lose happiness unless you smoke each day, unless you can survive without it for awhile...";
				break;

				case GameManager.thePerks.ALC_ADDICT:
				perkText = "You are now addicted to alchohol. You will lose happiness unless you drink each day, unless you can survive without it for awhile...";
				break;

				case GameManager.thePerks.CHARISMA:
				perkText = "'Well Kept' perk awarded! Check your inventory.";
				break;

				case GameManager.thePerks.CHARM:
				perkText = "'Charm' perk awarded! Check your inventory.";
				break;

				case GameManager.thePerks.AMATEUR:
				perkText = "'Amateur' perk awarded! Check your inventory.";
				break;

				case GameManager.thePerks.PERFORMER:
				perkText = "'Performer' perk awarded! Check your inventory.";
				break;

				case GameManager.thePerks.HOME:
				perkText = "'Home' perk awarded! Check your inventory.";
				break;

				case GameManager.thePerks.COLLECTOR:
				perkText = "'Collector' perk awarded! Check your inventory.";
				break;

				case GameManager.thePerks.RECYCLER:
				perkText = "'Recycler' perk awarded! Check your inventory.";
				break;

				case GameManager.thePerks.SIZE_UP:
				perkText = "'Size Up' perk awarded! Check your inventory.";
				break;

				case GameManager.thePerks.HEART_OF_STONE:
				perkText = "'Heart of Stone' perk awarded! Check your inventory.";
				break;

				case GameManager.thePerks.EMOTIONAL_WALL:
				perkText = "'Emotional Wall' perk awarded! Check your inventory.";
				break;

				case GameManager.thePerks.THIEF:
				perkText = "'Thief' perk awarded! Check your inventory.";
				break;

				case GameManager.thePerks.VAGRANT:
				perkText = "'Vagrant' perk awarded! Check your inventory.";
				break;

				case GameManager.thePerks.SLIPPERY:
				perkText = "'Slippery' perk awarded! Check your inventory.";
				break;

				case GameManager.thePerks.DUMPSTER_DIVER:
				perkText = "'Dumpster Diver' perk awarded! Check your inventory.";
				break;

				case GameManager.thePerks.LOOKOUT:
				perkText = "'Lookout' perk awarded! Check your inventory.";
				break;

				case GameManager.thePerks.PRACTICALLY_INVISIBLE:
				perkText = "'Practically Invisible' perk awarded! Check your inventory.";
				break;

				case GameManager.thePerks.STUDENT:
				perkText = "'Student' perk awarded! Check your inventory.";
				break;

				case GameManager.thePerks.AMBITION:
				perkText = "'Ambition' perk awarded! Check your inventory.";
				break;
			}

			theBodyText.text = perkText;
		}

		/// <summary>
		/// Shows a popup of the given type, or queues it while something else is on screen. If
		/// someText is not empty it replaces the built-in text, and the built-in side effects in
		/// SetupText then do not run. iconSprite and customSize override the icon. perkType is used
		/// only by PERK_CHOICE.
		/// </summary>
		public void ShowPopup(POPUP_TYPES aType, string someText = "", Sprite iconSprite = null, PERK_TYPES perkType = PERK_TYPES.BEGGING, float customSize = 0 )
		{

			// A popup is blocked by any of these: another popup, a night event, the minutes from
			// 20:50 to 20:59, the laundrette (except for washing), a moving bus, the bank, an area
			// move, someone talking, the shelter menu, or the pause menu (except for the listed
			// types). The && binds tighter than ||, so the hour and minute test forms one
			// condition.
			if(isShowing ||NightEvent.isShowing ||TimeManager.hours == 20 && TimeManager.minutes >= 50 || (LaundretteMenu.isShowing && aType != POPUP_TYPES.WASHING_CLOTHES && aType != POPUP_TYPES.WASHING_CLOTHES_PREMIUM) ||BusManager.instance.busMoving ||BankMenu.isShowing ||GameManager.theGameManager.movingArea ||Person.someoneIsTalking ||ShelterMenu.isShowing || (PauseMenu.isShowing && aType != POPUP_TYPES.MAIN_MENU_PROMPT && aType != POPUP_TYPES.QUIT && aType != POPUP_TYPES.RESET && aType != POPUP_TYPES.MAGAZINE_REWARD && aType != POPUP_TYPES.SCRATCHCARD && aType != POPUP_TYPES.LIBRARY_BOOK_EFFECT && aType != POPUP_TYPES.STUDY))
			{
				// When the same NO_SHOP or TOILET_CLOSED popup is the current type, a repeated
				// request is dropped rather than queued, so repeated attempts do not stack.
				// theType still holds the last type shown even after it has faded out.
				if(theType == POPUP_TYPES.NO_SHOP && aType == POPUP_TYPES.NO_SHOP || theType == POPUP_TYPES.TOILET_CLOSED && aType == POPUP_TYPES.TOILET_CLOSED)
				{
					return;
				}

				StartCoroutine(QueuePopup(aType,someText,iconSprite,perkType,customSize));
				return;
			}



			// Resets the press guards so the new popup's buttons work, and clears any punch scale
			// the icon kept from the last popup.
			selectionFinished = false;


			finished = false;
			theType = aType;
			theIconImage.transform.localScale = Vector3.one;
			if(aType == POPUP_TYPES.PERK || aType == POPUP_TYPES.PERK_CHOICE)
			{
				// A perk choice uses its own award menu instead of the normal text and buttons. If
				// PerkChooser cannot build a choice, the request is abandoned before isShowing is
				// touched. Otherwise Fade sets the flag during the fade-in.
				if(aType == POPUP_TYPES.PERK_CHOICE)
				{
					perkAwardMenuObject.SetActive(true);
					theBodyText.text = string.Empty;
					theTitleText.text = string.Empty;

					if(!PerkChooser.instance.CreateChoice(perkType))
					{
						finished = true;
						selectionFinished = true;
						perkAwardMenuObject.SetActive(false);
						return;
					}

					MusicManager.theMusicManager.DoPerkSound();

					// Resets the cursor to the system default while the popup is open. WebGL uses
					// Auto and every other platform uses ForceSoftware.
					if (Application.platform == RuntimePlatform.WebGLPlayer) {
						Cursor.SetCursor(null, Vector2.zero, CursorMode.Auto);
					} else {Cursor.SetCursor(null, Vector2.zero, CursorMode.ForceSoftware);}

					DoPunchITween();
					resButton.gameObject.SetActive(false);
					negButton.gameObject.SetActive(false);
					posButton.gameObject.SetActive(false);
					StopCoroutine("Fade");
					StartCoroutine("Fade",true);
					return;
				}
				else
				{
				   MusicManager.theMusicManager.DoPerkSound();
				}
			}
			// The flag is raised before the text is built, so that popups requested from inside
			// SetupText are queued instead of overwriting this one.
			isShowing = true;
			perkAwardMenuObject.SetActive(false);

			SetupUI();
			// An empty string means use the built-in text. This also decides whether SetupText's
			// per-type game effects run, so callers that want those effects must pass no text.
			if(someText != string.Empty)
			{
				SetupText(someText);
			}
			else
			{
				SetupText();
			}

			// Bad news gets the bad fanfare, and rewards get the minor fanfare. Any other type
			// plays no sound here.
			switch(aType)
			{
				case POPUP_TYPES.LOW_HAPPINESS:
				case POPUP_TYPES.WITHDRAWAL_SMOKE:
				case POPUP_TYPES.WITHDRAWAL_DRINK:
				case POPUP_TYPES.STEAL_FAIL:
				case POPUP_TYPES.POLICE_EYE:
				case POPUP_TYPES.BECAME_ADDICTED:
				case POPUP_TYPES.DRUG_WITHDRAWAL:
				case POPUP_TYPES.ADDICTED_SMOKE:
				case POPUP_TYPES.CITY_EVENT_POLICE:
				case POPUP_TYPES.CITY_EVENT_WELFARE:
				case POPUP_TYPES.CITY_EVENT_ANTI_HOMELESS_BENCHES:
				case POPUP_TYPES.CITY_EVENT_WASTE_DISPOSAL:
				case POPUP_TYPES.CITY_EVENT_INFLATION:
				case POPUP_TYPES.CITY_EVENT_TABLOID:
				case POPUP_TYPES.CITY_EVENT_PEST:
				case POPUP_TYPES.CAMP_STEAL_FAIL:
				case POPUP_TYPES.MALADY_ALC_HEADACHES:
				case POPUP_TYPES.MALADY_ALC_TOLERANCE:
				case POPUP_TYPES.MALADY_ALC_LIVER:
				case POPUP_TYPES.MALADY_CIG_STRESS:
				case POPUP_TYPES.MALADY_CIG_APPETITE:
				case POPUP_TYPES.MALADY_CIG_SMOKERSLUNG:
				case POPUP_TYPES.FIRED_AFTER_WARNING:
				case POPUP_TYPES.COLD_WARNING:
				case POPUP_TYPES.ADDICTED_ALC:
				case POPUP_TYPES.SICK:
				case POPUP_TYPES.FIRED:
				case POPUP_TYPES.EXIT:
				case POPUP_TYPES.MALADY_DIRTY_CLOTHES:
				case POPUP_TYPES.MALADY_HAGGARD:
				MusicManager.theMusicManager.DoBadFanfare();
				break;

				case POPUP_TYPES.STEAL_SUCCESS:
				case POPUP_TYPES.CHARITY:
				case POPUP_TYPES.MAGAZINE_REWARD:
				case POPUP_TYPES.DAY_LABOUR_REWARD:
				case POPUP_TYPES.GOT_BILLS_NUMBER:
				case POPUP_TYPES.GOT_MAGGIES_NUMBER:
				case POPUP_TYPES.GOT_JOES_NUMBER:
				case POPUP_TYPES.GOT_DEALERS_NUMBER:
				case POPUP_TYPES.BILL_TEACHING:
				case POPUP_TYPES.JOE_SUPPORT:
				case POPUP_TYPES.CURED:
				case POPUP_TYPES.PARKED_CAR_REWARD:
				MusicManager.theMusicManager.MinorFanfareSFX();
				break;
			}

			if (Application.platform == RuntimePlatform.WebGLPlayer) {
				Cursor.SetCursor(null, Vector2.zero, CursorMode.Auto);
			} else {Cursor.SetCursor(null, Vector2.zero, CursorMode.ForceSoftware);}
			DoPunchITween();
			// START_BONUS hides the normal popup body and shows its own object. Every other type
			// restores the normal body.
			if(theType == POPUP_TYPES.START_BONUS)
			{
				startBonusObject.SetActive(true);
				perkAwardMenuObject.SetActive(false);
				popupObject.SetActive(false);
			}
			else
			{
				startBonusObject.SetActive(false);
				perkAwardMenuObject.SetActive(false);
				popupObject.SetActive(true);
			}

			// An icon passed by the caller replaces whatever SetupText chose. It is sized with the
			// same 42 px and 32 px tiers as at the end of SetupText.
			if(iconSprite != null)
			{
				theIconImage.sprite = iconSprite;
				theIconImage.enabled = true;

				if(theIconImage.sprite.textureRect.width > 42 || theIconImage.sprite.textureRect.height > 42)
				{
					theIconImage.GetComponent<RectTransform>().SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal,theIconImage.sprite.textureRect.width*1f);
					theIconImage.GetComponent<RectTransform>().SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical,theIconImage.sprite.textureRect.height*1f);
				}
				else if(theIconImage.sprite.textureRect.width >= 32 || theIconImage.sprite.textureRect.height >= 32)
				{
					theIconImage.GetComponent<RectTransform>().SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal,(int)(theIconImage.sprite.textureRect.width*1.5f));
					theIconImage.GetComponent<RectTransform>().SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical,(int)(theIconImage.sprite.textureRect.height*1.5f));
				}
				else
				{
					theIconImage.GetComponent<RectTransform>().SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal,theIconImage.sprite.textureRect.width*2.5f);
					theIconImage.GetComponent<RectTransform>().SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical,theIconImage.sprite.textureRect.height*2.5f);
				}
			}

			// Overrides the icon with a square of customSize and lifts it by a third of that size.
			// Example: 60 gives a 60×60 icon placed 20 above iconYPosition. SetupUI puts it back
			// on the next show.
			if(customSize != 0)
			{
				theIconImage.GetComponent<RectTransform>().SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal,customSize);
				theIconImage.GetComponent<RectTransform>().SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical,customSize);
				theIconImage.transform.localPosition = new Vector3(theIconImage.transform.localPosition.x,iconYPosition+(customSize/3),theIconImage.transform.localPosition.z);
			}

			// Fade is started by name, because StopCoroutine with a string only stops coroutines
			// that were started with that string. This lets a new show cancel a fade-out that is
			// still running.
			StopCoroutine("Fade");
			StartCoroutine("Fade",true);
		}


		/// <summary>
		/// Punches the whole popup's scale. FixScalingAfterPunch then cleans up after 0.75 s, in
		/// case the tween leaves the scale off 1.
		/// </summary>
		private void DoPunchITween()
		{
			iTween.PunchScale(gameObject,new Vector3(0.85f,0.85f,0.85f),0.62f);
			StartCoroutine(FixScalingAfterPunch(0.75f));
		}



		/// <summary>
		/// After the delay it stops every iTween on this object. It restores the scale only when
		/// the popup is active and mostly visible (alpha over 0.5), so a popup that is fading out
		/// is left alone.
		/// </summary>
		private IEnumerator FixScalingAfterPunch(float delay)
		{
			yield return new WaitForSeconds(delay);

			iTween.Stop(gameObject);
			if(gameObject.activeInHierarchy && theCanvas.alpha > 0.5f)
			{
				transform.localScale = Vector3.one;
			}
		}

		/// <summary>
		/// Waits one frame at a time until the same blocking test as ShowPopup passes, then calls
		/// ShowPopup again. When several queued requests are released in the same frame, the first
		/// one to run raises isShowing, and each later one is queued again. That is how queued
		/// popups come up one after another.
		/// </summary>
		private IEnumerator QueuePopup(POPUP_TYPES aType, string someText, Sprite iconSprite = null, PERK_TYPES perkType = PERK_TYPES.BEGGING, float customSize = 0)
		{
			// The duplicate check keys on theType, the type current when queuing began. A second
			// wait behind the same bench, trash or other-tramp popup is dropped.
			switch(theType)
			{
				case Popup.POPUP_TYPES.BENCH:
				case Popup.POPUP_TYPES.TRASH:
				case Popup.POPUP_TYPES.OTHER_TRAMP:
					if(queuedTypes.Contains(theType))
					{
						yield break;
					}
				break;
			}

			queuedTypes.Add(theType);
			while(isShowing ||NightEvent.isShowing ||TimeManager.hours == 20 && TimeManager.minutes >= 50 ||
				(LaundretteMenu.isShowing && aType != POPUP_TYPES.WASHING_CLOTHES) ||
				BusManager.instance.busMoving ||
				BankMenu.isShowing ||
				GameManager.theGameManager.movingArea ||
				Person.someoneIsTalking ||
				ShelterMenu.isShowing ||
				(PauseMenu.isShowing && aType != POPUP_TYPES.MAIN_MENU_PROMPT && aType != POPUP_TYPES.QUIT && aType != POPUP_TYPES.RESET && aType != POPUP_TYPES.MAGAZINE_REWARD && aType != POPUP_TYPES.SCRATCHCARD && aType != POPUP_TYPES.LIBRARY_BOOK_EFFECT && aType != POPUP_TYPES.STUDY))
			{
				yield return null;
			}
			// Removes one matching entry, so a later duplicate can be queued again.
			if(queuedTypes.Contains(theType))
			{
				queuedTypes.Remove(theType);
			}

			ShowPopup(aType,someText,iconSprite,perkType,customSize);
		}

		/// <summary>
		/// Closes the popup with a fade. It clears the building's stolen flag, stops the tramp
		/// walking and lifts any slowed or paused time scale back to 1. A sped-up time scale is
		/// left as it is. isShowing stays true until the fade-out finishes.
		/// </summary>
		public void Hide()
		{
            if(BuildingMenu.instance)
            {
                BuildingMenu.instance.hasStolen = false;
            }

			Tramp.theTramp.StopMoving();
			if(Time.timeScale < 1)
			{
				Time.timeScale = 1;
			}
			tutorialCounter = 0;
            StopCoroutine("Fade");
			StartCoroutine("Fade",false);
		}

		/// <summary>
		/// Closes the popup at once without a fade. Unlike Hide it does not stop the tramp, and it
		/// skips the trash illness follow-up that Fade handles.
		/// </summary>
		public void HideFast()
		{
			if(BuildingMenu.instance)
			{
				BuildingMenu.instance.hasStolen = false;
			}
			if(Time.timeScale < 1)
			{
				Time.timeScale = 1;
			}
			tutorialCounter = 0;
			theCanvas.alpha = 0;
			theCanvas.interactable = false;
			theCanvas.blocksRaycasts = false;
			isShowing=false;
		}

		/// <summary>
		/// Fades the canvas alpha toward 1 or 0. Fading in raises isShowing at the start and makes
		/// the popup clickable only once the fade is done. Fading out handles the trash illness
		/// follow-up, resets the root objects and then releases isShowing.
		/// </summary>
		private IEnumerator Fade(bool fadeIn)
		{
			float start = theCanvas.alpha;
			float end = 0;

			if(fadeIn)
			{
				end = 1;
				isShowing = true;
			}

			// t grows by 8 × deltaTime per frame, so at 60 fps it climbs by about 0.133. Once t
			// passes 0.86, after about 7 frames, the alpha snaps to the end value.
			for(float t = 0.0f; t < 1.0f; t += Time.deltaTime*8)
			{
				theCanvas.alpha = Mathf.Lerp(start,end,t);

				if(t > 0.86f)
				{
					theCanvas.alpha = end;
					break;
				}
				yield return null;
			}
			theCanvas.alpha = end;

			if(fadeIn)
			{
				isShowing = true;
				theCanvas.interactable = true;
				theCanvas.blocksRaycasts = true;

				// After a short pause it stops any iTween still running on the popup. This ends
				// the punch that started as the popup opened.
				yield return new WaitForSeconds(0.4f);

				iTween.Stop(gameObject);
			}
			else
			{
				// Only a trash popup whose eat choice made the tramp ill reaches this branch. The
				// tramp says one of four lines.
				if(theType == POPUP_TYPES.TRASH && trampMadeIll)
				{
					string whatToSay = "I don't feel so good...";

					int what = Random.Range(0,4);
					switch(what)
					{
						case 0:
						whatToSay = "Ugh, I shouldn't have eaten that...";
						break;
						case 1:
						whatToSay = "Yuck... that was nasty.";
						break;
						case 2:
						whatToSay = "I think I'm gonna be sick.";
						break;
						case 3:
						whatToSay = "...That gave me a stomach ache.";
						break;
					}

					Tramp.theTramp.saySomething(whatToSay);

					if(Tramp.theTramp.isSick == false)
					{
						// The SICK request runs while isShowing is still true, so it is queued and
						// appears once this coroutine clears the flag below. If the tramp is
						// already sick, happiness drops instead.
						yield return new WaitForSeconds(2);
						Tramp.theTramp.isSick = true;
						ShowPopup(POPUP_TYPES.SICK, string.Empty);
						trampMadeIll = false;
					}
					else
					{
						Tramp.theTramp.changeHappiness(-2,true,1.5f);
					}
				}
				startBonusObject.SetActive(false);
				popupObject.SetActive(true);
				theCanvas.interactable = false;
				theCanvas.blocksRaycasts = false;

				isShowing = false;
			}
		}

		/// <summary>
		/// Restarts the clock by name, so a clock already running is replaced and never runs twice
		/// at once.
		/// </summary>
		void StartClock()
		{
			StopCoroutine("DoClock");
			StartCoroutine("DoClock");
		}

		/// <summary>
		/// Fills the clock for a timed activity. The fill speed is set by divider, which starts at
		/// 26. A job multiplies it by its hours × 2, so the cafe gives 26 × 12 = 312. Study
		/// multiplies it by difficulty / 2: 26 at the base of 2, 39 with ADHD, 13 with FOCUSED and
		/// high happiness. Dividing by the time scale as well keeps the clock's speed roughly
		/// independent of the fast-forward.
		/// </summary>
		IEnumerator DoClock()
		{
			theClock.fillAmount = 0;
			theClock.transform.localScale = Vector3.one;
			float divider = 26f;
			if(theType == POPUP_TYPES.JOB)
			{
				int multiplier = 1;
				switch(JobsMenu.currentJob)
				{
					case JobsMenu.jobTypes.CAFE:
					multiplier = 6;
					break;
					case JobsMenu.jobTypes.CONSTRUCTION:
					multiplier = 5;
					break;
					case JobsMenu.jobTypes.FAST_FOOD:
					multiplier = 4;
					break;
					case JobsMenu.jobTypes.SHOP_ASSISTANT:
					multiplier = 5;
					break;
					case JobsMenu.jobTypes.STREET_CLEANER:
					multiplier = 6;
					break;
				}

				divider *= multiplier*2;

			}
			else if(theType == POPUP_TYPES.STUDY)
			{
				int studyDificulty = 2;
				if(MaladyManager.instance.HasMalady(MaladyTypes.ADHD)){studyDificulty++;}
				if(GameManager.theGameManager.HasPerk(GameManager.thePerks.FOCUSED) && Tramp.theTramp.happiness > 90){studyDificulty--;}
				divider *= studyDificulty;
				divider /= 2.0f;
			}
			// Time.deltaTime is already scaled, so dividing by the truncated time scale cancels
			// the speed-up.
			divider *= (int)Time.timeScale;
			int tickCount = 0;

			for(float t = 0.0f; t < 1.0f; t += Time.deltaTime/divider)
			{
				// Each frame the current fill moves toward 1 by t, so the fill eases out and
				// crosses 0.97 well before t reaches 1.
				theClock.fillAmount = Mathf.Lerp(theClock.fillAmount,1.0f,t);

				float trueFill = theClock.fillAmount;

				// A tick sounds at the start and then once in each band above 0.2, 0.4 and so on.
				// tickCount caps each band at one tick, so there are at most ten, each pitched
				// higher as the fill grows.
				if(trueFill == 0){
					MusicManager.theMusicManager.DoClockTick(0.4f+theClock.fillAmount);
					tickCount++;}
				else if(trueFill > 0.2f&& tickCount < 2){
					MusicManager.theMusicManager.DoClockTick(0.6f+theClock.fillAmount);
					tickCount++;}
				else if(trueFill > 0.4f && tickCount < 3){
				MusicManager.theMusicManager.DoClockTick(0.7f+theClock.fillAmount);
				tickCount++;}
				else if(trueFill > 0.5f && tickCount < 4){

					// At the halfway band, a job has a 31% chance (rolls 0 to 30) of creating a
					// job event.
					if(theType == POPUP_TYPES.JOB && UnityEngine.Random.Range(0,100) < 31)
					{
						string textPos = "YES";
						string textNeg = "NO";
						shouldBeInterrupted = false;
						bool isDouble = false;
						JobsMenu.theJobsMenu.CreateJobEvent();
						switch(JobsMenu.theJobsMenu.currentJobEvent)
						{

							case JOB_EVENT_TYPES.CAFE_BREAK_PLATE:
							break;

							case JOB_EVENT_TYPES.CAFE_LEAVE_EARLY:
							// Leaving the cafe early ends the clock and time skip at once, and
							// marks the pay to be halved.
							StopWorkingEarly();
							break;

							case JOB_EVENT_TYPES.CAFE_TIP:
							break;

							case JOB_EVENT_TYPES.CLEANER_ALREADY_CLEAN:
							break;

							case JOB_EVENT_TYPES.CLEANER_CAN_STEAL:
							shouldBeInterrupted = true;
							break;

							case JOB_EVENT_TYPES.CLEANER_DIRTY_WASH:
							break;

							case JOB_EVENT_TYPES.CONSTRUCT_DROP_TOOLS:
							break;

							case JOB_EVENT_TYPES.CONSTRUCT_INJURED:
							break;

							case JOB_EVENT_TYPES.CONSTRUCT_SAVE_SOMEONE:
							break;

							case JOB_EVENT_TYPES.FASTFOOD_CATCH_STEALING:
							shouldBeInterrupted = true;
							break;

							case JOB_EVENT_TYPES.FASTFOOD_DISCARDED_FOOD_RAID:
							shouldBeInterrupted = true;
							break;

							case JOB_EVENT_TYPES.FASTFOOD_MESSED_UP_ORDER:
							break;

							case JOB_EVENT_TYPES.SHOP_CUSTOMER_STEALING:
							shouldBeInterrupted = true;
							break;

							case JOB_EVENT_TYPES.SHOP_KEEP_THE_CHANGE:
							shouldBeInterrupted = true;
							textPos = "KEEP";
							textNeg = "PUT IN TILL";
							break;

							case JOB_EVENT_TYPES.SHOP_OVERTIME:
							isDouble = true;
							break;
						}


						// Events that do not interrupt get their reward staged now. ResumeButton
						// pays it when the JOB_EVENT popup is dismissed. That popup is requested
						// while the JOB popup is open, so it is queued.
						if(!shouldBeInterrupted)
						{
							JobsMenu.theJobsMenu.SetNonInterruptEventReward();
						}

						if(shouldBeInterrupted)
						{
							PopupInterrupter.instance.Show(JobsMenu.theJobsMenu.currentEventText,textPos,textNeg);
						}
						else
						{
							if(!isDouble)
							{
								ShowPopup(POPUP_TYPES.JOB_EVENT,JobsMenu.theJobsMenu.currentEventText,JobsMenu.theJobsMenu.currentJobEventReward.theIcon);
							}
							else
							{
								ShowPopup(POPUP_TYPES.JOB_EVENT_CHOICE,JobsMenu.theJobsMenu.currentEventText);
							}
						}
					}

				MusicManager.theMusicManager.DoClockTick(0.7f+theClock.fillAmount);tickCount++;}
				else if(trueFill > 0.6f && tickCount < 5){
					MusicManager.theMusicManager.DoClockTick(0.7f+theClock.fillAmount);

					tickCount++;}
				else if(trueFill > 0.7f && tickCount < 6){
					MusicManager.theMusicManager.DoClockTick(0.7f+theClock.fillAmount);

				tickCount++;}
				else if(trueFill > 0.8f && tickCount < 7){
					MusicManager.theMusicManager.DoClockTick(0.7f+theClock.fillAmount);

					tickCount++;}
				else if(trueFill > 0.9f && tickCount < 8){
					MusicManager.theMusicManager.DoClockTick(0.75f+theClock.fillAmount);

					tickCount++;}
				else if(trueFill > 0.93f && tickCount < 9){
					MusicManager.theMusicManager.DoClockTick(0.8f+theClock.fillAmount);

					tickCount++;}
				else if(trueFill > 0.96f && tickCount < 10){
					MusicManager.theMusicManager.DoClockTick(0.9f+theClock.fillAmount);

					tickCount++;}

				// The clock freezes while another piece of UI has set interrupted.
				while(interrupted)
				{
					yield return null;
				}

				// Stops once the eased fill passes 0.97 and shows it as full.
				if(theClock.fillAmount > 0.97f){break;}
				yield return null;
			}
			theClock.fillAmount = 1;
		}

		/// <summary>
		/// Ends a shift early. The clock is stopped and filled, TimeManager stops waiting, and the
		/// next JOB reward text halves its pay.
		/// </summary>
		public void StopWorkingEarly()
		{
			StopCoroutine("DoClock");
			theClock.fillAmount = 1;
			TimeManager.theTimeManager.StopWaitingAndSpeedUp();
			stoppedEarly = true;
		}

		/// <summary>
		/// Shrinks the clock away and resets it, then gives the study reward or shows the money
		/// icon for a job.
		/// </summary>
		IEnumerator ShowReward()
		{
			iTween.ScaleTo(theClock.gameObject,Vector3.zero,0.4f);
			yield return new WaitForSeconds(0.1f);
			theClock.fillAmount = 0;
			theClock.transform.localScale = Vector3.one;

			if(theType == POPUP_TYPES.STUDY)
			{
				MusicManager.theMusicManager.BookSFX();
				// The base is 2 to 4. Happiness under 80, 50 and 30 takes off 1, 2 and 4, and
				// these add up. Reading glasses add 1 or 2. Example: a roll of 3 at happiness 60
				// gives 2. Glasses adding 2 make 4. INSPIRATION adds 2 for 6, which is also the
				// cap.
				int theReward = UnityEngine.Random.Range(2,5);
				if(Tramp.theTramp.happiness < 80)
				{
					theReward--;
				}
				if(Tramp.theTramp.happiness < 50)
				{
					theReward-=2;
				}
				if(Tramp.theTramp.happiness < 30)
				{
					theReward-=4;
				}

				if(InventoryManager.instance.GetItemCount(ITEM_TYPES.READINGGLASSES) > 0)
				{
					theReward += UnityEngine.Random.Range(1,3);
				}

				// Clamped to at least 1 before the bipolar adjustment, and again after it, so a
				// depressive swing cannot reduce study to zero.
				if(theReward <= 0)
				{
					theReward = 1;
				}

				if(MaladyManager.instance.HasMalady(MaladyTypes.BI_POLAR))
				{
					if(Tramp.theTramp.isManic)
					{
						theReward++;
					}
					else
					{
						theReward-=2;
					}
				}

				if(theReward < 1){theReward = 1;}

				if(LibraryMenu.instance.currentBookEffect == BOOK_EFFECTS.INSPIRATION)
				{
					theReward += 2;
				}

				// WELL_READ sets a floor of 3. INSIGHT adds 3 to the first study session of the
				// day. The cap of 6 is applied after both.
				if(GameManager.theGameManager.HasPerk(GameManager.thePerks.WELL_READ) && theReward < 3)
				{
					theReward = 3;
				}

				if(!GameManager.theGameManager.hasStudiedToday && GameManager.theGameManager.HasPerk(GameManager.thePerks.INSIGHT))
				{
					theReward += 3;
				}


				if(theReward > 6)
				{
					theReward = 6;
				}

				bool lostInBook = false;
				// HYPER_FOCUS gives a 40% chance (value above 0.6) of the lost-in-study result.
				if(GameManager.theGameManager.HasPerk(GameManager.thePerks.HYPER_FOCUS) && UnityEngine.Random.value > 0.6f){lostInBook = true;}

				// Study is applied before the message branches. They choose only the text and the
				// number of icons: under 3 one icon, 3 to 4 two icons, and 5 to 6 three icons plus
				// 1 happiness.
				Tramp.theTramp.changeStudy(theReward);

				if(theType == POPUP_TYPES.STUDY && lostInBook)
				{
					GameManager.theGameManager.ShowRewardIcon(RewardPopIcon.RewardType.STUDY);
					GameManager.theGameManager.ShowRewardIcon(RewardPopIcon.RewardType.STUDY);
					GameManager.theGameManager.ShowRewardIcon(RewardPopIcon.RewardType.STUDY);
					GameManager.theGameManager.ShowRewardIcon(RewardPopIcon.RewardType.STUDY);
					GameManager.theGameManager.ShowRewardIcon(RewardPopIcon.RewardType.STUDY);
					theReward += 3;
					theBodyText.text = "You got lost in your studies and learned a great deal!";
				}

				else if(theType == POPUP_TYPES.STUDY && theReward < 3)
				{
					GameManager.theGameManager.ShowRewardIcon(RewardPopIcon.RewardType.STUDY);
					theBodyText.text = "You didn't concentrate very well while studying.";
				}
				else if(theType == POPUP_TYPES.STUDY && theReward < 5)
				{
					GameManager.theGameManager.ShowRewardIcon(RewardPopIcon.RewardType.STUDY);
					GameManager.theGameManager.ShowRewardIcon(RewardPopIcon.RewardType.STUDY);
					theBodyText.text = "You studied for awhile.";
				}
				else if(theType == POPUP_TYPES.STUDY)
				{
					GameManager.theGameManager.ShowRewardIcon(RewardPopIcon.RewardType.STUDY);
					GameManager.theGameManager.ShowRewardIcon(RewardPopIcon.RewardType.STUDY);
					GameManager.theGameManager.ShowRewardIcon(RewardPopIcon.RewardType.STUDY);
					Tramp.theTramp.changeHappiness(1,false,0);
					theBodyText.text = "You kept your head down and learned a lot!";
				}

				if(theType == POPUP_TYPES.STUDY)
				{
				// Refreshes every study bar that exists, so the new study total shows wherever it
				// is displayed.
				if(LibraryMenu.isShowing)
				{
					LibraryMenu.instance.theStudyBar.SetScale();
					LibraryMenu.instance.UpdateSpeech();
					LibraryMenu.instance.SetCanUse();
				}

				if(JobsMenu.theJobsMenu)
				{
				JobsMenu.theJobsMenu.theStudyBar.SetScale();
				}
				if(StudyBar.theBar)
				{
				StudyBar.theBar.SetScale();
				}
				}
			}

			if(theType == POPUP_TYPES.JOB)
			{
				// A job shows only the money icon here. ResumeButton pays the actual wage.
				GameManager.theGameManager.ShowRewardIcon(RewardPopIcon.RewardType.MONEY);
			}
		}

		/// <summary>
		/// Restarts ShowReward by name, so rewards from two quick calls never run at the same time.
		/// </summary>
		public void DoRewardIcon()
		{
			StopCoroutine("ShowReward");
			StartCoroutine("ShowReward");
		}

		/// <summary>
		/// Lays the tramp on the bench. It remembers where the tramp stood, places it at the
		/// bench's x at a fixed height and depth, blocks movement, plays the sleep animation and
		/// fast-forwards time.
		/// </summary>
		void BenchLay()
		{
			Tramp.theTramp.ToggleBenchCanvas(true);
			Tramp.theTramp.isOnBench = true;
			TimeManager.theTimeManager.FastForwardTime();
			Tramp.theTramp.previousBenchPosition = Tramp.theTramp.transform.position;
			Vector3 tramPosition = thePositionObject.transform.position;
			Vector3 adjustedPos = new Vector3(tramPosition.x,-2.2f,-1.6f);
			Tramp.theTramp.canMove = false;
			Tramp.theTramp.isMoving = false;
			GameManager.theGameManager.TogglePauseOff();
			Tramp.theTramp.transform.position = adjustedPos;
			Tramp.theTramp.theAnimator.switchAnim(TheAnimator.animStates.STATE_SLEEP);

			Tramp.theTramp.StopStuffFast();

			Tramp.theTramp.isOnBench = true;

			// Sleeping in the rain with a sign but no umbrella marks the sign as ruined.
			// BENCH_REWARD then shows SIGN_DESTROYED and clears the flag.
			if(TimeManager.isRaining && InventoryManager.instance.GetItemCount(ITEM_TYPES.BEGGING_SIGN) > 0 && InventoryManager.instance.GetItemCount(ITEM_TYPES.UMBRELLA) < 1)
			{
				Tramp.theTramp.beggingSignDestroyed = true;
			}
		}

		/// <summary>
		/// Rolls the result of a trash search. The chance of finding anything is trmpItemCheck (0
		/// to 99, plus 10 with a litter picker) against 62 plus adjustments. Below that line, the
		/// search finds nothing. Otherwise a hungry tramp is offered food to eat. A tramp that is
		/// not hungry draws from a loot table.
		/// </summary>
		void trashMessage()
		{
			Tramp.theTramp.searchedTrashToday = true;
			// JUNKER gives a 40% chance of 1 to 4 scrap, reduced until the bag can hold it.
			if(GameManager.theGameManager.HasPerk(GameManager.thePerks.JUNKER) && UnityEngine.Random.Range(0,10) < 4)
			{
				int junkReward = UnityEngine.Random.Range(1,5);
				while(!InventoryManager.instance.CanAddScrap(junkReward))
				{
					junkReward--;
				}

				InventoryManager.instance.AddItemToInventory(ITEM_TYPES.TRASH,junkReward);
			}

			// RUMMAGER finds £0.25 to £0.90 on rolls of 94 to 99, about 6%.
			if(GameManager.theGameManager.HasPerk(GameManager.thePerks.RUMMAGER) && UnityEngine.Random.Range(0,100) > 93)
			{
				float foundMoney = UnityEngine.Random.Range(0.25f,0.90f);
				Tramp.theTramp.giveCash(foundMoney);
				FloatingTextManager.instance.CreateFloatingText("£"+foundMoney.ToString("F2"), Tramp.theTramp.transform.position, 1.8f);
				theIconImage.sprite = cashUpSprite;
				theIconImage.enabled = true;
				theIconImage.gameObject.SetActive(true);
			}

			int trmpItemCheck = UnityEngine.Random.Range(0,100);
			int trmpMessageCheck = UnityEngine.Random.Range(0,100);

			GameManager.theGameManager.totalTrashUseCount++;
			PerkManager.instance.IncreaseScavenging(UnityEngine.Random.Range(1,3));

			theTitleText.text = "TRASH";
			int changeValue = 0;
			// Waste disposal above level 1 raises the threshold by 15, and DUMPSTER_DIVER and
			// SCOURER lower it by 7 and 10. Example: a roll of 55 with a litter picker becomes 65,
			// which beats 62 and finds something. With waste disposal the threshold is 77, so the
			// same roll finds nothing.
			if(GovEvent.instance && GovEvent.instance.GetEventLevel(GovEvent.TYPE.WASTE_DISPOSAL) > 1)
			{
				changeValue += 15;
			}
			if(InventoryManager.instance.GetItemCount(ITEM_TYPES.LITTER_PICKER) > 0)
			{
				trmpItemCheck += 10;
			}
			if(GameManager.theGameManager.HasPerk(GameManager.thePerks.DUMPSTER_DIVER))
			{
				changeValue -= 7;
			}
			if(GameManager.theGameManager.HasPerk(GameManager.thePerks.SCOURER))
			{
				changeValue -= 10;
			}

			if(trmpItemCheck < 62+changeValue)
			{
				if(trmpMessageCheck < 20)
				{
					theBodyText.text = "Nothing here. Just trash.";
				}
				else if(trmpMessageCheck < 40)
				{
					theBodyText.text = "No food in here this time.\n\nGuess I'll check tomorrow.";
				}
				else if(trmpMessageCheck < 60 && Tramp.theTramp.hygiene < 50)
				{
					theBodyText.text = "Nothing but rubbish.\n\nMan, this is starting to make me stink...";
				}
				else
				{
					theBodyText.text ="Ugh, there's nothing in here.";
				}

				this.resButton.GetComponentInChildren<Text>().text = "Ok";
				resButton.gameObject.SetActive(true);

				posButton.gameObject.SetActive(false);
				negButton.gameObject.SetActive(false);
			}
			else if(Tramp.theTramp.hunger < 80)
			{
				if(trmpMessageCheck < 20)
				{
					theBodyText.text = "Hm, found half a sandwich.\n\nShould I really eat this...?";
				}
				else if(trmpMessageCheck < 40)
				{
					theBodyText.text = "Some Pizza crusts. They're a bit stale...\n\nI don't know about eating this.";
				}
				else if(trmpMessageCheck < 60)
				{
					theBodyText.text = "Hmm, found a whole sausage roll!\n\nOh, the packet's open. But, I'm hungry...\n\nShould I eat this?";
				}
				else
				{
					theBodyText.text = "It's an apple with a bite out of it.\n\nI'm really not sure about eating it though.";
				}

				// This roll decides whether eating makes the tramp ill. MORSEL_MASTER reveals only
				// a hint: above 70 safe, above 20 maybe, otherwise nasty. TrashYes applies the
				// real threshold of 29.
				sickChance = UnityEngine.Random.Range(0,100);

				if(GameManager.theGameManager.HasPerk(GameManager.thePerks.MORSEL_MASTER))
				{
					if(sickChance > 70)
					{
						theBodyText.text += "\n\nThis is probably safe.";
					}
					else if(sickChance > 20)
					{
						theBodyText.text += "\n\nHmm, maybe it's ok...?";
					}
					else
					{
						theBodyText.text += "\n\nThis looks nasty.";
					}
				}

				posButton.gameObject.SetActive(true);

				int howMuch = 1;
				// SCROUNGER gives a 60% chance of doubling beer, cigarettes, change and
				// scratchcards.
				if(GameManager.theGameManager.HasPerk(GameManager.thePerks.SCROUNGER) && UnityEngine.Random.Range(0,10) < 6)
				{
					howMuch += 1;
				}

				// A roll above 90, possible only with a litter picker, replaces the food offer
				// with an extra find and an OK button. messageCheck picks it: under 10 beer, under
				// 20 change, under 50 food, under 60 cigarettes, under 70 a scratchcard if
				// unlocked, otherwise scrap.
				if(trmpItemCheck > 90)
				{
					if(trmpMessageCheck < 10)
					{
						theBodyText.text = "Not much in here...\n\nBut there's an unopened bottle of beer!";
						// With schizophrenia there is a 40% chance the find is refused as a trap,
						// and nothing is added.
						if(MaladyManager.instance.HasMalady(MaladyTypes.SCHIZOPHRENIA) && UnityEngine.Random.value > 0.6f)
						{
							theBodyText.text += "\n\nI bet they put this here. A trap? Could be poisoned... Better not risk it.";
						}
						else
						{
							InventoryManager.instance.AddItemToInventory(ITEM_TYPES.BEER,howMuch);
							theIconImage.sprite = InventoryManager.instance.GetSpriteForItem(ITEM_TYPES.BEER);
							theIconImage.enabled = true;
							theIconImage.gameObject.SetActive(true);
						}
					}
					else if(trmpMessageCheck < 20)
					{
						theBodyText.text = "Bah, nothing again...\n\nBut wait, there's some dropped change near the trashcan!";
						if(MaladyManager.instance.HasMalady(MaladyTypes.SCHIZOPHRENIA) && UnityEngine.Random.value > 0.6f)
						{
							theBodyText.text += "\n\nThey put this here to lure me in. Bah, I'm not falling for it.";
						}
						else
						{
							Tramp.theTramp.giveCash(UnityEngine.Random.Range(0.2f,0.60f)*howMuch);
							theIconImage.sprite = cashUpSprite;
						}
					}
					else if(trmpMessageCheck < 50)
					{
						ITEM_TYPES foodIcon1 = InventoryManager.instance.GetRandomFoodReward();
						string foodName = InventoryManager.instance.GetItemName(foodIcon1);
						theBodyText.text = "What luck, you found an unspoiled "+foodName+"!";

						if(MaladyManager.instance.HasMalady(MaladyTypes.SCHIZOPHRENIA) && UnityEngine.Random.value > 0.6f)
						{
							theBodyText.text += "\n\nI bet they put this here. A trap? Could be poisoned... Better not risk it.";
						}
						else
						{
							theIconImage.sprite = InventoryManager.instance.GetSpriteForItem(foodIcon1);
							theIconImage.enabled = true;
							theIconImage.gameObject.SetActive(true);
							InventoryManager.instance.AddItemToInventory(foodIcon1,1);
						}


					}
					else if(trmpMessageCheck < 60)
					{
						theBodyText.text = "Nothing in here, but there's an unused pack of cigarettes!";
						InventoryManager.instance.AddItemToInventory(ITEM_TYPES.CIGARETTES,howMuch);
						theIconImage.sprite = InventoryManager.instance.GetSpriteForItem(ITEM_TYPES.CIGARETTES);
						theIconImage.enabled = true;
						theIconImage.gameObject.SetActive(true);
					}
					else if(trmpMessageCheck < 70 && ProgressionManager.instance.IsItemUnlocked(ITEM_TYPES.SCRATCHCARD))
					{
						GameManager.theGameManager.foundScratchcardCount++;
						theBodyText.text = "No luck this time.\n\nOh, but there's an unused scratchcard in here!";

						InventoryManager.instance.AddItemToInventory(ITEM_TYPES.SCRATCHCARD,howMuch);
						theIconImage.sprite = InventoryManager.instance.GetSpriteForItem(ITEM_TYPES.SCRATCHCARD);
						theIconImage.enabled = true;
						theIconImage.gameObject.SetActive(true);

					}
					else
					{
						theBodyText.text = "No food or anything...\n\nBut at least there's some scrap in here you can trade in and recycle.\n\nYou put the scrap in your bag.";
						int randomAmount = UnityEngine.Random.Range(2,5)+howMuch;

						// Scrap shrinks until it fits or reaches 0. At 0 the text says the bag is
						// full.
						while(!InventoryManager.instance.CanAddScrap(randomAmount) && randomAmount > 0)
						{
							randomAmount--;
						}

						if(randomAmount < 1)
						{
							theBodyText.text = "No food or anything...\n\nBut at least there's some scrap in here you can trade in and recycle.\n\nIt's a shame that you can't carry anymore.";
						}

						InventoryManager.instance.AddItemToInventory(ITEM_TYPES.TRASH,randomAmount);
						theIconImage.sprite = InventoryManager.instance.GetSpriteForItem(ITEM_TYPES.TRASH);
						theIconImage.enabled = true;
						theIconImage.gameObject.SetActive(true);
					}

					resButton.GetComponentInChildren<Text>().text = "Ok";
					resButton.gameObject.SetActive(true);

					posButton.gameObject.SetActive(false);
					negButton.gameObject.SetActive(false);
				}

				// The Eat and Leave labels are set whichever branch ran above.
				negButton.GetComponentInChildren<Text>().text = "Leave it";
				posButton.GetComponentInChildren<Text>().text = "Eat it";
			}
			else
			{
				// The tramp is not hungry, so it draws from the loot table. messageCheck 0 to 45
				// gives nothing (46%), then magazine 5%, beer 4%, change 5%, food 15%, cigarettes
				// 5%, scratchcard 8% if unlocked, and scrap for the rest (12%, or 20% while
				// scratchcards are locked).
				posButton.gameObject.SetActive(true);

				int howMuch = 1;
				if(GameManager.theGameManager.HasPerk(GameManager.thePerks.SCROUNGER) && UnityEngine.Random.Range(0,10) < 6)
				{
					howMuch += 1;
				}

				if(trmpMessageCheck < 20)
				{
					theBodyText.text = "Nothing here. Just trash.";
				}
				else if(trmpMessageCheck < 46)
				{
					theBodyText.text = "No food in here this time.\n\nGuess I'll check tomorrow.";
				}
				else if(trmpMessageCheck < 51)
				{
					theBodyText.text = "It's an old magazine!\n\nYou place it in your bag.";

					InventoryManager.instance.AddItemToInventory(ITEM_TYPES.MAGAZINE,1);
					theIconImage.sprite = InventoryManager.instance.GetSpriteForItem(ITEM_TYPES.MAGAZINE);
					theIconImage.enabled = true;
					theIconImage.gameObject.SetActive(true);
				}
				else if(trmpMessageCheck < 55)
				{
					theBodyText.text = "Not much in here...\n\nBut there's an unopened bottle of beer!";
					if(MaladyManager.instance.HasMalady(MaladyTypes.SCHIZOPHRENIA) && UnityEngine.Random.value > 0.6f)
					{
						theBodyText.text += "\n\nI bet they put this here. A trap? Could be poisoned... Better not risk it.";
					}
					else
					{
					InventoryManager.instance.AddItemToInventory(ITEM_TYPES.BEER,howMuch);
					theIconImage.sprite = InventoryManager.instance.GetSpriteForItem(ITEM_TYPES.BEER);
					theIconImage.enabled = true;
					theIconImage.gameObject.SetActive(true);
					}
				}
				else if(trmpMessageCheck < 60)
				{
					theBodyText.text = "Bah, nothing again...\n\nBut wait, there's some dropped change near the trashcan!";
					if(MaladyManager.instance.HasMalady(MaladyTypes.SCHIZOPHRENIA) && UnityEngine.Random.value > 0.6f)
					{
						theBodyText.text += "\n\nThey put this here to lure me in. Bah, I'm not falling for it.";
					}
					else
					{
					Tramp.theTramp.giveCash(UnityEngine.Random.Range(0.2f,0.60f)*howMuch);
					}
				}
				else if(trmpMessageCheck < 75)
				{
					ITEM_TYPES foodIcon1 = InventoryManager.instance.GetRandomFoodReward();
					string foodName = InventoryManager.instance.GetItemName(foodIcon1);
					theBodyText.text = "What luck, you found an unspoiled "+foodName+"!";

					if(MaladyManager.instance.HasMalady(MaladyTypes.SCHIZOPHRENIA) && UnityEngine.Random.value > 0.6f)
					{
						theBodyText.text += "\n\nI bet they put this here. A trap? Could be poisoned... Better not risk it.";
					}
					else
					{
					theIconImage.sprite = InventoryManager.instance.GetSpriteForItem(foodIcon1);
					theIconImage.enabled = true;
					theIconImage.gameObject.SetActive(true);
					InventoryManager.instance.AddItemToInventory(foodIcon1,1);
					}
				}
				else if(trmpMessageCheck < 80)
				{
					theBodyText.text = "Nothing in here, but there's an unused pack of cigarettes!";
					InventoryManager.instance.AddItemToInventory(ITEM_TYPES.CIGARETTES,howMuch);
					theIconImage.sprite = InventoryManager.instance.GetSpriteForItem(ITEM_TYPES.CIGARETTES);
					theIconImage.enabled = true;
					theIconImage.gameObject.SetActive(true);
				}
				else if(trmpMessageCheck < 88 && ProgressionManager.instance.IsItemUnlocked(ITEM_TYPES.SCRATCHCARD))
				{
					GameManager.theGameManager.foundScratchcardCount++;
					theBodyText.text = "No luck this time.\n\nOh, but there's an unused scratchcard in here!";

					InventoryManager.instance.AddItemToInventory(ITEM_TYPES.SCRATCHCARD,howMuch);
					theIconImage.sprite = InventoryManager.instance.GetSpriteForItem(ITEM_TYPES.SCRATCHCARD);
					theIconImage.enabled = true;
					theIconImage.gameObject.SetActive(true);
				}
				else
				{
					theBodyText.text = "No food or anything...\n\nBut at least there's some scrap in here you can trade in and recycle.\n\nYou put the scrap in your bag.";
					int randomAmount = UnityEngine.Random.Range(2,5)+howMuch;

					while(!InventoryManager.instance.CanAddScrap(randomAmount) && randomAmount > 0)
					{
						randomAmount--;
					}

					if(randomAmount < 1)
					{
						theBodyText.text = "No food or anything...\n\nBut at least there's some scrap in here you can trade in and recycle.\n\nIt's a shame that you can't carry anymore.";
					}

					InventoryManager.instance.AddItemToInventory(ITEM_TYPES.TRASH,randomAmount);

					theIconImage.sprite = InventoryManager.instance.GetSpriteForItem(ITEM_TYPES.TRASH);
					theIconImage.enabled = true;
					theIconImage.gameObject.SetActive(true);
				}

				this.resButton.GetComponentInChildren<Text>().text = "Ok";
				resButton.gameObject.SetActive(true);

				posButton.gameObject.SetActive(false);
				negButton.gameObject.SetActive(false);
			}

			if(theIconImage.enabled && theIconImage.sprite != null)
			{
				theIconImage.GetComponent<RectTransform>().SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal,theIconImage.sprite.textureRect.width*2);
				theIconImage.GetComponent<RectTransform>().SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical,theIconImage.sprite.textureRect.height*2);
			}
		}

		/// <summary>
		/// Handles eating the food from the trash. Hunger rises by 23 to 33, or 24 to 49 with
		/// FORAGER, and scavenging progress by 4 to 8. The sickChance from trashMessage is then
		/// checked. Example: a roll of 25 makes the tramp ill. STRONG_STOMACH turns it into 43,
		/// which is safe, and an existing illness takes off 7.
		/// </summary>
		void TrashYes()
		{
			int trmpItemCheck = UnityEngine.Random.Range(0,100);

			GameManager.theGameManager.trashUseCount++;
			PerkManager.instance.IncreaseScavenging(UnityEngine.Random.Range(4,9));

			if(GameManager.theGameManager.HasPerk(GameManager.thePerks.FORAGER))
			{
				Tramp.theTramp.changeHunger(UnityEngine.Random.Range(24,50));
			}
			else
			{
				Tramp.theTramp.changeHunger(UnityEngine.Random.Range(23,34));
			}

			if(GameManager.theGameManager.HasPerk(GameManager.thePerks.STRONG_STOMACH))
			{
				sickChance += 18;
			}

			if(Tramp.theTramp.isSick){sickChance -= 7;}


			// Pills block illness without being used up. Vitamins cancel one illness and are used
			// up. Otherwise trampMadeIll is set, and Fade acts on it when the popup closes.
			if(sickChance < 29 && Tramp.theTramp.takenPills == false)
			{
				if(Tramp.theTramp.takenVitamins){Tramp.theTramp.takenVitamins = false;}
				else
				{
				trampMadeIll = true;
				}
			}
		}

		/// <summary>
		/// Applies the yes choice for prompt types, then hides the popup. The day labour prompt
		/// closes instantly instead, and TUTORIAL moves to its next page without closing.
		/// </summary>
		public void YesButton()
		{
			if(selectionFinished && theType != POPUP_TYPES.TUTORIAL){return;}
			selectionFinished = true;
			MusicManager.theMusicManager.Click();

			switch(theType)
			{
				case POPUP_TYPES.BENCH:
				BenchLay();
				break;


				case POPUP_TYPES.DRUG_DEALER:

				// The radio is traded first. Paying £7 is attempted only without a radio, and with
				// less than £7 the popup just closes with nothing gained.
				if(InventoryManager.instance.GetItemCount(ITEM_TYPES.RADIO) > 0)
				{
					InventoryManager.instance.AddItemToInventory(ITEM_TYPES.DRUGS,1);
					InventoryManager.instance.RemoveItemFromInventory(ITEM_TYPES.RADIO,1);
				}
				else
				{
					if(Tramp.cashAmount >= 7)
					{
						Tramp.theTramp.giveCash(-7);
						InventoryManager.instance.AddItemToInventory(ITEM_TYPES.DRUGS,1);
					}
				}
				break;

				case POPUP_TYPES.PARKED_CAR_PROMPT:
				ParkedCarMenu.instance.StartBreakIn();
				break;

				case POPUP_TYPES.BUS_NEW_AREA:
				BusManager.instance.StartBus(BusManager.destinations.NEW_AREA);
				break;

				case POPUP_TYPES.MAIN_MENU_PROMPT:
				// Restores normal time, stops the music and GameManager's coroutines, and loads
				// scene 0.
				Time.timeScale = 1;
				MusicManager.theMusicManager.StopMusic(true);
				GameManager.theGameManager.StopAllCoroutines();
				SceneManager.LoadScene(0);
				break;

				case POPUP_TYPES.OTHER_TRAMP:
				currentOtherTramp.GiveCash();
				break;

				case POPUP_TYPES.DAY_LABOUR_PROMPT:
				DayLabourManager.instance.StartWaiting();
				HideFast();
				return;

				case POPUP_TYPES.QUIT:
				// Saves the game and flushes PlayerPrefs before quitting, so progress is kept.
				Time.timeScale = 1;
				GameManager.theGameManager.saveGame();
				PlayerPrefs.Save();
				Application.Quit();
				break;

				case POPUP_TYPES.TRASH:
				TrashYes();
				break;

				case POPUP_TYPES.RESET:
				Time.timeScale = 1;
				// Wipes everything through BigReset and reloads scene 0.
				GameManager.theGameManager.BigReset();
				SceneManager.LoadScene(0);
				break;

				case POPUP_TYPES.TUTORIAL:
				DoNextTutorial();
				return;

				case POPUP_TYPES.EXIT:

				break;
			}

			Hide();
		}

		/// <summary>
		/// Handles the no choice. It has no press guard, so it also works on a tutorial page
		/// ("Enough") and on the other-tramp popup, where it starts a talk.
		/// </summary>
		public void NoButton()
		{
			MusicManager.theMusicManager.Click();

			if(theType == POPUP_TYPES.TUTORIAL)
			{
				TutorialManager.instance.NoTutorial();
			}
			if(theType == POPUP_TYPES.OTHER_TRAMP)
			{
				// A named character the player has already met opens a regular conversation
				// through TalkManager. Anyone else uses the tramp's own Talk.
				if(currentOtherTramp.characterType == TRAMP_TYPES.BILL && StoryManager.instance.metBill)
				{
					TalkManager.instance.InitiateTalk(TalkZoomTypes.NO_ZOOM,currentOtherTramp.characterType,CONVERSATION_TYPES.REGULAR);
				}
				else if(currentOtherTramp.characterType == TRAMP_TYPES.MAGGIE && StoryManager.instance.metMaggie)
				{
					TalkManager.instance.InitiateTalk(TalkZoomTypes.NO_ZOOM,currentOtherTramp.characterType,CONVERSATION_TYPES.REGULAR);
				}
				else if(currentOtherTramp.characterType == TRAMP_TYPES.JOE && StoryManager.instance.metJoe)
				{
					TalkManager.instance.InitiateTalk(TalkZoomTypes.NO_ZOOM,currentOtherTramp.characterType,CONVERSATION_TYPES.REGULAR);
				}
				else
				{
					currentOtherTramp.Talk(false);
				}
			}
			Hide();
		}

		/// <summary>
		/// Handles the single OK button and all effects applied on dismissal. Repeated presses are
		/// ignored once finished or selectionFinished is set, except during the tutorial.
		/// </summary>
		public void ResumeButton()
		{
			if((finished || selectionFinished) && theType != POPUP_TYPES.TUTORIAL){return;}
			selectionFinished = true;
			MusicManager.theMusicManager.Click();

			if(theType == POPUP_TYPES.NO_SHOP || theType == POPUP_TYPES.TOILET_CLOSED)
			{
				Tramp.theTramp.DoZoom(false);
			}

			if(theType == POPUP_TYPES.JOB)
			{
				// The OK button does nothing while time is still sped up. selectionFinished is
				// already set by then, so later presses are ignored until the next ShowPopup.
				if(Time.timeScale > 1){return;}

				float multiplier = 1;
				if(JobsMenu.theJobsMenu && JobsMenu.theJobsMenu.currentWorkBuffs.Contains(WORK_BUFFS.PAY_RISE)){multiplier = 1.15f;}

				if(GameManager.theGameManager.HasPerk(GameManager.thePerks.WORKETHICS))
				{
					multiplier += 0.1f;
				}

				// Pays hours × hourly rate × multiplier, the same hour counts DoClock uses.
				// Example: construction pays 5 × 4.25 = £21.25. With a pay rise (1.15) plus
				// WORKETHICS (0.1), the multiplier is 1.25 and the pay £26.56.
				switch(JobsMenu.currentJob)
				{
					case JobsMenu.jobTypes.CONSTRUCTION:
					Tramp.theTramp.giveCash(5*(4.25f*multiplier));
					break;
					case JobsMenu.jobTypes.CAFE:
					Tramp.theTramp.giveCash(6*(3f*multiplier));
					break;
					case JobsMenu.jobTypes.SHOP_ASSISTANT:
					Tramp.theTramp.giveCash(5*(3.25f*multiplier));
					break;
					case JobsMenu.jobTypes.FAST_FOOD:
					Tramp.theTramp.giveCash(4*(2.75f*multiplier));
					break;
					case JobsMenu.jobTypes.STREET_CLEANER:
					Tramp.theTramp.giveCash(6*(2.25f*multiplier));
					break;
				}

				// With autism there is an 18% chance per shift of a sensory overload. It counts as
				// a work warning, and its popup is queued behind this one.
				if(MaladyManager.instance.HasMalady(MaladyTypes.AUTISM) && UnityEngine.Random.value < 0.18f)
				{
					ShowPopup(POPUP_TYPES.SENSORY_OVERLOAD_JOB, string.Empty);
					GameManager.theGameManager.workWarningsRecieved++;
					JobsMenu.theJobsMenu.CheckJobWarnings();
				}

				// Overtime is used up here. Time waits four more hours and a new JOB popup is
				// queued to follow this one.
				if(Tramp.hasJob && JobsMenu.theJobsMenu.willWorkOvertime)
				{
					JobsMenu.theJobsMenu.willWorkOvertime = false;
					TimeManager.theTimeManager.WaitToHour((int)TimeManager.hours+4);
					thePopup.ShowPopup(POPUP_TYPES.JOB, string.Empty);
				}
			}

			if(theType == POPUP_TYPES.JOB_EVENT)
			{
				GiveNonInterruptJobEventReward();
			}

			if(theType == POPUP_TYPES.WITHDRAWAL_DRINK)
			{
				// Counselling halves withdrawal, -8 instead of -16 for drink and -5 instead of -10
				// for smoking, and is used up.
				if(GameManager.theGameManager.addictionCounsellingActive)
				{
					GameManager.theGameManager.addictionCounsellingActive = false;
					Tramp.theTramp.changeHappiness(-8,false,0);
				}
				else
				{
					Tramp.theTramp.changeHappiness(-16,false,0);
				}
			}
			if(theType == POPUP_TYPES.WITHDRAWAL_SMOKE)
			{
				if(GameManager.theGameManager.addictionCounsellingActive)
				{
					GameManager.theGameManager.addictionCounsellingActive = false;
					Tramp.theTramp.changeHappiness(-5,false,0);
				}
				else
				{
					Tramp.theTramp.changeHappiness(-10,false,0);
				}
			}
			// Being fired costs 3 to 5 happiness, clears the job and deletes the saved job key, so
			// the job is not restored on load.
			if(theType == POPUP_TYPES.FIRED || theType == POPUP_TYPES.FIRED_AFTER_WARNING)
			{
				Tramp.theTramp.changeHappiness(-Random.Range(3,6),false,0);
				Tramp.hasJob = false;
				PlayerPrefs.DeleteKey("jobType");
				JobsMenu.isFired = true;
			}
			// The teaching reward resets the helped-others counter, awards a new level in the
			// category chosen in SetupText, and saves.
			if(theType == POPUP_TYPES.BILL_TEACHING)
			{
				GameManager.theGameManager.timesHelpedOtherHomeless = 0;
				PerkManager.instance.AwardPointsForNewLevel(currentTeachingType);
				GameManager.theGameManager.saveGame();
			}

			if(theType == POPUP_TYPES.TUTORIAL)
			{
				DoNextTutorial();
				return;
			}
			finished = true;
			Hide();
		}

		/// <summary>
		/// Pays the job event reward that DoClock staged. DISGUSTING costs 30 hygiene and applies
		/// the amount as happiness. Amounts used for happiness are truncated to int.
		/// </summary>
		void GiveNonInterruptJobEventReward()
		{
			switch(JobsMenu.theJobsMenu.currentJobEventReward.rewardType)
			{
				case JOB_EVENT_REWARDS.CASH:
				Tramp.theTramp.giveCash(JobsMenu.theJobsMenu.currentJobEventReward.amount);
				break;
				case JOB_EVENT_REWARDS.DISGUSTING:
				Tramp.theTramp.changeHygiene(-30);
				Tramp.theTramp.changeHappiness((int)JobsMenu.theJobsMenu.currentJobEventReward.amount,false,0);
				break;
				case JOB_EVENT_REWARDS.HAPPINESS:
				Tramp.theTramp.changeHappiness((int)JobsMenu.theJobsMenu.currentJobEventReward.amount,false,0);
				break;
				case JOB_EVENT_REWARDS.INJURY:
				MaladyManager.instance.AddMalady(MaladyTypes.INJURED);
				Tramp.theTramp.changeHappiness(-1,false,0);
				break;
			}
		}

		/// <summary>
		/// Steps through the tutorial. The first page comes from YesButton on the TUTORIAL prompt,
		/// and each Next advances one page. Page 5 swaps to a single Thanks button. Pressing it
		/// calls this with the counter at 6, which starts the tutorial proper and closes the popup.
		/// </summary>
		void DoNextTutorial()
		{
			if(tutorialCounter == 6)
			{
				tutorialCounter = 0;

				TutorialManager.instance.YesTutorial();
				Hide();
				return;
			}

			theTitleText.text = "Tutorial";
			this.negButton.GetComponentInChildren<Text>().text = "Enough";
			this.posButton.GetComponentInChildren<Text>().text = "Next";

			// Every page starts from a 28×72 icon, then sets the width and sometimes the height to
			// fit its own sprite.
			theIconImage.GetComponent<RectTransform>().SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal,28);
			theIconImage.GetComponent<RectTransform>().SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical,72);

			switch(tutorialCounter)
			{
				case 0:
				theBodyText.text = "First off, ya need to know where to get food. Shops are best, but there's other ways of gettin' fed...";
				theIconImage.sprite = shopSprite;
				theIconImage.rectTransform.SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal,90);
				theIconImage.enabled = true;
				break;
				case 1:
				theBodyText.text = "Second, 'n this is important, always find a shelter before night. Ya don't wanna be stuck out here in the cold... But be careful, sometimes there's bad people in there.";
				theIconImage.sprite = shelterSprite;
				theIconImage.rectTransform.SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal,90);
				theIconImage.enabled = true;
				break;
				case 2:
				theBodyText.text = "Now, to get on in life you're gonna need cash. You can scrape by with begging, but finding a job is better. Well, if they even consider you...";
				theIconImage.sprite = workSprite;
				theIconImage.rectTransform.SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal,90);
				theIconImage.enabled = true;
				break;
				case 3:
				theBodyText.text = "Winter is just around the corner... try to stay stocked up on food and don't let yourself freeze. Starving or freezing is a good way to lose all your happiness rapidly... watch out for the cold icon in the top bar!";
				theIconImage.sprite = coldSprite;
				theIconImage.rectTransform.SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal,34);
				theIconImage.enabled = true;
				break;
				case 4:
				theBodyText.text = "Finally, keep 'n eye out for police. Don't let'em see you beggin' or anythin', or they'll send you somewhere else or worse. Still, a night in a cell isn't so bad sometimes.";
				theIconImage.GetComponent<RectTransform>().SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal,28);
				theIconImage.GetComponent<RectTransform>().SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical,34);
				theIconImage.sprite = policeSprite;
				theIconImage.enabled = true;
				break;
				case 5:
				theBodyText.text = "That'll do, I reckon. Remember to check your stuff regularly by clicking on the icon in the top right. Good luck to ya.";
				theIconImage.GetComponent<RectTransform>().SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal,32);
				theIconImage.GetComponent<RectTransform>().SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical,32);
				theIconImage.sprite = bagSprite;
				theIconImage.enabled = true;
				resButton.gameObject.SetActive(true);
				negButton.gameObject.SetActive(false);
				posButton.gameObject.SetActive(false);
				this.resButton.GetComponentInChildren<Text>().text = "Thanks";
				break;
			}

			tutorialCounter++;
		}
}
