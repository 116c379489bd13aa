/*
 * Runs the shelter panel for the building held in the static currentBuilding. When the panel's
 * object is enabled after level start, SetCanUse fills the texts and decides whether resting is
 * allowed, then movePanels slides the panels in. restButton applies a night's stay (residency
 * progress, stats, paper sales and hunger) and moves the clock to 20:00. movePanelsBack then
 * slides the panels out and fast-forwards time. leaveButton slides the panels out, and shopFade
 * fades and deactivates the parent canvas, which runs OnDisable and turns pausing back on.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using System.Collections;
using System.Collections.Generic;

public class ShelterMenu : MonoBehaviour
{
	/// <summary>
	/// Hour at or after which entry is refused, unless the player has the registration perk and
	/// this is their residential shelter.
	/// </summary>
	public int curfewHour = 20;
	public RectTransform thePanel;
	public RectTransform theCharityEventPanel;

	public Image theBackgroundRenderer;

	/// <summary>
	/// Static, so it keeps its value across scene loads; the first OnEnable only sets it.
	/// </summary>
	static bool firstShown;

	public GameObject theRestButton;
	public Text theText;
	public Text curfewText;
	public Text titleText;
	public Button theBuyButton;
	public Text residencyText;

	public Sprite onSprite;
	public Sprite offSprite;

	public static bool isShowing = false;
	public static ShelterMenu instance;
	public static Building currentBuilding;
	public List<Building> closedShelterBuildings = new List<Building>();

	public void restButton()
	{
		MusicManager.theMusicManager.Click();

		// Same curfew rule as SetCanUse, checked again here before any state changes.
		if(GameManager.theGameManager.HasPerk(GameManager.thePerks.SHELTER_REG)
			&& GameManager.theGameManager.residentialShelter == currentBuilding)
		{
		}
		else
		{
			if (TimeManager.hours >= curfewHour)
			{
				return;
			}
		}

		
		// Closed during the morning rush, morning and midday time states.
		if (TimeManager.theTimeManager.currentTimeState == TimeManager.TIME_STATES.AM_RUSHHOUR || TimeManager.theTimeManager.currentTimeState == TimeManager.TIME_STATES.AM || TimeManager.theTimeManager.currentTimeState == TimeManager.TIME_STATES.MIDDAY)
		{
			return;
		}

		Tramp.theTramp.isInShelter = true;
		if (GameManager.theGameManager.familyShelterBuildings.Contains(currentBuilding))
		{
			Tramp.theTramp.isInWomenShelter = true;
		}

		bool passedResidencyLevel = false;

		// Without residency, stays count toward it only while the player keeps to one shelter:
		// stays at A, A, then B give counts 1, 2, then 1. Reaching RESIDENCY_DAYS_REQUIRED grants
		// residency, records the shelter ID, shows a popup, gives a residency card and saves the
		// game.
		if (!GameManager.theGameManager.hasResidency)
		{
			if (GameManager.theGameManager.residentialShelter)
			{
				if (GameManager.theGameManager.residentialShelter != currentBuilding)
				{
					GameManager.theGameManager.residencyDayCount = 0;
				}
			}
			else
			{
				GameManager.theGameManager.residencyDayCount = 0;
			}

			GameManager.theGameManager.residentialShelter = currentBuilding;
			GameManager.theGameManager.residencyDayCount++;
			if (GameManager.theGameManager.residencyDayCount >= GameManager.RESIDENCY_DAYS_REQUIRED)
			{
				GameManager.theGameManager.hasResidency = true;
				GameManager.theGameManager.residentialShelterID = currentBuilding.thisShelterID;
				GameManager.theGameManager.daysWithResidencyNotAtShelter = 0;
				Popup.thePopup.ShowPopup(Popup.POPUP_TYPES.RESIDENCY_GAIN, string.Empty, null, PERK_TYPES.BEGGING, 0);
				InventoryManager.instance.AddItemToInventory(ITEM_TYPES.RESIDENCY_CARD, 1);

				GameManager.theGameManager.saveGame();
			}
		}
		else
		{
			// With residency, a stay at the home shelter earns the hunger bonus below; a stay
			// elsewhere adds to the count of days spent away.
			if(currentBuilding.thisShelterID == GameManager.theGameManager.residentialShelterID)
			{
				//At Home Shelter
				GameManager.theGameManager.residentialShelter = currentBuilding;
				GameManager.theGameManager.residencyDayCount++;
				GameManager.theGameManager.daysWithResidencyNotAtShelter = 0;
				passedResidencyLevel = true;
			}
			else
			{
				GameManager.theGameManager.daysWithResidencyNotAtShelter++;
			}
		}

		GameManager.theGameManager.lastShelterStayedAtID = currentBuilding.thisShelterID;
		

		// Every second use grants a street increase of 10 to 14 and restarts the count.
		GameManager.theGameManager.shelterUseCount++;
		if (GameManager.theGameManager.shelterUseCount > 1)
		{
			PerkManager.instance.IncreaseStreet(Random.Range(10, 15));
			GameManager.theGameManager.shelterUseCount = 0;
		}

		if (InventoryManager.instance.GetItemCount(ITEM_TYPES.PILLOW) > 0)
		{
			// The pillow adds 1 or 2 happiness, because Random.Range on ints excludes the maximum.
			Tramp.theTramp.changeHappiness(Random.Range(1, 3));
		}

		if (InventoryManager.instance.GetItemCount(ITEM_TYPES.TOOTHBRUSH) > 0)
		{
			Tramp.theTramp.changeHygiene(50);
		}

		if (Tramp.theTramp.isSellingPapers)
		{
			Tramp.theTramp.stopSellingPapers();
			Tramp.dailyIssueCount = 0;

			int paperCount = InventoryManager.instance.GetItemCount(ITEM_TYPES.PAPERS);
			// Converts unsold papers to trash, up to what fits. With 8 papers and room for 5, the
			// loop stops at 5, five trash are added and all 8 papers are removed.
			while ((!InventoryManager.instance.CanAddScrap(paperCount) && paperCount > 0))
			{
				paperCount--;
			}
			InventoryManager.instance.AddItemToInventory(ITEM_TYPES.TRASH, paperCount);
			InventoryManager.instance.RemoveAllItemType(ITEM_TYPES.PAPERS);
		}

		int residencyBonus = 0;
		if(passedResidencyLevel)
		{
			residencyBonus = 10;
		}

		// No food at welfare-cut level 3 or above. Otherwise the player gets 20 hunger (10 above
		// reality level 5), plus 10 at the home shelter; for example, 30 at home at reality level
		// 3.
		if(GovEvent.instance.GetEventLevel(GovEvent.TYPE.WELFARE_CUTS) < 3)
		{
			if(ProgressionManager.instance.currentRealityLevel > 5)
				{
					Tramp.theTramp.changeHunger(10 + residencyBonus);
				}
				else
				{
					Tramp.theTramp.changeHunger(20 + residencyBonus);
				}
		}

		

		// Moves the clock forward to 20:00 when it is earlier; later times stay as they are.
		if (TimeManager.hours < 20)
		{
			TimeManager.hours = 20;
		}

		theBackgroundRenderer.sprite = offSprite;

		if (CharityEvent.instance != null)
		{
			CharityEvent.instance.CheckEventAndHandleRewards();
		}

		// Stops the slide-in so it cannot fight the slide-out; movePanelsBack then fast-forwards
		// time because isInShelter is now set.
		StopAllCoroutines();
		StartCoroutine("movePanelsBack");
	}

	void SetCanUse()
	{
		// A closed shelter shows its notice, hides the button and skips all other checks.
		if(closedShelterBuildings.Contains(currentBuilding))
		{
			theText.text = "This Shelter has been closed down...";
			curfewText.text = "CLOSED";
			residencyText.text = string.Empty;
			theRestButton.gameObject.SetActive(false);
			theBackgroundRenderer.sprite = offSprite;
			return;
		}

		bool womensShelter = false;
		bool isMale = false;

		// At a family and women's shelter, only a female visual may rest.
		if(GameManager.theGameManager.familyShelterBuildings.Contains(Building.currentSelectedBuilding))
		{
			womensShelter = true;
			if(!ProgressionManager.instance.isFemaleVisual)
			{
				isMale = true;
			}
			titleText.text = "FAMILY & WOMEN'S SHELTER";
		}
		else
		{
			titleText.text = "SHELTER";
		}

		// With the residency perk, the player's residential shelter lets him in after curfew.
		if (TimeManager.hours >= curfewHour
			&& !(GameManager.theGameManager.HasPerk(GameManager.thePerks.SHELTER_REG)
			&& GameManager.theGameManager.residentialShelter == currentBuilding))
		{
			theText.text = "You can't enter the\nshelter after curfew.";
		}
		else if (TimeManager.theTimeManager.currentTimeState == TimeManager.TIME_STATES.AM_RUSHHOUR
			|| TimeManager.theTimeManager.currentTimeState == TimeManager.TIME_STATES.AM
			|| TimeManager.theTimeManager.currentTimeState == TimeManager.TIME_STATES.MIDDAY)
		{
			theText.text = "Sorry, we don't open\nuntil 4.30PM.";
		}
		else
		{
			theText.text = "Rest through the night and get some free food.\n\nMust enter before curfew.";
		}

		// Later messages overwrite earlier ones: the women-only refusal overrides the sobriety
		// refusal, which overrides the curfew and opening-hours texts.
		if(Tramp.theTramp.isDrunk && !MaladyManager.instance.HasMalady(MaladyTypes.MASKING_MASTER))
		{
			theText.text = "Sorry, we can't let you in until you sober up.";
		}

		if (isMale)
		{
			theText.text = "Sorry, this shelter is for women and children only...";
		}

		if(GameManager.theGameManager.hasResidency
			&& currentBuilding != null
			&& currentBuilding.thisShelterID == GameManager.theGameManager.residentialShelterID)
		{
			residencyText.text = "RESIDENCE";
		}
		else if (GameManager.theGameManager.residencyDayCount > 0
			&& GameManager.theGameManager.residentialShelter == currentBuilding)
		{
			// Remaining stays never show below zero; with a count of 2, the text shows
			// RESIDENCY_DAYS_REQUIRED minus 2.
			int daysRemaining = GameManager.RESIDENCY_DAYS_REQUIRED - GameManager.theGameManager.residencyDayCount;
			if (daysRemaining < 0)
			{
				daysRemaining = 0;
			}
			residencyText.text = "STAYS UNTIL RESIDENCY: " + daysRemaining;
		}
		else
		{
			residencyText.text = string.Empty;
		}

		bool isAfterCurfew = false;

		// The labels are fixed strings. With the perk at the residential shelter, isAfterCurfew
		// stays false.
		if (GameManager.theGameManager.HasPerk(GameManager.thePerks.SHELTER_REG) 
			&& GameManager.theGameManager.residentialShelter == currentBuilding)
		{
			curfewText.text = "CURFEW: 9:00PM";
		}
		else
		{
			curfewText.text = "CURFEW: 8:00PM";
			if (TimeManager.hours >= curfewHour)
			{
				isAfterCurfew = true;
			}
		}

		// The button is shown only when none of the refusals apply.
		if (TimeManager.theTimeManager.currentTimeState == TimeManager.TIME_STATES.AM_RUSHHOUR
			|| TimeManager.theTimeManager.currentTimeState == TimeManager.TIME_STATES.AM
			|| TimeManager.theTimeManager.currentTimeState == TimeManager.TIME_STATES.MIDDAY
			|| isMale
			|| isAfterCurfew
			|| (Tramp.theTramp.isDrunk && !MaladyManager.instance.HasMalady(MaladyTypes.MASKING_MASTER)))
		{
			theRestButton.gameObject.SetActive(false);
		}
		else
		{
			theRestButton.gameObject.SetActive(true);
		}
	}

	/// <summary>
	/// Lights the background, marks the night as spent in a shelter, waits 0.75 s, warms the player
	/// in winter, then leaves.
	/// </summary>
	public IEnumerator nightWait()
	{
		theBackgroundRenderer.sprite = onSprite;

		GameManager.theGameManager.stayedInShelterLastNight = true;
		yield return new WaitForSeconds(0.75f);
		if (GameManager.theGameManager.isWinter)
		{
			Tramp.theTramp.SetWarmed();
		}
		leaveButton();
	}

	public void leaveButton()
	{
		MusicManager.theMusicManager.Click();
		MusicManager.theMusicManager.FadeAmbienceIn();
		// Any slide-in is stopped first; the fade then deactivates the parent object.
		StopAllCoroutines();
		Tramp.theTramp.DoZoom(false);
		StartCoroutine("movePanelsBack");
		StartCoroutine("shopFade");

		Tramp.theTramp.updateScale();
		isShowing = false;
	}

	void OnEnable()
	{
		instance = this;

		// The first enable, and any enable within three seconds of level load, only records
		// instance and firstShown, so a panel active at level start does not open.
		if (Time.timeSinceLevelLoad < 3 || !firstShown)
		{
			firstShown = true;
			return;
		}

		SetCanUse();

		GameManager.theGameManager.TogglePauseOff();

		MusicManager.theMusicManager.FadeAmbienceOut();

		if (Tramp.theTramp.isSellingPapers)
		{
			Tramp.theTramp.stopSellingPapers();
		}

		isShowing = true;

		StopAllCoroutines();
		StartCoroutine("movePanels");
	}

	void OnDisable()
	{

		// Guarded because TimeManager.theTimeManager may be null or destroyed.
		if (TimeManager.theTimeManager)
		{
			TimeManager.theTimeManager.pauseButton.SetActive(true);
		}

		GameManager.theGameManager.TogglePauseOn();

		if (!isShowing)
		{
			return;
		}

		isShowing = false;
	}

	IEnumerator movePanels()
	{
		StopCoroutine("movePanelsBack");

		TimeManager.theTimeManager.TurnDayTime(false);

		// Each frame moves the panels a fraction t of the remaining distance, so they ease in. t
		// grows by deltaTime/1.5 and passes 0.51 after about 0.77 s, at which point the panels are
		// snapped to their final x.
		for (float t = 0f; t < 1f; t += Time.deltaTime / 1.5f)
		{
			float theX = thePanel.localPosition.x;
			theX = Mathf.Lerp(theX, -220, t);
			thePanel.localPosition = new Vector3(theX, thePanel.localPosition.y, thePanel.localPosition.z);

			theX = theCharityEventPanel.localPosition.x;
			theX = Mathf.Lerp(theX, 240, t);
			theCharityEventPanel.localPosition = new Vector3(theX, theCharityEventPanel.localPosition.y, theCharityEventPanel.localPosition.z);

			if (t > 0.51f)
			{
				t = 1;

				thePanel.localPosition = new Vector3(-220, thePanel.localPosition.y, thePanel.localPosition.z);
				theCharityEventPanel.localPosition = new Vector3(240, theCharityEventPanel.localPosition.y, theCharityEventPanel.localPosition.z);
				break;
			}
			yield return null;
		}

		// Once in place, the charity panel gets a scale punch if an event is ready at this
		// shelter.
		if(CharityEvent.instance && CharityEvent.instance.IsEventReadyForShelter(currentBuilding))
		{
			iTween.Stop(theCharityEventPanel.gameObject);
			iTween.PunchScale(theCharityEventPanel.gameObject, new Vector3(0.13f, 0.13f, 0.13f), 1.75f);

			CharityEvent.instance.DoPulse();
		}
	}

	IEnumerator movePanelsBack()
	{
		iTween.Stop(theCharityEventPanel.gameObject);
		StopCoroutine("movePanels");
		// Slides out over about 1.5 s; daytime is turned back on every frame once t passes 0.125.
		for (float t = 0f; t < 1f; t += Time.deltaTime / 1.5f)
		{
			float theX = thePanel.localPosition.x;
			theX = Mathf.Lerp(theX, -550, t);
			thePanel.localPosition = new Vector3(theX, thePanel.localPosition.y, thePanel.localPosition.z);

			theX = theCharityEventPanel.localPosition.x;
			theX = Mathf.Lerp(theX, 550, t);
			theCharityEventPanel.localPosition = new Vector3(theX, theCharityEventPanel.localPosition.y, theCharityEventPanel.localPosition.z);

			if(t > 0.125f)
			{
				TimeManager.theTimeManager.TurnDayTime(true);
			}

			yield return null;
		}

		if (Tramp.theTramp.isInShelter)
		{
			// After a rest, time is fast-forwarded, except when the clock is already past 20:50.
			if(TimeManager.hours == 20 && TimeManager.minutes > 50)
			{
				yield break;
			}
			TimeManager.theTimeManager.FastForwardTime();
		}
	}

	IEnumerator shopFade()
	{
		yield return new WaitForSeconds(0.25f);
		// Needs a CanvasGroup on the parent.
		CanvasGroup theCanvas = transform.parent.GetComponent<CanvasGroup>();
		// Alpha eases toward 0 over about half a second, then is set exactly to 0.
		for (float t = 0f; t < 1f; t += Time.deltaTime * 2)
		{
			theCanvas.alpha = Mathf.Lerp(theCanvas.alpha, 0, t);
			yield return null;
		}
		theCanvas.alpha = 0;

		yield return new WaitForSeconds(0.15f);

		Tramp.theTramp.updateScale();
		isShowing = false;
		theCanvas.interactable = false;
		theCanvas.blocksRaycasts = false;
		// Deactivating the parent disables this object, which runs OnDisable and stops this
		// object's coroutines.
		transform.parent.gameObject.SetActive(false);
	}
}
