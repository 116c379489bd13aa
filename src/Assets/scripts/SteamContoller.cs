/*
 * Keeps one instance across scene loads and unlocks Steam achievements by the enum member's name.
 * An achievement is stored only if Steam doesn't already report it achieved.
 */
using Steamworks;
using UnityEngine;

// Unlocks the game's Steam achievements, each once.
public class SteamContoller : MonoBehaviour {
	public enum ACHIEVEMENTS {
		COLLECTALLPERKS, DOG, REALITY_1, REALITY_2, REALITY_3, REALITY_4, REALITY_5, REALITY_6, REALITY_7, REALITY_8, REALITY_9,
		REALITY_10, POVERTY_COMPLETE, MENTAL_COMPLETE, VETERAN_COMPLETE, ADDICT_COMPLETE, ABANDONED_COMPLETE, RENTAHOME,
		BEAT_BLISS_ADDICTION, SURVIVAL10DAYS, SURVIVAL25DAYS, SURVIVAL50DAYS, TRADING, GETAJOB, MAX_PERKS_CATEGORY,
		MAX_PLAYER_LEVEL, ALL_CHARACTERS_COMPLETE, GETPERMITEM, TRUE_ENDING
	}

	public static SteamContoller instance;

	void Awake() {
		// A later copy destroys its own object, so the first instance stays.
		if (instance && instance != this) {
			Destroy(gameObject);
			return;
		}
		instance = this;
		DontDestroyOnLoad(gameObject);
	}

	public void AddAchievement(ACHIEVEMENTS theAchievement) {
		bool achieved;
		// The member name, such as GETAJOB, is the achievement's API name. Renaming a member
		// changes which achievement is looked up.
		SteamUserStats.GetAchievement(theAchievement.ToString(), out achieved);
		if (achieved) return;
		SteamUserStats.SetAchievement(theAchievement.ToString());
		SteamUserStats.StoreStats();
	}
}
