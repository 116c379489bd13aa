/*
 * Keeps one charity event per shelter in the parallel lists allEvents and allEventDays, both
 * indexed like theShelters, and shows the current shelter's event on a UI panel. CreateNewEvents
 * fills the lists and GenerateEvent picks each type from a weighted random roll.
 * UpdateEventForShelter copies one entry into theEventType and theEventDay, and SetupUI draws it.
 * CheckEventAndHandleRewards and CheckEndedEvents reroll entries whose day has come. previousX
 * carries the last roll between GenerateEvent calls so that consecutive rolls stay spread apart.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class CharityEvent : MonoBehaviour
{
	/// <summary>
	/// Assigned in Awake, so it points at the most recently awoken instance.
	/// </summary>
	public static CharityEvent instance = null;
	public enum TYPES{
		CLOTHING_DRIVE,
		SOUP_KITCHEN,
		JOB_ASSISTANCE,
		EDUCATIONAL_CLASS,
		FOOD_DRIVE,
		MEDICAL_CHECK,
		SUPPORT_GROUP,
		FOOD_STAMPS,
		ADDICTION_COUNCILLING,
		NONE
	}

	[Header("Settings")]
	public TYPES theEventType;
	public int theEventDay;
	/// <summary>
	/// Static, so it is shared by all instances. OnEnable refreshes the panel only when it is set,
	/// and CheckEventAndHandleRewards rerolls the entry at this building's index.
	/// </summary>
	public static Building theCurrentBuilding;

	[Header("References")]
	[Space]
	public Image m_eventIcon;
	public Text m_titleText;
	public Text m_descriptionText;
	public Text m_dayCountText;
	public Image pulseGlowImage;

	public Sprite m_ClothingIcon;
	public Sprite m_SoupKitchenIcon;
	public Sprite m_JobAssistanceIcon;
	public Sprite m_EducationIcon;
	public Sprite m_FoodDriveIcon;
	public Sprite m_medicalIcon;
	public Sprite m_HappyIcon;
	public Sprite m_foodStampIcon;
	public Sprite m_addictIcon;

	/// <summary>
	/// Added to every scheduled day. It stays 0 at reality level 0, is 2 at levels 1-4 and 3 above
	/// level 4.
	/// </summary>
	int extraWaitDays;

	public List<Building> theShelters = new List<Building>();
	public List<TYPES> allEvents = new List<TYPES>();
	/// <summary>
	/// Absolute day numbers compared against GameManager dayCount, not countdowns.
	/// </summary>
	public List<int> allEventDays = new List<int>();
	
	void Awake ()
	{
		instance = this;
	}

	void Start()
	{
		// give players a few extra days before events start spawning
		if (ProgressionManager.instance.currentRealityLevel > 4) {
			extraWaitDays = 3;
		} else if (ProgressionManager.instance.currentRealityLevel > 0) {
			extraWaitDays = 2;
		}
		// A null or empty list is rebuilt, and an already filled list is kept. extraWaitDays is
		// set just above so the new schedule includes the delay.
		if (allEvents == null) {
			CreateNewEvents ();
		} else if (allEvents.Count == 0) {
			CreateNewEvents ();
		}
	}

	/// <summary>
	/// Redraws the panel each time it is enabled, but only while a shelter is current.
	/// </summary>
	void OnEnable()
	{
		if (theCurrentBuilding) {
			if (allEvents == null) {
				CreateNewEvents ();
			} else if (allEvents.Count == 0) {
				CreateNewEvents ();
			}
			UpdateEventForShelter (theCurrentBuilding);
		}
	}

	/// <summary>
	/// Starts at -1, so the first roll still rejects 0-10, because |rand + 1| &lt; 12 there.
	/// </summary>
	private int previousX = -1;
	public void DoPulse()
	{
		// Stopping by name before starting makes a repeated call restart the glow from clear
		// instead of running two fades at once.
		StopCoroutine("Pulse");
		StartCoroutine("Pulse");
	}

	IEnumerator Pulse()
	{
		float t = 0;
		while (t < 1)
		{
			pulseGlowImage.color = Color.Lerp(Color.clear, Color.white, t);
			yield return null;
			// The fade-in takes about 1/4.5 ≈ 0.22 s and the fade-out below about 0.67 s.
			t += Time.deltaTime * 4.5f;
		}

		t = 0;
		while (t < 1)
		{
			pulseGlowImage.color = Color.Lerp(Color.white, Color.clear, t);
			yield return null;
			t += Time.deltaTime * 1.5f;
		}
	}
	
	public void CreateNewEvents()
	{
		allEvents.Clear ();
		allEventDays.Clear ();

		// Closed shelters still get a day, but their type is forced to NONE after GenerateEvent
		// has already moved previousX.
		for (int n = 0; n < theShelters.Count; n++) {
			TYPES tempType = GenerateEvent (n);
			if (ShelterMenu.instance.closedShelterBuildings.Contains (theShelters [n])) {
				// make sure closed shelters don't have a charity event
				tempType = TYPES.NONE;
			}

			allEvents.Add (tempType);
			// +1 for all events that end the next day
			int nextDay = 0;
			switch (tempType) {
			// Clothing drives and support groups are scheduled one day later.
			case TYPES.CLOTHING_DRIVE: case TYPES.SUPPORT_GROUP: nextDay = 1;break;
			}
			// Random.Range with ints excludes the upper bound, so this adds 1 or 2. For example,
			// day 10 with extraWaitDays 2, a clothing drive and a roll of 2 gives 10+2+2+1 = 15.
			allEventDays.Add (Random.Range (1, 3) + GameManager.theGameManager.dayCount + extraWaitDays + nextDay);
		}
	}

	/// <summary>
	/// Replaces a single entry in place, so id must be a valid index. Unlike CreateNewEvents, it
	/// applies no closed-shelter check.
	/// </summary>
	public void CreateNewEventForShelter(int id)
	{
		allEvents [id] = GenerateEvent (id);
		// +1 for all events that end the next day
		int nextDay = 0;
		switch (allEvents[id]) {
		case TYPES.CLOTHING_DRIVE: case TYPES.SUPPORT_GROUP: nextDay = 1;break;
		}
		allEventDays [id] = Random.Range (1, 3) + GameManager.theGameManager.dayCount + extraWaitDays + nextDay;
	}

	TYPES GenerateEvent(int id)
	{
		int rand = Random.Range (0, 100);
		// make sure rand is not the previous one or similar
		while ((Mathf.Abs(rand - previousX) < 12)) {
			rand = Random.Range (0, 100);
		}

		// Adds an offset that grows with the shelter index. Ids 0-3 are scaled by 6-9, 4-7 by 4-7
		// and 8-11 by 2-3, and ids of 12 or more are left unchanged. Half of the result is added.
		// For example, id 3 scaled by 8 gives 24, so rand rises by 12. This pushes those shelters
		// toward later bands.
		if (id < 4) {
			id *= Random.Range (6, 10);
		} else if (id < 8) {
			id *= Random.Range (4, 8);
		} else if (id < 12) {
			id *= Random.Range (2, 4);
		}
		rand += id / 2;

		// Stores the adjusted value, so the next call's spacing is measured against it.
		previousX = rand;

		TYPES newType = TYPES.NONE;

		// Bands are below 15, 30, 40, 43, 52, 59, 79, 85 and 97, and 97 or more stays NONE. When a
		// guarded band's condition fails, the roll falls through. For example, 35 with no
		// addiction gives JOB_ASSISTANCE, or CLOTHING_DRIVE if the job boost is active.
		if (rand < 15) {
			// Adult Learning >> Education
			newType = TYPES.EDUCATIONAL_CLASS;
		} else if (rand < 30) {
			// food drive >> soup kitchen
			newType = TYPES.FOOD_DRIVE;
		} else if ((rand < 40) && (MaladyManager.instance.HasMalady (MaladyTypes.ALC_ADDICT) || MaladyManager.instance.HasMalady (MaladyTypes.DRUGS_ADDICT) || MaladyManager.instance.HasMalady (MaladyTypes.CIG_ADDICT))) {
			newType = TYPES.ADDICTION_COUNCILLING;
		} else if ((rand < 43) && (!GameManager.theGameManager.usingJobSuccessBoost)) {
			newType = TYPES.JOB_ASSISTANCE;
		} else if (rand < 52) {
			// Clothing drive
			newType = TYPES.CLOTHING_DRIVE;
		} else if (rand < 59) {
			// Shelter Meeting >> Support Group
			newType = TYPES.SUPPORT_GROUP;
		} else if (rand < 79) {
			newType = TYPES.SOUP_KITCHEN;
		} else if (rand < 85) {
			newType = TYPES.MEDICAL_CHECK;
		} else if (rand < 97) {
			newType = TYPES.FOOD_STAMPS;
		}

		// welfare cuts
		if (GovEvent.instance.GetEventLevel (GovEvent.TYPE.WELFARE_CUTS) > 0) {
			// reduce chance of any charity events
			if (Random.Range (0, 10) < 3) {
				// At any welfare-cut level, 3 of the 10 values (0-2) blank the event.
				newType = TYPES.NONE;
			}
		}

		return newType;
	}

	/// <summary>
	/// The shelter must be in theShelters, and the lists must already be filled.
	/// </summary>
	public void UpdateEventForShelter(Building theShelter)
	{
		int id = theShelters.IndexOf (theShelter);
		theEventType = allEvents [id];
		theEventDay = allEventDays [id];
		SetupUI ();
	}

	public bool IsEventReadyForShelter(Building theShelter)
	{
		// return true if it's currently there
		int id = theShelters.IndexOf (theShelter);
		// Also overwrites theEventDay as a side effect.
		theEventDay = allEventDays [id];
		return (GameManager.theGameManager.dayCount >= theEventDay);
	}

	/// <summary>
	/// Shows the panel, then hides it again for NONE.
	/// </summary>
	void SetupUI()
	{
		GetComponent<CanvasGroup> ().alpha = 1;
		switch (theEventType) {
		case TYPES.CLOTHING_DRIVE:
			m_eventIcon.sprite = m_ClothingIcon;
			m_titleText.text = "CLOTHING DRIVE";
			m_descriptionText.text = "Gain a random item of clothing if you rest here";
			break;
		case TYPES.EDUCATIONAL_CLASS:
			m_eventIcon.sprite = m_EducationIcon;
			m_titleText.text = "ADULT LEARNING";
			m_descriptionText.text = "Take a free study class if you rest here";
			break;
		case TYPES.ADDICTION_COUNCILLING:
			m_eventIcon.sprite = m_addictIcon;
			m_titleText.text = "ADDICTION COUNSELLING";
			m_descriptionText.text = "Reduced recovery time from addiction & reduced withdrawal for one day if you rest here";
			break;
		case TYPES.FOOD_DRIVE:
			m_eventIcon.sprite = m_FoodDriveIcon;
			m_titleText.text = "FOOD DRIVE";
			m_descriptionText.text = "Gain some food items if you rest here";
			break;
		case TYPES.JOB_ASSISTANCE:
			m_eventIcon.sprite = m_JobAssistanceIcon;
			m_titleText.text = "JOB ASSISTANCE";
			m_descriptionText.text = "Gain a better chance on your next apply if you rest here";
			break;
		case TYPES.SOUP_KITCHEN:
			m_eventIcon.sprite = m_SoupKitchenIcon;
			m_titleText.text = "SOUP KITCHEN";
			m_descriptionText.text = "Restore all your hunger & some happiness if you rest here";
			break;
		case TYPES.MEDICAL_CHECK:
			m_eventIcon.sprite = m_medicalIcon;
			m_titleText.text = "MEDICAL CHECKUP";
			m_descriptionText.text = "Prevent next illness if you rest here";
			break;
		case TYPES.SUPPORT_GROUP:
			m_eventIcon.sprite = m_HappyIcon;
			m_titleText.text = "SUPPORT GROUP";
			m_descriptionText.text = "Gain happiness if you rest here";
			break;
		case TYPES.FOOD_STAMPS:
			m_eventIcon.sprite = m_foodStampIcon;
			m_titleText.text = "FOOD STAMPS";
			m_descriptionText.text = "Gain food stamps if you rest here";
			break;
		case TYPES.NONE:
			GetComponent<CanvasGroup> ().alpha = 0;
			break;
		}
		string suffix = string.Empty;
		// For example, day 15 on day 12 leaves 3 and shows "3 DAYS" with " in:" appended to the
		// description. A value of 1 shows "1 DAY", and 0 or less shows "TODAY" with no suffix.
		int daysLeft = theEventDay - GameManager.theGameManager.dayCount;
		if (daysLeft > 1) {
			suffix = " in:";
			m_dayCountText.text = daysLeft.ToString () + " DAYS";
		} else if (daysLeft > 0) {
			suffix = " in:";
			m_dayCountText.text = daysLeft.ToString () + " DAY";
		} else {
			m_dayCountText.text = "TODAY";
		}
		m_descriptionText.text += suffix;
	}

	/// <summary>
	/// Reads theEventDay and theEventType, so UpdateEventForShelter must have run for the current
	/// shelter. On a due day it rerolls that shelter whether or not a popup was shown, but it does
	/// not refresh the displayed fields.
	/// </summary>
	public void CheckEventAndHandleRewards() {
		if ((GameManager.theGameManager.dayCount >= theEventDay) && (theEventType != TYPES.NONE)) {
			Popup.thePopup.ShowPopup (Popup.POPUP_TYPES.CHARITY, string.Empty);
			CreateNewEventForShelter (theShelters.IndexOf(theCurrentBuilding));
		} else if (GameManager.theGameManager.dayCount >= theEventDay) {
			CreateNewEventForShelter (theShelters.IndexOf(theCurrentBuilding));
		}
	}

	public void CheckEndedEvents()
	{
		for (int n = 0; n < allEventDays.Count - 1; n++) {
			if (GameManager.theGameManager.dayCount >= allEventDays [n]) {
				allEvents [n] = GenerateEvent (n);
				// Rerolled entries get no extra day for clothing drives or support groups.
				allEventDays [n] = Random.Range (1, 3) + GameManager.theGameManager.dayCount + extraWaitDays;
				// check if players are full and make event blank to encourage begging
				if (allEvents [n] == TYPES.NONE) {
					// A NONE entry returns after exactly 1 + extraWaitDays days. For example, day
					// 10 with extraWaitDays 2 gives 13.
					allEventDays [n] = GameManager.theGameManager.dayCount + 1 + extraWaitDays;
				}
			}
		}
	}

	

}
