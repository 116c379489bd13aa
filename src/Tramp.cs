/*
 * Runs the player character: it holds the survival stats (hunger, happiness, hygiene, crime,
 * reputation, study, dog hunger and cash), loads them from GameManager in Start, and animates each
 * change through a coroutine that lerps the value and its UI bar. Self-restarting coroutines
 * (hungerTimer, hygieneTimer, CheckExitPosition, updateCashText, addNote) drive the periodic decay
 * and checks, and the stat timers count in one-second steps that stall while menus or popups are
 * open. Update gates input and movement on time of day, open menus and canMove; updateInput turns
 * a click raycast or a key into moveTarget, and updateMovement walks toward it at a speed built
 * from perks, items, weather and happiness. Busking, paper selling, begging, benches, speech
 * bubbles, the death sequence and the ending fade also run here, and the static theTramp gives
 * other code, and parts of this class, access to the one instance.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;

public class Tramp : MonoBehaviour {
	/// <summary>
	/// Chosen by DelusionEvent; stays NONE unless that method's random roll picks a delusion.
	/// </summary>
	public DELUSION_TYPES currentDelusion;
	public theSleepStates sleepState = theSleepStates.STREET;

	public bool beggingSignDestroyed;

	public float moveSpeed;
	/// <summary>
	/// Assigned in Start; several methods here read it instead of this, so they rely on Start
	/// having run.
	/// </summary>
	public static Tramp theTramp;
	public Vector3 moveTarget;
	public bool isPoliceNear, isInToilet, isWarmed;

	public bool isMoving, isOnBench;

	public bool isSettingFire, isSettingFireFast, isBreakingInFast;

	public bool beggedToday, searchedTrashToday;

	public Vector3 previousBenchPosition;

	/// <summary>
	/// Static, so it is shared by every instance; the 5 is overwritten in Start from the save and
	/// again by SetCharacterAbilities for a new character.
	/// </summary>
	public static float cashAmount = 5f;
	public bool facingRight = true;
	/// <summary>
	/// Each of these is kept in 0..100 by the matching change method or its Do coroutine.
	/// </summary>
	public float hunger = 100f, dogHunger = 100f, happiness = 100f, hygiene = 100f;

	public TheAnimator theAnimator;

	public GameObject lookTarget;

	float originalYPosition;
	/// <summary>
	/// Depth recorded in Start; StopBench puts the character back on this z when it leaves a bench.
	/// </summary>
	float originalZPosition;

	public MessageBubble theMessageBubble;

	public Text cashText;

	public GameObject prisonEvent;

	public CanvasGroup whiteFaderCanvasGroup;

	/// <summary>
	/// Kept in 0..100 by changeCrime.
	/// </summary>
	public float crimeLevel = 0f;

	public float dailyEarnedCash;

	GameObject hungerBar, happinessBar, hygieneBar;
	Vector3 startHungerScale;
	/// <summary>
	/// Colour of the hunger bar at Start; every Do* coroutine fades its bar back to this colour
	/// after the green or red flash.
	/// </summary>
	Color startHungerColor;

	public float trashCount;

	public int hygieneIncreaseCount;

	Vector3 startDogHungerScale;
	Color startDogHungerColor;

	Vector3 startHappinessScale, startHygieneScale;

	public float study = 0f;

	/// <summary>
	/// Grows by 0.1 per second of walking; updateMovement takes a hunger step once it passes 1.7
	/// (1.4 with POWER_WALKER) and resets it.
	/// </summary>
	float moveHungerTimer;

	public bool hasCommittedCrimeToday;

	Camera theCamera;

	public Camera orthoCam;

	public GameObject winterParticles;

	public bool canMove;

	public bool isSick;

	public int sickDays = 0;

	public bool isCold;

	/// <summary>
	/// Last random lines picked by miscSpeechWait and beg, used to reroll immediate repeats.
	/// </summary>
	int previousSpeech, previousBegSpeech;

	public bool isInShelter, isInPark, isInWomenShelter;

	public GameObject exitMessage;

	public Canvas theUICanvas;


	public AudioSource theAudio, theOtherAudio;

	public AudioClip eatClip;

	public static bool hasGuitar, hasNewClothes, hasJob, hasWorkedToday, hasSleepingBag;
	public static int dailyIssueCount;

	public static bool hasDeoderant;
	public static int deoDays;

	public static bool isBusking;

	public CanvasGroup buskingGroup, papersGroup, theUIGroup;

	/// <summary>
	/// Fill of the busking bar from 0 to 100; going past 100 pays out and raises the multiplier in
	/// changebusking.
	/// </summary>
	float buskingScore = 0f;

	public AudioClip guitarSound;

	public GameObject theNote;

	GameObject buskingBar;

	Vector3 startBuskingScale;

	public Text buskingMultiText;

	public AudioClip cashClip;

	public bool isSellingPapers;

	bool eatingTrash;

	/// <summary>
	/// Payout multiplier while busking; starts at 1, grows by one per full bar up to the
	/// perk-dependent cap, and drops back to 1 on a missed note.
	/// </summary>
	int buskingMultiplier = 1;

	int walkCount;

	/// <summary>
	/// Counts hunger ticks so the dog loses hunger on every second tick.
	/// </summary>
	int dogHungerCount;

	/// <summary>
	/// Delay before the next busking note; addNote picks a new one after each spawn based on the
	/// multiplier.
	/// </summary>
	float timeTillNextNote = 1f;

	public bool isDrunk, isInLibrary, isInBar, isInTrain;

	bool dogHungerRemindDone;

	public int benchHours;

	public bool hasSmokedToday, hasDrunkToday;
	public int daysWithoutSmoking, daysWithoutDrinking;

	public Text hungerText, happyText, hygieneText, crimeText, repText, dogText, studyText;

	public GameObject pauseButton;

	/// <summary>
	/// Handle to the running hungerTimer, so DoChangeHunger can restart the countdown after a
	/// hunger change.
	/// </summary>
	Coroutine theHungerCoroutine;

	public int policeWarningCount;

	/// <summary>
	/// Pitch of the last hit note; NoteHit uses it to step through a small pitch cycle.
	/// </summary>
	float lastPitch = 1f;

	/// <summary>
	/// Cleared when the exit popup is shown, and set again only after the character walks back
	/// inside x = ±700.
	/// </summary>
	public bool canShowExit = true;

	public bool isManic;

	public CanvasGroup theTimerCanvas;

	Image happinessBarImage, hungerBarImage, hygieneBarImage;
	public Image reputationBarImage, crimeBarImage, studyBarImage, DogBarImage;

	public MeshRenderer theRenderer;

	public float homelessReputation;

	public static Vector3 parkXPosition;

	public GameObject attachedBubbleObject;

	Vector3 bubbleObjectScale;
	public ColdBreath theColdBreath;
	
	public bool drankCoffeeToday;
	
	//Perks/Malady things
	[HideInInspector]
	public float walkSpeedBuff;
	
	[HideInInspector]
	public bool takenPills, takenVitamins;
	
	[HideInInspector]
	public int sanitizerCountRemaining;
	/// <summary>
	/// X at which the exit popup was shown; walking 9 more units outward from here moves city.
	/// </summary>
	float warningXPosition;

	/// <summary>
	/// Handles to the running stat animations, kept so a new change can stop the one in flight.
	/// </summary>
	Coroutine theCurrentHappinessCoroutine;
	int buskerCounter;

	Image theBuskingBarImage;
	Coroutine theCurrentHungerCoroutine;

	Coroutine theCurrentHygieneCoroutine;

	/// <summary>
	/// Misses counted since the last penalty, used to give IMPROVISOR a free miss.
	/// </summary>
	int noteMissedCount;

	public bool isZooming;

	/// <summary>
	/// Limits the police warning popup to one showing per instance.
	/// </summary>
	bool policeWarningPopupDone;
	/// <summary>
	/// -100 means no happiness animation is running; otherwise it holds the value that animation is
	/// heading for. The hunger and hygiene fields below work the same way.
	/// </summary>
	float currentTargetHappiness = -100f;
	float currentTargetHunger = -100f;
	float currentTargetHygiene = -100f;

	public CanvasGroup benchCanvas;
	float previousCash = -1f;
	public bool delusionSet;

	public enum theSleepStates {
		STREET = 0,
		BENCH = 1,
		ALLEY = 2,
		SHELTER = 3,
		HOME = 4,
	}
	
	/// <summary>
	/// Wires the scene references, restores the saved stats and position, and either starts the day
	/// at once (loaded save or fast start) or leaves that to DoStart for the story intro.
	/// </summary>
	void Start() {
		theRenderer = GetComponent<MeshRenderer>();
		// Found by tag and name, so the scene must hold objects with exactly these tags and names
		// or Start stops here with an exception.
		theUICanvas = GameObject.FindGameObjectWithTag("UICANVAS").GetComponent<Canvas>();
		orthoCam = GameObject.Find("orthoCam").GetComponent<Camera>();
		hungerBar = GameObject.Find("hungerBar");
		cashText = GameObject.Find("CashText").GetComponent<Text>();
		happinessBar = GameObject.Find("happinessBar");
		hygieneBar = GameObject.Find("hygieneBar");
		buskingBar = GameObject.Find("buskingBar");
		// Clears a static flag that may still be set from a previous scene, since statics survive
		// scene loads.
		MessageBubble.isShowing = false;
		
		// Original bar scales and colours are captured before any change call recolours or
		// rescales the bars.
		startBuskingScale = buskingBar.transform.localScale;
		startHappinessScale = happinessBar.transform.localScale;
		startHungerScale = hungerBar.transform.localScale;
		startHungerColor = hungerBar.GetComponent<Image>().color;
		startHygieneScale = hygieneBar.transform.localScale;
		hungerBarImage = hungerBar.GetComponent<Image>();
		hygieneBarImage = hygieneBar.GetComponent<Image>();
		happinessBarImage = happinessBar.GetComponent<Image>();
		theColdBreath = GetComponentInChildren<ColdBreath>();
		theAnimator = GetComponent<TheAnimator>();
		theTramp = this;
		// Registers this instance with the selector as soon as theTramp is set.
		TrampSelector.instance.selectedTramp = theTramp;

		theCamera = Camera.main;

		// On a loaded save or fast start the camera jumps straight to its gameplay framing; a
		// fresh save instead gets the animated descent in DoStartScene.
		if(!GameManager.theGameManager.isFreshSave || PauseMenu.FastStartOn) {
			Camera orthoCam = GameObject.Find("orthoCam").GetComponent<Camera>();
			orthoCam.transform.parent.transform.position = new Vector3(transform.position.x, 0.15f, -750f);
			orthoCam.orthographicSize = 4f;
		}

		// Stats come from the save data held by GameManager; isSick is stored there as an int
		// where 1 means sick.
		happiness = GameManager.theGameManager.happiness;
		hunger = GameManager.theGameManager.hunger;
		hygiene = GameManager.theGameManager.hygiene;
		cashAmount = GameManager.theGameManager.cashAmount;
		crimeLevel = GameManager.theGameManager.crimeLevel;
		homelessReputation = GameManager.theGameManager.homelessRep;
		isSick = GameManager.theGameManager.isSick == 1;
		// The value labels are found as siblings of the bar images and must exist before the
		// change calls below, because UpdateText writes to them.
		studyText = studyBarImage.transform.parent.GetComponentInChildren<Text>();
		crimeText = crimeBarImage.transform.parent.GetComponentInChildren<Text>();
		repText = reputationBarImage.transform.parent.GetComponentInChildren<Text>();
		dogText = DogBarImage.transform.parent.GetComponentInChildren<Text>();
		
		// Zero-sized changes just redraw the bars and labels from the loaded values;
		// theHungerCoroutine is still null here, so DoChangeHunger does not start a hunger timer.
		changeHunger(0);
		changeHappiness(0);
		changeHygiene(0); changeDogHunger(0f);
		changeCrime(0f);
		changeReputation(0f);

		originalZPosition = transform.position.z;

		//Go to saved position... if there was one
		float savedPosition = PlayerPrefs.GetFloat("savedPosition", 0);
		// Only x is restored; y and z keep their scene values, and with no saved value the
		// character starts at x = 0.
		transform.position = new Vector3(savedPosition, transform.position.y, transform.position.z);

		//Add dog
		if(GameManager.theGameManager && GameManager.theGameManager.hasDog == 1) {
			Dog theDog = FindObjectOfType<Dog>();
			if(theDog) theDog.begin();
		}

		//"Start day", i.e. Start timer
		if(!GameManager.theGameManager.isFreshSave || PauseMenu.FastStartOn) StartCoroutine("startTimer");

		StartCoroutine("initWait");
		StartCoroutine("updateCashText");
		// Held off until startTimer sets canMove after its short wait.
		canMove = false;
		
		//Character traits
		if(!GameManager.theGameManager.startingCharacterTraitsDone) {
			GameManager.theGameManager.startingCharacterTraitsDone = true;
			SetCharacterAbilities();
		}

	}
	
	/// <summary>
	/// Applies the starting maladies, cash and items for the selected character class and then
	/// saves; a class not listed here gets nothing beyond the save.
	/// </summary>
	void SetCharacterAbilities() {
		switch (ProgressionManager.instance.currentCharacterClass) {
			case GameManager.CHARACTER_CLASS.VETERAN:
				MaladyManager.instance.AddMalady(MaladyTypes.NEED_TO_FORGET);
				MaladyManager.instance.AddMalady(MaladyTypes.PTSD);
				MaladyManager.instance.AddMalady(MaladyTypes.OUTCAST);
				MaladyManager.instance.AddMalady(MaladyTypes.INSTITUTIONALISED);
				cashAmount = 7;
				// A saved value of 0 means no item was stored, so gloves are used; with the start
				// bonus active a new item is drawn and written back to the save.
				ITEM_TYPES theSelectedStartItem = (ITEM_TYPES)GameManager.theGameManager.currentSavedVeteranItem;
				if(GameManager.theGameManager.currentSavedVeteranItem == 0) theSelectedStartItem = ITEM_TYPES.GLOVES;
				if(ProgressionManager.instance.StartBonusActive()) {
					theSelectedStartItem = InventoryManager.instance.GetVeteranStartItem();
					GameManager.theGameManager.currentSavedVeteranItem = (int)theSelectedStartItem;
				}
				InventoryManager.instance.AddItemToInventory(theSelectedStartItem);
				break;
			case GameManager.CHARACTER_CLASS.MENTAL_ILLNESS:
				cashAmount = 12f;
				// Equal saved maladies (for example two unset values) or an active start bonus
				// makes a fresh random pair; otherwise the saved pair is restored.
				if (GameManager.theGameManager.savedMentalMaladyA == GameManager.theGameManager.savedMentalMaladyB || ProgressionManager.instance.StartBonusActive()) {
					MaladyManager.instance.CreateMentalMaladies();
				} else {
					MaladyManager.instance.AddMalady(GameManager.theGameManager.savedMentalMaladyA);
					MaladyManager.instance.AddMalady(GameManager.theGameManager.savedMentalMaladyB);
				}
				break;
			case GameManager.CHARACTER_CLASS.ABANDONED:
				cashAmount = 0;
				MaladyManager.instance.AddMalady(MaladyTypes.DYSFUNCTIONAL_PAST);
				MaladyManager.instance.AddMalady(MaladyTypes.TRUST_ISSUES);
				MaladyManager.instance.AddMalady(MaladyTypes.GUARDED);
				InventoryManager.instance.AddItemToInventory(ITEM_TYPES.SANDWICH);
				InventoryManager.instance.AddItemToInventory(InventoryManager.instance.GetRandomFoodReward());
				InventoryManager.instance.AddItemToInventory(InventoryManager.instance.GetRandomDrinkReward());
				break;
			case GameManager.CHARACTER_CLASS.ADDICT:
				cashAmount = 0;
				MaladyManager.instance.AddMalady(MaladyTypes.RECOVERING_ADDICT);
				MaladyManager.instance.AddMalady(MaladyTypes.DOPAMINE_DISORDER);
				MaladyManager.instance.AddMalady(MaladyTypes.MASKING_MASTER);
				InventoryManager.instance.AddItemToInventory(ITEM_TYPES.CIGARETTES);
				break;
		}
		
		GameManager.theGameManager.saveGame();
	}

	/// <summary>
	/// Only has effect in winter; restarting the timer means warming again resets the full duration
	/// instead of stacking two timers.
	/// </summary>
	public void SetWarmed() {
		if(GameManager.theGameManager.isWinter) {
			isWarmed = true;
			StopCoroutine("WarmedTimer");
			StartCoroutine("WarmedTimer");
		}
	}

	public void StopWarmed() {
		isWarmed = false;
		StopCoroutine("WarmedTimer");
	}

	/// <summary>
	/// Counts down the warmed period in one-second steps that only advance outside buildings,
	/// popups and the pause menu. Example: 38 base, +20 with a scarf = 58, -12 past reality level 6
	/// = 46, +10 with the survival book = 56, then a sweater on the first warming of the day gives
	/// (56 + 10) × 1.5 = 99 seconds.
	/// </summary>
	IEnumerator WarmedTimer() {
		WaitForSeconds waiter = new WaitForSeconds(1f);
		int waitAmount = 38;
		if(InventoryManager.instance.GetItemCount(ITEM_TYPES.SCARF) > 0) waitAmount += 20;
		if(ProgressionManager.instance.currentRealityLevel > 6) waitAmount -= 12;
		if(LibraryMenu.instance && LibraryMenu.instance.currentBookEffect == BOOK_EFFECTS.SURVIVAL_SKILLS) waitAmount += 10;
		if(InventoryManager.instance.GetItemCount(ITEM_TYPES.SWEATER) > 0 && !GameManager.theGameManager.hasWarmedToday) {
			waitAmount += 10;
			waitAmount = (int)(waitAmount * 1.5f);
		}
		// Set before the countdown, so the sweater bonus only applies to the first warming of each
		// day.
		GameManager.theGameManager.hasWarmedToday = true;
		for(int i = 0; i < waitAmount; i++) {
			while(GameManager.theGameManager.IsInBuilding() || Popup.isShowing || PauseMenu.isShowing) yield return null;
			yield return waiter;
		}
		// Marks the day as having felt cold once the warmth runs out.
		GameManager.theGameManager.hasFeltColdToday = true;
		isWarmed = false;
	}

	/// <summary>
	/// Puts both instance stats and the static flags back to new-character values, including cash
	/// at 5 and all three main stats at 100.
	/// </summary>
	public void Reset() {
		//Reset stats that need to be reset after a day
		isWarmed = false;
		hasCommittedCrimeToday = false;
		isSick = false;
		hasDeoderant = false;
		hasJob = false;
		hasNewClothes = false;
		daysWithoutSmoking = 0;
		daysWithoutDrinking = 0;
		hasSleepingBag = false;
		hasSmokedToday = false;
		hasDrunkToday = false;

		cashAmount = 5;
		happiness = 100;
		hygiene = 100;
		hunger = 100;
		crimeLevel = 0;
		homelessReputation = 0;
		walkCount = 0;
		dogHungerCount = 0;

		study = 0;
		sickDays = 0;
	}

	/// <summary>
	/// Hides the paper and busking panels half a second after Start so they are gone before play
	/// begins.
	/// </summary>
	IEnumerator initWait() {
		yield return new WaitForSeconds(0.5f);
		papersGroup.gameObject.SetActive(false);
		buskingGroup.gameObject.SetActive(false);
	}

	//This is for story start
	public void DoStart() {
		StartCoroutine("StoryStart");
	}

	/// <summary>
	/// Intro for a fresh save: music and cold breath, the camera descent, an opening line, then the
	/// tutorial and the normal day start.
	/// </summary>
	IEnumerator StoryStart() {
		MusicManager.theMusicManager.PlayMusic(MusicManager.MUSIC_TYPES.STORY_INTRO, false, 1f*GameManager.MusicVolume, 1f);
		if(GameManager.theGameManager.isWinter) {
			theColdBreath.Activate();
		} else {
			theColdBreath.Stop();
		}
		yield return StartCoroutine(DoStartScene());
		
		saySomething("...Now what?");

		yield return new WaitForSeconds(2.8f);

		// Cleared only after the camera scene, so a save made during the intro still counts as
		// fresh.
		GameManager.theGameManager.isFreshSave = false;

		//Do intro
		TutorialManager.instance.PlayTutorial();

		// Shares the same day start as a loaded save.
		StartCoroutine("startTimer");
	}

	/// <summary>
	/// Starts the day: enables pausing and movement, starts the hunger, hygiene and exit-check
	/// loops, restores study and dog hunger, then saves.
	/// </summary>
	IEnumerator startTimer() {
		Popup.isShowing = false;
		yield return new WaitForSeconds(0.15f);
		PauseMenu.canPause = true;
		if(GameManager.theGameManager.dayCount < 2 && ProgressionManager.instance.currentCharacterClass != GameManager.CHARACTER_CLASS.NONE && PauseMenu.instance) {
			PauseMenu.instance.ShowMaladyNewIcon();
		}
		// Hunger and happiness are read again from the save, replacing whatever Start's
		// zero-change animations left.
		hunger = GameManager.theGameManager.hunger;
		happiness = GameManager.theGameManager.happiness;
		canMove = true;
		// The handle is kept so DoChangeHunger can restart this timer later.
		theHungerCoroutine = StartCoroutine("hungerTimer");
		StartCoroutine("hygieneTimer");
		StartCoroutine("CheckExitPosition");

		//Set study
		if(GameManager.theGameManager && GameManager.theGameManager.studyLevel > 0) changeStudy(GameManager.theGameManager.studyLevel);

		//Dog
		changeDogHunger(GameManager.theGameManager.dogHunger);

		if(GameManager.theGameManager.isWinter) {
			theColdBreath.Activate();
		} else {
			theColdBreath.Stop();
		}

		UpdateText();

		MusicManager.theMusicManager.FadeAmbienceIn();

		//Save game
		GameManager.theGameManager.saveGame();
	}

	/// <summary>
	/// Camera intro: hides the UI, starts high and zoomed in, waits 3 seconds, glides down to y
	/// 0.8, then zooms out to size 4, lowers to 0.15 and fades the UI in.
	/// </summary>
	IEnumerator DoStartScene() {

		theUIGroup.alpha = 0f;
		theTimerCanvas.alpha = 0f;

		Camera theCam = GameObject.Find("orthoCam").GetComponent<Camera>();
		theCam.orthographicSize = 3f;
		theCam.transform.parent.transform.position = new Vector3(transform.position.x, 4.5f, -750f);
		yield return new WaitForSeconds(3f);
		float t = 0;
		while(t < 1f) {
			float yPos = theCam.transform.parent.transform.position.y;
			// Lerping from the current position with a slowly rising t gives a gradual ease; the
			// loop ends at the snap below rather than when t reaches 1.
			yPos = Mathf.Lerp(yPos, 0.8f, t);
			theCam.transform.parent.transform.position = new Vector3(transform.position.x, yPos, -750f);

			// Snaps to 0.8 once within 0.035 of it, since the lerp only approaches the target.
			if(theCam.transform.parent.transform.position.y < 0.835f) {
				theCam.transform.parent.transform.position = new Vector3(theCam.transform.parent.transform.position.x, 0.8f, -750f);
				break;
			}
			
			yield return null;
			t += Time.deltaTime * 0.0014f;
		}
		t = 0f;
		while(t < 1f) {
			theCam.orthographicSize = Mathf.Lerp(theCam.orthographicSize, 4f, t);
			theUIGroup.alpha = Mathf.Lerp(theUIGroup.alpha, 1f, t);
			theTimerCanvas.alpha = Mathf.Lerp(theTimerCanvas.alpha, 1f, t);
			float yPos = theCam.transform.parent.transform.position.y;
			yPos = Mathf.Lerp(yPos, 0.15f, t);
			theCam.transform.parent.transform.position = new Vector3(theTramp.transform.position.x, yPos, -750f);

			// Snaps the final framing and zoom once y is within 0.0015 of 0.15, ending the intro.
			if(theCam.transform.parent.transform.position.y < 0.1515f) {
				theCam.transform.parent.transform.position = new Vector3(theCam.transform.parent.transform.position.x, 0.15f, -750f);
				theCam.orthographicSize = 4f;
				break;
			}
			yield return null;
			t += Time.deltaTime * 0.029f;
		}
		theUIGroup.alpha = 1f;
		theTimerCanvas.alpha = 1f;
	}

	/// <summary>
	/// Runs every 3 seconds and reschedules itself at the end. Walking past x = ±750 before 20:00,
	/// outside buildings and popups, shows the exit popup once; walking 9 more units outward moves
	/// city, e.g. a warning at 752 moves city once x passes 761.
	/// </summary>
	IEnumerator CheckExitPosition() {
		yield return new WaitForSeconds(3f);

		// Nothing is checked while the game is already moving between areas.
		if(!GameManager.theGameManager.movingArea) {
			// Re-arms the warning only well inside the edge (±700), so standing near ±750 does not
			// raise the popup again and again.
			if(!canShowExit) {
				if(transform.position.x < 700) {
					if(transform.position.x > -700) {
						canShowExit = true;
					}
				}
			}

			if(isMoving &&  TimeManager.hours < 20 && !GameManager.theGameManager.IsInBuilding() && !Popup.isShowing) {
				
				if(transform.position.x > 750 || transform.position.x < -750) {
					if(canShowExit) {
						warningXPosition = transform.position.x;
						canShowExit = false;
						Popup.thePopup.ShowPopup(Popup.POPUP_TYPES.EXIT);
					} else {
						// The side of the warning decides which direction counts as going further
						// out.
						if(warningXPosition > 0) {
							if (transform.position.x > warningXPosition + 9f) {
								GameManager.theGameManager.isFreshSave = false;
								GameManager.theGameManager.MoveCity(false);
							}
						} else {
							if (transform.position.x < warningXPosition - 9f) {
								GameManager.theGameManager.isFreshSave = false;
								GameManager.theGameManager.MoveCity(false);
							}
						}
					}
				}
			}
		}

		StartCoroutine("CheckExitPosition");
	}

	IEnumerator canMoveTimer() {

		yield return new WaitForSeconds(0.15f);

		canMove = true;

	}

	/// <summary>
	/// Hunger countdown. It waits waitAmount + 1 seconds that only count while the game is in play,
	/// applies rain and cold happiness losses, takes hunger (and dog hunger on every second tick),
	/// and then starts itself again.
	/// </summary>
	IEnumerator hungerTimer() {



		// Base is 17, so 18 counted seconds per tick. The library and book effects set the value
		// outright, and the job popup overrides the library values; e.g. with the concentration
		// book, in the library as a STUDENT the wait is 45.
		float waitAmount = 17f;
		if(GameManager.theGameManager.HasPerk(GameManager.thePerks.SURVIVALIST) && hunger <= 30f) waitAmount = 19f;
		if(LibraryMenu.instance && LibraryMenu.instance.currentBookEffect == BOOK_EFFECTS.CONCENTRATION) {
			if(isInLibrary) waitAmount = 37f;
			if (GameManager.theGameManager.HasPerk(GameManager.thePerks.STUDENT) && isInLibrary) waitAmount = 45f;
			if (Popup.isShowing && Popup.thePopup.theType == Popup.POPUP_TYPES.JOB) waitAmount = 47f;
		} else {
			if(isInLibrary) waitAmount = 24f;
			if (GameManager.theGameManager.HasPerk(GameManager.thePerks.STUDENT) && isInLibrary) waitAmount = 33f;
			if (Popup.isShowing && Popup.thePopup.theType == Popup.POPUP_TYPES.JOB) waitAmount = 30f;
		}
		// These add on top of whatever value was chosen above.
		if (GameManager.theGameManager.HasPerk(GameManager.thePerks.HIKER) && isInPark) waitAmount += 8f;
		if(GameManager.theGameManager.HasPerk(GameManager.thePerks.SUSTAINED) && hunger > 98f) waitAmount += 15f;

		WaitForSeconds waiter = new WaitForSeconds(1f);
		// Each iteration is one counted second; the while loops below stall the count without
		// skipping it.
		for(int i = 0; i < waitAmount + 1f; i++) {

			// Time stalls while a building, shop, event or other popup is open, except in the bar,
			// toilet or library, and except for job, washing and study popups, which are handled
			// below.
			while((BuildingMenu.isShowing || BarMenu.isShowing || BarEvent.isShowing || ToiletMenu.isShowing || LibraryMenu.isShowing || 
				HouseMenu.isShowing || ClinicMenu.isShowing || ShelterMenu.isShowing || BankMenu.isShowing || LaundretteMenu.isShowing || 
				PrisonEvent.isShowing || PoliceMenu.isShowing || SubwayMenu.isShowing || (ParkMenu.isShowing && !theTramp.isInPark) ||
				(ParkMapManager.isShowing && !ParkMapManager.instance.isMoving) || BridgeMenu.isShowing || CampMenu.isShowing || 
				PicnicMenu.isShowing || VendorMenu.isShowing || BusManager.isShowing || PayphoneMenu.isShowing || SyndicateManager.isShowing || TrashMenu.isShowing ||
				(Popup.thePopup.interrupted && Popup.isShowing) || NightEvent.isShowing || 
				(Popup.isShowing && Popup.thePopup.theType != Popup.POPUP_TYPES.JOB && 
				Popup.thePopup.theType != Popup.POPUP_TYPES.WASHING_CLOTHES && Popup.thePopup.theType != Popup.POPUP_TYPES.WASHING_CLOTHES_PREMIUM && 
				Popup.thePopup.theType != Popup.POPUP_TYPES.STUDY) || PauseMenu.isShowing) && !isInBar && !isInToilet && !isInLibrary) yield return null;

			while(JobsMenu.isShowing && (!Popup.isShowing || (Popup.isShowing && Popup.thePopup.theType != Popup.POPUP_TYPES.JOB))) yield return null;
			
			// While a job, washing or study popup is open, seconds only pass when Time.timeScale
			// is not 1.
			while(Popup.isShowing && (Popup.thePopup.theType == Popup.POPUP_TYPES.JOB || 
				Popup.thePopup.theType == Popup.POPUP_TYPES.WASHING_CLOTHES || 
				Popup.thePopup.theType == Popup.POPUP_TYPES.WASHING_CLOTHES_PREMIUM || 
				Popup.thePopup.theType == Popup.POPUP_TYPES.STUDY) && 
				Time.timeScale == 1f) yield return null;
			while(theTramp.isInShelter) yield return null;
			// Real seconds, so a raised time scale shortens the wait.
			yield return waiter;
		}
		
		// Random.Range with ints excludes the top, so this is -2 or -3; a winter coat makes it 0
		// to -2, a hat adds 2 half the time, and the clamp keeps at least 1 loss. Example: coat
		// gives 0, hat adds 2, clamp turns 2 into -1.
		int rainLossAmount = -Random.Range(2, 4);
		if(InventoryManager.instance.GetItemCount(ITEM_TYPES.WINTERCOAT) > 0) rainLossAmount = -Random.Range(0, 3); //Less effect with wintercoat
		if(Random.Range(0, 10) < 5 && InventoryManager.instance.GetItemCount(ITEM_TYPES.HAT) > 0) rainLossAmount += 2; //Less effect with hat
		if(rainLossAmount > -1) rainLossAmount = -1;
		// The rain, sore back and cold checks run only when the job popup is not the one open.
		if(!Popup.isShowing || (Popup.isShowing && Popup.thePopup.theType != Popup.POPUP_TYPES.JOB)) {
			if(InventoryManager.instance.GetItemCount(ITEM_TYPES.UMBRELLA) > 0) {
				//Dont get wet
			} else {
				if (TimeManager.isRaining && !theTramp.isInBar && !theTramp.isInToilet && !theTramp.isInLibrary && !theTramp.isInShelter) changeHappiness(rainLossAmount, true);
			}


			// The sore back check needs the job popup open, which the check above rules out.
			if(Popup.isShowing && Popup.thePopup.theType == Popup.POPUP_TYPES.JOB && JobsMenu.theJobsMenu.currentWorkBuffs.Contains(WORK_BUFFS.SORE_BACK) && Random.Range(0, 10) > 5) {
				changeHappiness(-1);
			}
			
			//Wintercoat/hat lessens cold effect
			if (GameManager.theGameManager.isWinter && !theTramp.isWarmed && !theTramp.isInBar && !theTramp.isInToilet && !theTramp.isInTrain && !theTramp.isInLibrary && !theTramp.isInShelter) {

				// With a hat the loss is 2 at most; a hat and a coat can each still lose 2 or 1 on
				// later rolls, a coat alone loses 3 in 4 of 11 rolls, and no protection loses 3
				// every tick.
				if(InventoryManager.instance.GetItemCount(ITEM_TYPES.HAT) > 0) {

					if(InventoryManager.instance.GetItemCount(ITEM_TYPES.WINTERCOAT) > 0 && Random.Range(0, 11) > 6) {
						changeHappiness(-2, true);
					} else if (Random.Range(0, 10) > 4) {
						changeHappiness(-2, true);
					} else if (Random.Range(0, 10) < 5) {
						changeHappiness(-1, true);
					}

				} else if(InventoryManager.instance.GetItemCount(ITEM_TYPES.WINTERCOAT) > 0) {
					if(Random.Range(0, 11) > 6) {
						changeHappiness(-3, true);
					}
				} else {
					changeHappiness(-3, true);
				}
			}
		}
		
		// Hunger drop per tick is tiered by current hunger, e.g. hunger 40 gives 8 and GOURMAND
		// raises it to 10. The ARTIST and BENCH_WARMER lines below replace the value outright
		// instead of adding.
		int theAmount = 10;
		if(hunger < 55) theAmount = 8;
		if(hunger < 30) theAmount = 7;
		if(hunger < 15) theAmount = 6;

		if(GameManager.theGameManager.HasPerk(GameManager.thePerks.GOURMAND)) theAmount +=2;
		
		//Artist perk
		if(isBusking && GameManager.theGameManager.HasPerk(GameManager.thePerks.ARTIST)) theAmount = 7;
		//Bench warmer perk
		if(isOnBench && GameManager.theGameManager.HasPerk(GameManager.thePerks.BENCH_WARMER)) theAmount = 6;
		//Appetite loss
		if(MaladyManager.instance.HasMalady(MaladyTypes.CIG_APPETITE_LOSS)) theAmount -= 1;
		//Abstainer
		if(GameManager.theGameManager.HasPerk(GameManager.thePerks.ABSTAINER)) {
			if(!GameManager.theGameManager.hasEatenToday) theAmount -= 2;
		}

		// The dog loses 12 (9 with a collar) on every second tick. The hungry popup shows once
		// when it drops under 15 and is re-armed when it is fed back to 15 or more.
		if(GameManager.theGameManager.hasDog == 1) {
			dogHungerCount++;
			if(dogHungerCount > 1) {
				dogHungerCount = 0;
				if(InventoryManager.instance.GetItemCount(ITEM_TYPES.DOG_COLLAR) > 0) {
					changeDogHunger(-9f);
				} else {
					changeDogHunger(-12f);
				}

				if(dogHunger < 15f) {
					if(!dogHungerRemindDone) {
						Popup.thePopup.ShowPopup(Popup.POPUP_TYPES.DOG_HUNGRY);
						dogHungerRemindDone = true;
					}
				} else {
					dogHungerRemindDone = false;
				}
			}
		}

		//Stamina perk. Chance to not lose any hunger
		if(GameManager.theGameManager.HasPerk(GameManager.thePerks.SURVIVOR) && happiness > 90) theAmount -= Random.Range(0, 2);

		// Sickness adds a large extra drop; e.g. 10 + 15 = 25, or 16 with pep drink days left.
		if(isSick) {
			theAmount += 15;
			if(GameManager.theGameManager.pepDrinkDays > 0) theAmount -= 9;
			if(MaladyManager.instance.HasMalady(MaladyTypes.CIG_APPETITE_LOSS)) theAmount += 10;
			if(ProgressionManager.instance.currentRealityLevel > 2) theAmount += 6;
		}

		// Negated because changeHunger takes a signed change.
		changeHunger(-theAmount);

		//Hunger at 0
		if (hunger < 1f) {
			//Player with iron will loses less while happiness > 50
			if(happiness > 50f && GameManager.theGameManager.HasPerk(GameManager.thePerks.WILLPOWER)) {
				// Once hunger is empty, every tick costs happiness instead.
				changeHappiness(-2, true);
			} else {
				//Gourmand
				if(GameManager.theGameManager.HasPerk(GameManager.thePerks.GOURMAND)) {
					changeHappiness(-2, true);
				} else {
					changeHappiness(-3, true);
				}
			}
		}

		// Stored again so DoChangeHunger can restart this new timer.
		theHungerCoroutine = StartCoroutine("hungerTimer");
	}

	/// <summary>
	/// Hygiene countdown: 38 counted seconds per tick by default, 27 when the period needs
	/// handling, 7 more with FASTIDIOUS. No loss is taken while wearing deodorant or in rain, and
	/// it starts itself again at the end.
	/// </summary>
	IEnumerator hygieneTimer() {

		int waitAmount = 37;
		//Proper management of period - less hygiene decrease
		if(GameManager.theGameManager.periodNeedsHandling) {
			waitAmount -= 11;
		}
		//Fastidious
		if(GameManager.theGameManager.HasPerk(GameManager.thePerks.FASTIDIOUS)) waitAmount += 7;
		
		WaitForSeconds waiter = new WaitForSeconds(1f);
		for(int i = 0; i < waitAmount + 1; i++) {
			// Same kind of stall as hungerTimer, but the job and study popups let time run here,
			// and only the bar and library exempt the character.
			while((BuildingMenu.isShowing || BarMenu.isShowing || 
				(Popup.isShowing && Popup.thePopup.theType != Popup.POPUP_TYPES.JOB && 
				Popup.thePopup.theType != Popup.POPUP_TYPES.STUDY) || ToiletMenu.isShowing || LibraryMenu.isShowing || 
				(Popup.thePopup.interrupted && Popup.isShowing) ||
				VendorMenu.isShowing || SyndicateManager.isShowing || PayphoneMenu.isShowing || HouseMenu.isShowing || ClinicMenu.isShowing || 
				BankMenu.isShowing || LaundretteMenu.isShowing || ShelterMenu.isShowing || SubwayMenu.isShowing || PoliceMenu.isShowing || ParkMenu.isShowing ||
				(JobsMenu.isShowing && (!Popup.isShowing || (Popup.isShowing && Popup.thePopup.theType != Popup.POPUP_TYPES.JOB))) || TrashMenu.isShowing || NightEvent.isShowing || PauseMenu.isShowing) && 
				!theTramp.isInBar && !theTramp.isInLibrary) yield return null;
			yield return waiter;
		}
		
		//No deodorant, no rain
		if(!hasDeoderant && !TimeManager.isRaining) {
			// Loss per tick with its modifiers. Example: socks and underwear while working with a
			// headband gives -12 + 3 + 1 + 2 + 3 = -3; in the park the loss grows by 3.
			int theAmount = -12;
			//Fresh socks negate other loss
			if(InventoryManager.instance.GetItemCount(ITEM_TYPES.FRESH_SOCKS) > 0) {
				if(InventoryManager.instance.GetItemCount(ITEM_TYPES.UNDERWEAR) > 0) theAmount += 1; //Slight bonus with underwear
				theAmount += 3;
			}

			if (isInPark) {
				theAmount -= 3;
			}

			//Less hygiene loss while working
			if(Popup.isShowing && Popup.thePopup.theType == Popup.POPUP_TYPES.JOB) theAmount += 2;
			
			//Work and study related (headband)
			if(Popup.isShowing) {
				if(Popup.thePopup.theType == Popup.POPUP_TYPES.JOB || Popup.thePopup.theType == Popup.POPUP_TYPES.STUDY) {
					if(InventoryManager.instance.GetItemCount(ITEM_TYPES.HEADBAND) > 0) theAmount += 3;
				}
			}
			
			// A sanitizer charge can absorb this loss inside changeHygiene.
			changeHygiene(theAmount);
		}
		
		UpdateText();



		StartCoroutine("hygieneTimer");
	}

	/// <summary>
	/// Adjusts a happiness change through early-game, malady, low-happiness, perk and book
	/// modifiers in a fixed order, then starts DoChangeHappiness. Example: -5 on day 1 becomes -4,
	/// DOPAMINE_DISORDER makes it -6, and at happiness 30 the low-happiness rule softens it to -4.
	/// </summary>
	public void changeHappiness(int x = 0, bool showText = false, float textDelay = 0) {
		//Softer happiness loss at start
		if(x < -1 && GameManager.theGameManager.dayCount < 2) x = x + 1;

		// Order matters: each rule sees the value left by the rules above it.
		if(MaladyManager.instance.HasMalady(MaladyTypes.DOPAMINE_DISORDER) && x < -2) x = x - 2;
		if(MaladyManager.instance.HasMalady(MaladyTypes.DRUGS_BROKEN) && x < 0) x = x * 2;
		if(MaladyManager.instance.HasMalady(MaladyTypes.DRUGS_EMPTY) && x > 1) x = x / 2;
		// The cast truncates toward zero, so -3 × 1.3 = -3.9 stays -3.
		if(MaladyManager.instance.HasMalady(MaladyTypes.BI_POLAR) && isManic) x = (int)(x * 1.3f);

		if(MaladyManager.instance.HasMalady(MaladyTypes.ALC_HEADACHES) && !theTramp.isDrunk && x < 0) x = x - 1;
		if(MaladyManager.instance.HasMalady(MaladyTypes.CIG_STRESSED) && x > 0) x -= 2;

		//Bonuses (malus)
		if(happiness <= 35f) {
			// Below 36 happiness, bigger losses are softened by 2 and medium ones by 1; below 20
			// no single loss exceeds 6.
			if(x < -4) x += 2; else if (x < -1) x += 1;
		}
		if(happiness <= 19f && x < -6) x = -6;

		//Scruffy
		if(GameManager.theGameManager.HasPerk(GameManager.thePerks.SCRUFFY) && hygiene < 1f && x < 0) {
			// Halving truncates toward zero, so the floor of -1 keeps a loss from vanishing, e.g.
			// -1 × 0.5 = -0.5 becomes 0 and then -1.
			x = (int)((float)x * 0.5f);
			if(x > -1) x = -1;
		}
		
		if(LibraryMenu.instance) {
			if(LibraryMenu.instance.currentBookEffect == BOOK_EFFECTS.IDEALISM && x == 1) x += 1;
			if(LibraryMenu.instance.currentBookEffect == BOOK_EFFECTS.REALISM && x == -1) x += 1;
		}

		// Losses are tallied for stats, and any gain cancels a pending death sequence.
		if(x < 0) {
			GameManager.theGameManager.totalHappinessLost += -x;
		} else if (x > 0) {
			StopCoroutine("DoDeath");
		}

		//Cancel current
		if(currentTargetHappiness != -100f) {
			// Jumps to the end value of the animation in flight before starting a new one, so
			// quick changes add up from the right base.
			happiness = currentTargetHappiness;
			StopCoroutine(theCurrentHappinessCoroutine);
		}
		
		// The floating text shows the value before the perk tweaks in DoChangeHappiness.
		if(showText && x != 0) {
			if(x < 0) {
				FloatingTextManager.instance.CreateFloatingTextWithIcon("" + x, theTramp.transform.position, FLOATING_ICON_TYPES.SAD, textDelay);
			} else {
				FloatingTextManager.instance.CreateFloatingTextWithIcon("+" + x, theTramp.transform.position, FLOATING_ICON_TYPES.HAPPINESS, textDelay);
			}
		}
		// The recorded target is clamped at 0 only; the animation caps the value at 100.
		currentTargetHappiness = happiness + x;
		if(currentTargetHappiness < 0) currentTargetHappiness = 0;
		theCurrentHappinessCoroutine = StartCoroutine(DoChangeHappiness(x));
	}

	/// <summary>
	/// Applies the last perk tweaks, flashes the bar, eases happiness to the target over about 3
	/// seconds, shows the low-happiness popup when needed, fades the colour back, and starts death
	/// at 0.
	/// </summary>
	public IEnumerator DoChangeHappiness(int x) {
		//Perks
		if(GameManager.theGameManager.HasPerk(GameManager.thePerks.DOG) && x < -4) x = x + 1; //Borat
		// Applied here, after the target was recorded, so an interrupting change snaps to the
		// untweaked value.
		if(GameManager.theGameManager.HasPerk(GameManager.thePerks.LOVE) && x > 2) x = x + 1; //Punk rock
		
		if(x > 0) {
			happinessBarImage.color = new Color(0.1f, 1f, 0.1f, happinessBarImage.color.a);
		} else if (x != 0) {
			happinessBarImage.color = new Color(1f, 0.1f, 0.1f, happinessBarImage.color.a);
		}

		float targetHappiness = happiness + x;
		float t = 0;
		while(t < 1f) {
			// Lerping from the moving value with a rising t eases in quickly and reaches the
			// target when t hits 1 after 3 seconds.
			happiness = Mathf.Lerp(happiness, targetHappiness, t);
			if(Time.timeSinceLevelLoad > 1f) SaturationController.instance.SetSaturation();
			
			if(happiness > 100) happiness = 100;
			// Reaching 0 ends the animation at once so the death check below runs without waiting
			// for the lerp.
			if(happiness < 0) {
				happiness = 0;
				happinessBarImage.fillAmount = happiness/100f;
				UpdateText();
				break;
			}
			happinessBarImage.fillAmount = happiness/100f;
			UpdateText();
			yield return null;
			t += Time.deltaTime / 3f;
		}

		// Shows the low-happiness popup once below 10, and re-arms it once happiness climbs above
		// 20.
		if(happiness < 10f && !Popup.lowHappinessDone && Popup.thePopup) {
			Popup.thePopup.ShowPopup(Popup.POPUP_TYPES.LOW_HAPPINESS);
			Popup.lowHappinessDone = true;
		}

		if(happiness > 20f && Popup.lowHappinessDone) Popup.lowHappinessDone = false;

		t = 0;
		while(t < 1f) {
			happinessBarImage.color = Color.Lerp(happinessBarImage.color, startHungerColor, t);
			yield return null;
			t += Time.deltaTime * 3f;
		}
		// Marks the animation finished so the next change does not snap to an old target.
		currentTargetHappiness = -100f;
		if(happiness <= 0) Death();


		happinessBarImage.color = startHungerColor;
		UpdateText();
	}

	/// <summary>
	/// Adds a signed amount to the busking score after perk changes. Passing 100 resets the score,
	/// raises the multiplier and pays out; negative totals clamp to 0.
	/// </summary>
	public void changebusking(int x) {
		
		//Busker
		if(GameManager.theGameManager.HasPerk(GameManager.thePerks.PERFORMER) && x > 0) x = x + 2;
		//Encored
		if(x > 0 && GameManager.theGameManager.HasPerk(GameManager.thePerks.ENCORED)) x -= 1;
		//Crowd pleaser
		if(GameManager.theGameManager.HasPerk(GameManager.thePerks.CROWD_PLEASER) && x > 0) {
			// One extra point per four watchers, capped at 2.
			int extra = (int)(Person.buskingWatchers * 0.25f);
			if(extra > 2) extra = 2;
			x += extra;
		}
		if(x > 0) buskerCounter++;
		
		buskingScore += x;
		
		// Overflow is dropped: a score of 98 + 5 restarts at 0, not 3.
		if (buskingScore > 100f) {
			
			buskingScore = 0f;
			
			//Max multi
			int maxMulti = 4;
			if(GameManager.theGameManager.HasPerk(GameManager.thePerks.TALENTED)) maxMulti += 1;
			if(GameManager.theGameManager.HasPerk(GameManager.thePerks.ENCORED)) maxMulti += 2;
			// Checked before the increment, so the MUSICIAN bonus rolls on the step that reaches
			// the cap.
			if(GameManager.theGameManager.HasPerk(GameManager.thePerks.MUSICIAN) && buskingMultiplier == maxMulti - 1 && Random.Range(0, 10) < 6) {
				changeHappiness(1);
			}

			buskingMultiplier += 1;
			if(buskingMultiplier > maxMulti) buskingMultiplier = maxMulti;
			
			// Payout = base (0.16–0.25, plus AMATEUR extra, times book and SHOW_OFF bonuses) ×
			// multiplier × time factor. Example: 0.2 × 3 × 1.2 at rush hour = £0.72; outside rush
			// hour it would be 0.2 × 3 × 0.65 = £0.39.
			float amount = Random.Range(0.16f, 0.25f);
			//Busker perk
			if(GameManager.theGameManager.HasPerk(GameManager.thePerks.AMATEUR)) amount += Random.Range(0.06f, 0.095f);
			//Music theory
			if(LibraryMenu.instance && LibraryMenu.instance.currentBookEffect == BOOK_EFFECTS.MUSIC_THEORY) amount *= 1.2f;
			//SHOW_OFF
			if(GameManager.theGameManager.HasPerk(GameManager.thePerks.SHOW_OFF)) amount *= 1.2f;
			
			float rushHouyBonus = 0.65f;
			//Rush hour bonus
			if(TimeManager.theTimeManager.currentTimeState == TimeManager.TIME_STATES.AM_RUSHHOUR || TimeManager.theTimeManager.currentTimeState == TimeManager.TIME_STATES.PM_RUSHHOUR) rushHouyBonus = 1.2f;
			
			FloatingTextManager.instance.CreateFloatingText("+ £" + (amount*buskingMultiplier * rushHouyBonus).ToString("F2"), transform.position, 0f);
			giveCash(amount * buskingMultiplier * rushHouyBonus);
			
			//Special perk
			if(GameManager.theGameManager.HasPerk(GameManager.thePerks.JOE_SPECIAL)) {
				if(Random.value > 0.6f) {
					theTramp.changeHappiness(1);
				}
			}
		}

		if (buskingScore < 0f) buskingScore = 0f;

		if (!theBuskingBarImage) theBuskingBarImage = buskingBar.GetComponent<Image>();
		theBuskingBarImage.fillAmount = buskingScore / 100f;
		
		// Red marks a miss (or zero), green a hit.
		if (x > 0) {
			theBuskingBarImage.color = new Color(0.1f, 1f, 0.1f, theBuskingBarImage.color.a);
		} else {
			theBuskingBarImage.color = new Color(1f, 0.1f, 0.1f, theBuskingBarImage.color.a);
		}
		
		buskingMultiText.text = "X " + buskingMultiplier;
		UpdateText();
	}

	/// <summary>
	/// Records a hunger change, treats a gain above 1 as eating, and starts DoChangeHunger; an
	/// animation already in flight is snapped to its target and stopped first.
	/// </summary>
	public void changeHunger(int x = 0) {
		if (x > 1) {
			MusicManager.theMusicManager.Eat();
			// Counts as eating today only after dawn, so food eaten before dawn does not set the
			// flag.
			if(TimeManager.hours > TimeManager.theTimeManager.dawnHour) {
				GameManager.theGameManager.hasEatenToday = true;
			}
			if(hunger < 25) PerkManager.instance.IncreaseSurvival(Random.Range(1, 3));
		}

		//Cancel current
		if(currentTargetHunger != -100f) {
			hunger = currentTargetHunger;
			StopCoroutine(theCurrentHungerCoroutine);
		}
		currentTargetHunger = hunger + x;
		if(currentTargetHunger < 0) currentTargetHunger = 0;
		theCurrentHungerCoroutine = StartCoroutine(DoChangeHunger(x));
	}

	/// <summary>
	/// Applies the shelter and forager bonuses, eases hunger to the target over about 3 seconds,
	/// fades the bar colour, then restarts the hunger countdown so it begins fresh after every
	/// change.
	/// </summary>
	public IEnumerator DoChangeHunger(int x) {

		// Added here, after changeHunger recorded its target, so an interrupting change snaps
		// without these bonuses.
		if(isInShelter && GameManager.theGameManager.HasPerk(GameManager.thePerks.SHELTERED) && x > 0) x = x + 8; //Finest fare
		if(eatingTrash && GameManager.theGameManager.HasPerk(GameManager.thePerks.FORAGER) && x > 0) x = x + 3; //Student

		if (x > 0) {
			hungerBarImage.color = new Color(0.1f, 1f, 0.1f, hungerBarImage.color.a);
		} else if (x != 0) {
			hungerBarImage.color = new Color(1f, 0.1f, 0.1f, hungerBarImage.color.a);
		}

		float targetHunger = hunger + x;
		float t = 0;
		while(t < 1f) {
			hunger = Mathf.Lerp(hunger, targetHunger, t);
			if(hunger > 100) hunger = 100;
			if(hunger < 0) hunger = 0;
			hungerBarImage.fillAmount = hunger/100f;
			UpdateText();
			yield return null;
			t += Time.deltaTime / 3f;
		}

		currentTargetHunger = -100f;
		t = 0;
		while(t < 1f) {
			hungerBarImage.color = Color.Lerp(hungerBarImage.color, startHungerColor, t);
			yield return null;
			t += Time.deltaTime * 3f;
		}
		hungerBarImage.color = startHungerColor;

		// Cleared after each change, so the forager bonus needs the flag set again for the next
		// trash meal.
		eatingTrash = false;

		// Restarts only when a timer handle exists, which is not the case before startTimer has
		// run.
		if(theHungerCoroutine != null) {
			StopCoroutine(theHungerCoroutine);
			theHungerCoroutine = StartCoroutine("hungerTimer");
		}

		
		UpdateText();
	}

	/// <summary>
	/// Records a hygiene change; washing below 70 counts toward street perk progress, and a
	/// sanitizer charge can absorb a loss entirely.
	/// </summary>
	public void changeHygiene(int x = 0) {
		if(x > 0 && hygiene < 70f) {
			hygieneIncreaseCount++;
			if(Time.timeSinceLevelLoad > 5f) PerkManager.instance.IncreaseStreet(Random.Range(1, 3));
		}

		//Sanitizer for quick wash
		if(x != -13 && sanitizerCountRemaining > 0 && x < 0) {
			sanitizerCountRemaining--;
			return;
		}

		//Cancel current
		if(currentTargetHygiene != -100f) {
			hygiene = currentTargetHygiene;
			StopCoroutine(theCurrentHygieneCoroutine);
		}
		currentTargetHygiene = hygiene + x;
		if(currentTargetHygiene < 0) currentTargetHygiene = 0;
		theCurrentHygieneCoroutine = StartCoroutine(DoChangeHygiene(x));
	}

	/// <summary>
	/// Eases hygiene to the target over about 3 seconds, capped at 50 while DIRTY_CLOTHES applies
	/// and at 100 otherwise, then fades the bar colour back.
	/// </summary>
	public IEnumerator DoChangeHygiene(int x) {
		if (x > 0) {
			hygieneBarImage.color = new Color(0.1f, 1f, 0.1f, hygieneBarImage.color.a);
		} else if (x != 0) {
			hygieneBarImage.color = new Color(1f, 0.1f, 0.1f, hygieneBarImage.color.a);
		}

		float targetHygiene = hygiene + x;
		float hygieneCap = 100f;
		if(MaladyManager.instance.HasMalady(MaladyTypes.DIRTY_CLOTHES)) {
			if(targetHygiene > 50f) targetHygiene = 50f;
			hygieneCap = 50f;
		}
		float t = 0;
		while(t < 1f) {
			hygiene = Mathf.Lerp(hygiene, targetHygiene, t);
			if(hygiene > hygieneCap) hygiene = hygieneCap;
			if(hygiene < 0) hygiene = 0;
			hygieneBarImage.fillAmount = hygiene/100f;
			UpdateText();
			yield return null;
			t += Time.deltaTime / 3f;
		}

		t = 0;
		while(t < 1f) {
			hygieneBarImage.color = Color.Lerp(hygieneBarImage.color, startHungerColor, t);
			yield return null;
			t += Time.deltaTime * 3f;
		}

		currentTargetHygiene = -100f;

		hygieneBarImage.color = startHungerColor;

		StopCoroutine(fadeHygieneColour(startHungerColor));
		StartCoroutine(fadeHygieneColour(startHungerColor));

		UpdateText();
	}

	/// <summary>
	/// Sets the facing scale (x = ±2) and puts the character back on the ground line at y -1.04,
	/// except in the train.
	/// </summary>
	public void updateScale() {
		if (facingRight) {
			transform.localScale = new Vector3(2f, 2f, 1f);

		} else {
			transform.localScale = new Vector3(-2f, 2f, 1f);
		}

		if(!isInTrain) {
			transform.position = new Vector3(transform.position.x, -1.04f, transform.position.z);
		}
	}

	/// <summary>
	/// Polls the static cash every 0.3 seconds, so changes made from other code still show.
	/// </summary>
	IEnumerator updateCashText() {
		yield return new WaitForSeconds(0.3f);
		cashText.text = "£ " + cashAmount.ToString("F2");
		StartCoroutine(updateCashText());
	}
	
	void UpdateCashTextDirectly() {
		cashText.text = "£ " + cashAmount.ToString("F2");
	}

	/// <summary>
	/// Labels show truncated values, so 54.9 displays as 54.
	/// </summary>
	void UpdateText() {
		if(hunger < 1f) { //Dont show less than 1(less than 1 is really 0)
			hungerText.text = "0";
		} else {
			hungerText.text = ((int)hunger).ToString();
		}

		if(happiness < 1f) { //Dont show less than 1(less than 1 is really 0)
			happyText.text = "0";
		} else {
			happyText.text = ((int)happiness).ToString();
		}

		if(hygiene < 1f) { //Dont show less than 1(less than 1 is really 0)
			hygieneText.text = "0";
		} else {
			hygieneText.text = ((int)hygiene).ToString();
		}

		if(crimeLevel < 1f) { //Dont show less than 1(less than 1 is really 0)
			crimeText.text = "0";
		} else {
			crimeText.text = ((int)crimeLevel).ToString();
		}

		if(study < 1f) { //Dont show less than 1(less than 1 is really 0)
			studyText.text = "0";
		} else {
			studyText.text = ((int)study).ToString();
		}

		if(homelessReputation < 1f) { //Dont show less than 1(less than 1 is really 0)
			repText.text = "0";
		} else {
			repText.text = ((int)homelessReputation).ToString();
		}

		
		// Shows 0 when there is no dog, whatever dogHunger holds.
		if(dogHunger > 0 && GameManager.theGameManager.hasDog == 1) { //Dont show less than 1(less than 1 is really 0)
			dogText.text = ((int)dogHunger).ToString();
		} else {
			dogText.text = "0";
		}

	}




	// Update is called once per frame
	void Update() {

		// After 20:00 paper selling ends and unsold papers turn into trash when there is room;
		// this runs every frame in that period, and once the papers are removed later frames find
		// none to convert.
		if(TimeManager.hours > 20) {

			stopSellingPapers();

			dailyIssueCount = 0;

			int trashToAdd = InventoryManager.instance.GetItemCount(ITEM_TYPES.PAPERS);
			if(!InventoryManager.instance.CanAddScrap(trashToAdd)) trashToAdd = 0;
			if(trashToAdd > 0) InventoryManager.instance.AddItemToInventory(ITEM_TYPES.TRASH, trashToAdd);

			//Remove papers
			InventoryManager.instance.RemoveAllItemType(ITEM_TYPES.PAPERS);
		}

		//Morning time
		if(TimeManager.hours == (TimeManager.theTimeManager.dawnHour + 1) && TimeManager.minutes == 0) {
			if (facingRight) {
				transform.localScale = new Vector3(2f, 2f, 1f);

			} else {
				transform.localScale = new Vector3(-2f, 2f, 1f);
			}
			transform.position = new Vector3(transform.position.x, -1.04f, transform.position.z);

			//Shelter menu
			if(ShelterMenu.isShowing && ShelterMenu.instance) {
				ShelterMenu.instance.StartCoroutine("nightWait");
			}
			
			//Park menu
			if(ParkMenu.isShowing && ParkMenu.instance) {
				ParkMenu.instance.StartCoroutine("nightWait");
			}
			
			//morning in shelter, set warmed
			if(isInShelter) {
				SetWarmed();
			}
			
			isInWomenShelter = false;
			isInShelter = false;
			
		}

		//Editor speed up
		if(Application.platform == RuntimePlatform.WindowsEditor || Application.platform == RuntimePlatform.OSXEditor) {
			if (Input.GetKeyDown( KeyCode.Space)){
				if(Time.timeScale > 1) {
					Time.timeScale = 1;
				} else {
					Time.timeScale = 20;
				}
			}
		}

		// At night, in any menu or popup, while busking or while movement is locked, a walking
		// animation is dropped to idle and nothing moves.
		if(TimeManager.hours > 20 || SyndicateManager.isShowing || PayphoneMenu.instance.callInProgress || TimeManager.hours < (TimeManager.theTimeManager.dawnHour + 1) || PayphoneMenu.isShowing || LaundretteMenu.isShowing || BankMenu.isShowing || SubwayMenu.isShowing || ParkMenu.isShowing ||
			PoliceMenu.isShowing || ToiletMenu.isShowing || TrashMenu.isShowing || BuildingMenu.isShowing || VendorMenu.isShowing || Popup.isShowing || HouseMenu.isShowing || BarMenu.isShowing || LibraryMenu.isShowing ||
			ClinicMenu.isShowing || ShelterMenu.isShowing || JobsMenu.isShowing || PauseMenu.isShowing || isBusking || !theTramp.canMove) {
			if(theAnimator.currentState == TheAnimator.animStates.STATE_WALK) theAnimator.currentState = TheAnimator.animStates.STATE_IDLE;
			return;
		}
		if(!canMove || PauseMenu.isShowing || PayphoneMenu.isShowing || TalkManager.isShowing) return;
		// Input is ignored in the train, but movement toward the current target still runs.
		if(!isInTrain) updateInput();

		updateMovement();
	}

	/// <summary>
	/// Both fades are stopped first so an earlier fade does not fight the new one;
	/// stopSellingPapers does the same.
	/// </summary>
	public void startSellingPapers() {
		isSellingPapers = true;
		StopCoroutine("fadePapersMenu");
		StopCoroutine("fadePapersMenuOut");
		StartCoroutine("fadePapersMenu");
	}

	public void stopSellingPapers() {
		isSellingPapers = false;
		StopCoroutine("fadePapersMenu");
		StopCoroutine("fadePapersMenuOut");
		StartCoroutine("fadePapersMenuOut");
	}

	/// <summary>
	/// Hides the paper and busking panels at once, without fades.
	/// </summary>
	public void StopStuffFast() {
		//Stop current stuff
		papersGroup.alpha = 0f;
		papersGroup.gameObject.SetActive(false);
		buskingGroup.alpha = 0f;
		buskingGroup.gameObject.SetActive(false);
	}

	/// <summary>
	/// Locks movement for the wash animation; the timer is restarted so repeated washes do not
	/// overlap.
	/// </summary>
	public void wash() {
		canMove = false;
		StopCoroutine("washTimer");
		StartCoroutine("washTimer");
		MusicManager.theMusicManager.Wash();
	}

	/// <summary>
	/// Fills hygiene after the 0.8 second animation. With soap, hygiene decay is stopped from the
	/// start of the wash and resumes 120 seconds after it.
	/// </summary>
	IEnumerator washTimer() {
		theAnimator.switchAnim(TheAnimator.animStates.STATE_WASH);
		if(InventoryManager.instance.GetItemCount(ITEM_TYPES.SOAP) > 0) StopCoroutine("hygieneTimer");
		yield return new WaitForSeconds(0.8f);
		theAnimator.currentState = TheAnimator.animStates.STATE_IDLE;
		canMove = true;
		changeHygiene(100);
		
		if(InventoryManager.instance.GetItemCount(ITEM_TYPES.SOAP) > 0) {
			yield return new WaitForSeconds(120f);
			StartCoroutine("hygieneTimer");
		}
	}
	
	//For items that give buffs/debufs after a time period
	public void RestartHygieneTimer() {
		StopCoroutine("hygieneTimer");
		StartCoroutine("hygieneTimer");
	}

	/// <summary>
	/// Keeps the main camera 1.2 above the character, unless another camera mover is active or
	/// movement is locked.
	/// </summary>
	void LateUpdate() {
		if(CamMover.activated || !canMove) return;
		Vector3 target =  new Vector3(transform.position.x, transform.position.y + 1.2f, theCamera.transform.position.z);
		theCamera.transform.position = target;
	}

	public void ShowPrisonEvent() {
		canMove = false;
		prisonEvent.SetActive(true);
	}


	/// <summary>
	/// Turns a click or a held arrow key into a move target; clicks over UI or in the top band of
	/// the canvas are ignored.
	/// </summary>
	void updateInput() {

		if(Person.talkInitiated) return;

		bool makeMove = false;
		if (EventSystem.current) {
			if (EventSystem.current.IsPointerOverGameObject()) {

			} else {
				// The default mode moves on left press or hold; RightClick_To_Move checks a right
				// press or a middle-button hold.
				switch (PauseMenu.theMouseMode) {
					default:
						if (Input.GetMouseButtonDown(0) || Input.GetMouseButton(0))
							makeMove = true;
						break;
					case MouseMode.RightClick_To_Move:
						if (Input.GetMouseButtonDown(1) || Input.GetMouseButton(2))
							makeMove = true;
						break;
				}
			}
		}



		if (EventSystem.current && EventSystem.current.IsPointerOverGameObject())
			makeMove = false;

		if (makeMove) {
			Vector2 movepos;
			RectTransformUtility.ScreenPointToLocalPointInRectangle(
				theUICanvas.transform as RectTransform,
				Input.mousePosition, theUICanvas.worldCamera
				, out movepos);
			// Canvas-local y above 130 is the top UI strip, so clicks there do not move the
			// character.
			if (movepos.y > 130f) return;

			RaycastHit hit;
			Ray mouseRay = orthoCam.ScreenPointToRay(Input.mousePosition);
			// Only x is taken from the hit; the target overshoots 0.5 in the walking direction so
			// the 0.25 arrival check stops the character near the click.
			if (Physics.Raycast(mouseRay, out hit)) {
				moveTarget = new Vector3(hit.point.x, transform.position.y, transform.position.z);
				if (moveTarget.x > transform.position.x) {
					moveTarget = new Vector3(moveTarget.x + 0.5f, moveTarget.y, moveTarget.z);
				} else {
					moveTarget = new Vector3(moveTarget.x - 0.5f, moveTarget.y, moveTarget.z);
				}
				isMoving = true;
			}
		} else if (Input.GetKey(KeyCode.LeftArrow) || Input.GetKey(KeyCode.A)) {
			// Held keys push the target one unit ahead each frame, so walking lasts as long as the
			// key is held.
			moveTarget = new Vector3(transform.position.x - 1f, transform.position.y, transform.position.z);
			isMoving = true;
		} else if (Input.GetKey(KeyCode.RightArrow) || Input.GetKey(KeyCode.D)) {
			moveTarget = new Vector3(transform.position.x + 1f, transform.position.y, transform.position.z);
			isMoving = true;
		}
	}

	/// <summary>
	/// Moves toward moveTarget while isMoving, spending hunger with distance walked, and picks the
	/// idle, cold or sleep animation otherwise.
	/// </summary>
	void updateMovement() {
		if(TimeManager.hours > 20) {
			theAnimator.currentState = TheAnimator.animStates.STATE_SLEEP;
			return;
		}
		if(isMoving) {
			// At 0.1 per second the default threshold of 1.7 means one hunger step per 17 seconds
			// of walking.
			moveHungerTimer += Time.deltaTime * 0.1f;

			float waitAmount = 1.7f;
			if(GameManager.theGameManager.HasPerk(GameManager.thePerks.POWER_WALKER)) waitAmount = 1.4f;
			if(moveHungerTimer > waitAmount) {
				
				walkCount++;
				
				// Every second step grants survival perk progress, but not in the first 5 seconds
				// after load.
				if(walkCount > 1) {
					walkCount = 0;
					if(Time.timeSinceLevelLoad > 5f) PerkManager.instance.IncreaseSurvival(Random.Range(3, 5));
				}
				
				// HAGGARD doubles the walking cost; CONSERVER halves it.
				if(MaladyManager.instance.HasMalady(MaladyTypes.HAGGARD)) {
					if(GameManager.theGameManager.HasPerk(GameManager.thePerks.CONSERVER)) {
						changeHunger(-9);
					} else {
						changeHunger(-18);
					}
				} else {
					if(GameManager.theGameManager.HasPerk(GameManager.thePerks.CONSERVER)) {
						changeHunger(-5);
					} else {
						changeHunger(-10);
					}
				}
				moveHungerTimer = 0;
			}

			theAnimator.switchAnim(TheAnimator.animStates.STATE_WALK);

			// 0.25 is the arrival distance; inside it the walk ends.
			if(Vector3.Distance(gameObject.transform.position, moveTarget) > 0.25f) {

				//Determine speed
				float speedBuff = 0f;
				// speedBuff sums perk, item, malady and weather effects and is added to the move
				// speed below.
				if(GameManager.theGameManager.HasPerk(GameManager.thePerks.EXPLORER) && hunger > 80f) speedBuff += 0.45f; //Flash bonus
				if(GameManager.theGameManager.HasPerk(GameManager.thePerks.TRAVELLER)) speedBuff += 0.25f; //Marathon

				if(InventoryManager.instance.GetItemCount(ITEM_TYPES.NEWSHOES) > 0) speedBuff += 0.35f;
				if(MaladyManager.instance.HasMalady(MaladyTypes.BI_POLAR) && isManic) speedBuff += 0.15f;
				if(MaladyManager.instance.HasMalady(MaladyTypes.INJURED)) {
					if(InventoryManager.instance.GetItemCount(ITEM_TYPES.CANE) > 0) {
						speedBuff -= 0.3f;
					} else {
						speedBuff -= 0.65f;
					}
				}

				//Determine cold
				if(GameManager.theGameManager.isWinter && !isWarmed) {
					float strongBuff = 0f;
					if(GameManager.theGameManager.HasPerk(GameManager.thePerks.STRONG_LEGS)) strongBuff = 0.28f;//Strong legs
					speedBuff -= 0.6f + strongBuff;
				}

				//Determine rain
				if (TimeManager.isRaining && !GameManager.theGameManager.HasPerk(GameManager.thePerks.STRONG_LEGS)) {
					speedBuff -= 0.35f;
				} else {
					if(TimeManager.isRaining) speedBuff -= 0.15f; //Always a minor malus with rain
				}
				
				//Waterproof Trousers
				if(TimeManager.isRaining || GameManager.theGameManager.isWinter) {
					if(InventoryManager.instance.GetItemCount(ITEM_TYPES.WATERPROOF_TROUSERS) > 0) speedBuff += 0.2f;
				}

				//Maladies slow
				if(MaladyManager.instance.HasMalady(MaladyTypes.ALC_LIVER_DAMAGE)) speedBuff -= 0.3f;
				
				//Power walker
				if(GameManager.theGameManager.HasPerk(GameManager.thePerks.POWER_WALKER)) speedBuff += 0.33f;

				//Set animation speed from move buffs/debuffs
				theAnimator.animationSpeed -= speedBuff * 0.00019f;
				// The animation speed shifts by a little each frame in proportion to speedBuff and
				// is clamped to 0.038–0.06.
				if(theAnimator.animationSpeed > 0.06f) theAnimator.animationSpeed = 0.06f;
				if(theAnimator.animationSpeed < 0.038f) theAnimator.animationSpeed = 0.038f;

				// Happiness adds up to 1 to speed, e.g. 50 happiness adds 0.5; DETERMINED raises
				// it to at least 0.7.
				float happyBuff = happiness/100f;
				//Determined perk
				if(GameManager.theGameManager.HasPerk(GameManager.thePerks.DETERMINED)) {
					//At least 0.7 speed
					float minAmount = 0.7f;
					if(minAmount > happyBuff) happyBuff = minAmount;
				}

				//Move
				if(transform.position.x < moveTarget.x) {
					// Flips to face the direction of travel.
					transform.position = new Vector3(transform.position.x + Time.deltaTime * (moveSpeed + walkSpeedBuff + speedBuff + happyBuff), transform.position.y, transform.position.z);
					if(!facingRight) flip();
				} else {
					transform.position = new Vector3(transform.position.x - Time.deltaTime * (moveSpeed + walkSpeedBuff + speedBuff + happyBuff), transform.position.y, transform.position.z);
					if(facingRight) flip();
				}
			} else {
				isMoving = false;
				if(theAnimator.currentState == TheAnimator.animStates.STATE_WALK) theAnimator.switchAnim(TheAnimator.animStates.STATE_IDLE);
				// Once arrived, the character turns to face lookTarget if one is set.
				if(lookTarget) { //Look forward to what they want to see (in buildings)
					if(transform.position.x < lookTarget.transform.position.x && !facingRight) flip();
					else if (transform.position.x > lookTarget.transform.position.x && facingRight) flip();
				}
			}
		} else {
			if(theAnimator.currentState == TheAnimator.animStates.STATE_WALK) {
				// Walking without a target becomes idle, except in winter without a coat outside
				// the train, where the next check switches it to the cold animation.
				if(!GameManager.theGameManager.isWinter || InventoryManager.instance.GetItemCount(ITEM_TYPES.WINTERCOAT) > 0 || isInTrain) {
					theAnimator.currentState = TheAnimator.animStates.STATE_IDLE;
				}
			}

			if(theAnimator.currentState == TheAnimator.animStates.STATE_WALK && GameManager.theGameManager.isWinter) {
				theAnimator.currentState = TheAnimator.animStates.STATE_COLD;
			}
			
			if(lookTarget) { //Look forward to what they want to see (in buildings)
				if(transform.position.x < lookTarget.transform.position.x && !facingRight) flip();
				else if (transform.position.x > lookTarget.transform.position.x && facingRight) flip();
			}
		}
	}

	/// <summary>
	/// The bubble is placed 2.55 above the character and 12 units toward the camera, the offset the
	/// other speech methods use too.
	/// </summary>
	public void saySomething(string s) {
		Vector3 temp = new Vector3(transform.position.x, transform.position.y + 2.55f, transform.position.z - 12f);
		MessageBubbleManager.instance.SaySomething(s, temp, false, true, true, gameObject);
	}

	/// <summary>
	/// Says a random line, locking movement for 1.5 seconds; does nothing while another
	/// conversation, bubble, popup, night event or pause is active.
	/// </summary>
	public void miscSpeechWait() {
		if(Person.talkInitiated || Person.someoneIsTalking || !canMove || MessageBubble.isShowing || Popup.isShowing || NightEvent.isShowing || PauseMenu.isShowing) return;

		canMove = false;
		moveTarget = transform.position;

		Vector3 temp = new Vector3(transform.position.x, transform.position.y + 2.55f, transform.position.z - 12f);
		int x = Random.Range(0, 11);
		if(x == previousSpeech) x = Random.Range(0, 10);
		if(x == previousSpeech) x = Random.Range(0, 10);
		if(x == previousSpeech) x = Random.Range(0, 10);
		if(x == 8 && GameManager.theGameManager.isWinter) x = Random.Range(0, 10);
		previousSpeech = x;

		string theSpeech;
		switch(x) {
			case 1 :
				theSpeech = "I can't believe I'm begging for change...";
				break;
			case 2 :
				theSpeech = "How long have I been out here now...";
				break;
			case 3 :
				theSpeech = "One day, it will get better. It has to.";
				break;
			case 4 :
				theSpeech = "I miss my family...";
				break;
			case 5 :
				theSpeech = "...I wonder if anyone would recognise me now.";
				break;
			case 6 :
				theSpeech = "If my parents could see me now...";
				break;
			case 7:
				theSpeech = "I miss sleeping in a bed.";
				break;
			case 8:
				theSpeech = "I hate to think what this will be like in winter.";
				break;
			case 9:
				theSpeech = "Everyone just ignores me...";
				break;
			case 10:
				theSpeech = "...Now what?";
				break;
			default :
				theSpeech = "Everyone just ignores me...";
				break;
		}

		//Rain
		if(TimeManager.isRaining) {
			switch (x) {
				case 6:
					theSpeech = "I hope this rain doesn't keep up for too long.";
					break;
				case 7:
					theSpeech = "I'm soaked... it's refreshing I suppose.";
					break;
				case 8:
					theSpeech = "What I'd give for a new coat... Damn weather.";
					break;
				case 9:
					theSpeech = "Ugh... rain again. I hate the rain.";
					break;
			}
		}
		//evening
		if(TimeManager.hours > 17) {
			switch (x) {
				case 3:
					theSpeech = "I should find shelter before it gets dark.";
					break;
				case 4:
					theSpeech = "It's gonna be dark soon...";
					break;
				case 5:
					theSpeech = "I need to find somewhere to sleep.";
					break;
				case 6:
					theSpeech = "I feel tired. I should find somewhere to rest.";
					break;
			}
		}
		//Get hungry
		if(theTramp.hunger < 50f) {
			switch (x) {
				case 3:
					theSpeech = "I'm starving.";
					break;
				case 4:
					theSpeech = "I need to eat soon...";
					break;
				case 5:
					theSpeech = "Time to look for some food.";
					break;
				case 6:
					theSpeech = "I wonder if there's anything to eat around here.";
					break;
			}
		}
		//no happiness
		if(theTramp.happiness < 50f) {
			switch (x) {
				case 3:
					theSpeech = "There's no point in trying anymore.";
					break;
				case 4:
					theSpeech = "My life is hell.";
					break;
				case 5:
					theSpeech = "Maybe I should just end this...";
					break;
				case 6:
					theSpeech = "I don't want to go on like this.";
					break;
			}
		}

		MessageBubbleManager.instance.SaySomething(theSpeech, temp, false, true, true, gameObject);
		StartCoroutine("miscWait");
    }

	IEnumerator miscWait() {

		yield return new WaitForSeconds(1.5f);

		canMove = true;
	}

	/// <summary>
	/// Ends busking and any car break-in, then plays a sleep line; movement stays locked because
	/// sleepSpeechWait sets canMove to false and does not restore it.
	/// </summary>
	public void DoEndDaySpeech() {
		if(isBusking) stopBusking();
		
		//Break in
		if(ParkedCarMenu.instance.isCurrentlyBreakingIn) {
			ParkedCarMenu.instance.Stop();
		}
		
		StopCoroutine("sleepSpeechWait");
		StartCoroutine("sleepSpeechWait");
	}

	IEnumerator sleepSpeechWait() {

		theTramp.canMove = false;

		yield return new WaitForSeconds(0.37f);

		Vector3 temp = new Vector3(transform.position.x, transform.position.y + 2.55f, transform.position.z - 12f);

		int x = Random.Range(0, 8);
		string theSpeech;
		switch(x) {
			case 1 :
				theSpeech = "Time to find somewhere to sleep.";
				break;
			case 2 :
				theSpeech = "Damn, missed the shelter curfew.";
				break;
			case 3 :
				theSpeech = "I should find a place to rest.";
				break;
			case 4:
				theSpeech = "That's enough for today. Time to find a sleeping area.";
				break;
			case 5:
				theSpeech = "Looks like it's gonna be another night on the streets.";
				break;
			case 6:
				theSpeech = "I'm exhausted, time to sleep.";
				break;
			case 7:
				theSpeech = "I'm so tired... I hope it's not too cold tonight.";
				break;
			default :
				theSpeech = "Phew, time to sleep.";
				break;
		}
		
		// With a tent, 4 rolls in 10 replace the line.
		if(Random.Range(0, 10) < 4 && InventoryManager.instance.GetItemCount(ITEM_TYPES.TENT) > 0) theSpeech = "Another night in the cold... at least I have a tent.";

		MessageBubbleManager.instance.SaySomething(theSpeech, temp, false, true, true, gameObject);
	}

	public void SayThanks() {
		Vector3 temp = new Vector3(transform.position.x, transform.position.y + 2.55f, transform.position.z - 12f);
		int x = Random.Range(0, 6);
		string theSpeech;
		switch(x) {
			case 1 :
				theSpeech = "Thank you.";
				break;
			case 2 :
				theSpeech = "Cheers!";
				break;
			case 3 :
				theSpeech = "Thanks a lot!";
				break;
			case 4:
				theSpeech = "Thanks.";
				break;
			case 5:
				theSpeech = "Cheers mate!";
				break;
			default :
				theSpeech = "Thank you.";
				break;
		}

		MessageBubbleManager.instance.SaySomething(theSpeech, temp, false, true, true, gameObject);
	}

	/// <summary>
	/// Greets the dog: stops walking, makes the dog wag, then after 0.45 seconds faces it, squats
	/// and speaks, restoring control 1.3 seconds later.
	/// </summary>
	public IEnumerator helloDog() {
		if(Person.talkInitiated || !canMove || MessageBubble.isShowing) yield break;

		isMoving = false;
		lookTarget = Dog.theDog.gameObject;
		Dog.theDog.GetComponent<Animator>().SetBool("wagging", true);
		yield return new WaitForSeconds(0.45f);
		Vector3 temp = new Vector3(transform.position.x, transform.position.y + 2.4f, transform.position.z - 12f);

		canMove = false;
		//Turn to face dog, crouch down
		if(transform.position.x < lookTarget.transform.position.x && !facingRight) flip();
		else if (transform.position.x > lookTarget.transform.position.x && facingRight) flip();
		theAnimator.switchAnim(TheAnimator.animStates.STATE_SQUAT);

		// Random.Range(0, 5) only returns 0 to 4, so the case 5 line is not picked.
		int x = Random.Range(0, 5);
		string theSpeech;
		switch(x) {
			case 1 :
				theSpeech = "How's it going buddy?";
				break;
			case 2 :
				theSpeech = "Are you hungry boy?";
				break;
			case 3 :
				theSpeech = "Who's a good boy?!";
				break;
			case 4:
				theSpeech = "Come on, let's go find some food!";
				break;
			case 5:
				theSpeech = "I don't have any snacks for you...";
				break;
			default :
				theSpeech = "Good boy!";
				break;
		}

		MessageBubbleManager.instance.SaySomething(theSpeech, temp, false, true, true, gameObject);

		yield return new WaitForSeconds(1.3f);
		Dog.theDog.GetComponent<Animator>().SetBool("wagging", false);
		lookTarget = null;
		canMove = true;
	}

	/// <summary>
	/// Returns control 0.15 seconds after a beg or paper line.
	/// </summary>
	IEnumerator begWait() {

		yield return new WaitForSeconds(0.15f);

		canMove = true;

	}

	/// <summary>
	/// Says a random paper-selling line and locks movement briefly through begWait.
	/// </summary>
	public void sellPaper() {
		isMoving = false;
		canMove = false;
		Vector3 temp = new Vector3(transform.position.x, transform.position.y + 2.55f, transform.position.z - 12f);

		int x = Random.Range(0, 7);

		switch(x) {
			case 1 :
				MessageBubbleManager.instance.SaySomething("Daily issue?", temp, false, true, true, gameObject);
				break;
			case 2 :
				MessageBubbleManager.instance.SaySomething("Would you like to buy today's Daily issue?", temp, false, true, true, gameObject);
				break;
			case 3 :
				MessageBubbleManager.instance.SaySomething("Daily issues here!", temp, false, true, true, gameObject);
				break;
			case 4:
				MessageBubbleManager.instance.SaySomething("Excuse me, would you like to buy one?", temp, false, true, true, gameObject);
				break;
			case 5:
				MessageBubbleManager.instance.SaySomething("Get your Daily issue!", temp, false, true, true, gameObject);
				break;
			default :
				MessageBubbleManager.instance.SaySomething("Daily issues here!", temp, false, true, true, gameObject);
				break;
		}
		StartCoroutine("begWait");
	}

	/// <summary>
	/// While selling papers this acts as sellPaper; otherwise it marks begging done today and says
	/// one of 33 lines, rerolling a repeat up to twice.
	/// </summary>
	public void beg() {

		if(isSellingPapers) {
			sellPaper();
			return;
		}

		beggedToday = true;

		isMoving = false;
		canMove = false;

		Vector3 temp = new Vector3(transform.position.x, transform.position.y + 2.55f, transform.position.z - 12f);

		int x = Random.Range(1, 34);
		if(x == previousBegSpeech) x = Random.Range(1, 34);
		if(x == previousBegSpeech) x = Random.Range(1, 34);
		previousBegSpeech = x;

		string theSpeech = "";
		switch(x) {
			case 1 :
				theSpeech = "Please...";
				break;
			case 2 :
				theSpeech = "Got  any  spare  change?";
				break;
			case 3 :
				theSpeech = "Spare  some  change?";
				break;
			case 4 :
				theSpeech = "I  need  help...";
				break;
			case 5:
				theSpeech = "Please, any change?";
				break;
			case 6:
				theSpeech = "Can you give me some change?";
				break;
			case 7:
				theSpeech = "I need some change...";
				break;
			case 8:
				theSpeech = "Hey, got any change?";
				break;
			case 9:
				theSpeech = "I need to buy food...";
				break;
			case 10:
				theSpeech = "Can you help me?";
				break;
			case 11:
				theSpeech = "I need a little change...";
				break;
			case 12:
				theSpeech = "Can you spare anything?";
				break;
			case 13:
				theSpeech = "Hi, got any spare cash?";
				break;
			case 14:
				theSpeech = "I need change...";
				break;
			case 15:
				theSpeech = "Just a little change?";
				break;
			case 16:
				theSpeech = "Will you help me?";
				break;
			case 17:
				theSpeech = "Excuse me...";
				break;
			case 18:
				theSpeech = "Excuse me, got any change?";
				break;
			case 19:
				theSpeech = "Sorry to bother you...";
				break;
			case 20:
				theSpeech = "I could use some help...";
				break;
			case 21:
				theSpeech = "Could you spare any cash?";
				break;
			case 22:
				theSpeech = "I just need a little change...";
				break;
			case 23:
				theSpeech = "Hi, can you help me?";
				break;
			case 24:
				theSpeech = "Hi, I don't suppose...";
				break;
			case 25:
				theSpeech = "Any chance you have change?";
				break;
			case 26:
				theSpeech = "Please, I need help...";
				break;
			case 27:
				theSpeech = "If you could just...";
				break;
			case 28:
				theSpeech = "Any spare change?";
				break;
			case 29:
				theSpeech = "Please, I'm so hungry...";
				break;
			case 30:
				theSpeech = "Please help...";
				break;
			case 31:
				theSpeech = "Could you possibly...?";
				break;
			case 32:
				theSpeech = "Change? I need a little to get by.";
				break;
			case 33:
				theSpeech = "Change?";
				break;
			default :
				theSpeech = "Please...";
				break;
		}

		MessageBubbleManager.instance.SaySomething(theSpeech, temp, false, true, true, gameObject);
		StartCoroutine("begWait");
	}

	/// <summary>
	/// Mirrors the character by negating scale x and keeps an attached bubble mirrored the opposite
	/// way so its text stays readable.
	/// </summary>
	void flip() {
		transform.localScale = new Vector3(-transform.localScale.x, transform.localScale.y, transform.localScale.z);
		if(attachedBubbleObject) {
			attachedBubbleObject.transform.localScale = new Vector3(-bubbleObjectScale.x, attachedBubbleObject.transform.localScale.y, attachedBubbleObject.transform.localScale.z);
		}
		facingRight = !facingRight;
	}

	/// <summary>
	/// Adds a signed amount to cash, clamped at 0. Only gains count toward the daily and total
	/// earnings. The text flashes red or green and fades back, and gains above 1.35 play the big
	/// money sound.
	/// </summary>
	public void giveCash(float amount) {
		cashAmount = cashAmount + amount;
		if(cashAmount < 0) cashAmount = 0f;
		if(amount > 0f) {
			dailyEarnedCash += amount;
			GameManager.totalCashEarned += amount;
		}
		if(amount < 0f) {
			cashText.color = Color.red;
			StopCoroutine(fadeTextColour(Color.white));
			StartCoroutine(fadeTextColour(Color.white));

		} else {
			cashText.color = Color.green;
			StopCoroutine(fadeTextColour(Color.white));
			StartCoroutine(fadeTextColour(Color.white));
			if(amount > 1.35f) {
				MusicManager.theMusicManager.MoneySound(true);
			} else {
				MusicManager.theMusicManager.MoneySound(false);
			}
		}
	}

	public IEnumerator fadeTextColour(Color aValue) {

		float t = 0;

		while(t < 1f) {

			Color newColor = Color.Lerp(cashText.color, aValue, t);

			cashText.color = newColor;

			yield return null;

			// Dividing by 16 makes the full fade last about 16 seconds, though the lerp from the
			// current colour reaches white much sooner.
			t += Time.deltaTime / 16f;

		}
	}

	/// <summary>
	/// Waits 1 second, then fades the bar colour toward the given colour over about 12 seconds; the
	/// happiness and hygiene versions below work the same way.
	/// </summary>
	public IEnumerator fadeHungerColour(Color aValue) {

		yield return new WaitForSeconds(1f);
		float t = 0;

		while(t < 1f) {

			Color newColor = Color.Lerp(hungerBar.GetComponent<Image>().color, aValue, t);

			hungerBar.GetComponent<Image>().color = newColor;

			yield return null;

			t += Time.deltaTime / 12f;

		}
	}
	
	public IEnumerator fadeHappinessColour(Color aValue) {

		yield return new WaitForSeconds(1f);
		float t = 0;

		while(t < 1f) {

			Color newColor = Color.Lerp(happinessBar.GetComponent<Image>().color, aValue, t);

			happinessBar.GetComponent<Image>().color = newColor;

			yield return null;

			t += Time.deltaTime / 12f;

		}
	}

	public IEnumerator fadeHygieneColour(Color aValue) {
		
		yield return new WaitForSeconds(1f);
		float t = 0;
		
		while(t < 1f) {
			
			Color newColor = Color.Lerp(hygieneBar.GetComponent<Image>().color, aValue, t);
			
			hygieneBar.GetComponent<Image>().color = newColor;
			
			yield return null;
			
			t += Time.deltaTime / 12f;
			
		}
	}


	/// <summary>
	/// Enters busking: clears the score and multiplier, locks movement, shows the panel and starts
	/// spawning notes.
	/// </summary>
	public void startBusking() {
		isBusking = true;
		buskingMultiplier = 1;
		buskingScore = 0f;
		canMove = false;

		if (!theBuskingBarImage) theBuskingBarImage = buskingBar.GetComponent<Image>();
		theBuskingBarImage.fillAmount = buskingScore / 100f;
		theBuskingBarImage.color = new Color(1f, 0.1f, 0.1f, theBuskingBarImage.color.a);
		
		buskingMultiText.text = "X " + buskingMultiplier;
		StopCoroutine("fadeBuskingMenuOut");
		StopCoroutine("fadeBuskingMenu");
		StartCoroutine("fadeBuskingMenu");

		StartCoroutine("addNote");
		theAnimator.switchAnim(TheAnimator.animStates.STATE_GUITAR);
	}

	/// <summary>
	/// Leaves busking: perk progress is 40% of the hits, truncated (12 hits give 4), and live notes
	/// are told to stop.
	/// </summary>
	public void stopBusking() {
		
		isBusking = false;
		buskingMultiplier = 1;
		buskingScore = 0f;
		canMove = true;
		theAudio.pitch = 1f;
		
		PerkManager.instance.IncreaseBusking((int)(buskerCounter*0.4f));
		buskerCounter = 0;

		MusicNote[] allNotes = FindObjectsOfType<MusicNote>();
		for (int i = 0; i < allNotes.Length; i++) {
			allNotes[i].stop();
		}

		StopCoroutine("fadeBuskingMenu");
		StopCoroutine("fadeBuskingMenuOut");
		StartCoroutine("fadeBuskingMenuOut");
		StopCoroutine("addNote");
	}

	/// <summary>
	/// Spawns one note after the current delay, picks the next delay from the multiplier (shorter
	/// as it rises) and reschedules itself while busking continues.
	/// </summary>
	IEnumerator addNote() {
		yield return new WaitForSeconds(timeTillNextNote);
		while(Person.someoneIsTalking) yield return null;
		switch (buskingMultiplier) {
			case 1:
				timeTillNextNote = Random.Range(0.6f, 1.05f);
				break;
			case 2:
				timeTillNextNote = Random.Range(0.45f, 0.9f);
				break;
			case 3:
				timeTillNextNote = Random.Range(0.30f, 0.65f);
				break;
			case 4:
				timeTillNextNote = Random.Range(0.20f, 0.5f);
				break;
			case 5:
				timeTillNextNote = Random.Range(0.20f, 0.45f);
				break;
			default:
				timeTillNextNote = Random.Range(0.18f, 0.4f);
				break;
		}
		//Street bard
		if(GameManager.theGameManager.HasPerk(GameManager.thePerks.STREET_BARD)) timeTillNextNote += 0.15f;

		// Notes appear up to 2.15 units to either side, 1.25 above the character.
		Vector3 thePosition = new Vector3(transform.position.x + Random.Range(-2.15f, 2.15f), transform.position.y + 1.25f, transform.position.z);
		Instantiate(theNote, thePosition, Quaternion.identity);

		if(isBusking) {
			StartCoroutine("addNote");
		}
	}
	
	//Called by music note on hit
	public void NoteHit() {
		StopCoroutine("GuitarAnimPlay");
		StartCoroutine("GuitarAnimPlay");

		int random = Random.Range(0, 10);

		//Pitch
		if(lastPitch == 1f) {
			theAudio.pitch = 1.2f;
		} else if(lastPitch == 1.2f) {
			theAudio.pitch = 1.4f;
		} else if(lastPitch == 1.4f) {
			if(random < 5) {
				theAudio.pitch = 1f;
			} else {
				theAudio.pitch = 0.8f;
			}
		} else if(lastPitch == 0.8f) {
			if(random < 6) {
				theAudio.pitch = 1.2f;
			} else {
				theAudio.pitch = 1.6f;
			}
		} else {
			theAudio.pitch = 1f;
		}
		lastPitch = theAudio.pitch;

		MusicManager.theMusicManager.DoGuitarSFX();
		int countBonus = 0;
		// A hit is worth 3 (4 with a guitar pick), plus 1 while the multiplier is 1. Example: pick
		// at multiplier 1 gives 5, and PERFORMER makes it 7 in changebusking, so 15 hits fill the
		// bar.
		if(buskingMultiplier < 2) countBonus = 1;
		if(InventoryManager.instance.GetItemCount(ITEM_TYPES.GUITARPICK) > 0) {
			//Guitar pick
			changebusking(4 + countBonus);
		} else {
			changebusking(3 + countBonus);
		}
	}
	
	IEnumerator GuitarAnimPlay() {
		theAnimator.switchAnim(TheAnimator.animStates.STATE_GUITAR_PLAY);
		yield return new WaitForSeconds(0.25f);
		theAnimator.switchAnim(TheAnimator.animStates.STATE_GUITAR);
	}

	/// <summary>
	/// A miss empties the score and resets the multiplier. With IMPROVISOR every other miss is
	/// ignored, since the counter resets only when a miss is applied.
	/// </summary>
	public void noteMissed() {
		noteMissedCount++;
		if(noteMissedCount < 2 && GameManager.theGameManager.HasPerk(GameManager.thePerks.IMPROVISOR)) {
			return;
		}
		
		noteMissedCount = 0;
		
		changebusking(-100);
		buskingMultiplier = 1;
		int random = Random.Range(0, 10);
		
		// Half the misses play the high pitch and the rest the low one.
		if(random < 5) {
			theAudio.pitch = 2.45f;
		} else if (random < 2) {
			theAudio.pitch = 0.52f;
		} else {
			theAudio.pitch = 0.66f;
		}

		theAudio.PlayOneShot(guitarSound);
	}

	/// <summary>
	/// Delayed by 0.08 seconds through Invoke.
	/// </summary>
	public void StopMoving() {
		Invoke("DoStopNow", 0.08f);
	}

	void DoStopNow() {
		moveTarget = transform.position;
		isMoving = false;
		lookTarget = null;
	}

	//Helpers
	public IEnumerator fadeBuskingMenu() {

		buskingGroup.gameObject.SetActive(true);
		float t = 0;

		while(t < 1f) {
			buskingGroup.alpha = Mathf.Lerp(buskingGroup.alpha, 1f, t);

			yield return null;

			t += Time.deltaTime / 2f;
		}
	}

	public IEnumerator fadeBuskingMenuOut() {

		buskingGroup.gameObject.SetActive(false);
		float t = 0;

		while(t < 1f) {
			buskingGroup.alpha = Mathf.Lerp(buskingGroup.alpha, 0f, t);

			yield return null;

			t += Time.deltaTime / 2f;
		}
	}

	public IEnumerator fadePapersMenu() {
		papersGroup.gameObject.SetActive(true);
		float t = 0;

		while(t < 1f) {
			papersGroup.alpha = Mathf.Lerp(papersGroup.alpha, 1f, t);

			yield return null;

			t += Time.deltaTime / 2f;
		}
	}

	/// <summary>
	/// The panel is deactivated only after the fade finishes, so it stays visible while fading.
	/// </summary>
	public IEnumerator fadePapersMenuOut() {

		float t = 0;

		while(t < 1f) {
			papersGroup.alpha = Mathf.Lerp(papersGroup.alpha, 0f, t);

			yield return null;

			t += Time.deltaTime / 2f;
		}
		papersGroup.gameObject.SetActive(false);
	}

	/// <summary>
	/// Restarted rather than stacked; any later happiness gain stops it in changeHappiness.
	/// </summary>
	public void Death() {
		StopCoroutine("DoDeath");
		StartCoroutine("DoDeath");
	}

	/// <summary>
	/// Death only happens in the daytime (8 to 19), outside buildings and day labour, with no
	/// bubble or popup showing. The conditions are checked twice, around a 0.7 second pause with
	/// time stopped, and either check ends the sequence if happiness has risen above 0.
	/// </summary>
	IEnumerator DoDeath() {

		yield return new WaitForSeconds(0.1f);

		while(TimeManager.hours > 19 || TimeManager.hours < 8) yield return null;
		while(GameManager.theGameManager.IsInBuilding() || DayLabourManager.isShowing) yield return null;
		while(MessageBubble.isShowing) yield return null;
		while(Popup.isShowing) yield return null;
		if(happiness > 0) yield break;
		
		Time.timeScale = 1f;
		TimeManager.theTimeManager.StopTime();
		StopMoving();
		canMove = false;
		yield return new WaitForSeconds(0.7f);
		while(TimeManager.hours > 19 || TimeManager.hours < 8) yield return null;
		while(GameManager.theGameManager.IsInBuilding() || DayLabourManager.isShowing) yield return null;
		while(MessageBubble.isShowing) yield return null;
		while(Popup.isShowing) yield return null;
		if(happiness > 0) yield break;

		Vector3 temp = new Vector3(transform.position.x, transform.position.y + 2.4f, transform.position.z - 12f);

		int x = Random.Range(0, 5);
		switch(x) {
			case 1:
				MessageBubbleManager.instance.SaySomething("I guess... I guess this is it now.", temp, false, true, true, gameObject);
				break;
			case 2:
				MessageBubbleManager.instance.SaySomething("I can't go on... this is my life now.", temp, false, true, true, gameObject);
				break;
			case 3:
				MessageBubbleManager.instance.SaySomething("Maybe... this is who I am.", temp, false, true, true, gameObject);
				break;
			default:
				MessageBubbleManager.instance.SaySomething("I can't do this anymore...", temp, false, true, true, gameObject);
				break;				
		}

		MusicManager.theMusicManager.PlayMusic(MusicManager.MUSIC_TYPES.DEATH, true, 1f*GameManager.MusicVolume, 0.05f);
		Time.timeScale = 1f;
		// The cursor is reset to the default, with Auto mode on Linux players and software mode
		// elsewhere.
		if(Application.platform == RuntimePlatform.LinuxPlayer) {
			Cursor.SetCursor(null, Vector2.zero, CursorMode.Auto);
		} else {
			Cursor.SetCursor(null, Vector2.zero, CursorMode.ForceSoftware);
		}
		StartCoroutine("FadeOverlay");
	}

	/// <summary>
	/// Waits 2 seconds, fades the black overlay in and the UI out over about 5.4 seconds (snapping
	/// at t 0.9), then loads scene 2.
	/// </summary>
	IEnumerator FadeOverlay() {
		CanvasGroup theOverlay = GameObject.Find("BlackOverlay").GetComponent<CanvasGroup>();
		
		Time.timeScale = 1f;

		yield return new WaitForSeconds(2f);
		Time.timeScale = 1f;
		float t = 0;
		while(t < 1f) {
			theOverlay.alpha = Mathf.Lerp(theOverlay.alpha, 1f, t);
			theUIGroup.alpha = Mathf.Lerp(theUIGroup.alpha, 0f, t);
			if(t > 0.9f) {
				theUIGroup.alpha = 0f;
				theOverlay.alpha = 1f;
				break;
			}
			yield return null;
			t += Time.deltaTime / 6f;
		}
		Time.timeScale = 1f;
		SceneManager.LoadScene(2);
	}

	/// <summary>
	/// Stops both zooms first so an unfinished one does not fight the new one.
	/// </summary>
	public void DoZoom(bool zoomIn) {
		StopCoroutine("ZoomIn");
		StopCoroutine("ZoomOut");
		if(zoomIn) {
			StartCoroutine("ZoomIn");
		} else {
			StartCoroutine("ZoomOut");
		}
	}

	IEnumerator ZoomIn() {
		isZooming = true;
		float t = 0;
		while(t < 1f) {
			orthoCam.orthographicSize = Mathf.Lerp(orthoCam.orthographicSize, 2.7f, t);
			yield return null;
			t += Time.deltaTime * 1.6f;
		}
		isZooming = false;
	}

	/// <summary>
	/// Waits 0.4 seconds, then eases back to the gameplay size of 4; ZoomIn eases to 2.7 straight
	/// away.
	/// </summary>
	IEnumerator ZoomOut() {
		isZooming = true;
		WaitForSeconds waiter = new WaitForSeconds(0.4f);
		yield return waiter;
		float t = 0;
		while(t < 1f) {
			orthoCam.orthographicSize = Mathf.Lerp(orthoCam.orthographicSize, 4f, t);
			yield return null;
			t += Time.deltaTime * 2.4f;
		}
		isZooming = false;
	}

	/// <summary>
	/// Adds a signed amount to crime, kept in 0..100. An increase resets the crime-free streak,
	/// each increase that lands exactly on a multiple of 10 costs 2 happiness, and passing 50 shows
	/// the police warning once.
	/// </summary>
	public void changeCrime(float x) {
		if(x > 0) {
			if(MaladyManager.instance.HasMalady(MaladyTypes.OUTCAST)) x = x + 2;
			GameManager.theGameManager.daysWithoutCrime = 0;
			hasCommittedCrimeToday = true;
		}

		//Shades, skip 5 crime
		if(InventoryManager.instance.GetItemCount(ITEM_TYPES.SHADES) > 0 && x > 5f && Random.value > 0.6f) x = 5;

		crimeLevel += x;
		//No Less than 0
		if(crimeLevel < 0) crimeLevel = 0;

		// Checked before the cap at 100: 8 + 2 = 10 costs happiness, 8 + 5 = 13 does not, and 95 +
		// 10 = 105 does not.
		if(crimeLevel % 10 == 0 && crimeLevel != 0 && x > 0) {
			//Happiness loss
			changeHappiness(-2);			
		}

		//No more than 100
		if(crimeLevel > 100) crimeLevel = 100;
		crimeBarImage.fillAmount = crimeLevel/100f;
		UpdateText();
		// Skipped for increases of 40 or more, while moving area, and in the first 2 seconds after
		// load.
		if(crimeLevel > 50 && x < 40 && !policeWarningPopupDone && !GameManager.theGameManager.movingArea && Time.timeSinceLevelLoad > 2f) {
			if(Popup.thePopup && Popup.thePopup.gameObject) Popup.thePopup.ShowPopup(Popup.POPUP_TYPES.POLICE_EYE);
			policeWarningPopupDone = true;
		}
	}

	/// <summary>
	/// Adds a signed amount to dog hunger, clamped to 0..100, and redraws the dog bar.
	/// </summary>
	public void changeDogHunger(float x) {

		dogHunger += x;
		//No more than 100
		if(dogHunger > 100) dogHunger = 100f;
		//No Less than 0
		if(dogHunger < 0) dogHunger = 0f;

		DogBarImage.fillAmount = dogHunger/100f;

		UpdateText();

	}

	/// <summary>
	/// Adds a signed amount to reputation after perk and malady tweaks, clamped to 0..100. Example:
	/// +3 counts as helping and becomes 3 + 2 (SOCIAL) + 1 (OUTCAST) = 6.
	/// </summary>
	public void changeReputation(float x) {

		if(x > 2f) GameManager.theGameManager.timesHelpedOtherHomeless++;
		//Social perk
		if(GameManager.theGameManager.HasPerk(GameManager.thePerks.SOCIAL) && x > 0) x += 2f;

		if(x > 0 && MaladyManager.instance.HasMalady(MaladyTypes.OUTCAST)) x = x + 1;
		// DYSFUNCTIONAL_PAST softens losses bigger than 1, e.g. -3 becomes -2.
		if(x < -1 && MaladyManager.instance.HasMalady(MaladyTypes.DYSFUNCTIONAL_PAST)) x = x + 1;

		homelessReputation += x;
		//No more than 100
		if(homelessReputation > 100) homelessReputation = 100f;
		//No Less than 0
		if(homelessReputation < 0) homelessReputation = 0f;

		reputationBarImage.fillAmount = homelessReputation/100f;

		UpdateText();

	}

	/// <summary>
	/// Adds a signed amount to study, clamped to 0..100. A gain updates the daily and total study
	/// stats, can grant work/study perk progress, and passes through perk and malady scaling before
	/// being truncated to a whole number.
	/// </summary>
	public void changeStudy(float x) {

		float previousStudy = study;

		if(x > 0) {
			GameManager.theGameManager.hasStudiedToday = true;
			GameManager.theGameManager.daysSincelastStudy = 0;
			GameManager.theGameManager.totalStudyCount++;
			if(happiness < 50) GameManager.theGameManager.totalStudyWhileSadCount++;
			if(Time.timeSinceLevelLoad > 5f) {
				if(x > 2) PerkManager.instance.IncreaseWorkStudy(Random.Range(9, 18));
				else if(x > 0) PerkManager.instance.IncreaseWorkStudy(Random.Range(7, 12));
				// Every second study made while unhappy gives extra perk progress, then that count
				// resets.
				if(GameManager.theGameManager.totalStudyWhileSadCount > 1) {
					PerkManager.instance.IncreaseWorkStudy(Random.Range(5, 10));
					GameManager.theGameManager.totalStudyWhileSadCount = 0;
				}
			}
			//Ambition
			if(GameManager.theGameManager.HasPerk(GameManager.thePerks.AMBITION) && x > 2f) {
				changeHappiness(1);
			}
			
			//At the end a candle base
			if(GameManager.theGameManager.HasPerk(GameManager.thePerks.TWO_ENDED_CANDLE)) {
				x *= 1.6f;
				changeHappiness(-2);
			}
			
			//Learning difficulties
			if(MaladyManager.instance.HasMalady(MaladyTypes.LEARNING_DIFFICULTIES)) {
				x /= 2f;
			}
		}

		// Example: 3 × 1.6 (TWO_ENDED_CANDLE) = 4.8, halved for learning difficulties = 2.4, added
		// as 2; a gain of 0.4 is raised to 1.
		if(x > 0 && x < 1) x = 1; //Always gets 1 if it did have some

		study += (int)x;
		
		//No more than 100
		if(study > 100) study = 100f;
		//No Less than 0
		if(study < 0) study = 0;
		//If has good memory, retain
		if(GameManager.theGameManager.HasPerk(GameManager.thePerks.GOOD_MEMORY) && previousStudy >= 20 && x < 1 && study < 20) study = 20;
		studyBarImage.fillAmount = study/100f;

		UpdateText();

	}
	
	/// <summary>
	/// Leaves a bench or sleep pose: shows the reward popup if bench hours were earned, takes back
	/// the bench items, puts the character at the saved bench x on the ground line, and restores
	/// control and normal time.
	/// </summary>
	public void StopBench() {
		if(isOnBench || theAnimator.currentState == TheAnimator.animStates.STATE_SLEEP) {
			//Bench reward
			if(theTramp.benchHours > 0) {
				Popup.thePopup.ShowPopup(Popup.POPUP_TYPES.BENCH_REWARD);
			}
			
			//Stop items and return beg/cup
			if(Bench.currentUsingBench) Bench.currentUsingBench.UseItems(false, false);

			transform.position = new Vector3(previousBenchPosition.x, -1.04f, originalZPosition);
			theAnimator.switchAnim(TheAnimator.animStates.STATE_IDLE);
			isOnBench = false;
			canMove = true;
			theTramp.ToggleBenchCanvas(false);
			if(Time.timeScale != 1f) TimeManager.theTimeManager.SlowTime();
			GameManager.theGameManager.TogglePauseOn();
		}
	}

	/// <summary>
	/// Turning on shows the bench panel at once and places the sign and cup if owned; turning off
	/// fades it out.
	/// </summary>
	public void ToggleBenchCanvas(bool turnOn) {
		StopCoroutine("FadeBenchCanvasOut");
		if(Bench.currentUsingBench && turnOn) Bench.currentUsingBench.UseItems((InventoryManager.instance.GetItemCount(ITEM_TYPES.BEGGING_SIGN) > 0), (InventoryManager.instance.GetItemCount(ITEM_TYPES.CUP) > 0));
		if(turnOn) {
			benchCanvas.alpha = 1f;
			benchCanvas.interactable = true;
			benchCanvas.blocksRaycasts = true;
		} else {
			StartCoroutine("FadeBenchCanvasOut");
		}
	}

	/// <summary>
	/// Input is cut off at once, before the visual fade ends.
	/// </summary>
	IEnumerator FadeBenchCanvasOut() {
		benchCanvas.interactable = false;
		benchCanvas.blocksRaycasts = false;
		float t = 0;
		while(t < 1f) {
			benchCanvas.alpha = Mathf.Lerp(benchCanvas.alpha, 0f, t);
			yield return null;
			t += Time.deltaTime * 2f;
		}
	}

	/// <summary>
	/// Stops every coroutine on this object, the stat timers included, before the 4 second white
	/// fade that loads scene 3.
	/// </summary>
	public void DoEnding() {
		StopAllCoroutines();
		StartCoroutine("WhiteFade");
	}

	IEnumerator WhiteFade() {
		float t = 0;
		while(t < 1f) {
			whiteFaderCanvasGroup.alpha = Mathf.Lerp(0f, 1f, t);
			yield return null;
			t += Time.deltaTime * 0.25f;
		}

		SceneManager.LoadScene(3);
	}
	
	////////////////////////////////////////////////////
	///
	///Delusions
	///
	/////////////////////////////////////////////////////
	///
	///
	
	public void DelusionRefuse() {
		// Case 2 keeps the first line, so each of the three lines is equally likely.
		string speechText = "I can't go in there...";
		switch(Random.Range(0, 3)) {
			case 0:
				speechText = "No way. They're watching.";
				break;
			case 1:
				speechText = "I can't risk going in there today...";
				break;
		}
		
		saySomething(speechText);
	}
	
	/// <summary>
	/// Marks today's delusion as rolled; about 32% of rolls (Random.value above 0.68) pick one of
	/// three buildings to refuse and show its popup, otherwise the delusion stays NONE.
	/// </summary>
	public void DelusionEvent() {
		delusionSet = true;
		currentDelusion = DELUSION_TYPES.NONE;
		
		int random = Random.Range(0, 3);
		if(Random.value > 0.68f) {
			switch(random) {
				case 0:
					currentDelusion = DELUSION_TYPES.WONT_USE_SHELTERS;
					Popup.thePopup.ShowPopup(Popup.POPUP_TYPES.DELUSION_NO_SHELTERS);
					break;
				case 1:
					currentDelusion = DELUSION_TYPES.WONT_USE_LIBRARIES;
					Popup.thePopup.ShowPopup(Popup.POPUP_TYPES.DELUSION_NO_LIBRARIES);
					break;
				case 2:
					currentDelusion = DELUSION_TYPES.WONT_USE_TOILETS;
					Popup.thePopup.ShowPopup(Popup.POPUP_TYPES.DELUSION_NO_TOILETS);
					break;
				default:
					currentDelusion = DELUSION_TYPES.NONE;
					break;
			}
		}
	}
}
