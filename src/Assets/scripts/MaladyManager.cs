/*
 * Tracks which maladies the player currently has, as a list of MaladyTypes with no repeats, and
 * mirrors that list into PlayerPrefs. Awake loads the saved set, and every change through
 * AddMalady or RemoveMalady writes it back at once. CheckMaladies is the daily pass: it applies
 * ongoing effects, then adds or removes depression and dirty clothes from counters kept on
 * GameManager. The Increase methods add the stages of each addiction one at a time, and the
 * recovery-time methods turn the stages held into a day count. A shared Text field shows a
 * malady's description or a placeholder.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class MaladyManager : MonoBehaviour
{
	/// <summary>
	/// Upper bound on the integer enum values SaveData walks when it writes 0 for every malady not
	/// held; values 0 to 35 are covered.
	/// </summary>
	private const int MaladyTypesMax = 36;

	/// <summary>
	/// Static handle to this manager, set in Awake; if more than one instance wakes, the last one
	/// wins.
	/// </summary>
	public static MaladyManager instance;
	/// <summary>
	/// Maladies held now, in the order they were added or loaded; AddMalady and LoadData both check
	/// before adding, so each type appears at most once.
	/// </summary>
	List<MaladyTypes> currentMaladies = new List<MaladyTypes>();

	public List<MaladyIcon> theMaladyIcons;

	public Text descriptionText;

	/// <summary>
	/// Number of days since the last wash at which CheckMaladies adds DIRTY_CLOTHES; the comparison
	/// is &gt;=, so with 4 the malady arrives on the call that raises the counter to 4.
	/// </summary>
	public static int daysWithoutWashingTilDirty = 4;
	
	/// <summary>
	/// Loads the saved maladies as soon as the object wakes, so HasMalady answers correctly for
	/// other scripts' Start methods.
	/// </summary>
	private void Awake()
	{
		instance = this;
		LoadData();

	}

	public int GetMaladyCount()
	{
		return currentMaladies.Count;
	}

	/// <summary>
	/// Counts only the alcohol, cigarette and drug stages, so the result ranges from 0 to 11;
	/// RECOVERING_ADDICT and the mental maladies are not included.
	/// </summary>
	public int GetAddictionMaladyCount()
	{
		int count = 0;
		if(HasMalady(MaladyTypes.ALC_ADDICT))
		{
			count++;
		}
		if (HasMalady(MaladyTypes.ALC_HEADACHES))
		{
			count++;
		}
		if (HasMalady(MaladyTypes.ALC_LIVER_DAMAGE))
		{
			count++;
		}
		if (HasMalady(MaladyTypes.ALC_TOLERANCE))
		{
			count++;
		}
		if (HasMalady(MaladyTypes.CIG_ADDICT))
		{
			count++;
		}
		if (HasMalady(MaladyTypes.CIG_APPETITE_LOSS))
		{
			count++;
		}
		if (HasMalady(MaladyTypes.CIG_SMOKERS_LUNG))
		{
			count++;
		}
		if (HasMalady(MaladyTypes.CIG_STRESSED))
		{
			count++;
		}
		if (HasMalady(MaladyTypes.DRUGS_ADDICT))
		{
			count++;
		}
		if (HasMalady(MaladyTypes.DRUGS_BROKEN))
		{
			count++;
		}
		if (HasMalady(MaladyTypes.DRUGS_EMPTY))
		{
			count++;
		}
		return count;
	}

	/// <summary>
	/// Depression is the only malady with a per-call effect here, one point of happiness lost each
	/// time CheckMaladies runs.
	/// </summary>
	void DoMaladyEffects()
	{
		if(HasMalady(MaladyTypes.DEPRESSION))
		{
			Tramp.theTramp.changeHappiness(-1, false, 0);
		}
	}

	/// <summary>
	/// Both start as ANXIETY so the loop runs at least once, and it redraws both until they differ,
	/// so exactly two distinct mental maladies are added.
	/// </summary>
	public void CreateMentalMaladies()
	{
		MaladyTypes malady1 = MaladyTypes.ANXIETY;
		MaladyTypes malady2 = MaladyTypes.ANXIETY;

		while(malady1 == malady2)
		{
			// Random.Range with int arguments excludes the upper bound, so this draws 0 to 7 and
			// every case is reachable; e.g. drawing 3 and 3 gives BI_POLAR twice and the loop runs
			// again.
			switch(UnityEngine.Random.Range(0,8))
			{
				case 0: malady1 = MaladyTypes.ADHD; break;
				case 1: malady1 = MaladyTypes.ANXIETY; break;
				case 2: malady1 = MaladyTypes.AUTISM; break;
				case 3: malady1 = MaladyTypes.BI_POLAR; break;
				case 4: malady1 = MaladyTypes.LEARNING_DIFFICULTIES; break;
				case 5: malady1 = MaladyTypes.PARANOIA; break;
				case 6: malady1 = MaladyTypes.SCHIZOPHRENIA; break;
				case 7: malady1 = MaladyTypes.SOCIALLY_INEPT; break;
			}

			switch (UnityEngine.Random.Range(0, 8))
			{
				case 0: malady2 = MaladyTypes.ADHD; break;
				case 1: malady2 = MaladyTypes.ANXIETY; break;
				case 2: malady2 = MaladyTypes.AUTISM; break;
				case 3: malady2 = MaladyTypes.BI_POLAR; break;
				case 4: malady2 = MaladyTypes.LEARNING_DIFFICULTIES; break;
				case 5: malady2 = MaladyTypes.PARANOIA; break;
				case 6: malady2 = MaladyTypes.SCHIZOPHRENIA; break;
				case 7: malady2 = MaladyTypes.SOCIALLY_INEPT; break;
			}
		}
		AddMalady(malady1);
		AddMalady(malady2);

	}

	/// <summary>
	/// Clears only the in-memory list; PlayerPrefs keeps the old values until the next SaveData.
	/// </summary>
	public void Reset()
	{
		currentMaladies.Clear();
	}

	public void CheckMaladies()
	{
		// Effects run before this pass changes anything, so depression gained in this call costs
		// no happiness until the next call.
		DoMaladyEffects();

		// More than four low-happiness days, i.e. five or more, brings on depression; AddMalady
		// ignores it if already held.
		if(GameManager.theGameManager.lowHappinessDays > 4)
		{
			AddMalady(MaladyTypes.DEPRESSION);
		}

		// The wash counter is advanced here on every call, so this method must be called once per
		// day for the threshold to mean days.
		GameManager.theGameManager.daysSinceLastClothingWash++;

		if(GameManager.theGameManager.daysSinceLastClothingWash >= daysWithoutWashingTilDirty)
		{
			// The hygiene change happens only on the call that first adds DIRTY_CLOTHES, and only
			// when hygiene is above 50.
			if(!HasMalady(MaladyTypes.DIRTY_CLOTHES))
			{
				if(Tramp.theTramp.hygiene > 50)
				{
					Tramp.theTramp.changeHygiene(-100);
					Tramp.theTramp.changeHygiene(50);
				}
				AddMalady(MaladyTypes.DIRTY_CLOTHES);
			}
		}

		// Runs after the add above, so if both counters qualify in one call, depression is added
		// and then removed in the same pass.
		if(HasMalady(MaladyTypes.DEPRESSION))
		{
			if(GameManager.theGameManager.daysWithHighHappiness > 3)
			{
				RemoveMalady(MaladyTypes.DEPRESSION);
			}
		}
	}
	
	/// <summary>
	/// A type already held is ignored, so no popup, no icon flag and no save happen for repeats.
	/// </summary>
	public void AddMalady(MaladyTypes type)
	{
		if(!currentMaladies.Contains(type))
		{
			if(PauseMenu.instance)
			{
				PauseMenu.instance.ShowMaladyNewIcon();
			}

			// Maladies added within the first two seconds after a scene loads are stored without a
			// popup, though the pause-menu icon is still flagged.
			if(Time.timeSinceLevelLoad > 2)
			{
				ConfigurePopup(type);
			}
			currentMaladies.Add(type);
			// Each successful add writes the whole set to PlayerPrefs at once.
			SaveData();
		}
	}

	/// <summary>
	/// Only the types listed below have a popup; any other type falls to default and shows nothing.
	/// </summary>
	void ConfigurePopup(MaladyTypes type)
	{
		switch (type)
		{
			case MaladyTypes.CIG_ADDICT:
				Popup.thePopup.ShowPopup(Popup.POPUP_TYPES.ADDICTED_SMOKE, String.Empty, null, PERK_TYPES.BEGGING, 0);
				break;
			case MaladyTypes.ALC_ADDICT:
				Popup.thePopup.ShowPopup(Popup.POPUP_TYPES.ADDICTED_ALC, String.Empty, null, PERK_TYPES.BEGGING, 0);
				break;
			case MaladyTypes.ALC_HEADACHES:
				Popup.thePopup.ShowPopup(Popup.POPUP_TYPES.MALADY_ALC_HEADACHES, String.Empty, null, PERK_TYPES.BEGGING, 0);
				break;
			case MaladyTypes.ALC_LIVER_DAMAGE:
				Popup.thePopup.ShowPopup(Popup.POPUP_TYPES.MALADY_ALC_LIVER, String.Empty, null, PERK_TYPES.BEGGING, 0);
				break;
			case MaladyTypes.ALC_TOLERANCE:
				Popup.thePopup.ShowPopup(Popup.POPUP_TYPES.MALADY_ALC_TOLERANCE, String.Empty, null, PERK_TYPES.BEGGING, 0);
				break;
			case MaladyTypes.CIG_APPETITE_LOSS:
				Popup.thePopup.ShowPopup(Popup.POPUP_TYPES.MALADY_CIG_APPETITE, String.Empty, null, PERK_TYPES.BEGGING, 0);
				break;
			case MaladyTypes.CIG_SMOKERS_LUNG:
				Popup.thePopup.ShowPopup(Popup.POPUP_TYPES.MALADY_CIG_SMOKERSLUNG, String.Empty, null, PERK_TYPES.BEGGING, 0);
				break;
			case MaladyTypes.CIG_STRESSED:
				Popup.thePopup.ShowPopup(Popup.POPUP_TYPES.MALADY_CIG_STRESS, String.Empty, null, PERK_TYPES.BEGGING, 0);
				break;
			case MaladyTypes.DEPRESSION:
				Popup.thePopup.ShowPopup(Popup.POPUP_TYPES.MALADY_DEPRESSION, String.Empty, null, PERK_TYPES.BEGGING, 0);
				break;
			case MaladyTypes.DRUGS_BROKEN:
				Popup.thePopup.ShowPopup(Popup.POPUP_TYPES.MALADY_DRUGS_BROKEN, String.Empty, null, PERK_TYPES.BEGGING, 0);
				break;
			case MaladyTypes.DRUGS_EMPTY:
				Popup.thePopup.ShowPopup(Popup.POPUP_TYPES.MALADY_DRUGS_EMPTY, String.Empty, null, PERK_TYPES.BEGGING, 0);
				break;
			case MaladyTypes.INJURED:
				Popup.thePopup.ShowPopup(Popup.POPUP_TYPES.MALADY_INJURED, String.Empty, null, PERK_TYPES.BEGGING, 0);
				break;
			case MaladyTypes.DIRTY_CLOTHES:
				Popup.thePopup.ShowPopup(Popup.POPUP_TYPES.MALADY_DIRTY_CLOTHES, String.Empty, null, PERK_TYPES.BEGGING, 0);
				break;
			case MaladyTypes.HAGGARD:
				Popup.thePopup.ShowPopup(Popup.POPUP_TYPES.MALADY_HAGGARD, String.Empty, null, PERK_TYPES.BEGGING, 0);
				break;
			default:
				break;
		}
	}
	/// <summary>
	/// Does nothing if the type is not held; because the list holds no repeats, one Remove takes it
	/// out fully.
	/// </summary>
	public void RemoveMalady(MaladyTypes type)
	{
		if(currentMaladies.Contains(type))
		{
			currentMaladies.Remove(type);
			SaveData();
		}
	}

	/// <summary>
	/// Each RemoveMalady that finds its type saves separately, so clearing a full addiction writes
	/// PlayerPrefs up to four times.
	/// </summary>
	public void RemoveAlcAddiction()
	{
		RemoveMalady(MaladyTypes.ALC_ADDICT);
		RemoveMalady(MaladyTypes.ALC_HEADACHES);
		RemoveMalady(MaladyTypes.ALC_TOLERANCE);
		RemoveMalady(MaladyTypes.ALC_LIVER_DAMAGE);
	}

	public void RemoveCigAddiction()
	{
		RemoveMalady(MaladyTypes.CIG_ADDICT);
		RemoveMalady(MaladyTypes.CIG_APPETITE_LOSS);
		RemoveMalady(MaladyTypes.CIG_SMOKERS_LUNG);
		RemoveMalady(MaladyTypes.CIG_STRESSED);
	}

	public void RemoveDrugAddiction()
	{
		RemoveMalady(MaladyTypes.DRUGS_ADDICT);
		RemoveMalady(MaladyTypes.DRUGS_BROKEN);
		RemoveMalady(MaladyTypes.DRUGS_EMPTY);
	}

	
	// When someone is quitting a substance, determine how long until active addiction maladies are removed. 
	// Maladies raise this base recovery time
	public int GetAlcRecoveryTime()
	{
		// Alcohol recovery ranges from 1 day (no side stages, DISCIPLINE) to 5 (all three stages,
		// no perk); e.g. headaches plus tolerance gives 2+1+1 = 4, or 3 with DISCIPLINE.
		int convalescenceDays = 2;
		if(HasMalady(MaladyTypes.ALC_HEADACHES))
		{
			convalescenceDays++;
		}	
		if(HasMalady(MaladyTypes.ALC_LIVER_DAMAGE))
		{
			convalescenceDays++;
		}
		if(HasMalady(MaladyTypes.ALC_TOLERANCE))
		{
			convalescenceDays++;
		}
		if (GameManager.theGameManager.HasPerk(GameManager.thePerks.DISCIPLINE))
		{
			convalescenceDays--;
		}
		return convalescenceDays;
	}

	// When someone is quitting a substance, determine how long until active addiction maladies are removed. 
	// Maladies raise this base recovery time
	public int GetCigRecoveryTime()
	{
		// Same scheme as alcohol with the three cigarette side stages, giving 1 to 5 days.
		int convalescenceDays = 2;
		if (HasMalady(MaladyTypes.CIG_APPETITE_LOSS))
		{
			convalescenceDays++;
		}
		if (HasMalady(MaladyTypes.CIG_SMOKERS_LUNG))
		{
			convalescenceDays++;
		}
		if (HasMalady(MaladyTypes.CIG_STRESSED))
		{
			convalescenceDays++;
		}
		if (GameManager.theGameManager.HasPerk(GameManager.thePerks.DISCIPLINE))
		{
			convalescenceDays--;
		}
		return convalescenceDays;
	}

	// When someone is quitting a substance, determine how long until active addiction maladies are removed. 
	// Maladies raise this base recovery time
	public int GetDrugsRecoveryTime()
	{
		// Drugs start from a higher base of 4 and have two side stages, giving 3 to 6 days.
		int convalescenceDays = 4;
		if (HasMalady(MaladyTypes.DRUGS_BROKEN))
		{
			convalescenceDays++;
		}
		if (HasMalady(MaladyTypes.DRUGS_EMPTY))
		{
			convalescenceDays++;
		}
		if (GameManager.theGameManager.HasPerk(GameManager.thePerks.DISCIPLINE))
		{
			convalescenceDays--;
		}
		return convalescenceDays;
	}

	/// <summary>
	/// Each call adds only the earliest missing stage, in the order addict, headaches, tolerance,
	/// liver damage; once all four are held the call does nothing.
	/// </summary>
	public void IncreaseAlcAddiction()
	{
		if(!HasMalady(MaladyTypes.ALC_ADDICT))
		{
			AddMalady(MaladyTypes.ALC_ADDICT);
		}
		else if (!HasMalady(MaladyTypes.ALC_HEADACHES))
		{
			AddMalady(MaladyTypes.ALC_HEADACHES);
		}
		else if (!HasMalady(MaladyTypes.ALC_TOLERANCE))
		{
			AddMalady(MaladyTypes.ALC_TOLERANCE);
		}
		else if(!HasMalady(MaladyTypes.ALC_LIVER_DAMAGE))
		{
			AddMalady(MaladyTypes.ALC_LIVER_DAMAGE);
		}	
	}
	/// <summary>
	/// Drug stages escalate as addict, then empty, then broken; a fourth call onward changes
	/// nothing.
	/// </summary>
	public void IncreaseDrugsAddiction()
	{
		if(!HasMalady(MaladyTypes.DRUGS_ADDICT))
		{
			AddMalady(MaladyTypes.DRUGS_ADDICT);
		}
		else if (!HasMalady(MaladyTypes.DRUGS_EMPTY))
		{
			AddMalady(MaladyTypes.DRUGS_EMPTY);
		}
		else if (!HasMalady(MaladyTypes.DRUGS_BROKEN))
		{
			AddMalady(MaladyTypes.DRUGS_BROKEN);
		}
	}
	/// <summary>
	/// Cigarette stages escalate as addict, stressed, appetite loss, smoker's lung.
	/// </summary>
	public void IncreaseCigAddiction()
	{
		if(!HasMalady(MaladyTypes.CIG_ADDICT))
		{
			AddMalady(MaladyTypes.CIG_ADDICT);
		}
		else if(!HasMalady(MaladyTypes.CIG_STRESSED))
		{
			AddMalady(MaladyTypes.CIG_STRESSED);
		}
		else if(!HasMalady(MaladyTypes.CIG_APPETITE_LOSS))
		{
			AddMalady(MaladyTypes.CIG_APPETITE_LOSS);
		}
		else if(!HasMalady(MaladyTypes.CIG_SMOKERS_LUNG))
		{
			AddMalady(MaladyTypes.CIG_SMOKERS_LUNG);
		}
	}

	/// <summary>
	/// Each key is "MaladyData" plus the enum name, with 1 for held and 0 for not held.
	/// </summary>
	public void SaveData()
	{
		// Writing 0 for every type not held is what clears a malady that was removed since the
		// last save; without it the old 1 would load again.
		for (int i = 0; i < MaladyTypesMax; i++) // setting everything back to false
		{
			if (!HasMalady((MaladyTypes)i))
			{
				PlayerPrefs.SetInt("MaladyData" + ((MaladyTypes)i).ToString(), 0);
			}
		}

		// Held maladies are then marked 1; the two loops touch disjoint types, so order between
		// them does not matter.
		for (int i = 0; i < currentMaladies.Count; i++)
		{
			PlayerPrefs.SetInt("MaladyData" + currentMaladies[i].ToString(), 1);
		}
		// Flushes PlayerPrefs to storage so the set survives a quit right after a change.
		PlayerPrefs.Save();
	}

	/// <summary>
	/// Reads one key per named type and adds it only when the stored value is 1; a missing key
	/// defaults to 0 and counts as not held. Nothing is cleared first, and the HasMalady checks
	/// keep a second call from adding repeats. After loading, list order follows this sequence, not
	/// the order the maladies were first gained.
	/// </summary>
	public void LoadData()
	{
		if (PlayerPrefs.GetInt("MaladyData" + MaladyTypes.ADHD.ToString(), 0) == 1 && !HasMalady(MaladyTypes.ADHD))
		{
			currentMaladies.Add(MaladyTypes.ADHD);
		}
		if (PlayerPrefs.GetInt("MaladyData" + MaladyTypes.ALC_ADDICT.ToString(), 0) == 1 && !HasMalady(MaladyTypes.ALC_ADDICT))
		{
			currentMaladies.Add(MaladyTypes.ALC_ADDICT);
		}
		if (PlayerPrefs.GetInt("MaladyData" + MaladyTypes.ALC_HEADACHES.ToString(), 0) == 1 && !HasMalady(MaladyTypes.ALC_HEADACHES))
		{
			currentMaladies.Add(MaladyTypes.ALC_HEADACHES);
		}
		if (PlayerPrefs.GetInt("MaladyData" + MaladyTypes.ALC_LIVER_DAMAGE.ToString(), 0) == 1 && !HasMalady(MaladyTypes.ALC_LIVER_DAMAGE))
		{
			currentMaladies.Add(MaladyTypes.ALC_LIVER_DAMAGE);
		}
		if (PlayerPrefs.GetInt("MaladyData" + MaladyTypes.ALC_TOLERANCE.ToString(), 0) == 1 && !HasMalady(MaladyTypes.ALC_TOLERANCE))
		{
			currentMaladies.Add(MaladyTypes.ALC_TOLERANCE);
		}
		if (PlayerPrefs.GetInt("MaladyData" + MaladyTypes.ANXIETY.ToString(), 0) == 1 && !HasMalady(MaladyTypes.ANXIETY))
		{
			currentMaladies.Add(MaladyTypes.ANXIETY);
		}
		if (PlayerPrefs.GetInt("MaladyData" + MaladyTypes.AUTISM.ToString(), 0) == 1 && !HasMalady(MaladyTypes.AUTISM))
		{
			currentMaladies.Add(MaladyTypes.AUTISM);
		}
		if (PlayerPrefs.GetInt("MaladyData" + MaladyTypes.BI_POLAR.ToString(), 0) == 1 && !HasMalady(MaladyTypes.BI_POLAR))
		{
			currentMaladies.Add(MaladyTypes.BI_POLAR);
		}
		if (PlayerPrefs.GetInt("MaladyData" + MaladyTypes.CIG_ADDICT.ToString(), 0) == 1 && !HasMalady(MaladyTypes.CIG_ADDICT))
		{
			currentMaladies.Add(MaladyTypes.CIG_ADDICT);
		}
		if (PlayerPrefs.GetInt("MaladyData" + MaladyTypes.CIG_APPETITE_LOSS.ToString(), 0) == 1 && !HasMalady(MaladyTypes.CIG_APPETITE_LOSS))
		{
			currentMaladies.Add(MaladyTypes.CIG_APPETITE_LOSS);
		}
		if (PlayerPrefs.GetInt("MaladyData" + MaladyTypes.CIG_SMOKERS_LUNG.ToString(), 0) == 1 && !HasMalady(MaladyTypes.CIG_SMOKERS_LUNG))
		{
			currentMaladies.Add(MaladyTypes.CIG_SMOKERS_LUNG);
		}
		if (PlayerPrefs.GetInt("MaladyData" + MaladyTypes.CIG_STRESSED.ToString(), 0) == 1 && !HasMalady(MaladyTypes.CIG_STRESSED))
		{
			currentMaladies.Add(MaladyTypes.CIG_STRESSED);
		}
		if (PlayerPrefs.GetInt("MaladyData" + MaladyTypes.DEPRESSION.ToString(), 0) == 1 && !HasMalady(MaladyTypes.DEPRESSION))
		{
			currentMaladies.Add(MaladyTypes.DEPRESSION);
		}
		if (PlayerPrefs.GetInt("MaladyData" + MaladyTypes.DOPAMINE_DISORDER.ToString(), 0) == 1 && !HasMalady(MaladyTypes.DOPAMINE_DISORDER))
		{
			currentMaladies.Add(MaladyTypes.DOPAMINE_DISORDER);
		}
		if (PlayerPrefs.GetInt("MaladyData" + MaladyTypes.KNOWN_CRIMINAL.ToString(), 0) == 1 && !HasMalady(MaladyTypes.KNOWN_CRIMINAL))
		{
			currentMaladies.Add(MaladyTypes.KNOWN_CRIMINAL);
		}
		if (PlayerPrefs.GetInt("MaladyData" + MaladyTypes.LEARNING_DIFFICULTIES.ToString(), 0) == 1 && !HasMalady(MaladyTypes.LEARNING_DIFFICULTIES))
		{
			currentMaladies.Add(MaladyTypes.LEARNING_DIFFICULTIES);
		}
		if (PlayerPrefs.GetInt("MaladyData" + MaladyTypes.OLD_INJURY.ToString(), 0) == 1 && !HasMalady(MaladyTypes.OLD_INJURY))
		{
			currentMaladies.Add(MaladyTypes.OLD_INJURY);
		}
		if (PlayerPrefs.GetInt("MaladyData" + MaladyTypes.OUTCAST.ToString(), 0) == 1 && !HasMalady(MaladyTypes.OUTCAST))
		{
			currentMaladies.Add(MaladyTypes.OUTCAST);
		}
		if (PlayerPrefs.GetInt("MaladyData" + MaladyTypes.PARANOIA.ToString(), 0) == 1 && !HasMalady(MaladyTypes.PARANOIA))
		{
			currentMaladies.Add(MaladyTypes.PARANOIA);
		}
		if (PlayerPrefs.GetInt("MaladyData" + MaladyTypes.RECOVERING_ADDICT.ToString(), 0) == 1 && !HasMalady(MaladyTypes.RECOVERING_ADDICT))
		{
			currentMaladies.Add(MaladyTypes.RECOVERING_ADDICT);
		}
		if (PlayerPrefs.GetInt("MaladyData" + MaladyTypes.SCHIZOPHRENIA.ToString(), 0) == 1 && !HasMalady(MaladyTypes.SCHIZOPHRENIA))
		{
			currentMaladies.Add(MaladyTypes.SCHIZOPHRENIA);
		}
		if (PlayerPrefs.GetInt("MaladyData" + MaladyTypes.SKIN_AND_BONES.ToString(), 0) == 1 && !HasMalady(MaladyTypes.SKIN_AND_BONES))
		{
			currentMaladies.Add(MaladyTypes.SKIN_AND_BONES);
		}
		if (PlayerPrefs.GetInt("MaladyData" + MaladyTypes.SOCIALLY_INEPT.ToString(), 0) == 1 && !HasMalady(MaladyTypes.SOCIALLY_INEPT))
		{
			currentMaladies.Add(MaladyTypes.SOCIALLY_INEPT);
		}
		if (PlayerPrefs.GetInt("MaladyData" + MaladyTypes.TRUST_ISSUES.ToString(), 0) == 1 && !HasMalady(MaladyTypes.TRUST_ISSUES))
		{
			currentMaladies.Add(MaladyTypes.TRUST_ISSUES);
		}
		if (PlayerPrefs.GetInt("MaladyData" + MaladyTypes.NEED_TO_FORGET.ToString(), 0) == 1 && !HasMalady(MaladyTypes.NEED_TO_FORGET))
		{
			currentMaladies.Add(MaladyTypes.NEED_TO_FORGET);
		}
		if (PlayerPrefs.GetInt("MaladyData" + MaladyTypes.PTSD.ToString(), 0) == 1 && !HasMalady(MaladyTypes.PTSD))
		{
			currentMaladies.Add(MaladyTypes.PTSD);
		}
		if (PlayerPrefs.GetInt("MaladyData" + MaladyTypes.GUARDED.ToString(), 0) == 1 && !HasMalady(MaladyTypes.GUARDED))
		{
			currentMaladies.Add(MaladyTypes.GUARDED);
		}
		if (PlayerPrefs.GetInt("MaladyData" + MaladyTypes.DYSFUNCTIONAL_PAST.ToString(), 0) == 1 && !HasMalady(MaladyTypes.DYSFUNCTIONAL_PAST))
		{
			currentMaladies.Add(MaladyTypes.DYSFUNCTIONAL_PAST);
		}
		if (PlayerPrefs.GetInt("MaladyData" + MaladyTypes.INSTITUTIONALISED.ToString(), 0) == 1 && !HasMalady(MaladyTypes.INSTITUTIONALISED))
		{
			currentMaladies.Add(MaladyTypes.INSTITUTIONALISED);
		}
		if (PlayerPrefs.GetInt("MaladyData" + MaladyTypes.MASKING_MASTER.ToString(), 0) == 1 && !HasMalady(MaladyTypes.MASKING_MASTER))
		{
			currentMaladies.Add(MaladyTypes.MASKING_MASTER);
		}
		if (PlayerPrefs.GetInt("MaladyData" + MaladyTypes.DRUGS_ADDICT.ToString(), 0) == 1 && !HasMalady(MaladyTypes.DRUGS_ADDICT))
		{
			currentMaladies.Add(MaladyTypes.DRUGS_ADDICT);
		}
		if (PlayerPrefs.GetInt("MaladyData" + MaladyTypes.DRUGS_BROKEN.ToString(), 0) == 1 && !HasMalady(MaladyTypes.DRUGS_BROKEN))
		{
			currentMaladies.Add(MaladyTypes.DRUGS_BROKEN);
		}
		if (PlayerPrefs.GetInt("MaladyData" + MaladyTypes.DRUGS_EMPTY.ToString(), 0) == 1 && !HasMalady(MaladyTypes.DRUGS_EMPTY))
		{
			currentMaladies.Add(MaladyTypes.DRUGS_EMPTY);
		}
		if (PlayerPrefs.GetInt("MaladyData" + MaladyTypes.DIRTY_CLOTHES.ToString(), 0) == 1 && !HasMalady(MaladyTypes.DIRTY_CLOTHES))
		{
			currentMaladies.Add(MaladyTypes.DIRTY_CLOTHES);
		}
		if (PlayerPrefs.GetInt("MaladyData" + MaladyTypes.INJURED.ToString(), 0) == 1 && !HasMalady(MaladyTypes.INJURED))
		{
			currentMaladies.Add(MaladyTypes.INJURED);
		}
		if (PlayerPrefs.GetInt("MaladyData" + MaladyTypes.HAGGARD.ToString(), 0) == 1 && !HasMalady(MaladyTypes.HAGGARD))
		{
			currentMaladies.Add(MaladyTypes.HAGGARD);
		}
	}

	/// <summary>
	/// Linear search of the held list; the list is short, so this is cheap enough to call many
	/// times per check.
	/// </summary>
	public bool HasMalady(MaladyTypes type)
	{
		return currentMaladies.Contains(type);
	}

	/// <summary>
	/// Placeholder shown when no single malady is being described; the wording depends on whether
	/// any are held.
	/// </summary>
	public void ResetText()
	{
		if(currentMaladies.Count > 0)
		{
			descriptionText.text = "Hover over a malady for info";
		}
		else
		{
			descriptionText.text = "You have no maladies... yet";
		}
	}

	/// <summary>
	/// Returns the player-facing description of one type, or an empty string for any type without a
	/// case.
	/// </summary>
	public string GetText(MaladyTypes theType)
	{
		string theText = string.Empty;
		switch (theType)
		{
			case MaladyTypes.ADHD:
				theText = "ADHD: Brain drain effects are worse & studying takes longer";
				break;
			case MaladyTypes.ALC_ADDICT:
				theText = "ALCOHOLIC: Lose happiness each day you don't drink";
				break;
			case MaladyTypes.ALC_HEADACHES:
				theText = "HEADACHES: All happiness decreases are worse when not drunk";
				break;
			case MaladyTypes.ALC_LIVER_DAMAGE:
				theText = "LIVER DAMAGE: Whenever you drink, lose hunger. Walk speed reduced";
				break;
			case MaladyTypes.ALC_TOLERANCE:
				theText = "ALCOHOL TOLERNCE: Drunk effect doesn't last as long. Alcohol restores less happiness";
				break;
			case MaladyTypes.ANXIETY:
				theText = "ANXIETY: Negative effects from unsuccessfuul begging and police interactions are worse";
				break;
			case MaladyTypes.AUTISM:
				theText = "AUTISM: You may suffer from sensory overload events when working & decreased job success.";
				break;
			case MaladyTypes.BI_POLAR:
				theText = "BI-POLAR: Each day, become manic or depressive";
				break;
			case MaladyTypes.CIG_ADDICT:
				theText = "SMOKING ADDICT: Lose happiness each day you don't smoke";
				break;
			case MaladyTypes.CIG_APPETITE_LOSS:
				theText = "APPETITE LOSS: Hunger decays slower. Illnesses are worse";
				break;
			case MaladyTypes.CIG_SMOKERS_LUNG:
				theText = "SMOKER'S LUNG:You might become ill whenever you smoke";
				break;
			case MaladyTypes.CIG_STRESSED:
				theText = "SMOKER'S STRESS: Happiness increases are reduced";
				break;
			case MaladyTypes.DEPRESSION:
				theText = "DEPRESSION: You cannot work or study if your happiness is less then 40. Lose happiness each day";
				break;
			case MaladyTypes.DOPAMINE_DISORDER:
				theText = "DOPAMINE DISORDER: Addictive substances restore more happiness. Happiness decays faster";
				break;
			case MaladyTypes.KNOWN_CRIMINAL:
				theText = "KNOWN CRIMINAL: Crime level increases much faster when caught";
				break;
			case MaladyTypes.LEARNING_DIFFICULTIES:
				theText = "LEARNING DIFFICULTIES: Study gains significantly reduced";
				break;
			case MaladyTypes.OLD_INJURY:
				theText = "INJURY: Significantly reduced walk speed";
				break;
			case MaladyTypes.OUTCAST:
				theText = "OUTCAST: Street reputation & crime level increase faster";
				break;
			case MaladyTypes.PARANOIA:
				theText = "PARANOIA: Lose happiness when using shelters";
				break;
			case MaladyTypes.RECOVERING_ADDICT:
				theText = "RECOVERING ADDICT: You become addicted very easily";
				break;
			case MaladyTypes.SCHIZOPHRENIA:
				theText = "SCHIZOPHRENIA: You may suffer from delusion events";
				break;
			case MaladyTypes.SKIN_AND_BONES:
				theText = "SKIN & BONES: Warming is less effective";
				break;
			case MaladyTypes.SOCIALLY_INEPT:
				theText = "SOCIAL ANXIETY: Begging success rate significantly reduced";
				break;
			case MaladyTypes.TRUST_ISSUES:
				theText = "TRUST ISSUES: Charity events are less effective";
				break;
			case MaladyTypes.DYSFUNCTIONAL_PAST:
				theText = "DYSFUNCTIONAL PAST: Other homeless may be kinder";
				break;
			case MaladyTypes.GUARDED:
				theText = "GUARDED: You barely ever gain happiness when people are kind";
				break;
			case MaladyTypes.NEED_TO_FORGET:
				theText = "A NEED TO FORGET: Increased happiness from drinking. Negative night events are worse";
				break;
			case MaladyTypes.PTSD:
				theText = "PTSD: You may suffer from night terrors & flashback events";
				break;
			case MaladyTypes.INSTITUTIONALISED:
				theText = "INSTITUTIONALISED: Job success rate decreased";
				break;
			case MaladyTypes.MASKING_MASTER:
				theText = "MASKING MASTER: You can still use buildings while intoxicated";
				break;
			case MaladyTypes.DRUGS_ADDICT:
				theText = "BLISS ADDICT: Lose a large amount of happiness any day you don't have bliss";
				break;
			case MaladyTypes.DRUGS_BROKEN:
				theText = "BROKEN: All happiness decreases are doubled";
				break;
			case MaladyTypes.DRUGS_EMPTY:
				theText = "EMPTY: All happiness increases are halved";
				break;
			case MaladyTypes.DIRTY_CLOTHES:
				theText = "DIRTY CLOTHES: Your clothes are worn and filthy. Hygiene is capped at 50";
				break;
			case MaladyTypes.INJURED:
				theText = "INJURY: You've been injured. Walk speed decreased";
				break;
			case MaladyTypes.HAGGARD:
				theText = "HAGGARD: A lack of food has made you haggard. Walking decreases hunger more, but begging success is increased";
				break;
			default:
				break;
		}
		return theText;
	}

	/// <summary>
	/// Replaces the shared description text with this type's entry; ResetText puts the placeholder
	/// back.
	/// </summary>
	public void SetText(MaladyTypes theType)
	{
		descriptionText.text = GetText(theType);
	}
}
