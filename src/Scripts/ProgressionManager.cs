/*
 * Keeps the player's progress across scenes: level and XP, the items and buildings still locked,
 * which character stories are unlocked, and each story's highest reality level. Awake keeps the
 * first instance, loads from PlayerPrefs and reapplies the unlocks for the loaded level; any later
 * instance destroys itself. Each level-up from AddXP removes entries from the locked lists. The
 * unlock and reality-level methods save straight back through SaveData.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class ProgressionManager : MonoBehaviour
{
	public static ProgressionManager instance;
	// Use this for initialization
	private void Awake()
	{
		// A second copy is destroyed, so the loaded state has a single owner.
		if (instance)
		{
			Destroy(gameObject);
			return;
		}
		else
		{
			DontDestroyOnLoad(this.gameObject);
			instance = this;
			// Loading must come first, because the unlock pass reads currentLevel.
			LoadData();
			UnlockThingsForCurrentLevel();
		}
	}

	public void AddXP(int x)
	{
		if (currentLevel >= MAX_LEVEL)
			return;

		currentXP += x;
		// playerDataList[n - 1] holds the XP needed to leave level n, so the list needs at least
		// MAX_LEVEL - 1 entries.
		int required = playerDataList[currentLevel - 1].requiredXp;

		// The test is strictly greater, so XP equal to the requirement does not level up. Example
		// with requirements of 100, 120 and 200: 90 XP plus 150 gives 240, then 140 at level 2,
		// then 20 at level 3, where the loop stops.
		while (currentXP > required)
		{
			int oldXP = currentXP;
			currentXP -= required;
			if (currentXP < 0)
			{
				currentXP = required - oldXP;
			}
			Levelup();

			if (currentLevel < MAX_LEVEL)
				required = playerDataList[currentLevel - 1].requiredXp;
			else
			{
				// At the cap the leftover XP is dropped; 0 is not above a positive requirement, so
				// the loop ends.
				currentXP = 0;
			}
		}
	}

	public void Levelup()
	{
		currentLevel++;
		UnlockThingsForCurrentLevel();
	}

	public bool StartBonusActive()
	{
		// True from six days survived previously upward.
		if (daysSurvivedPreviously > 5)
		{
			return true;
		}
		return false;
	}

	public int GetRequiredXPForCurrentLevel()
	{
		// Returns 0 at the cap, where AddXP no longer adds XP.
		if (currentLevel == MAX_LEVEL)
			return 0;

		return this.playerDataList[currentLevel - 1].requiredXp;
	}
	public int GetRequiredXPForLevel(int i)
	{
		// Takes a 1-based level: level i reads entry i - 1.
		return this.playerDataList[i - 1].requiredXp;
	}

	public bool IsBuildingUnlocked(Building.buildingTypes theType)
	{
		return !lockedBuildings.Contains(theType);
	}

	public bool IsItemUnlocked(ITEM_TYPES theType)
	{
		return !lockedItems.Contains(theType);
	}

	public void UnlockThingsForCurrentLevel()
	{
		// Achievements are requested on every call that meets their condition, including the call
		// from Awake.
		if(currentLevel >= ProgressionManager.MAX_LEVEL)
		{
			if (SteamContoller.instance)
				SteamContoller.instance.AddAchievement(SteamContoller.ACHIEVEMENTS.MAX_PLAYER_LEVEL);
		}

		if(this.ABANDONED_MAX_REALITY_LEVEL > 0 && this.ADDICT_MAX_REALITY_LEVEL > 0 && this.POVERTY_MAX_REALITY_LEVEL > 0 && this.VETERAN_MAX_REALITY_LEVEL > 0 && this.MENTAL_MAX_REALITY_LEVEL > 0)
		{
			if (SteamContoller.instance)
				SteamContoller.instance.AddAchievement(SteamContoller.ACHIEVEMENTS.ALL_CHARACTERS_COMPLETE);
		}

		// Entry i's unlocks apply once level i + 2 is reached: at level 1 nothing is removed, and
		// at level 3 entries 0 and 1 are applied. Entries already removed are skipped, so
		// rerunning every lower level on each level-up changes nothing for them.
		for(int i = 0; i < currentLevel - 1; i++)
		{
			foreach(Building.buildingTypes theType in playerDataList[i].unlockedBuildings)
			{
				if(lockedBuildings.Contains(theType))
					lockedBuildings.Remove(theType);
			}
			foreach(ITEM_TYPES theItemType in playerDataList[i].unlockedItems)
			{
				if(lockedItems.Contains(theItemType))
					lockedItems.Remove(theItemType);
			}
		}
	}

	public int GetCompletedCharactersCount()
	{
		// Counts stories whose highest reality level is above 0, giving a result from 0 to 5.
		int amount = 0;
		if(this.POVERTY_MAX_REALITY_LEVEL > 0)
		{
			amount ++;
		}
		if(this.MENTAL_MAX_REALITY_LEVEL > 0)
		{
			amount ++;
		}
		if(this.ADDICT_MAX_REALITY_LEVEL > 0)
		{
			amount ++;
		}
		if(this.ABANDONED_MAX_REALITY_LEVEL > 0)
		{
			amount ++;
		}
		if(this.VETERAN_MAX_REALITY_LEVEL > 0)
		{
			amount ++;
		}
		return amount;
	}

	public void SaveData()
	{
		PlayerPrefs.SetInt("PlayerLevel", currentLevel);
		PlayerPrefs.SetInt("CurrentXP", currentXP);

		PlayerPrefs.SetInt("POVERTY_MAX_REALITY_LEVEL", this.POVERTY_MAX_REALITY_LEVEL);
		PlayerPrefs.SetInt("VETERAN_MAX_REALITY_LEVEL", this.VETERAN_MAX_REALITY_LEVEL);
		PlayerPrefs.SetInt("ADDICT_MAX_REALITY_LEVEL", this.ADDICT_MAX_REALITY_LEVEL);
		PlayerPrefs.SetInt("ABANDONED_MAX_REALITY_LEVEL", this.ABANDONED_MAX_REALITY_LEVEL);
		PlayerPrefs.SetInt("MENTAL_MAX_REALITY_LEVEL", this.MENTAL_MAX_REALITY_LEVEL);

		PlayerPrefs.SetInt("currentRealityLevel", this.currentRealityLevel);

		// Always written as 0, so after any save LoadData treats the player as returning.
		PlayerPrefs.SetInt("firstTimePlayer", 0);
		PlayerPrefs.SetInt("daysSurvivedPreviously", this.daysSurvivedPreviously);
		PlayerPrefs.SetInt("currentCharacterClass", (int)this.currentCharacterClass);
		PlayerPrefs.SetInt("gender", (int)this.currentGender);
		// Booleans are stored as 1 or 0.
		if(this.isFemaleVisual)
		{
			PlayerPrefs.SetInt("isFemaleVisual", 1);
		}
		else
		{
			PlayerPrefs.SetInt("isFemaleVisual", 0);
		}

		if(this.veteranUnlocked)
		{
			PlayerPrefs.SetInt("veteranUnlocked", 1);
		}
		else
		{
			PlayerPrefs.SetInt("veteranUnlocked", 0);
		}

		if(this.addictUnlocked)
		{
			PlayerPrefs.SetInt("addictUnlocked", 1);
		}
		else
		{
			PlayerPrefs.SetInt("addictUnlocked", 0);
		}

		if(this.mentalUnlocked)
		{
			PlayerPrefs.SetInt("mentalUnlocked", 1);
		}
		else
		{
			PlayerPrefs.SetInt("mentalUnlocked", 0);
		}

		if(this.abandonedUnlocked)
		{
			PlayerPrefs.SetInt("abandonedUnlocked", 1);
		}
		else
		{
			PlayerPrefs.SetInt("abandonedUnlocked", 0);
		}

		PlayerPrefs.Save();
	}

	private void LoadData()
	{
		// A first run gets the defaults: level 1, no XP and no reality levels.
		this.currentLevel =  PlayerPrefs.GetInt("PlayerLevel", 1);
		this.currentXP =  PlayerPrefs.GetInt("CurrentXP", 0);
		this.POVERTY_MAX_REALITY_LEVEL =  PlayerPrefs.GetInt("POVERTY_MAX_REALITY_LEVEL", 0);
		this.VETERAN_MAX_REALITY_LEVEL =  PlayerPrefs.GetInt("VETERAN_MAX_REALITY_LEVEL", 0);
		this.ADDICT_MAX_REALITY_LEVEL =  PlayerPrefs.GetInt("ADDICT_MAX_REALITY_LEVEL", 0);
		this.ABANDONED_MAX_REALITY_LEVEL =  PlayerPrefs.GetInt("ABANDONED_MAX_REALITY_LEVEL", 0);
		this.MENTAL_MAX_REALITY_LEVEL =  PlayerPrefs.GetInt("MENTAL_MAX_REALITY_LEVEL", 0);

		this.currentRealityLevel =  PlayerPrefs.GetInt("currentRealityLevel", 0);

		this.currentGender = (GENDERS)PlayerPrefs.GetInt("gender", 0);

		if(PlayerPrefs.GetInt("isFemaleVisual", 0) == 1)
		{
			isFemaleVisual = true;
		}
		else
		{
			isFemaleVisual = false;
		}

		this.currentCharacterClass = (GameManager.CHARACTER_CLASS)PlayerPrefs.GetInt("currentCharacterClass", 0);

		// firstTimePlayer is only ever cleared here; its field default of true stands until a save
		// has written 0.
		if(PlayerPrefs.GetInt("firstTimePlayer", 1) == 0)
		{
			firstTimePlayer = false;
		}
		this.daysSurvivedPreviously = PlayerPrefs.GetInt("daysSurvivedPreviously", 0);

		if(PlayerPrefs.GetInt("veteranUnlocked", 0) == 1)
		{
			veteranUnlocked = true;
		}

		// Mental also counts as unlocked once any of the other four stories has a reality level
		// above 0.
		if(PlayerPrefs.GetInt("mentalUnlocked", 0) == 1 || this.POVERTY_MAX_REALITY_LEVEL > 0 || this.VETERAN_MAX_REALITY_LEVEL > 0 || this.ADDICT_MAX_REALITY_LEVEL > 0 || this.ABANDONED_MAX_REALITY_LEVEL > 0)
		{
			mentalUnlocked = true;
		}

		if(PlayerPrefs.GetInt("addictUnlocked", 0) == 1)
		{
			addictUnlocked = true;
		}

		if(PlayerPrefs.GetInt("abandonedUnlocked", 0) == 1)
		{
			abandonedUnlocked = true;
		}
	}

	public void CheckCharacterUnlocks(GameManager.CHARACTER_CLASS forceUnlock = GameManager.CHARACTER_CLASS.POVERTY)
	{
		if(PerkManager.instance)
			PerkManager.instance.CheckPerkCollector();

		// Veteran unlocks at 12 days survived in a past run or the current one; the popup appears
		// only on the first unlock.
		if(this.daysSurvivedPreviously >= 12 || GameManager.theGameManager.dayCount >= 12)
		{
			if(!this.veteranUnlocked)
			{
				Popup.thePopup.ShowPopup(Popup.POPUP_TYPES.CHARACTER_UNLOCK, "A new story has been unlocked...", VeteranSprite, PERK_TYPES.BEGGING, 80f);
				unlockedCharacterThisGame = true;
			}
			veteranUnlocked = true;
		}

		// Abandoned unlocks when any of the three named relationships is TRUSTED or the LOVE perk
		// is held.
		if(StoryManager.instance.billRelationshipStatus == RelationshipStatus.TRUSTED || StoryManager.instance.maggieRelationshipStatus == RelationshipStatus.TRUSTED||
		   StoryManager.instance.joeRelationshipStatus == RelationshipStatus.TRUSTED || GameManager.theGameManager.HasPerk(GameManager.thePerks.LOVE))
		{
			if(!this.abandonedUnlocked)
			{
				unlockedCharacterThisGame = true;
				this.abandonedUnlocked = true;
				Popup.thePopup.ShowPopup(Popup.POPUP_TYPES.CHARACTER_UNLOCK, "A new story has been unlocked...", AbandonedSprite, PERK_TYPES.BEGGING, 80f);
			}
		}

		// Addict needs three or more addiction maladies on more than two calls, so the third such
		// call unlocks it. A forceUnlock of ADDICT skips both checks; the default POVERTY forces
		// nothing, because only ADDICT is tested.
		if(!addictUnlocked && MaladyManager.instance)
		{
			if(MaladyManager.instance.GetAddictionMaladyCount() > 2 || forceUnlock == GameManager.CHARACTER_CLASS.ADDICT)
			{
				// This counter is not saved, so it starts from 0 in each session.
				this.daysSurvivedWithAddictions ++;
				if(daysSurvivedWithAddictions > 2 || forceUnlock == GameManager.CHARACTER_CLASS.ADDICT)
				{
					unlockedCharacterThisGame = true;
					this.addictUnlocked = true;
					Popup.thePopup.ShowPopup(Popup.POPUP_TYPES.CHARACTER_UNLOCK, "A new story has been unlocked...", AddictSprite, PERK_TYPES.BEGGING, 80f);
				}
			}
		}

		// Saves on every call, whether or not anything was unlocked.
		SaveData();
	}

	public void RealityLevelIncrease()
	{
		// Only the current story's counter rises; a class outside these five cases changes nothing
		// but still saves.
		switch(currentCharacterClass)
		{
		case GameManager.CHARACTER_CLASS.ABANDONED:
			this.ABANDONED_MAX_REALITY_LEVEL ++;
			break;
		case GameManager.CHARACTER_CLASS.ADDICT:
			this.ADDICT_MAX_REALITY_LEVEL ++;
			break;
		case GameManager.CHARACTER_CLASS.MENTAL_ILLNESS:
			this.MENTAL_MAX_REALITY_LEVEL ++;
			break;
		case GameManager.CHARACTER_CLASS.POVERTY:
			this.POVERTY_MAX_REALITY_LEVEL ++;
			break;
		case GameManager.CHARACTER_CLASS.VETERAN:
			this.VETERAN_MAX_REALITY_LEVEL ++;
			break;
		}

		SaveData();
	}

	public string GetRealityLevelText()
	{
		// Levels 1–10 each have their own text; 0 and any other value fall back to the default.
		string theString = "The default reality level";
		switch(this.currentRealityLevel)
		{
		case 1:
			theString = "Charity events occur less often";
			break;

		case 2:
			theString = "Lose more hygiene from searching trash";
			break;

		case 3:
			theString = "When ill lose even more hunger";
			break;

		case 4:
			theString = "The first winter occurs a day earlier";
			break;

		case 5:
			theString = "Charity events occur even less often";
			break;

		case 6:
			theString = "Shelters restore less hunger";
			break;

		case 7:
			theString = "Warmed status wears off more quickly";
			break;

		case 8:
			theString = "The first City Event now occurs on day 5";
			break;

		case 9:
			theString = "The streets are more dangerous";
			break;

		case 10:
			theString = "City Events occur more often";
			break;
		}
		return theString;
	}

	public static int MAX_REALITY_LEVEL = 10;

	public static int UNLOCK_ENDING_CHAR_COUNT = 3;

	public int currentXP;

	/// <summary>
	/// 1-based; AddXP and the lookups index playerDataList with currentLevel - 1.
	/// </summary>
	public int currentLevel = 1;

	public static int MAX_LEVEL = 19;

	public int currentRealityLevel;

	public int POVERTY_MAX_REALITY_LEVEL;
	public int VETERAN_MAX_REALITY_LEVEL;
	public int ADDICT_MAX_REALITY_LEVEL;
	public int ABANDONED_MAX_REALITY_LEVEL;
	public int MENTAL_MAX_REALITY_LEVEL;

	/// <summary>
	/// Only shrinks in this class, as level-ups remove entries.
	/// </summary>
	public List<ITEM_TYPES> lockedItems;

	public List<Building.buildingTypes> lockedBuildings;

	public List<PlayerLevelData> playerDataList;

	public GameManager.CHARACTER_CLASS currentCharacterClass;

	public int daysSurvivedPreviously;

	public bool veteranUnlocked;
	public bool addictUnlocked;
	public bool mentalUnlocked;
	public bool abandonedUnlocked;

	public bool firstTimePlayer = true;
	public bool unlockedCharacterThisGame;
	public bool isFemaleVisual;

	public Sprite AbandonedSprite;
	public Sprite VeteranSprite;
	public Sprite AddictSprite;
	public GENDERS currentGender;

	//	NON SAVE VARIABLES
	private int daysSurvivedWithAddictions;
}
