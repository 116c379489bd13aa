/*
 * Runs a single persistent object that raises random city events, tracks each event type's level
 * (capped at MAX_LEVEL) and stores those levels in PlayerPrefs. CreateEvent gets a type from
 * SelectEvent, raises or creates that type's level entry, applies the bench side effect, shows the
 * matching popup and saves. LoadData rebuilds the level list from PlayerPrefs when the first
 * instance wakes. SelectEvent rerolls to avoid recent picks and types already at the cap. Reset
 * clears the levels in memory and zeroes every stored key.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class GovEvent : MonoBehaviour
{
	public static GovEvent instance;

	private List<CityEventLevel> currentEventLevels = new List<CityEventLevel>();
	private List<TYPE> previousEventTypes = new List<TYPE>();

	private const int MAX_LEVEL = 3;

	// Use this for initialization
	void Awake ()
	{
		// A copy created by a later scene destroys itself, so the first instance and its loaded
		// levels survive.
		if (instance)
		{
			Destroy(gameObject);
		}
		else
		{
			DontDestroyOnLoad(gameObject);
			instance = this;
			// Only the surviving instance loads; a second load would append extra entries for
			// types already in the list.
			LoadData();
		}
	}

	public void CreateEvent()
	{
		TYPE theEvent = SelectEvent();
		bool foundLevel = false;
		foreach(CityEventLevel level in currentEventLevels)
		{
			if (level.theType == theEvent)
			{
				// Levels stop at MAX_LEVEL: a type at 3 that is picked again stays at 3, but its
				// popup still shows.
				if (level.level < MAX_LEVEL) level.level ++;
				foundLevel = true;
				break;
			}
		}
		if (foundLevel == false)
		{
			CityEventLevel newLevel = new CityEventLevel();
			newLevel.theType = theEvent;
			newLevel.level = 1;
			currentEventLevels.Add(newLevel);	
		}
		if (theEvent == TYPE.ANTI_SLEEP_BENCHES)
		{
			GameManager.theGameManager.SetBenchesAntiHomeless();
		}

		switch(theEvent)
		{
			case TYPE.ANTI_SLEEP_BENCHES:
				Popup.thePopup.ShowPopup(Popup.POPUP_TYPES.CITY_EVENT_ANTI_HOMELESS_BENCHES,string.Empty, null, PERK_TYPES.BEGGING, 0);
				break;
			case TYPE.INFLATION:
				Popup.thePopup.ShowPopup(Popup.POPUP_TYPES.CITY_EVENT_INFLATION,string.Empty, null, PERK_TYPES.BEGGING, 0);
				break;
			case TYPE.POLICE_FUNDING:
				Popup.thePopup.ShowPopup(Popup.POPUP_TYPES.CITY_EVENT_POLICE,string.Empty, null, PERK_TYPES.BEGGING, 0);
				break;
			case TYPE.WASTE_DISPOSAL:
				Popup.thePopup.ShowPopup(Popup.POPUP_TYPES.CITY_EVENT_WASTE_DISPOSAL,string.Empty, null, PERK_TYPES.BEGGING, 0);
				break;
			case TYPE.WELFARE_CUTS:
				Popup.thePopup.ShowPopup(Popup.POPUP_TYPES.CITY_EVENT_WELFARE,string.Empty, null, PERK_TYPES.BEGGING, 0);
				break;
			case TYPE.TABLOID_SLUR:
				Popup.thePopup.ShowPopup(Popup.POPUP_TYPES.CITY_EVENT_TABLOID,string.Empty, null, PERK_TYPES.BEGGING, 0);
				break;
			case TYPE.PEST_INFEST:
				Popup.thePopup.ShowPopup(Popup.POPUP_TYPES.CITY_EVENT_PEST,string.Empty, null, PERK_TYPES.BEGGING, 0);
				break;
		}
		PauseMenu.instance.ShowCityNewIcon();
		// Only types in the list are written, so keys for types that have never fired keep their
		// stored value.
		SaveData();
	}

	private TYPE SelectEvent()
	{
		TYPE theType = TYPE.INFLATION;

		// The integer Range(0,7) returns 0 to 6, and 6 falls to the default case, so each of the
		// seven types is equally likely.
		switch(UnityEngine.Random.Range(0,7))
		{
			case 0:
				theType = TYPE.POLICE_FUNDING;
				break;
			case 1:
				theType = TYPE.WELFARE_CUTS;
				break;
			case 2:
				theType = TYPE.ANTI_SLEEP_BENCHES;
				break;
			case 3:
				theType = TYPE.WASTE_DISPOSAL;
				break;
			case 4:
				theType = TYPE.TABLOID_SLUR;
				break;
			case 5:
				theType = TYPE.PEST_INFEST;
				break;
			default:
				theType = TYPE.INFLATION;
				break;
		}
		// With no history and no capped type, this first draw is discarded and the else branch
		// draws again.
		if (previousEventTypes.Count > 0 || currentEventLevels.Exists(level => level.level >= MAX_LEVEL))
		{
			int safetyCount = 0;
			// Rejects any type in the recent history or already at MAX_LEVEL, and keeps drawing
			// until one passes.
			while(previousEventTypes.Contains(theType) || GetEventLevel(theType) >= MAX_LEVEL)
			{
				safetyCount ++;
				switch(UnityEngine.Random.Range(0,7))
				{
					case 0:
						theType = TYPE.POLICE_FUNDING;
						break;
					case 1:
						theType = TYPE.WELFARE_CUTS;
						break;
					case 2:
						theType = TYPE.ANTI_SLEEP_BENCHES;
						break;
					case 3:
						theType = TYPE.WASTE_DISPOSAL;
						break;
					case 4:
						theType = TYPE.TABLOID_SLUR;
						break;
					case 5:
						theType = TYPE.PEST_INFEST;
						break;
					default:
						theType = TYPE.INFLATION;
						break;
				}
				// After 99 rerolls the loop gives up and keeps the last draw, even if it is recent
				// or capped. This happens, for example, when all seven types are capped.
				if (safetyCount >= 99)
				{
					break;
				}
			}
		}
		else
		{
			switch(UnityEngine.Random.Range(0,7))
			{
				case 0:
					theType = TYPE.POLICE_FUNDING;
					break;
				case 1:
					theType = TYPE.WELFARE_CUTS;
					break;
				case 2:
					theType = TYPE.ANTI_SLEEP_BENCHES;
					break;
				case 3:
					theType = TYPE.WASTE_DISPOSAL;
					break;
				case 4:
					theType = TYPE.TABLOID_SLUR;
					break;
				case 5:
					theType = TYPE.PEST_INFEST;
					break;
				default:
					theType = TYPE.INFLATION;
					break;
			}
		}
		// The history holds at most two entries: with two present the oldest is dropped before the
		// new one is added, so only the last two picks are excluded.
		if (previousEventTypes.Count > 1)
		{
			previousEventTypes.RemoveAt(0);	
		}
		previousEventTypes.Add(theType);
		return theType;
	}
	/// <summary>
	/// A type that has never fired returns 0, which is below MAX_LEVEL, so it always passes the
	/// level check in SelectEvent.
	/// </summary>
	public int GetEventLevel(TYPE theType)
	{
		foreach(CityEventLevel level in currentEventLevels)
		{
			if (level.theType == theType)
			{
				return level.level;
			}
		}
		return 0;
	}
	public void Reset()
	{
		currentEventLevels.Clear();
		// Stored keys must be zeroed as well, because SaveData writes only the types still in the
		// list and would leave old levels for the next LoadData.
		SetAllToZero();
	}
	private void SetAllToZero()
	{
		PlayerPrefs.SetInt("CITY_ANTISLEEPBENCHES", 0);

		PlayerPrefs.SetInt("CITY_INFLATION", 0);

		PlayerPrefs.SetInt("CITY_POLICE_FUNDING", 0);

		PlayerPrefs.SetInt("CITY_WASTE_DISPOSAL", 0);

		PlayerPrefs.SetInt("CITY_WELFARE_CUTS", 0);

		PlayerPrefs.SetInt("CITY_PEST", 0);

		PlayerPrefs.SetInt("CITY_TABLOID", 0);

	}
	public void SaveData()
	{
		foreach(CityEventLevel theLevel in currentEventLevels)
		{
			if (theLevel.theType == TYPE.ANTI_SLEEP_BENCHES)
			{
				PlayerPrefs.SetInt("CITY_ANTISLEEPBENCHES", theLevel.level);
			}
			if (theLevel.theType == TYPE.INFLATION)
			{
				PlayerPrefs.SetInt("CITY_INFLATION", theLevel.level);
			}
			if (theLevel.theType == TYPE.POLICE_FUNDING)
			{
				PlayerPrefs.SetInt("CITY_POLICE_FUNDING", theLevel.level);
			}
			if (theLevel.theType == TYPE.WASTE_DISPOSAL)
			{
				PlayerPrefs.SetInt("CITY_WASTE_DISPOSAL", theLevel.level);
			}
			if (theLevel.theType == TYPE.WELFARE_CUTS)
			{
				PlayerPrefs.SetInt("CITY_WELFARE_CUTS", theLevel.level);
			}
			if (theLevel.theType == TYPE.PEST_INFEST)
			{
				PlayerPrefs.SetInt("CITY_PEST", theLevel.level);
			}
			if (theLevel.theType == TYPE.TABLOID_SLUR)
			{
				PlayerPrefs.SetInt("CITY_TABLOID", theLevel.level);
			}
		}
	}
	/// <summary>
	/// A missing or zero key means the type has not fired, so it gets no entry. Stored values are
	/// not clamped to MAX_LEVEL. Entries are appended, so calling this with a non-empty list adds a
	/// second entry for a type, and GetEventLevel then returns the first one.
	/// </summary>
	public void LoadData()
	{
		CityEventLevel newLevel = new CityEventLevel();
		newLevel.theType = TYPE.ANTI_SLEEP_BENCHES;
		int level = PlayerPrefs.GetInt("CITY_ANTISLEEPBENCHES",0);
		if (level > 0)
		{
			newLevel.level = level;
			currentEventLevels.Add(newLevel);
		}

		newLevel = new CityEventLevel();
		newLevel.theType = TYPE.INFLATION;
		level = PlayerPrefs.GetInt("CITY_INFLATION",0);
		if (level > 0)
		{
			newLevel.level = level;
			currentEventLevels.Add(newLevel);
		}

		newLevel = new CityEventLevel();
		newLevel.theType = TYPE.TABLOID_SLUR;
		level = PlayerPrefs.GetInt("CITY_TABLOID",0);
		if (level > 0)
		{
			newLevel.level = level;
			currentEventLevels.Add(newLevel);
		}

		newLevel = new CityEventLevel();
		newLevel.theType = TYPE.PEST_INFEST;
		level = PlayerPrefs.GetInt("CITY_PEST",0);
		if (level > 0)
		{
			newLevel.level = level;
			currentEventLevels.Add(newLevel);
		}

		newLevel = new CityEventLevel();
		newLevel.theType = TYPE.POLICE_FUNDING;
		level = PlayerPrefs.GetInt("CITY_POLICE_FUNDING",0);
		if (level > 0)
		{
			newLevel.level = level;
			currentEventLevels.Add(newLevel);
		}

		newLevel = new CityEventLevel();
		newLevel.theType = TYPE.WASTE_DISPOSAL;
		level = PlayerPrefs.GetInt("CITY_WASTE_DISPOSAL",0);
		if (level > 0)
		{
			newLevel.level = level;
			currentEventLevels.Add(newLevel);
		}

		newLevel = new CityEventLevel();
		newLevel.theType = TYPE.WELFARE_CUTS;
		level = PlayerPrefs.GetInt("CITY_WELFARE_CUTS",0);
		if (level > 0)
		{
			newLevel.level = level;
			currentEventLevels.Add(newLevel);
		}
	}
	public enum TYPE
	{
		POLICE_FUNDING,
		WELFARE_CUTS,
		ANTI_SLEEP_BENCHES,
		WASTE_DISPOSAL,
		INFLATION,
		TABLOID_SLUR,
		PEST_INFEST
	}

	/// <summary>
	/// Holds one entry per type that has fired. Level defaults to 1, matching a first occurrence.
	/// </summary>
	public class CityEventLevel
	{
		public TYPE theType;
		public int level = 1;
	}
}
