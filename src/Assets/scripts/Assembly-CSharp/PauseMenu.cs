/*
 * Runs the pause screen, which holds the inventory, the perk, city, malady and jobs panels, and an
 * options panel. When the object is enabled again, OnEnable refreshes counts, texts and "new"
 * icons, then shopFadeIn fades the CanvasGroup in and slides three columns to their public
 * on-screen positions. leaveButton starts shopFade, which reverses this, saves and deactivates the
 * object. Start wires every settings widget to a handler that sets static flags on GameManager or
 * PauseMenu and persists them through SaveData. LoadData restores the widgets from PlayerPrefs and
 * UpdateAll replays the handlers. SaveData, ResolutionChanged and fullScreenToggleChanged do
 * nothing within two seconds of level load.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.PostProcessing;

public class PauseMenu : MonoBehaviour
{
	/// <summary>
	/// Set true near the end of OnEnable's refresh and false in OnDisable.
	/// </summary>
	public static bool isShowing;
	private PostProcessingBehaviour theGrain;
	public PerkButton[] perks;
	public InventoryButton[] items;
	public GameObject leftColumn;
	public GameObject centreColumn;
	public GameObject rightColumn;
	public Vector3 leftPosition;
	public Vector3 centrePosition;
	public Vector3 rightPosition;
	/// <summary>
	/// Off-screen targets, captured in Start from wherever the columns sit in the scene; shopFade
	/// and MoveOptionsIn slide the columns here, while the public positions above are the on-screen
	/// targets.
	/// </summary>
	private Vector3 leftPositionOff;
	private Vector3 centrePositionOff;
	private Vector3 rightPositionOff;
	public bool isSelectingQuickItem;
	public Image pocketImage;
	public Image pocketBarImage;
	/// <summary>
	/// Original pocket colours captured in Start; the fade-in paths lerp back to them after
	/// fade-outs drive the images to Color.clear.
	/// </summary>
	private Color pocketImageColour;
	private Color pocketBarImageColour;
	public ScrollRect inventoryScrollRect;
	public ScrollRect specialInventoryScrollRect;
	public ScrollRect perkScrollRect;
	/// <summary>
	/// Set at the start of MoveOptionsIn but cleared only when MoveOptionsOut finishes its loop;
	/// shopFade reads it to decide whether to slide the options out.
	/// </summary>
	public static bool optionsShowing;
	/// <summary>
	/// Press counter for the two-step reset confirmation; leaveButton and BackButton set it back to
	/// zero.
	/// </summary>
	private int resetButtonCount;
	private int quitButtonCount;
	public static MouseMode theMouseMode;
	public Text theQuitText;
	public Text theResetText;
	public Text mouseModeButtonText;
	/// <summary>
	/// Only 0 or 1 after MouseModeButton or LoadData; SetMouseMode maps it to theMouseMode and the
	/// button label.
	/// </summary>
	private int mouseButtonNumber;
	public GameObject optionsObject;
	public Vector3 optionsPosition;
	private Vector3 optionsPositionOff;
	public Slider SFXSlider;
	public Slider MusicSlider;
	public Slider MasterSlider;
	public Slider speechBubbleScaleSlider;
	public Dropdown resolutionDropdown;
	public Toggle grainToggle;
	public Toggle fullScreenToggle;
	public Toggle vsyncToggle;
	public Toggle autoEatToggle;
	public Toggle fastStartToggle;
	public Toggle statDetailsToggle;
	public Toggle swearToggle;
	private AudioSource theAudio;
	/// <summary>
	/// False until the first OnEnable, which returns early, so the full refresh runs only from the
	/// second enable on.
	/// </summary>
	private bool firstEnable;
	/// <summary>
	/// Parallel to origSFXVolumes: slot i holds the AudioSource of the i-th object tagged "SFX", or
	/// null if it has none, in which case its starting volume stays 0.
	/// </summary>
	private AudioSource[] SFXAudio;
	private AudioSource musicAudio;
	private float[] origSFXVolumes;
	private float origMusicVolume;
	public GameObject theDogBar;
	public Text theDayCountText;
	public Text theItemDescriptionText;
	/// <summary>
	/// True only while shopFadeIn is running its loop.
	/// </summary>
	private bool isTransitioning;
	public static bool FastStartOn;
	public static bool canPause;
	public static PauseMenu instance;
	public Transform inventoryManagerParent;
	public Transform inventoryManagerSpecialParent;
	public GameObject perkMenu;
	public GameObject cityMenu;
	public GameObject maladyMenu;
	public GameObject jobsMenu;
	public GameObject perkMenuButton;
	public GameObject cityMenuButton;
	public GameObject maladyMenuButton;
	public GameObject jobsMenuButton;
	public GameObject inventoryMenuObject;
	public GameObject mobileMenuObject;
	public GameObject normalInventoryObject;
	public GameObject specialInvenotryObject;
	public GameObject specialInventoryNewIcon;
	public GameObject specialInventoryButtonObject;
	public GameObject maladyNewIcon;
	public GameObject cityNewIcon;
	public GameObject jobNewIcon;
	public Text perkCountText;
	public static EatReminderMode currentEatReminderMode = EatReminderMode.LOWEST_VALUE_FOOD;
	public static bool AutoEatOn = true;
	public Text eatReminderButtonText;
	public InventoryButton[] theInventoryButtons;
	public Image happiestIcon;
	public Image midHappyIcon;
	/// <summary>
	/// Screen.currentResolution captured just before each resolution request; ScreenChange compares
	/// against it to tell whether anything changed.
	/// </summary>
	private Resolution previousResolution;
	/// <summary>
	/// Dropdown index recorded once in Start after LoadData; RevertResolution returns the dropdown
	/// to it and ScreenChange uses it to decide whether to show the confirmation timer.
	/// </summary>
	private int previousResolutionDropdownSelection;
	/// <summary>
	/// Filtered copy of Screen.resolutions whose index i matches dropdown option i.
	/// </summary>
	private List<Resolution> supportedResolutions = new List<Resolution>();

	/// <summary>
	/// The order matters: listeners are attached before LoadData, so the widget values LoadData
	/// sets can reach the handlers. The resolution list is filled before LoadData indexes it.
	/// </summary>
	private void Start()
	{
		PauseMenu.instance = this;
		InventoryManager.instance.theDescriptionText = theItemDescriptionText;
		InventoryManager.instance.theParent = inventoryManagerParent;
		InventoryManager.instance.specialParent = inventoryManagerSpecialParent;
		// Only in a freshly loaded level does init run, which hides the menu 1.5 seconds later;
		// Start itself has already run by then.
		if (Time.timeSinceLevelLoad < 3f)
		{
			StartCoroutine("init");
		}
		leftPositionOff = leftColumn.transform.localPosition;
		centrePositionOff = centreColumn.transform.localPosition;
		rightPositionOff = rightColumn.transform.localPosition;
		optionsPositionOff = optionsObject.transform.localPosition;
		theAudio = GetComponent<AudioSource>();
		SFXSlider.onValueChanged.AddListener(delegate(float a)
		{
			SFXSliderChanged();
		});
		MusicSlider.onValueChanged.AddListener(delegate(float a)
		{
			MusicSliderChanged();
		});
		MasterSlider.onValueChanged.AddListener(delegate(float a)
		{
			MasterSliderChanged();
		});
		speechBubbleScaleSlider.onValueChanged.AddListener(delegate(float a)
		{
			SpeechSliderChanged();
		});
		grainToggle.onValueChanged.AddListener(delegate(bool a)
		{
			GrainToggleChanged();
		});
		vsyncToggle.onValueChanged.AddListener(delegate(bool a)
		{
			vSyncToggleChanged();
		});
		resolutionDropdown.onValueChanged.AddListener(delegate(int a)
		{
			ResolutionChanged();
		});
		autoEatToggle.onValueChanged.AddListener(delegate(bool a)
		{
			AutoEatToggleChanged();
		});
		fastStartToggle.onValueChanged.AddListener(delegate(bool a)
		{
			FastStartToggleChanged();
		});
		fullScreenToggle.onValueChanged.AddListener(delegate(bool a)
		{
			fullScreenToggleChanged();
		});
		statDetailsToggle.onValueChanged.AddListener(delegate(bool a)
		{
			StatDetailsToggleChanged();
		});
		swearToggle.onValueChanged.AddListener(delegate(bool a)
		{
			SwearToggleChanged();
		});
		pocketBarImageColour = pocketBarImage.color;
		pocketImageColour = pocketImage.color;
		// Every object tagged "SFX" is gathered once here, so objects created later are not
		// affected by the SFX slider.
		GameObject[] gameObjectsWithTag = GameObject.FindGameObjectsWithTag("SFX");
		SFXAudio = new AudioSource[gameObjectsWithTag.Length];
		origSFXVolumes = new float[SFXAudio.Length];
		for (int i = 0; i < SFXAudio.Length; i++)
		{
			SFXAudio[i] = gameObjectsWithTag[i].GetComponent<AudioSource>();
			if (SFXAudio[i] != null)
			{
				origSFXVolumes[i] = SFXAudio[i].volume;
			}
		}
		musicAudio = MusicManager.theMusicManager.theAudio;
		origMusicVolume = musicAudio.volume;
		theGrain = UnityEngine.Object.FindObjectOfType<PostProcessingBehaviour>();
		PopulateResolutionsDropDown();
		LoadData();
		// Read after LoadData has set the dropdown, so it holds the loaded or default selection.
		previousResolutionDropdownSelection = resolutionDropdown.value;
	}

	/// <summary>
	/// Ignored while a popup is open. StopAllCoroutines halts any running fade-in or options slide
	/// before shopFade starts, so only one coroutine moves the columns.
	/// </summary>
	public void leaveButton()
	{
		if (Popup.isShowing)
		{
			return;
		}
		// In pocket-selection mode the pocket closed by shopFadeIn is toggled open again before
		// leaving.
		if (isSelectingQuickItem && !PocketManager.instance.isOpen)
		{
			PocketManager.instance.ToggleMenu();
		}
		isSelectingQuickItem = false;
		CloseMobile();
		StopAllCoroutines();
		Tooltip.theTooltip.Hide();
		StartCoroutine("shopFade");
		resetButtonCount = 0;
		quitButtonCount = 0;
		theResetText.text = "RESET GAME";
		theQuitText.text = "QUIT";
	}

	/// <summary>
	/// Swaps between the mobile menu and the inventory; only one of the two is active at a time.
	/// </summary>
	public void OpenMobile()
	{
		mobileMenuObject.SetActive(true);
		inventoryMenuObject.SetActive(false);
	}

	public void CloseMobile()
	{
		mobileMenuObject.SetActive(false);
		inventoryMenuObject.SetActive(true);
	}

	/// <summary>
	/// Switching to the special tab also stops the pulse tween on its "new" icon and hides the
	/// icon.
	/// </summary>
	public void OpenSpecialInventory()
	{
		if (Popup.isShowing)
		{
			return;
		}
		CloseMobile();
		specialInvenotryObject.SetActive(true);
		normalInventoryObject.SetActive(false);
		iTween.Stop(specialInventoryNewIcon);
		specialInventoryNewIcon.SetActive(false);
	}

	public void OpenNormalInventory()
	{
		if (Popup.isShowing)
		{
			return;
		}
		CloseMobile();
		specialInvenotryObject.SetActive(false);
		normalInventoryObject.SetActive(true);
	}

	public void ShowSpecialNewIcon()
	{
		specialInventoryNewIcon.SetActive(true);
	}

	public void ShowMaladyNewIcon()
	{
		maladyNewIcon.SetActive(true);
	}

	public void ShowCityNewIcon()
	{
		cityNewIcon.SetActive(true);
	}

	public void ShowJobNewIcon()
	{
		jobNewIcon.SetActive(true);
	}

	/// <summary>
	/// Two punch-scale pulses on the icon, one after 1 s and one 1.1 s after that; the three
	/// coroutines below do the same for their own icons.
	/// </summary>
	private IEnumerator SpecialNewIconPulse()
	{
		yield return new WaitForSeconds(1f);
		iTween.PunchScale(specialInventoryNewIcon, new Vector3(1.05f, 1.05f, 1.05f), 1.15f);
		yield return new WaitForSeconds(1.1f);
		iTween.PunchScale(specialInventoryNewIcon, new Vector3(1.05f, 1.05f, 1.05f), 1.25f);
	}

	private IEnumerator MaladyNewIconPulse()
	{
		yield return new WaitForSeconds(1f);
		iTween.PunchScale(maladyNewIcon, new Vector3(1.05f, 1.05f, 1.05f), 1.15f);
		yield return new WaitForSeconds(1.1f);
		iTween.PunchScale(maladyNewIcon, new Vector3(1.05f, 1.05f, 1.05f), 1.25f);
	}

	private IEnumerator CityNewIconPulse()
	{
		yield return new WaitForSeconds(1f);
		iTween.PunchScale(cityNewIcon, new Vector3(1.05f, 1.05f, 1.05f), 1.15f);
		yield return new WaitForSeconds(1.1f);
		iTween.PunchScale(cityNewIcon, new Vector3(1.05f, 1.05f, 1.05f), 1.25f);
	}

	private IEnumerator JobNewIconPulse()
	{
		yield return new WaitForSeconds(1f);
		iTween.PunchScale(jobNewIcon, new Vector3(1.05f, 1.05f, 1.05f), 1.15f);
		yield return new WaitForSeconds(1.1f);
		iTween.PunchScale(jobNewIcon, new Vector3(1.05f, 1.05f, 1.05f), 1.25f);
	}

	/// <summary>
	/// Stops every running coroutine, including a fade-in in progress, so MoveOptionsIn alone
	/// drives the columns and the options panel.
	/// </summary>
	public void OptionsButton()
	{
		if (Popup.isShowing)
		{
			return;
		}
		MusicManager.theMusicManager.Click();
		StopAllCoroutines();
		quitButtonCount = 0;
		StartCoroutine("MoveOptionsIn");
	}

	/// <summary>
	/// The first press only relabels the button; the second opens the RESET popup. Third and later
	/// presses do nothing until the counter is cleared.
	/// </summary>
	public void ResetButton()
	{
		if (Popup.isShowing)
		{
			return;
		}
		MusicManager.theMusicManager.Click();
		resetButtonCount++;
		if (resetButtonCount == 1)
		{
			theResetText.text = "REALLY RESET?!";
		}
		if (resetButtonCount == 2)
		{
			Popup.thePopup.ShowPopup(Popup.POPUP_TYPES.RESET);
		}
	}

	public void UpdateHappinessIcons()
	{
	}

	/// <summary>
	/// Cycles 0 → 1 → 0, applies the mode and saves it.
	/// </summary>
	public void MouseModeButton()
	{
		mouseButtonNumber++;
		if (mouseButtonNumber > 1)
		{
			mouseButtonNumber = 0;
		}
		SetMouseMode();
		SaveData();
	}

	private void SetMouseMode()
	{
		// Any value other than 1 falls to the default branch and gives Simple.
		switch (mouseButtonNumber)
		{
		default:
			theMouseMode = MouseMode.Simple;
			mouseModeButtonText.text = "SIMPLE";
			break;
		case 1:
			theMouseMode = MouseMode.RightClick_To_Move;
			mouseModeButtonText.text = "R-CLICK MOVE";
			break;
		}
	}

	public void MenuButton()
	{
		MusicManager.theMusicManager.Click();
		Popup.thePopup.ShowPopup(Popup.POPUP_TYPES.MAIN_MENU_PROMPT);
	}

	/// <summary>
	/// Clears the reset confirmation but not quitButtonCount.
	/// </summary>
	public void BackButton()
	{
		MusicManager.theMusicManager.Click();
		StopAllCoroutines();
		StartCoroutine("MoveOptionsOut");
		resetButtonCount = 0;
		theResetText.text = "RESET GAME";
	}

	public void quit()
	{
		Popup.thePopup.ShowPopup(Popup.POPUP_TYPES.QUIT);
	}

	public void ThoughtsAndFeelings()
	{
		Tramp.theTramp.miscSpeechWait();
	}

	/// <summary>
	/// Runs each time the menu is shown after the first enable. It rebuilds inventory, perk and
	/// malady state, then starts the fade-in.
	/// </summary>
	private void OnEnable()
	{
		if (!firstEnable)
		{
			firstEnable = true;
			return;
		}
		int perkCount = 0;
		for (int i = 0; i < GameManager.theGameManager.perkCollection.Length; i++)
		{
			if (GameManager.theGameManager.perkCollection[i])
			{
				perkCount++;
			}
		}
		perkScrollRect.verticalNormalizedPosition = 1f;
		inventoryScrollRect.verticalNormalizedPosition = 1f;
		specialInventoryScrollRect.verticalNormalizedPosition = 1f;
		// The shown total is the perk array length minus 3. For example, 20 entries with 5 set
		// display "5/17".
		perkCountText.text = perkCount + "/" + (GameManager.theGameManager.perkCollection.Length - 3);
		// ALC_ADDICT and CIG_ADDICT held as perks are removed and added as maladies, but only when
		// a MaladyManager exists.
		if (MaladyManager.instance)
		{
			if (GameManager.theGameManager.HasPerk(GameManager.thePerks.ALC_ADDICT))
			{
				GameManager.theGameManager.RemovePerk(GameManager.thePerks.ALC_ADDICT);
				MaladyManager.instance.AddMalady(MaladyTypes.ALC_ADDICT);
			}
			if (GameManager.theGameManager.HasPerk(GameManager.thePerks.CIG_ADDICT))
			{
				GameManager.theGameManager.RemovePerk(GameManager.thePerks.CIG_ADDICT);
				MaladyManager.instance.AddMalady(MaladyTypes.CIG_ADDICT);
			}
		}
		if (BusManager.instance)
		{
			BusManager.instance.Hide();
		}
		OpenNormalInventory();
		MessageBubbleManager.instance.RemoveAllBubbles();
		// The description text is chosen from the item count before FillInventory runs;
		// pocket-selection mode then overrides it with its own prompt.
		if (InventoryManager.instance)
		{
			if (InventoryManager.instance.theInventory.Count > 0)
			{
				theItemDescriptionText.text = "Hover over an item for more info";
			}
			else
			{
				theItemDescriptionText.text = "You have no items";
			}
			InventoryManager.instance.FillInventory();
		}
		if (isSelectingQuickItem)
		{
			theItemDescriptionText.text = "Select an item for your pocket slot";
		}
		MusicManager.theMusicManager.BagOpen();
		if (GameManager.theGameManager.hasDog == 0)
		{
			theDogBar.SetActive(false);
		}
		else
		{
			theDogBar.SetActive(true);
		}
		PoliceLookController.instance.DeactivateBoth();
		Tramp.theTramp.stopSellingPapers();
		for (int j = 0; j < perks.Length; j++)
		{
			perks[j].setupPerks();
		}
		// dayCount is shown plus one, so 0 displays "Day 1".
		theDayCountText.text = "Day " + (GameManager.theGameManager.dayCount + 1);
		isShowing = true;
		Cursor.SetCursor(null, Vector2.zero, CursorMode.Auto);
		// Clears earlier coroutines, such as a fade-out in progress, before the icon pulses and
		// shopFadeIn are restarted.
		StopAllCoroutines();
		if (specialInventoryNewIcon.activeInHierarchy)
		{
			StopCoroutine("SpecialNewIconPulse");
			StartCoroutine("SpecialNewIconPulse");
		}
		if (MaladyManager.instance)
		{
			if (MaladyManager.instance.GetMaladyCount() > 0)
			{
				MaladyManager.instance.descriptionText.text = "Select a malady for info";
			}
			else
			{
				MaladyManager.instance.descriptionText.text = "You have no maladies... yet";
			}
		}
		// A visible malady icon is hidden when there are no maladies; otherwise it pulses.
		if (maladyNewIcon.activeInHierarchy)
		{
			if (MaladyManager.instance.GetMaladyCount() == 0)
			{
				maladyNewIcon.SetActive(false);
			}
			else
			{
				StopCoroutine("MaladyNewIconPulse");
				StartCoroutine("MaladyNewIconPulse");
			}
		}
		if (cityNewIcon.activeInHierarchy)
		{
			StopCoroutine("CityNewIconPulse");
			StartCoroutine("CityNewIconPulse");
		}
		if (jobNewIcon.activeInHierarchy)
		{
			StopCoroutine("JobNewIconPulse");
			StartCoroutine("JobNewIconPulse");
		}
		// The special inventory button is hidden whenever the game reports being inside a
		// building.
		if (GameManager.theGameManager.IsInBuilding())
		{
			specialInventoryButtonObject.SetActive(false);
		}
		else
		{
			specialInventoryButtonObject.SetActive(true);
		}
		StartCoroutine("shopFadeIn");
	}

	private void OnDisable()
	{
		isShowing = false;
	}

	/// <summary>
	/// Started from Start only in a freshly loaded level; it deactivates the menu after 1.5 s.
	/// </summary>
	private IEnumerator init()
	{
		yield return new WaitForSeconds(1.5f);
		base.gameObject.SetActive(false);
	}

	/// <summary>
	/// Fade-out path started by leaveButton. Each frame lerps from the current value toward the
	/// target with a growing t, so motion eases out. With f rising by deltaTime × 2.2, the loop
	/// ends after about 0.45 s of frame time. It then forces alpha 0, waits 0.05 s, saves, turns
	/// off input and deactivates the object, which triggers OnDisable.
	/// </summary>
	public IEnumerator shopFade()
	{
		StopCoroutine("shopFadeIn");
		CanvasGroup theCanvas = GetComponent<CanvasGroup>();
		// Day time is turned back on here, matching shopFadeIn's TurnDayTime(false).
		TimeManager.theTimeManager.TurnDayTime(true);
		MusicManager.theMusicManager.BagClose();
		Tooltip.theTooltip.Hide();
		if (optionsShowing)
		{
			StopCoroutine("MoveOptionsIn");
			StopCoroutine("MoveOptionsOut");
			StartCoroutine("MoveOptionsOut");
		}
		float f = 0f;
		while (f < 1f)
		{
			// The pocket images fade back to their saved colours while the columns return to their
			// off-screen positions.
			theCanvas.alpha = Mathf.Lerp(theCanvas.alpha, 0f, f);
			pocketImage.color = Color.Lerp(pocketImage.color, pocketImageColour, f);
			pocketBarImage.color = Color.Lerp(pocketBarImage.color, pocketBarImageColour, f);
			leftColumn.transform.localPosition = Vector3.Lerp(leftColumn.transform.localPosition, leftPositionOff, f);
			centreColumn.transform.localPosition = Vector3.Lerp(centreColumn.transform.localPosition, centrePositionOff, f);
			rightColumn.transform.localPosition = Vector3.Lerp(rightColumn.transform.localPosition, rightPositionOff, f);
			yield return null;
			f += Time.deltaTime * 2.2f;
		}
		// The description text is reset for the next opening, because hover text may have replaced
		// it.
		if (InventoryManager.instance.theInventory.Count > 0)
		{
			theItemDescriptionText.text = "Hover over an item for more info";
		}
		else
		{
			theItemDescriptionText.text = "You have no items";
		}
		theCanvas.alpha = 0f;
		Tooltip.theTooltip.Hide();
		yield return new WaitForSeconds(0.05f);
		SaveData();
		theCanvas.interactable = false;
		theCanvas.blocksRaycasts = false;
		base.gameObject.SetActive(false);
		Tooltip.theTooltip.Hide();
	}

	/// <summary>
	/// The slots group is made visible only if the pocket is open. When this component is not
	/// active, the end state is applied at once instead of through a coroutine; otherwise any
	/// running pocket fade is stopped first, so the two fades never fight.
	/// </summary>
	public void FadePocketMenuIn()
	{
		if (PocketManager.instance && PocketManager.instance.isOpen)
		{
			PocketManager.instance.theSlotsGroup.alpha = 1f;
		}
		if (!base.isActiveAndEnabled)
		{
			pocketImage.raycastTarget = true;
			pocketImage.color = pocketImageColour;
			pocketBarImage.color = pocketBarImageColour;
		}
		else
		{
			StopCoroutine("DoFadePocketMenuIn");
			StopCoroutine("DoFadePocketMenuOut");
			StartCoroutine("DoFadePocketMenuIn");
		}
	}

	/// <summary>
	/// Unlike fading in, this hides the slots group whenever a PocketManager exists, open or not.
	/// </summary>
	public void FadePocketMenuOut()
	{
		if (PocketManager.instance)
		{
			PocketManager.instance.theSlotsGroup.alpha = 0f;
		}
		if (!base.isActiveAndEnabled)
		{
			pocketImage.raycastTarget = false;
			pocketImage.color = Color.clear;
			pocketBarImage.color = Color.clear;
		}
		else
		{
			StopCoroutine("DoFadePocketMenuIn");
			StopCoroutine("DoFadePocketMenuOut");
			StartCoroutine("DoFadePocketMenuOut");
		}
	}

	private IEnumerator DoFadePocketMenuIn()
	{
		float f = 0f;
		while (f < 1f)
		{
			pocketImage.raycastTarget = true;
			pocketImage.color = Color.Lerp(pocketImage.color, pocketImageColour, f);
			pocketBarImage.color = Color.Lerp(pocketBarImage.color, pocketBarImageColour, f);
			yield return null;
			f += Time.deltaTime * 2.2f;
		}
	}

	/// <summary>
	/// The pocket is closed first, then the images fade to clear over about 0.45 s with raycasts
	/// off.
	/// </summary>
	private IEnumerator DoFadePocketMenuOut()
	{
		if (PocketManager.instance.isOpen)
		{
			PocketManager.instance.ToggleMenu();
		}
		float f = 0f;
		while (f < 1f)
		{
			pocketImage.raycastTarget = false;
			pocketImage.color = Color.Lerp(pocketImage.color, Color.clear, f);
			pocketBarImage.color = Color.Lerp(pocketBarImage.color, Color.clear, f);
			yield return null;
			f += Time.deltaTime * 2.2f;
		}
	}

	/// <summary>
	/// Fade-in path started at the end of OnEnable. Time.timeScale is forced to 1 before the loop,
	/// which advances using Time.deltaTime. At a rate of 1.1 the loop takes about 0.9 s, and the
	/// pocket is closed again on every frame it is found open. Input is enabled only after the
	/// loop.
	/// </summary>
	private IEnumerator shopFadeIn()
	{
		StopCoroutine("shopFade");
		Time.timeScale = 1f;
		isTransitioning = true;
		CanvasGroup theCanvas = GetComponent<CanvasGroup>();
		TimeManager.theTimeManager.TurnDayTime(false);
		float f = 0f;
		while (f < 1f)
		{
			theCanvas.alpha = Mathf.Lerp(theCanvas.alpha, 1f, f);
			if (PocketManager.instance.isOpen)
			{
				PocketManager.instance.ToggleMenu();
			}
			pocketImage.color = Color.Lerp(pocketImage.color, Color.clear, f);
			pocketBarImage.color = Color.Lerp(pocketBarImage.color, Color.clear, f);
			leftColumn.transform.localPosition = Vector3.Lerp(leftColumn.transform.localPosition, leftPosition, f);
			centreColumn.transform.localPosition = Vector3.Lerp(centreColumn.transform.localPosition, centrePosition, f);
			rightColumn.transform.localPosition = Vector3.Lerp(rightColumn.transform.localPosition, rightPosition, f);
			yield return null;
			f += Time.deltaTime * 1.1f;
		}
		theCanvas.alpha = 1f;
		theCanvas.interactable = true;
		theCanvas.blocksRaycasts = true;
		isTransitioning = false;
	}

	/// <summary>
	/// Sets optionsShowing immediately and over about 1.67 s (rate 0.6) slides the options panel in
	/// while pushing the columns off-screen.
	/// </summary>
	private IEnumerator MoveOptionsIn()
	{
		optionsShowing = true;
		float f = 0f;
		while (f < 1f)
		{
			optionsObject.transform.localPosition = Vector3.Lerp(optionsObject.transform.localPosition, optionsPosition, f);
			leftColumn.transform.localPosition = Vector3.Lerp(leftColumn.transform.localPosition, leftPositionOff, f);
			centreColumn.transform.localPosition = Vector3.Lerp(centreColumn.transform.localPosition, centrePositionOff, f);
			rightColumn.transform.localPosition = Vector3.Lerp(rightColumn.transform.localPosition, rightPositionOff, f);
			yield return null;
			f += Time.deltaTime * 0.6f;
		}
	}

	/// <summary>
	/// Reverse of MoveOptionsIn at rate 0.8, about 1.25 s; optionsShowing turns false only after
	/// the loop completes.
	/// </summary>
	private IEnumerator MoveOptionsOut()
	{
		float f = 0f;
		while (f < 1f)
		{
			optionsObject.transform.localPosition = Vector3.Lerp(optionsObject.transform.localPosition, optionsPositionOff, f);
			leftColumn.transform.localPosition = Vector3.Lerp(leftColumn.transform.localPosition, leftPosition, f);
			centreColumn.transform.localPosition = Vector3.Lerp(centreColumn.transform.localPosition, centrePosition, f);
			rightColumn.transform.localPosition = Vector3.Lerp(rightColumn.transform.localPosition, rightPosition, f);
			yield return null;
			f += Time.deltaTime * 0.8f;
		}
		optionsShowing = false;
	}

	/// <summary>
	/// Each SFX source is only ever lowered: it takes the slider value when that is below its
	/// starting volume and is otherwise left alone. With a start of 0.8, a slider of 0.5 sets 0.5,
	/// and a later 1.0 leaves it at 0.5. Nothing is saved when no SFX sources were found.
	/// </summary>
	private void SFXSliderChanged()
	{
		GameManager.SFXVolume = SFXSlider.value;
		if (SFXAudio != null && SFXAudio.Length != 0)
		{
			for (int i = 0; i < SFXAudio.Length; i++)
			{
				if (GameManager.SFXVolume < origSFXVolumes[i])
				{
					SFXAudio[i].volume = GameManager.SFXVolume;
				}
			}
			SaveData();
		}
	}

	private void SpeechSliderChanged()
	{
		GameManager.speechBubbleMaxScale = speechBubbleScaleSlider.value;
		SaveData();
	}

	/// <summary>
	/// Does nothing without a music source. Within the first second after load only the static
	/// value and the save happen; after that, every coroutine on MusicManager is stopped and the
	/// new volume is applied.
	/// </summary>
	private void MusicSliderChanged()
	{
		if (musicAudio)
		{
			GameManager.MusicVolume = MusicSlider.value;
			if (Time.timeSinceLevelLoad > 1f)
			{
				MusicManager.theMusicManager.StopAllCoroutines();
				MusicManager.theMusicManager.SetMusicVolume(GameManager.MusicVolume);
			}
			SaveData();
		}
	}

	private void MasterSliderChanged()
	{
		AudioListener.volume = MasterSlider.value;
		SaveData();
	}

	/// <summary>
	/// Keeps modes at least 480 high and at least 60 Hz, labelled with Resolution.ToString. The
	/// list is appended to, not cleared, so this is only called again when the list is empty.
	/// </summary>
	private void PopulateResolutionsDropDown()
	{
		for (int i = 0; i < Screen.resolutions.Length; i++)
		{
			if (Screen.resolutions[i].height >= 480 && Screen.resolutions[i].refreshRate >= 60)
			{
				supportedResolutions.Add(Screen.resolutions[i]);
			}
		}
		List<string> list = new List<string>();
		for (int j = 0; j < supportedResolutions.Count; j++)
		{
			list.Add(supportedResolutions[j].ToString());
		}
		resolutionDropdown.ClearOptions();
		resolutionDropdown.AddOptions(list);
	}

	/// <summary>
	/// Ignored in the first two seconds after load. The fallback is 1920×1080 if listed; otherwise
	/// the first entry at least 1280×720, or 1920×1080 if none qualifies. It is used only when the
	/// dropdown index lies outside the list. A change is requested only when width or height
	/// differs from the current screen.
	/// </summary>
	private void ResolutionChanged()
	{
		if (Time.timeSinceLevelLoad < 2f)
		{
			return;
		}
		bool canDoMax = false;
		for (int i = 0; i < supportedResolutions.Count; i++)
		{
			if (supportedResolutions[i].width == 1920 && supportedResolutions[i].height == 1080)
			{
				canDoMax = true;
			}
		}
		int width = 1920;
		int height = 1080;
		if (!canDoMax)
		{
			for (int j = 0; j < supportedResolutions.Count; j++)
			{
				if (supportedResolutions[j].height >= 720 && supportedResolutions[j].width >= 1280)
				{
					width = supportedResolutions[j].width;
					height = supportedResolutions[j].height;
					break;
				}
			}
		}
		previousResolution = Screen.currentResolution;
		Resolution resolution = default(Resolution);
		resolution.width = width;
		resolution.height = height;
		if (resolutionDropdown.value < supportedResolutions.Count)
		{
			resolution = supportedResolutions[resolutionDropdown.value];
		}
		if (resolution.width != Screen.currentResolution.width || resolution.height != Screen.currentResolution.height)
		{
			StartCoroutine(ScreenChange(resolution.width, resolution.height, Screen.fullScreen));
		}
		SaveData();
	}

	/// <summary>
	/// Applies full screen, waits two end-of-frames, sets the resolution in the current full-screen
	/// mode and waits one more. If the screen still matches the earlier resolution it stops.
	/// Otherwise it shows the confirmation timer when one exists, the level is more than 3 s old,
	/// and the dropdown differs from the recorded selection.
	/// </summary>
	private IEnumerator ScreenChange(int w, int h, bool fullscreen)
	{
		Screen.fullScreen = fullscreen;
		yield return new WaitForEndOfFrame();
		yield return new WaitForEndOfFrame();
		Screen.SetResolution(w, h, Screen.fullScreenMode);
		yield return new WaitForEndOfFrame();
		if (Screen.currentResolution.width == previousResolution.width && Screen.currentResolution.height == previousResolution.height)
		{
			yield break;
		}
		if (ResolutionTimer.instance && Time.timeSinceLevelLoad > 3f && resolutionDropdown.value != previousResolutionDropdownSelection)
		{
			ResolutionTimer.instance.ShowResolutionTimer();
		}
	}

	/// <summary>
	/// Looks up the post-processing component again if the reference is missing, then enables it to
	/// match the toggle.
	/// </summary>
	private void GrainToggleChanged()
	{
		if (!theGrain)
		{
			theGrain = UnityEngine.Object.FindObjectOfType<PostProcessingBehaviour>();
		}
		if (grainToggle.isOn)
		{
			theGrain.enabled = true;
		}
		else
		{
			theGrain.enabled = false;
		}
		SaveData();
	}

	/// <summary>
	/// Sets only the static flag; it reaches PlayerPrefs the next time SaveData runs from another
	/// setting or from shopFade.
	/// </summary>
	private void SwearToggleChanged()
	{
		if (swearToggle.isOn)
		{
			GameManager.canSwear = true;
		}
		else
		{
			GameManager.canSwear = false;
		}
	}

	private void StatDetailsToggleChanged()
	{
		if (statDetailsToggle.isOn)
		{
			GameManager.statDetailsOn = true;
		}
		else
		{
			GameManager.statDetailsOn = false;
		}
		SaveData();
	}

	/// <summary>
	/// An out-of-range value above 2 is reset to LOWEST_VALUE_FOOD first. The cycle then runs 0 →
	/// LOWEST_VALUE_FOOD → HIGHEST_VALUE_FOOD → OFF, and the label and GameManager.eatReminderOn
	/// follow the result.
	/// </summary>
	public void EatReminderButton()
	{
		if ((int)currentEatReminderMode > 2)
		{
			currentEatReminderMode = EatReminderMode.LOWEST_VALUE_FOOD;
		}
		if ((int)currentEatReminderMode == 0)
		{
			currentEatReminderMode = EatReminderMode.LOWEST_VALUE_FOOD;
		}
		else if (currentEatReminderMode == EatReminderMode.LOWEST_VALUE_FOOD)
		{
			currentEatReminderMode = EatReminderMode.HIGHEST_VALUE_FOOD;
		}
		else if (currentEatReminderMode == EatReminderMode.HIGHEST_VALUE_FOOD)
		{
			currentEatReminderMode = EatReminderMode.OFF;
		}
		switch (currentEatReminderMode)
		{
		case EatReminderMode.LOWEST_VALUE_FOOD:
			eatReminderButtonText.text = "LOWEST VALUE FOOD";
			GameManager.eatReminderOn = true;
			break;
		case EatReminderMode.HIGHEST_VALUE_FOOD:
			eatReminderButtonText.text = "HIGHEST VALUE FOOD";
			GameManager.eatReminderOn = true;
			break;
		case EatReminderMode.OFF:
			eatReminderButtonText.text = "OFF";
			GameManager.eatReminderOn = false;
			break;
		}
		SaveData();
	}

	private void FastStartToggleChanged()
	{
		if (fastStartToggle.isOn)
		{
			FastStartOn = true;
		}
		else
		{
			FastStartOn = false;
		}
		SaveData();
	}

	private void AutoEatToggleChanged()
	{
		if (autoEatToggle.isOn)
		{
			AutoEatOn = true;
		}
		else
		{
			AutoEatOn = false;
		}
		SaveData();
	}

	/// <summary>
	/// Ignored in the first two seconds after load. The mode changes only when the toggle disagrees
	/// with Screen.fullScreen, using exclusive full screen when on and windowed when off.
	/// </summary>
	private void fullScreenToggleChanged()
	{
		if (Time.timeSinceLevelLoad >= 2f)
		{
			if (fullScreenToggle.isOn)
			{
				if (!Screen.fullScreen)
				{
					Screen.fullScreenMode = FullScreenMode.ExclusiveFullScreen;
					Screen.fullScreen = true;
				}
			}
			else if (Screen.fullScreen)
			{
				Screen.fullScreenMode = FullScreenMode.Windowed;
				Screen.fullScreen = false;
			}
			SaveData();
		}
	}

	private void vSyncToggleChanged()
	{
		if (vsyncToggle.isOn)
		{
			// 1 waits for every vertical blank; 0 turns vsync off.
			QualitySettings.vSyncCount = 1;
		}
		else
		{
			QualitySettings.vSyncCount = 0;
		}
		SaveData();
	}

	/// <summary>
	/// Setting the dropdown value fires its listener when the value changes, which runs
	/// ResolutionChanged with the earlier index.
	/// </summary>
	public void RevertResolution()
	{
		resolutionDropdown.value = previousResolutionDropdownSelection;
	}

	/// <summary>
	/// Does nothing in the first two seconds after load. Booleans are stored as 1/0, and the
	/// resolution is stored as a dropdown index under "ResolutionNew" and mirrored into
	/// GameManager. Any mouse mode other than RightClick_To_Move is saved as 0. PlayerPrefs.Save
	/// writes everything out at the end.
	/// </summary>
	public void SaveData()
	{
		if (Time.timeSinceLevelLoad < 2f)
		{
			return;
		}
		PlayerPrefs.SetInt("Vsync", QualitySettings.vSyncCount);
		if (AutoEatOn)
		{
			PlayerPrefs.SetInt("AutoEat", 1);
		}
		else
		{
			PlayerPrefs.SetInt("AutoEat", 0);
		}
		if (GameManager.canSwear)
		{
			PlayerPrefs.SetInt("canSwear", 1);
		}
		else
		{
			PlayerPrefs.SetInt("canSwear", 0);
		}
		if (FastStartOn)
		{
			PlayerPrefs.SetInt("FastStart", 1);
		}
		else
		{
			PlayerPrefs.SetInt("FastStart", 0);
		}
		PlayerPrefs.SetInt("eatReminder", (int)currentEatReminderMode);
		if (fullScreenToggle.isOn)
		{
			PlayerPrefs.SetInt("Fullscreen", 1);
		}
		else
		{
			PlayerPrefs.SetInt("Fullscreen", 0);
		}
		PlayerPrefs.SetFloat("MusicVolume", MusicSlider.value);
		PlayerPrefs.SetFloat("SFXVolume", SFXSlider.value);
		PlayerPrefs.SetFloat("MasterVolume", MasterSlider.value);
		PlayerPrefs.SetFloat("speechScale", speechBubbleScaleSlider.value);
		PlayerPrefs.SetInt("ResolutionNew", resolutionDropdown.value);
		if (GameManager.theGameManager)
		{
			GameManager.theGameManager.resolutionSetting = resolutionDropdown.value;
		}
		if (grainToggle.isOn)
		{
			PlayerPrefs.SetInt("PostProcessing", 1);
		}
		else
		{
			PlayerPrefs.SetInt("PostProcessing", 0);
		}
		if (statDetailsToggle.isOn)
		{
			PlayerPrefs.SetInt("StatDetails", 1);
		}
		else
		{
			PlayerPrefs.SetInt("StatDetails", 0);
		}
		switch (theMouseMode)
		{
		default:
			PlayerPrefs.SetInt("MouseMode", 0);
			break;
		case MouseMode.RightClick_To_Move:
			PlayerPrefs.SetInt("MouseMode", 1);
			break;
		}
		PlayerPrefs.Save();
	}

	/// <summary>
	/// Defaults when a key is absent: vsync, auto-eat, swearing, full screen, stat details and
	/// grain on; fast start off; eat reminder 1; speech scale 0.45, music 0.5, SFX 1, master 1;
	/// mouse mode 0. Setting widget values here fires their listeners only when a value actually
	/// changes.
	/// </summary>
	public void LoadData()
	{
		if (supportedResolutions.Count < 1)
		{
			PopulateResolutionsDropDown();
		}
		if (PlayerPrefs.GetInt("Vsync", 1) == 1)
		{
			vsyncToggle.isOn = true;
		}
		else
		{
			vsyncToggle.isOn = false;
		}
		if (PlayerPrefs.GetInt("AutoEat", 1) == 1)
		{
			AutoEatOn = true;
			autoEatToggle.isOn = true;
		}
		else
		{
			AutoEatOn = false;
			autoEatToggle.isOn = false;
		}
		if (PlayerPrefs.GetInt("canSwear", 1) == 1)
		{
			GameManager.canSwear = true;
			swearToggle.isOn = true;
		}
		else
		{
			GameManager.canSwear = false;
			swearToggle.isOn = false;
		}
		currentEatReminderMode = (EatReminderMode)PlayerPrefs.GetInt("eatReminder", 1);
		// A stored value outside the three cases leaves the label and eatReminderOn unchanged.
		switch (currentEatReminderMode)
		{
		case EatReminderMode.LOWEST_VALUE_FOOD:
			eatReminderButtonText.text = "LOWEST VALUE FOOD";
			GameManager.eatReminderOn = true;
			break;
		case EatReminderMode.HIGHEST_VALUE_FOOD:
			eatReminderButtonText.text = "HIGHEST VALUE FOOD";
			GameManager.eatReminderOn = true;
			break;
		case EatReminderMode.OFF:
			eatReminderButtonText.text = "OFF";
			GameManager.eatReminderOn = false;
			break;
		}
		if (PlayerPrefs.GetInt("FastStart", 0) == 1)
		{
			FastStartOn = true;
			fastStartToggle.isOn = true;
		}
		else
		{
			FastStartOn = false;
			fastStartToggle.isOn = false;
		}
		speechBubbleScaleSlider.value = PlayerPrefs.GetFloat("speechScale", 0.45f);
		MusicSlider.value = PlayerPrefs.GetFloat("MusicVolume", 0.5f);
		SFXSlider.value = PlayerPrefs.GetFloat("SFXVolume", 1f);
		MasterSlider.value = PlayerPrefs.GetFloat("MasterVolume", 1f);
		AudioListener.volume = MasterSlider.value;
		// The default index is the first 1080-high entry; failing that, the last entry at least
		// 720 high, or the last index. For example, heights 480, 720, 768, 1080, 1440 give 3,
		// while 480, 720, 900 give 2.
		int res = supportedResolutions.Count - 1;
		for (int i = 0; i < supportedResolutions.Count; i++)
		{
			if (supportedResolutions[i].height >= 720)
			{
				res = i;
			}
			if (supportedResolutions[i].height == 1080)
			{
				res = i;
				break;
			}
		}
		resolutionDropdown.value = PlayerPrefs.GetInt("ResolutionNew", res);
		if (PlayerPrefs.GetInt("Fullscreen", 1) == 0)
		{
			fullScreenToggle.isOn = false;
		}
		else
		{
			fullScreenToggle.isOn = true;
		}
		if (GameManager.theGameManager)
		{
			GameManager.theGameManager.resolutionSetting = resolutionDropdown.value;
		}
		if (PlayerPrefs.GetInt("StatDetails", 1) == 1)
		{
			statDetailsToggle.isOn = true;
		}
		else
		{
			statDetailsToggle.isOn = false;
		}
		if (PlayerPrefs.GetInt("PostProcessing", 1) == 1)
		{
			grainToggle.isOn = true;
		}
		else
		{
			grainToggle.isOn = false;
		}
		switch (PlayerPrefs.GetInt("MouseMode", 0))
		{
		default:
			mouseButtonNumber = 0;
			break;
		case 1:
			mouseButtonNumber = 1;
			break;
		}
		// UpdateAll replays the handlers so that loaded values take effect even when a widget's
		// value did not change. Called from Start, the resolution, full-screen and save steps
		// return at once because the level is under two seconds old.
		SetMouseMode();
		UpdateAll();
	}

	private void UpdateAll()
	{
		SFXSliderChanged();
		MusicSliderChanged();
		MasterSliderChanged();
		vSyncToggleChanged();
		GrainToggleChanged();
		FastStartToggleChanged();
		AutoEatToggleChanged();
		fullScreenToggleChanged();
		ResolutionChanged();
		StatDetailsToggleChanged();
	}

	/// <summary>
	/// Shows one of the four panels and hides that panel's own tab button while showing the other
	/// three. The city, jobs and malady variants also stop and hide their "new" icon.
	/// </summary>
	public void SwitchToPerkMenu()
	{
		cityMenu.SetActive(false);
		maladyMenu.SetActive(false);
		perkMenu.SetActive(true);
		jobsMenu.SetActive(false);
		perkMenuButton.SetActive(false);
		cityMenuButton.SetActive(true);
		maladyMenuButton.SetActive(true);
		jobsMenuButton.SetActive(true);
	}

	public void SwitchToCityMenu()
	{
		cityMenu.SetActive(true);
		maladyMenu.SetActive(false);
		perkMenu.SetActive(false);
		jobsMenu.SetActive(false);
		perkMenuButton.SetActive(true);
		cityMenuButton.SetActive(false);
		maladyMenuButton.SetActive(true);
		jobsMenuButton.SetActive(true);
		iTween.Stop(cityNewIcon);
		cityNewIcon.SetActive(false);
	}

	public void SwitchToJobsMenu()
	{
		cityMenu.SetActive(false);
		maladyMenu.SetActive(false);
		perkMenu.SetActive(false);
		jobsMenu.SetActive(true);
		perkMenuButton.SetActive(true);
		cityMenuButton.SetActive(true);
		maladyMenuButton.SetActive(true);
		jobsMenuButton.SetActive(false);
		iTween.Stop(jobNewIcon);
		jobNewIcon.SetActive(false);
	}

	public void SwitchToMaladyMenu()
	{
		cityMenu.SetActive(false);
		maladyMenu.SetActive(true);
		perkMenu.SetActive(false);
		jobsMenu.SetActive(false);
		jobsMenuButton.SetActive(true);
		perkMenuButton.SetActive(true);
		cityMenuButton.SetActive(true);
		maladyMenuButton.SetActive(false);
		iTween.Stop(maladyNewIcon);
		maladyNewIcon.SetActive(false);
	}
}
