/*
 * Holds the player's story with Bill, Maggie and Joe and stores it in PlayerPrefs. Awake publishes
 * the instance and reads the saved values. Other code then changes standings and flags, and the
 * three status properties turn standing plus the met flag into a RelationshipStatus on each read.
 * Changes stay in memory until SaveData runs, while Reset clears everything and saves at once.
 */
using UnityEngine;

// The story of the other homeless characters Bill, Maggie and Joe: whether the player met them, how they stand with
// the player, Maggie's promise and Joe's drinking, and the player's own back-story.
public class StoryManager : MonoBehaviour {
	public static StoryManager instance;

	// Standing below this and they hate the player; they introduce themselves above 6 (Maggie) or 7 (Bill, Joe).
	public const int HATED_STANDING = -10, LIKED_STANDING = 15, TRUSTED_STANDING = 30;

	public bool metBill, metMaggie, metJoe;
	public int billStanding, maggieStanding, joeStanding;
	/// <summary>
	/// Starts true here, in Reset and as LoadData's default, so a story with no save begins with
	/// Joe addicted.
	/// </summary>
	public bool joeAddicted = true;
	public bool promisedMaggieNoAlc, brokenPromiseMaggie, fulfilledPromiseMaggie;
	public STORY_SUBCLASSES currentSubClass;
	// The night events of the three characters' stories.
	public NightEventObject[] storyEvents;

	public RelationshipStatus billRelationshipStatus { get { return GetRelationshipStatus(TRAMP_TYPES.BILL); } }
	public RelationshipStatus maggieRelationshipStatus { get { return GetRelationshipStatus(TRAMP_TYPES.MAGGIE); } }
	public RelationshipStatus joeRelationshipStatus { get { return GetRelationshipStatus(TRAMP_TYPES.JOE); } }

	void Awake() {
		instance = this;
		LoadData();
	}

	void Update() {
		// Checked every frame: while the promise stands unfulfilled, a drink that day breaks it,
		// and the flag stays set even when the condition later fails.
		if (promisedMaggieNoAlc && !fulfilledPromiseMaggie && Tramp.theTramp && Tramp.theTramp.hasDrunkToday) {
			brokenPromiseMaggie = true;
		}
	}

	public RelationshipStatus GetRelationshipStatus(TRAMP_TYPES theType) {
		// A type other than the three gives standing 0 and met false, so STRANGER.
		int standing = theType == TRAMP_TYPES.BILL ? billStanding : theType == TRAMP_TYPES.MAGGIE ? maggieStanding : theType == TRAMP_TYPES.JOE ? joeStanding : 0;
		bool met = theType == TRAMP_TYPES.BILL ? metBill : theType == TRAMP_TYPES.MAGGIE ? metMaggie : theType == TRAMP_TYPES.JOE && metJoe;
		// Order matters: hatred comes before the met flag, so even an unmet character at -10 or
		// lower is HATED, and -10 itself counts. For example, met at 5 gives AQUAINTANCE, met at
		// 20 gives LIKED, met at 30 gives TRUSTED and unmet at 20 gives STRANGER.
		if (standing <= HATED_STANDING) return RelationshipStatus.HATED;
		if (!met) return RelationshipStatus.STRANGER;
		if (standing >= TRUSTED_STANDING) return RelationshipStatus.TRUSTED;
		if (standing >= LIKED_STANDING) return RelationshipStatus.LIKED;
		return RelationshipStatus.AQUAINTANCE;
	}

	/// <summary>
	/// Adds without any limit and ignores other types; nothing is stored until SaveData.
	/// </summary>
	public void ChangeStanding(TRAMP_TYPES theType, int amount) {
		switch (theType) {
			case TRAMP_TYPES.BILL: billStanding += amount; break;
			case TRAMP_TYPES.MAGGIE: maggieStanding += amount; break;
			case TRAMP_TYPES.JOE: joeStanding += amount; break;
		}
	}

	// A night of Bill's, Maggie's or Joe's story, or null; NightEventManager checks that it can happen.
	public NightEventObject ChooseStoryEvent() {
		if (storyEvents.Length == 0) return null;
		// Random.Range with ints excludes its upper bound, so each index from 0 to Length-1 has
		// the same chance.
		return storyEvents[Random.Range(0, storyEvents.Length)];
	}

	/// <summary>
	/// Clears the story and saves it at once, so a later LoadData reads the cleared values.
	/// </summary>
	public void Reset() {
		metBill = metMaggie = metJoe = false;
		billStanding = maggieStanding = joeStanding = 0;
		joeAddicted = true;
		promisedMaggieNoAlc = brokenPromiseMaggie = fulfilledPromiseMaggie = false;
		currentSubClass = STORY_SUBCLASSES.ABANDONED_ABUSED;
		SaveData();
	}

	public void SaveData() {
		// Booleans go out as 1 or 0, and each key here must match its key in LoadData.
		PlayerPrefs.SetInt("metBill", metBill ? 1 : 0);
		PlayerPrefs.SetInt("metMaggie", metMaggie ? 1 : 0);
		PlayerPrefs.SetInt("metJoe", metJoe ? 1 : 0);
		PlayerPrefs.SetInt("billStanding", billStanding);
		PlayerPrefs.SetInt("maggieStanding", maggieStanding);
		PlayerPrefs.SetInt("joeStanding", joeStanding);
		PlayerPrefs.SetInt("joeAddicted", joeAddicted ? 1 : 0);
		PlayerPrefs.SetInt("promisedMaggieNoAlc", promisedMaggieNoAlc ? 1 : 0);
		PlayerPrefs.SetInt("brokenPromiseMaggie", brokenPromiseMaggie ? 1 : 0);
		PlayerPrefs.SetInt("fulfilledPromiseMaggie", fulfilledPromiseMaggie ? 1 : 0);
		PlayerPrefs.SetInt("currentSubClass", (int)currentSubClass);
	}

	public void LoadData() {
		metBill = PlayerPrefs.GetInt("metBill", 0) == 1;
		metMaggie = PlayerPrefs.GetInt("metMaggie", 0) == 1;
		metJoe = PlayerPrefs.GetInt("metJoe", 0) == 1;
		billStanding = PlayerPrefs.GetInt("billStanding", 0);
		maggieStanding = PlayerPrefs.GetInt("maggieStanding", 0);
		joeStanding = PlayerPrefs.GetInt("joeStanding", 0);
		joeAddicted = PlayerPrefs.GetInt("joeAddicted", 1) == 1;
		promisedMaggieNoAlc = PlayerPrefs.GetInt("promisedMaggieNoAlc", 0) == 1;
		brokenPromiseMaggie = PlayerPrefs.GetInt("brokenPromiseMaggie", 0) == 1;
		fulfilledPromiseMaggie = PlayerPrefs.GetInt("fulfilledPromiseMaggie", 0) == 1;
		currentSubClass = (STORY_SUBCLASSES)PlayerPrefs.GetInt("currentSubClass", 0);
	}
}
