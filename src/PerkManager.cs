/*
 * Tracks perk progress for seven categories (begging, street, scavenging, survival, crime,
 * work-study and busking) and opens a perk-choice popup when a category's points reach a
 * threshold. Each Increase method adds points, then compares them to the perkPointLevelAmounts
 * entry picked by how many perks of that category the player already owns. When the threshold is
 * met, it shows the popup and zeroes the points. Owned-perk totals are never stored;
 * ConstructFromPerkList recounts them from GameManager, and LoadData runs that recount after
 * reading points from PlayerPrefs. The rest maps each perk to its category, icon, title and
 * description, and checks the totals for achievements.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A MonoBehaviour reached through its static instance field. Its counters are public fields, so
/// other scripts can read or change them as well as the methods here.
/// </summary>
public class PerkManager : MonoBehaviour 
{
	/// <summary>
	/// Point thresholds per perk level, shared by all seven categories and indexed by how many
	/// perks the player already owns in the category being raised. Entry 0 is the requirement for a
	/// category's first perk and entry 3 for its fourth. The Increase methods index it with totals
	/// from 0 up to GENERAL_PERK_MAX minus 1, so it needs at least that many entries or they throw
	/// IndexOutOfRangeException. AwardPointsForNewLevel checks the length itself.
	/// </summary>
	public int[] perkPointLevelAmounts;
	/// <summary>
	/// Set in Awake to the component that woke up, and read by other scripts as
	/// PerkManager.instance. It stays null until some PerkManager has run Awake, and if several
	/// exist the last one to wake replaces the earlier ones.
	/// </summary>
	public static PerkManager instance;

	private const int POINTS_LEVELUP_MARK = 28;
	private const float POINTS_LEVELUP_MULTI = 7f;
	/// <summary>
	/// Cap on perks per category. Each Increase method returns without adding points once its
	/// category's total reaches this. CheckPerkCollector and HasAllPerks test the totals against
	/// it. GetPerkType lists exactly ten busking perks, so a full busking total means every busking
	/// perk is owned. The other six categories each list nineteen perks, so they cap before all of
	/// their perks are taken.
	/// </summary>
	public const int GENERAL_PERK_MAX = 10;
	/// <summary>
	/// Subtracted from every requirement when the current character class is ABANDONED, so that
	/// class needs 8 fewer points per perk level. A table entry of 30 becomes 22. An entry of 8 or
	/// less drops the requirement to zero or below, so the next Increase call in that category
	/// opens a choice even with an amount of 0.
	/// </summary>
	private const int ABANDONED_PERK_MINUS = 8;

	//Perk Sprites
	public Sprite streetSavvySprite;
	/// <summary>
	/// Perk icons returned by GetPerkSprite; streetSavvySprite above also serves as its fallback
	/// for perks without a case. As public Unity fields they are serialized, so each must be
	/// assigned on the component or GetPerkSprite hands back null for that perk. Field names do not
	/// always match the perk names (amatuerSprite for AMATEUR, experienceSprite for EXPERIENCED,
	/// rummageSprite for RUMMAGER), so check the switch before editing one.
	/// </summary>
	public Sprite dogSprite;
	public Sprite loveSprite;
	public Sprite survivorSprite;
	public Sprite explorerSprite;
	public Sprite travellerSprite;
	public Sprite workEthicsSprite;
	public Sprite employeeSprite;
	public Sprite experienceSprite;
	public Sprite proSprite;
	public Sprite shelteredSprite;
	public Sprite shelterRegularSprite;
	public Sprite beggarSprite;
	public Sprite masterBeggarSprite;
	public Sprite strongStomachSprite;
	public Sprite foragerSprite;
	public Sprite healthySprite;
	public Sprite charismaSprite;
	public Sprite charmSprite;
	public Sprite amatuerSprite;
	public Sprite performerSprite;
	public Sprite collectorSprite;
	public Sprite recyclerSprite;
	public Sprite sizeUpSprite;
	public Sprite emotionalWallSprite;
	public Sprite heartOfStoneSprite;
	public Sprite thiefSprite;
	public Sprite vagrantSprite;
	public Sprite slipperySprite;
	public Sprite dumpsterDiverSprite;
	public Sprite lookoutSprite;
	public Sprite practicallyInvisibleSprite;
	public Sprite studentSprite;
	public Sprite ambitionSprite;
	public Sprite smoothTalkerSprite;
	public Sprite beguilerSprite;
	public Sprite manipulatorSprite;
	public Sprite concealmentSprite;
	public Sprite toleratedSprite;
	public Sprite harmlessSprite;
	public Sprite drifterSprite;
	public Sprite thrillSeekerSprite;
	public Sprite ironStomachSprite;
	public Sprite hikerSprite;
	public Sprite strongLegsSprite;
	public Sprite willPowerSprite;
	public Sprite conserverSprite;
	public Sprite survivalistSprite;
	public Sprite connectedSprite;
	public Sprite benchWarmerSprite;
	public Sprite alertSprite;
	public Sprite socialSprite;
	public Sprite roughSleeperSprite;
	public Sprite cityPhobeSprite;
	public Sprite prideSprite;
	public Sprite strongBackSprite;
	public Sprite junkerSprite;
	public Sprite scroungerSprite;
	public Sprite gathererSprite;
	public Sprite morselMasterSprite;
	public Sprite hardWorkerSprite;
	public Sprite libraryRegularSprite;
	public Sprite goodMemorySprite;
	public Sprite confidenceSprite;
	public Sprite crowdPleaserSprite;
	public Sprite streetBardSprite;
	public Sprite talentedSprite;
	public Sprite artistSprite;
	public Sprite encoredSprite;
	public Sprite showOffSprite;
	public Sprite musicianSprite;
	public Sprite improvisorSprite;
	public Sprite humilitySprite;
	public Sprite needySprite;
	public Sprite agileSprite;
	public Sprite sneakySprite;
	public Sprite rationerSprite;
	public Sprite sustainedSprite;
	public Sprite verminHaterSprite;
	public Sprite benchedSprite;
	public Sprite salvagerSprite;
	public Sprite rummageSprite;
	public Sprite cautiousWorkerSprite;
	public Sprite twoEndedCandleSprite;
	public Sprite silverTongueSprite;
	public Sprite tenacitySprite;
	public Sprite shamelessSprite;
	public Sprite smallfrySprite;
	public Sprite warmerSprite;
	public Sprite disciplineSprite;
	public Sprite hagglerSprite;
	public Sprite stoicSprite;
	public Sprite scruffySprite;
	public Sprite trashMasterSprite;
	public Sprite focusedSprite;
	public Sprite bookwormSprite;
	public Sprite gratefulSprite;
	public Sprite martyrSprite;
	public Sprite earlyBirdSprite;
	public Sprite opportunistSprite;
	public Sprite powerwalkerSprite;
	public Sprite abstainerSprite;
	public Sprite nomadSprite;
	public Sprite determinedSprite;
	public Sprite precisepickerSprite;
	public Sprite hoarderSprite;
	public Sprite wellreadSprite;
	public Sprite insightSprite;
	public Sprite morselMiserSprite;
	public Sprite exploiterSprite;
	public Sprite gourmandSprite;
	public Sprite pluviorroSprite;
	public Sprite earnerSprite;
	public Sprite deprivedSprite;
	public Sprite peacefulSleeperSprite;
	public Sprite oustedSprite;
	public Sprite heavySleeperSprite;
	public Sprite permissiveProneSprite;
	public Sprite stealthySprite;
	public Sprite desperationSprite;
	public Sprite totterSprite;
	public Sprite scourerSprite;
	public Sprite fastidiousSprite;
	public Sprite hyperfocusSprite;
	public Sprite labourerSprite;
	public Sprite blaggerSprite;
	public Sprite maggiePerkSprite;
	public Sprite joePerkSprite;
	public Sprite billPerkSprite;

	/// <summary>
	/// How many perks the player owns in each category. ConstructFromPerkList rebuilds all seven
	/// from GameManager, and nothing in this class raises them one at a time, so they reflect the
	/// last recount. They select the threshold entry in perkPointLevelAmounts, gate the Increase
	/// methods at GENERAL_PERK_MAX, and feed the achievement checks and GetPerkTotal.
	/// </summary>
	public int beggingPerkTotal;
	public int streetPerkTotal;
	public int scavengingPerkTotal;
	public int survivalPerkTotal;
	public int workStudyPerkTotal;
	public int crimePerkTotal;
	public int buskingPerkTotal;

	/// <summary>
	/// Points built up toward the next perk in each category. IncreasePoints adds to them, the
	/// Award methods set a category back to 0 when its popup opens, and SaveData and LoadData keep
	/// them in PlayerPrefs under keys spelled like these field names.
	/// </summary>
	public int beggingPoints;
	public int streetPoints;
	public int scavengingPoints;
	public int workStudyPoints;
	public int survivalPoints;
	public int buskingPoints;
	public int crimePoints;

	// Use this for initialization
	void Awake () 
	{
		// Awake runs before any Start, so other components can use PerkManager.instance from their
		// own Start methods once this object is active in the scene.
		instance = this;
	}

	/// <summary>
	/// Zeroes the seven point counters, so every category starts again with no progress toward its
	/// next perk. The perk totals are left as they are; only ConstructFromPerkList changes them.
	/// </summary>
	public void Reset()
	{
		this.beggingPoints = 0;
		this.streetPoints = 0;
		this.crimePoints = 0;
		this.scavengingPoints = 0;
		this.workStudyPoints = 0;
		this.survivalPoints = 0;
		this.buskingPoints = 0;
		this.crimePoints = 0;

	}

	/// <summary>
	/// Writes the seven point counters to PlayerPrefs. Perk totals are not written, because
	/// LoadData rebuilds them from GameManager's perk data. PlayerPrefs.SetInt keeps values in
	/// memory until PlayerPrefs.Save runs or the application quits normally, and this method does
	/// not call Save.
	/// </summary>
	public void SaveData()
	{
		// Each key string must match the one LoadData reads, or the saved value is never found and
		// loads as 0.
		PlayerPrefs.SetInt("beggingPoints", this.beggingPoints);
        PlayerPrefs.SetInt ("streetPoints", this.streetPoints);
        PlayerPrefs.SetInt("scavengingPoints", this.scavengingPoints);
		PlayerPrefs.SetInt("workStudyPoints", this.workStudyPoints);
		PlayerPrefs.SetInt("survivalPoints", this.survivalPoints);
		PlayerPrefs.SetInt("buskingPoints", this.buskingPoints);
		PlayerPrefs.SetInt("crimePoints", this.crimePoints);
	}	

	/// <summary>
	/// Reads the seven point counters back, using 0 for any key not yet saved, so a fresh install
	/// starts every category empty. It then recounts the perk totals from whatever
	/// GameManager.HasPerk reports at that moment. The game manager's perk data therefore has to be
	/// in place before this runs, or the totals are built from stale or empty data.
	/// </summary>
	public void LoadData()
	{
		this.beggingPoints = PlayerPrefs.GetInt("beggingPoints", 0);
        this.streetPoints = PlayerPrefs.GetInt("streetPoints", 0);
        this.scavengingPoints = PlayerPrefs.GetInt("scavengingPoints", 0);
		this.workStudyPoints = PlayerPrefs.GetInt("workStudyPoints", 0);
		this.survivalPoints = PlayerPrefs.GetInt("survivalPoints", 0);
		this.buskingPoints = PlayerPrefs.GetInt("buskingPoints", 0);
		this.crimePoints = PlayerPrefs.GetInt("crimePoints", 0);

		// Needed because the totals are not saved. Without this recount, a loaded game would index
		// perkPointLevelAmounts with leftover totals and compare the loaded points against the
		// wrong threshold.
		ConstructFromPerkList();
	}

	/// <summary>
	/// Recomputes every category total from scratch by walking each perk index and asking
	/// GameManager whether the player owns it. For example, owning BEGGAR, CHARM and THIEF yields a
	/// begging total of 2, crime 1 and 0 for the rest.
	/// </summary>
	public void ConstructFromPerkList()
	{
		// All totals are zeroed first because the loop only increments them. Without this step, a
		// second call would double every count.
		this.beggingPerkTotal = 0;
		this.streetPerkTotal = 0;
		this.scavengingPerkTotal = 0;
		this.survivalPerkTotal = 0;
		this.workStudyPerkTotal = 0;
		this.crimePerkTotal = 0;
		this.buskingPerkTotal = 0;

		// The loop bound is the length of GameManager's perkCollection, and each index is cast
		// straight to the thePerks enum. This assumes perkCollection has one slot per enum value,
		// in declaration order, starting at 0.
		for (int a=0; a<GameManager.theGameManager.perkCollection.Length; a++)
		{
			// The cast succeeds for any int, even one with no named member. Such a value would
			// fall to GetPerkType's SPECIAL default and add to no total.
			GameManager.thePerks theType = (GameManager.thePerks) a;

			// Ownership is decided by HasPerk. This method reads only perkCollection's length,
			// never its contents.
			if (GameManager.theGameManager.HasPerk(theType))
			{
				// Perks that GetPerkType reports as SPECIAL match no case here, so they never
				// count toward any category. These include DOG, LOVE, HOME, CIG_ADDICT,
				// ALC_ADDICT, MAGGIE_SPECIAL, JOE_SPECIAL and BILL_SPECIAL.
				switch (GetPerkType(theType))
				{
				case PERK_TYPES.BEGGING:
					this.beggingPerkTotal++;
					break;
				case PERK_TYPES.BUSKING:
					this.buskingPerkTotal++;
					break;
				case PERK_TYPES.CRIME:
					this.crimePerkTotal++;
					break;
				case PERK_TYPES.SCAVENGING:
					this.scavengingPerkTotal++;
					break;
				case PERK_TYPES.STREET:
					this.streetPerkTotal++;
					break;
				case PERK_TYPES.SURVIVAL:
					this.survivalPerkTotal++;
					break;
				case PERK_TYPES.WORKSTUDY:
					this.workStudyPerkTotal++;
					break;
				}
			}
		}
	}

	//----------------------------------
	public void AwardPointsForNewLevel(PERK_TYPES theType)
	{
		// Adds just enough points to push a category past its next threshold, so the Increase call
		// opens the perk choice at once. Only begging, street, survival and scavenging have cases;
		// any other category leaves the switch with nothing added. The gap is worked out from the
		// unadjusted table entry, so for ABANDONED characters it overshoots their lowered
		// requirement. Any value at or above the requirement still triggers the choice.
		int amount = 0;
		switch (theType)
		{
		case PERK_TYPES.BEGGING:
			// Guards the table lookup. Once the total has run past the table's length, amount
			// stays 0 and only 1 point is added. If the total is also at GENERAL_PERK_MAX, the
			// Increase call returns early and nothing is added.
			if (this.beggingPerkTotal < this.perkPointLevelAmounts.Length)
			{
				// The gap to the threshold: an entry of 50 with 12 points already held gives 38.
				// If the points already exceed the entry, the gap is negative, and adding it plus
				// one still lands on entry + 1.
				amount = this.perkPointLevelAmounts[this.beggingPerkTotal] - this.beggingPoints;
			}
			// Adding gap + 1 leaves the points at entry + 1, strictly above the requirement: 12 +
			// 39 = 51 against 50. The Increase call then opens the popup and zeroes the points,
			// unless GameManager reports that the player is moving between areas.
			IncreaseBegging(amount + 1);
			break;
		case PERK_TYPES.STREET:
			if (this.streetPerkTotal < this.perkPointLevelAmounts.Length)
			{
				amount = this.perkPointLevelAmounts[this.streetPerkTotal] - this.streetPoints;
			}
			IncreaseStreet(amount + 1);
			break;
		case PERK_TYPES.SURVIVAL:
			if (this.survivalPerkTotal < this.perkPointLevelAmounts.Length)
			{
				amount = this.perkPointLevelAmounts[this.survivalPerkTotal] - this.survivalPoints;
			}
			IncreaseSurvival(amount + 1);
			break;
		case PERK_TYPES.SCAVENGING:
			if (this.scavengingPerkTotal < this.perkPointLevelAmounts.Length)
			{
				amount = this.perkPointLevelAmounts[this.scavengingPerkTotal] - this.scavengingPoints;
			}
			IncreaseScavenging(amount + 1);
			break;
		}
	}

	/// <summary>
	/// The single place that adds to a category's point counter. It does no threshold check; the
	/// public Increase methods make that check after calling it. A negative amount lowers the
	/// counter, and SPECIAL matches no case, so nothing changes for it.
	/// </summary>
	private void IncreasePoints(PERK_TYPES theType, int amount)
	{
		switch (theType)
		{
		case PERK_TYPES.BEGGING:
			this.beggingPoints += amount;
			break;
		case PERK_TYPES.STREET:
			this.streetPoints += amount;
			break;
		case PERK_TYPES.SCAVENGING:
			this.scavengingPoints += amount;
			break;
		case PERK_TYPES.SURVIVAL:
			this.survivalPoints += amount;
			break;
		case PERK_TYPES.CRIME:
			this.crimePoints += amount;
			break;
		case PERK_TYPES.WORKSTUDY:
			this.workStudyPoints += amount;
			break;
		case PERK_TYPES.BUSKING:
			this.buskingPoints += amount;
			break;
		}
	}

	/// <summary>
	/// Maps a perk to the category that owns it. The begging, crime, survival, street, scavenging
	/// and work-study groups each list nineteen perks, and busking lists ten. Any other value falls
	/// through to SPECIAL. ConstructFromPerkList counts owned perks by this result, so moving a
	/// perk to another group changes which total it raises. A perk added to thePerks but not placed
	/// here is treated as SPECIAL.
	/// </summary>
	public PERK_TYPES GetPerkType(GameManager.thePerks perk)
	{
		switch (perk)
		{
		case GameManager.thePerks.BEGGAR:
		case GameManager.thePerks.M_BEGGAR:
		case GameManager.thePerks.CHARISMA:
		case GameManager.thePerks.CHARM:
		case GameManager.thePerks.SIZE_UP:
		case GameManager.thePerks.HEART_OF_STONE:
		case GameManager.thePerks.EMOTIONAL_WALL:
		case GameManager.thePerks.SMOOTH_TALKER:
		case GameManager.thePerks.BEGUILER:
		case GameManager.thePerks.MANIPULATOR:
		case GameManager.thePerks.HUMILITY:
		case GameManager.thePerks.NEEDY:
		case GameManager.thePerks.SILVER_TONGUE:
		case GameManager.thePerks.TENACITY:
		case GameManager.thePerks.GRATEFUL:
		case GameManager.thePerks.MARTYR:
		case GameManager.thePerks.PLUVIORRO:
		case GameManager.thePerks.EARNER:
		case GameManager.thePerks.DEPRIVED:
			return PERK_TYPES.BEGGING;

		case GameManager.thePerks.THIEF:
		case GameManager.thePerks.VAGRANT:
		case GameManager.thePerks.SLIPPERY:
		case GameManager.thePerks.LOOKOUT:
		case GameManager.thePerks.PRACTICALLY_INVISIBLE:
		case GameManager.thePerks.CONCEALMENT:
		case GameManager.thePerks.TOLERATED:
		case GameManager.thePerks.HARMLESS:
		case GameManager.thePerks.DRIFTER:
		case GameManager.thePerks.THRILL_SEEKER:
		case GameManager.thePerks.AGILE:
		case GameManager.thePerks.SNEAKY:
		case GameManager.thePerks.SHAMELESS:
		case GameManager.thePerks.SMALL_FRY:
		case GameManager.thePerks.EARLY_BIRD:
		case GameManager.thePerks.OPPORTUNIST:
		case GameManager.thePerks.PERMISSIVE_PRONE:
		case GameManager.thePerks.STEALTHY:
		case GameManager.thePerks.DESPERATION:
			return PERK_TYPES.CRIME;

		case GameManager.thePerks.SURVIVOR:
		case GameManager.thePerks.EXPLORER:
		case GameManager.thePerks.TRAVELLER:
		case GameManager.thePerks.HEALTHY:
		case GameManager.thePerks.IRON_STOMACH:
		case GameManager.thePerks.HIKER:
		case GameManager.thePerks.STRONG_LEGS:
		case GameManager.thePerks.WILLPOWER:
		case GameManager.thePerks.CONSERVER:
		case GameManager.thePerks.SURVIVALIST:
		case GameManager.thePerks.RATIONER:
		case GameManager.thePerks.SUSTAINED:
		case GameManager.thePerks.WARMER:
		case GameManager.thePerks.DISCIPLINE:
		case GameManager.thePerks.POWER_WALKER:
		case GameManager.thePerks.ABSTAINER:
		case GameManager.thePerks.MORSEL_MISER:
		case GameManager.thePerks.EXPLOITER:
		case GameManager.thePerks.GOURMAND:
			return PERK_TYPES.SURVIVAL;

		case GameManager.thePerks.STREETSAVVY:
		case GameManager.thePerks.SHELTERED:
		case GameManager.thePerks.SHELTER_REG:
		case GameManager.thePerks.CONNECTED:
		case GameManager.thePerks.BENCH_WARMER:
		case GameManager.thePerks.ALERT:
		case GameManager.thePerks.SOCIAL:
		case GameManager.thePerks.ROUGH_SLEEPER:
		case GameManager.thePerks.CITY_PHOBE:
		case GameManager.thePerks.PRIDE:
		case GameManager.thePerks.VERMIN_HATER:
		case GameManager.thePerks.BENCHED:
		case GameManager.thePerks.HAGGLER:
		case GameManager.thePerks.STOIC:
		case GameManager.thePerks.NOMAD:
		case GameManager.thePerks.DETERMINED:
		case GameManager.thePerks.PEACEFUL_SLEEPER:
		case GameManager.thePerks.OUSTED:
		case GameManager.thePerks.HEAVY_SLEEPER:
			return PERK_TYPES.STREET;
	
		case GameManager.thePerks.STRONG_STOMACH:
		case GameManager.thePerks.FORAGER:
		case GameManager.thePerks.COLLECTOR:
		case GameManager.thePerks.RECYCLER:
		case GameManager.thePerks.DUMPSTER_DIVER:
		case GameManager.thePerks.STRONG_BACK:
		case GameManager.thePerks.JUNKER:
		case GameManager.thePerks.SCROUNGER:
		case GameManager.thePerks.GATHERER:
		case GameManager.thePerks.MORSEL_MASTER:
		case GameManager.thePerks.SALVAGER:
		case GameManager.thePerks.RUMMAGER:
		case GameManager.thePerks.SCRUFFY:
		case GameManager.thePerks.TRASH_MASTER:
		case GameManager.thePerks.PRECISE_PICKER:
		case GameManager.thePerks.HOARDER:
		case GameManager.thePerks.TOTTER:
		case GameManager.thePerks.SCOURER:
		case GameManager.thePerks.FASTIDIOUS:
			return PERK_TYPES.SCAVENGING;

		case GameManager.thePerks.WORKETHICS:
		case GameManager.thePerks.EMPLOYEE:
		case GameManager.thePerks.EXPERIENCED:
		case GameManager.thePerks.PRO:
		case GameManager.thePerks.STUDENT:
		case GameManager.thePerks.AMBITION:
		case GameManager.thePerks.HARD_WORKER:
		case GameManager.thePerks.LIBRARY_REGULAR:
		case GameManager.thePerks.GOOD_MEMORY:
		case GameManager.thePerks.CONFIDENCE:
		case GameManager.thePerks.CAUTIOUS_WORKER:
		case GameManager.thePerks.TWO_ENDED_CANDLE:
		case GameManager.thePerks.FOCUSED:
		case GameManager.thePerks.BOOKWORM:
		case GameManager.thePerks.WELL_READ:
		case GameManager.thePerks.INSIGHT:
		case GameManager.thePerks.HYPER_FOCUS:
		case GameManager.thePerks.LABOURER:
		case GameManager.thePerks.BLAGGER:
			return PERK_TYPES.WORKSTUDY;

		case GameManager.thePerks.AMATEUR:
		case GameManager.thePerks.PERFORMER:
		case GameManager.thePerks.CROWD_PLEASER:
		case GameManager.thePerks.STREET_BARD:
		case GameManager.thePerks.TALENTED:
		case GameManager.thePerks.ARTIST:
		case GameManager.thePerks.ENCORED:
		case GameManager.thePerks.SHOW_OFF:
		case GameManager.thePerks.MUSICIAN:
		case GameManager.thePerks.IMPROVISOR:
			return PERK_TYPES.BUSKING;

		}

		// Default for every perk with no group above. SPECIAL perks add to no total, so they never
		// affect thresholds, achievements or GetPerkTotal.
		return PERK_TYPES.SPECIAL;
	}

	/// <summary>
	/// Adds begging points and opens the begging perk choice when they reach the requirement for
	/// the next begging perk. The crime, busking, scavenging, street, survival and work-study
	/// methods repeat these steps on their own fields. Example for a class other than ABANDONED,
	/// with 1 begging perk and perkPointLevelAmounts[1] = 40: 35 points plus 5 gives 40, which
	/// meets 40, so the popup opens and the points return to 0. AwardPointsForNewLevel also calls
	/// this method.
	/// </summary>
	public void IncreaseBegging(int amount)
	{
		// Once a category holds GENERAL_PERK_MAX perks, its points stop accumulating and the
		// counter keeps whatever value it had. This also keeps the table index in the lines below
		// at 9 or less.
		if (this.beggingPerkTotal >= GENERAL_PERK_MAX)
		{
			return;
		}

		// Points are added before the threshold test, so the amount passed in counts toward this
		// same check.
		IncreasePoints(PERK_TYPES.BEGGING, amount);
		// The requirement is the table entry for the current total, that is, for the perk the
		// player would receive next. The total is not raised when a choice is awarded, so a second
		// choice in the same category uses the same entry until ConstructFromPerkList recounts.
		int required = this.perkPointLevelAmounts[this.beggingPerkTotal];
		// ABANDONED characters have ABANDONED_PERK_MINUS taken off every requirement.
		// ProgressionManager.instance is read on every call that gets past the cap, so it must
		// already be set by then.
		if (ProgressionManager.instance.currentCharacterClass == GameManager.CHARACTER_CLASS.ABANDONED)
		{
			required -= ABANDONED_PERK_MINUS;
		}
		// Reaching the requirement exactly is enough. Surplus points are not carried over: with a
		// requirement of 40, reaching 47 opens the choice, and the reset to zero discards the
		// extra 7.
		if (this.beggingPoints >= required)
		{
			// While GameManager reports movingArea, the threshold can be met without a popup
			// opening or the points being zeroed. The points stay at or above the requirement, so
			// the next Increase call in this category after the move opens the choice, even with
			// an amount of 0.
			if (!GameManager.theGameManager.movingArea)
			{
				// The Award method both shows the popup and zeroes the points. The category total
				// is left for ConstructFromPerkList to update.
				AwardBeggingPerkChoice();
			}
		}
	}

	/// <summary>
	/// Crime version of IncreaseBegging. It applies the same cap, looks up the threshold by
	/// crimePerkTotal, makes the same ABANDONED reduction and movingArea check, then calls
	/// AwardCrimePerkChoice. AwardPointsForNewLevel has no crime case, so crime points arrive only
	/// through direct calls.
	/// </summary>
	public void IncreaseCrime(int amount)
	{
		if (this.crimePerkTotal >= GENERAL_PERK_MAX)
		{
			return;
		}

		IncreasePoints(PERK_TYPES.CRIME, amount);
		int required = this.perkPointLevelAmounts[this.crimePerkTotal];
		if (ProgressionManager.instance.currentCharacterClass == GameManager.CHARACTER_CLASS.ABANDONED)
		{
			required -= ABANDONED_PERK_MINUS;
		}
		if (this.crimePoints >= required)
		{
			if (!GameManager.theGameManager.movingArea)
			{
				AwardCrimePerkChoice();
			}
		}
	}

	/// <summary>
	/// Busking version of IncreaseBegging, built on buskingPerkTotal and buskingPoints. With ten
	/// busking perks in GetPerkType, the cap check here stops point gains once all of them are
	/// counted. AwardPointsForNewLevel has no busking case.
	/// </summary>
	public void IncreaseBusking(int amount)
	{
		if (this.buskingPerkTotal >= GENERAL_PERK_MAX)
		{
			return;
		}
		IncreasePoints(PERK_TYPES.BUSKING, amount);
		int required = this.perkPointLevelAmounts[this.buskingPerkTotal];
		if (ProgressionManager.instance.currentCharacterClass == GameManager.CHARACTER_CLASS.ABANDONED)
		{
			required -= ABANDONED_PERK_MINUS;
		}
		if (this.buskingPoints >= required)
		{
			if (!GameManager.theGameManager.movingArea)
			{
				AwardBuskingPerkChoice();
			}
		}
	}

	/// <summary>
	/// Scavenging version of IncreaseBegging, built on scavengingPerkTotal and scavengingPoints.
	/// AwardPointsForNewLevel also calls it to force the next scavenging choice.
	/// </summary>
	public void IncreaseScavenging(int amount)
	{
		if (this.scavengingPerkTotal >= GENERAL_PERK_MAX)
		{
			return;
		}
		IncreasePoints(PERK_TYPES.SCAVENGING, amount);

		int required = this.perkPointLevelAmounts[this.scavengingPerkTotal];
		if (ProgressionManager.instance.currentCharacterClass == GameManager.CHARACTER_CLASS.ABANDONED)
		{
			required -= ABANDONED_PERK_MINUS;
		}

		if (this.scavengingPoints >= required)
		{
			if (!GameManager.theGameManager.movingArea)
			{
				AwardScavengingPerkChoice();
			}
		}
	}

	/// <summary>
	/// Street version of IncreaseBegging, built on streetPerkTotal and streetPoints.
	/// AwardPointsForNewLevel also calls it to force the next street choice.
	/// </summary>
	public void IncreaseStreet(int amount)
	{
		if (this.streetPerkTotal >= GENERAL_PERK_MAX)
		{
			return;
		}
		IncreasePoints(PERK_TYPES.STREET, amount);
		int required = this.perkPointLevelAmounts[this.streetPerkTotal];
		if (ProgressionManager.instance.currentCharacterClass == GameManager.CHARACTER_CLASS.ABANDONED)
		{
			required -= ABANDONED_PERK_MINUS;
		}

		if (this.streetPoints >= required)
		{
			if (!GameManager.theGameManager.movingArea)
			{
				AwardStreetPerkChoice();
			}
		}
	}
	
	/// <summary>
	/// Grants achievements through SteamContoller based on the current totals, and does nothing
	/// when that controller has no instance. Both tests read the street, begging, scavenging,
	/// crime, work-study and busking totals as last computed by ConstructFromPerkList. The
	/// achievement request is repeated on every call that passes a test.
	/// </summary>
	public void CheckPerkCollector()
	{
		if (SteamContoller.instance)
		{
			// COLLECTALLPERKS uses at-least comparisons: each of the six totals must be
			// GENERAL_PERK_MAX or more.
			if (this.streetPerkTotal >= GENERAL_PERK_MAX && this.beggingPerkTotal >= GENERAL_PERK_MAX && this.scavengingPerkTotal >= GENERAL_PERK_MAX && 
			    this.crimePerkTotal >= GENERAL_PERK_MAX && this.workStudyPerkTotal >= GENERAL_PERK_MAX && this.buskingPerkTotal >= GENERAL_PERK_MAX )
			{
				SteamContoller.instance.AddAchievement(SteamContoller.ACHIEVEMENTS.COLLECTALLPERKS);
			}
			
			// MAX_PERKS_CATEGORY uses exact equality, so it is requested only while each of the
			// six totals is exactly 10. A total of 11, which can occur if ConstructFromPerkList
			// counts more owned perks than the cap, passes the previous test but not this one.
			if (this.streetPerkTotal == GENERAL_PERK_MAX && this.beggingPerkTotal == GENERAL_PERK_MAX && this.scavengingPerkTotal == GENERAL_PERK_MAX && 
			    this.crimePerkTotal == GENERAL_PERK_MAX && this.workStudyPerkTotal == GENERAL_PERK_MAX && this.buskingPerkTotal == GENERAL_PERK_MAX )
			{
				SteamContoller.instance.AddAchievement(SteamContoller.ACHIEVEMENTS.MAX_PERKS_CATEGORY);
			}

		}
	}

	/// <summary>
	/// True when the street, begging, scavenging, crime, work-study and busking totals are each at
	/// least GENERAL_PERK_MAX. This is the same test as the COLLECTALLPERKS check, applied to the
	/// totals from the last ConstructFromPerkList run.
	/// </summary>
	public bool HasAllPerks()
	{
		if (this.streetPerkTotal >= GENERAL_PERK_MAX && this.beggingPerkTotal >= GENERAL_PERK_MAX && this.scavengingPerkTotal >= GENERAL_PERK_MAX && this.crimePerkTotal >= GENERAL_PERK_MAX && this.workStudyPerkTotal >= GENERAL_PERK_MAX && this.buskingPerkTotal >= GENERAL_PERK_MAX )
		{
			return true;
		}

		return false;
	}
	
	/// <summary>
	/// Survival version of IncreaseBegging, built on survivalPerkTotal and survivalPoints.
	/// AwardPointsForNewLevel also calls it to force the next survival choice.
	/// </summary>
	public void IncreaseSurvival(int amount)
	{
		if (this.survivalPerkTotal >= GENERAL_PERK_MAX)
		{
			return;
		}
		IncreasePoints(PERK_TYPES.SURVIVAL, amount);
		int required = this.perkPointLevelAmounts[this.survivalPerkTotal];
		if (ProgressionManager.instance.currentCharacterClass == GameManager.CHARACTER_CLASS.ABANDONED)
		{
			required -= ABANDONED_PERK_MINUS;
		}
		if (this.survivalPoints >= required)
		{
			if (!GameManager.theGameManager.movingArea)
			{
				AwardSurvivalPerkChoice();
			}
		}
	}

	/// <summary>
	/// Work-study version of IncreaseBegging, built on workStudyPerkTotal and workStudyPoints.
	/// AwardPointsForNewLevel has no work-study case, so these points arrive only through direct
	/// calls.
	/// </summary>
	public void IncreaseWorkStudy(int amount)
	{
		if (this.workStudyPerkTotal >= GENERAL_PERK_MAX)
		{
			return;
		}
		IncreasePoints(PERK_TYPES.WORKSTUDY, amount);
		int required = this.perkPointLevelAmounts[this.workStudyPerkTotal];
		if (ProgressionManager.instance.currentCharacterClass == GameManager.CHARACTER_CLASS.ABANDONED)
		{
			required -= ABANDONED_PERK_MINUS;
		}
		if (this.workStudyPoints >= required)
		{
			if (!GameManager.theGameManager.movingArea)
			{
				AwardWorkStudyPerkChoice();
			}
		}
	}

	/// <summary>
	/// Opens the shared perk-choice popup with the begging category as its last argument, then
	/// zeroes the begging points. The six Award methods below do the same for their own categories.
	/// </summary>
	private void AwardBeggingPerkChoice()
	{
		Popup.thePopup.ShowPopup (Popup.POPUP_TYPES.PERK_CHOICE, string.Empty, null, PERK_TYPES.BEGGING);
		// Zeroing here, rather than in the Increase method, means any path that reaches an Award
		// method restarts the category's progress. The category total is not touched.
		this.beggingPoints = 0;
	}

	private void AwardBuskingPerkChoice()
	{
		Popup.thePopup.ShowPopup (Popup.POPUP_TYPES.PERK_CHOICE, string.Empty, null, PERK_TYPES.BUSKING);
		this.buskingPoints = 0;
	}
	
	private void AwardCrimePerkChoice()
	{
		Popup.thePopup.ShowPopup (Popup.POPUP_TYPES.PERK_CHOICE, string.Empty, null, PERK_TYPES.CRIME);
		this.crimePoints = 0;
	}

	private void AwardScavengingPerkChoice()
	{
		Popup.thePopup.ShowPopup (Popup.POPUP_TYPES.PERK_CHOICE, string.Empty, null, PERK_TYPES.SCAVENGING);
		this.scavengingPoints = 0;
	}

	private void AwardStreetPerkChoice()
	{
		Popup.thePopup.ShowPopup (Popup.POPUP_TYPES.PERK_CHOICE, string.Empty, null, PERK_TYPES.STREET);
		this.streetPoints = 0;
	}

	private void AwardSurvivalPerkChoice()
	{
		Popup.thePopup.ShowPopup (Popup.POPUP_TYPES.PERK_CHOICE, string.Empty, null, PERK_TYPES.SURVIVAL);
		this.survivalPoints = 0;
	}

	private void AwardWorkStudyPerkChoice()
	{
		Popup.thePopup.ShowPopup (Popup.POPUP_TYPES.PERK_CHOICE, string.Empty, null, PERK_TYPES.WORKSTUDY);
		this.workStudyPoints = 0;
	}

	//--------------------------------------------

	public Sprite GetPerkSprite(GameManager.thePerks perk)
	{
		// Returns the icon field for a perk. CIG_ADDICT, ALC_ADDICT and HOME have no case, so they
		// get streetSavvySprite instead of null. A new perk needs both a field and a case here, or
		// it shows that fallback icon.
		switch (perk)
		{
		case GameManager.thePerks.ALERT:
			return this.alertSprite;
		case GameManager.thePerks.AMATEUR:
			return this.amatuerSprite;
		case GameManager.thePerks.AMBITION:
			return this.ambitionSprite;
		case GameManager.thePerks.ARTIST:
			return this.artistSprite;
		case GameManager.thePerks.BEGGAR:
			return this.beggarSprite;
		case GameManager.thePerks.BEGUILER:
			return this.beguilerSprite;
		case GameManager.thePerks.BENCH_WARMER:
			return this.benchWarmerSprite;
		case GameManager.thePerks.CHARISMA:
			return this.charismaSprite;
		case GameManager.thePerks.CHARM:
			return this.charmSprite;
		case GameManager.thePerks.CITY_PHOBE:
			return this.cityPhobeSprite;
		case GameManager.thePerks.COLLECTOR:
			return this.collectorSprite;
		case GameManager.thePerks.CONCEALMENT:
			return this.concealmentSprite;
		case GameManager.thePerks.CONFIDENCE:
			return this.confidenceSprite;
		case GameManager.thePerks.CONNECTED:
			return this.connectedSprite;
		case GameManager.thePerks.CONSERVER:
			return this.conserverSprite;
		case GameManager.thePerks.CROWD_PLEASER:
			return this.crowdPleaserSprite;
		case GameManager.thePerks.DOG:
			return this.dogSprite;
		case GameManager.thePerks.DRIFTER:
			return this.drifterSprite;
		case GameManager.thePerks.DUMPSTER_DIVER:
			return this.dumpsterDiverSprite;
		case GameManager.thePerks.EMOTIONAL_WALL:
			return this.emotionalWallSprite;
		case GameManager.thePerks.EMPLOYEE:
			return this.employeeSprite;
		case GameManager.thePerks.ENCORED:
			return this.encoredSprite;
		case GameManager.thePerks.EXPERIENCED:
			return this.experienceSprite;
		case GameManager.thePerks.EXPLORER:
			return this.explorerSprite;
		case GameManager.thePerks.FORAGER:
			return this.foragerSprite;
		case GameManager.thePerks.GATHERER:
			return this.gathererSprite;
		case GameManager.thePerks.GOOD_MEMORY:
			return this.goodMemorySprite;
		case GameManager.thePerks.HARD_WORKER:
			return this.hardWorkerSprite;
		case GameManager.thePerks.HARMLESS:
			return this.harmlessSprite;
		case GameManager.thePerks.HEALTHY:
			return this.healthySprite;
		case GameManager.thePerks.HEART_OF_STONE:
			return this.heartOfStoneSprite;
		case GameManager.thePerks.HIKER:
			return this.hikerSprite;
		case GameManager.thePerks.IMPROVISOR:
			return this.improvisorSprite;
		case GameManager.thePerks.IRON_STOMACH:
			return this.ironStomachSprite;
		case GameManager.thePerks.JUNKER:
			return this.junkerSprite;
		case GameManager.thePerks.LIBRARY_REGULAR:
			return this.libraryRegularSprite;
		case GameManager.thePerks.LOOKOUT:
			return this.lookoutSprite;
		case GameManager.thePerks.LOVE:
			return this.loveSprite;
		case GameManager.thePerks.MANIPULATOR:
			return this.manipulatorSprite;
		case GameManager.thePerks.MORSEL_MASTER:
			return this.morselMasterSprite;
		case GameManager.thePerks.MUSICIAN:
			return this.musicianSprite;
		case GameManager.thePerks.M_BEGGAR:
			return this.masterBeggarSprite;
		case GameManager.thePerks.PERFORMER:
			return this.performerSprite;
		case GameManager.thePerks.PRACTICALLY_INVISIBLE:
			return this.practicallyInvisibleSprite;
		case GameManager.thePerks.PRIDE:
			return this.prideSprite;
		case GameManager.thePerks.PRO:
			return this.proSprite;
		case GameManager.thePerks.RECYCLER:
			return this.recyclerSprite;
		case GameManager.thePerks.ROUGH_SLEEPER:
			return this.roughSleeperSprite;
		case GameManager.thePerks.SCROUNGER:
			return this.scroungerSprite;
		case GameManager.thePerks.SHELTERED:
			return this.shelteredSprite;
		case GameManager.thePerks.SHELTER_REG:
			return this.shelterRegularSprite;
		case GameManager.thePerks.SHOW_OFF:
			return this.showOffSprite;
		case GameManager.thePerks.SIZE_UP:
			return this.sizeUpSprite;
		case GameManager.thePerks.SLIPPERY:
			return this.slipperySprite;
		case GameManager.thePerks.SMOOTH_TALKER:
			return this.smoothTalkerSprite;
		case GameManager.thePerks.SOCIAL:
			return this.socialSprite;
		case GameManager.thePerks.STREETSAVVY:
			return this.streetSavvySprite;
		case GameManager.thePerks.STREET_BARD:
			return this.streetBardSprite;
		case GameManager.thePerks.STRONG_BACK:
			return this.strongBackSprite;
		case GameManager.thePerks.STRONG_LEGS:
			return this.strongLegsSprite;
		case GameManager.thePerks.STRONG_STOMACH:
			return this.strongStomachSprite;
		case GameManager.thePerks.STUDENT:
			return this.studentSprite;
		case GameManager.thePerks.SURVIVALIST:
			return this.survivalistSprite;
		case GameManager.thePerks.SURVIVOR:
			return this.survivorSprite;
		case GameManager.thePerks.TALENTED:
			return this.talentedSprite;
		case GameManager.thePerks.THIEF:
			return this.thiefSprite;
		case GameManager.thePerks.THRILL_SEEKER:
			return this.thrillSeekerSprite;
		case GameManager.thePerks.TOLERATED:
			return this.toleratedSprite;
		case GameManager.thePerks.TRAVELLER:
			return this.travellerSprite;
		case GameManager.thePerks.VAGRANT:
			return this.vagrantSprite;
		case GameManager.thePerks.WILLPOWER:
			return this.willPowerSprite;
		case GameManager.thePerks.WORKETHICS:
			return this.workEthicsSprite;
		case GameManager.thePerks.HUMILITY:
			return this.humilitySprite;
		case GameManager.thePerks.NEEDY:
			return this.needySprite;
		case GameManager.thePerks.SALVAGER:
			return this.salvagerSprite;
		case GameManager.thePerks.RUMMAGER:
			return this.rummageSprite;
		case GameManager.thePerks.CAUTIOUS_WORKER:
			return this.cautiousWorkerSprite;
		case GameManager.thePerks.TWO_ENDED_CANDLE:
			return this.twoEndedCandleSprite;
		case GameManager.thePerks.VERMIN_HATER:
			return this.verminHaterSprite;
		case GameManager.thePerks.BENCHED:
			return this.benchedSprite;
		case GameManager.thePerks.RATIONER:
			return this.rationerSprite;
		case GameManager.thePerks.SUSTAINED:
			return this.sustainedSprite;
		case GameManager.thePerks.AGILE:
			return this.agileSprite;
		case GameManager.thePerks.SNEAKY:
			return this.sneakySprite;
		case GameManager.thePerks.SILVER_TONGUE:
			return this.silverTongueSprite;
		case GameManager.thePerks.TENACITY:
			return this.tenacitySprite;
		case GameManager.thePerks.SHAMELESS:
			return this.shamelessSprite;
		case GameManager.thePerks.SMALL_FRY:
			return this.smallfrySprite;
		case GameManager.thePerks.WARMER:
			return this.warmerSprite;
		case GameManager.thePerks.DISCIPLINE:
			return this.disciplineSprite;
		case GameManager.thePerks.HAGGLER:
			return this.hagglerSprite;
		case GameManager.thePerks.STOIC:
			return this.stoicSprite;
		case GameManager.thePerks.SCRUFFY:
			return this.scruffySprite;
		case GameManager.thePerks.TRASH_MASTER:
			return this.trashMasterSprite;
		case GameManager.thePerks.FOCUSED:
			return this.focusedSprite;
		case GameManager.thePerks.BOOKWORM:
			return this.bookwormSprite;
		case GameManager.thePerks.GRATEFUL:
			return this.gratefulSprite;
		case GameManager.thePerks.MARTYR:
			return this.martyrSprite;
		case GameManager.thePerks.EARLY_BIRD:
			return this.earlyBirdSprite;
		case GameManager.thePerks.OPPORTUNIST:
			return this.opportunistSprite;
		case GameManager.thePerks.POWER_WALKER:
			return this.powerwalkerSprite;
		case GameManager.thePerks.ABSTAINER:
			return this.abstainerSprite;
		case GameManager.thePerks.NOMAD:
			return this.nomadSprite;
		case GameManager.thePerks.DETERMINED:
			return this.determinedSprite;
		case GameManager.thePerks.PRECISE_PICKER:
			return this.precisepickerSprite;
		case GameManager.thePerks.HOARDER:
			return this.hoarderSprite;
		case GameManager.thePerks.WELL_READ:
			return this.wellreadSprite;
		case GameManager.thePerks.INSIGHT:
			return this.insightSprite;
		case GameManager.thePerks.MORSEL_MISER:
			return this.morselMiserSprite;
		case GameManager.thePerks.EXPLOITER:
			return this.exploiterSprite;
		case GameManager.thePerks.GOURMAND:
			return this.gourmandSprite;
		case GameManager.thePerks.PLUVIORRO:
			return this.pluviorroSprite;
		case GameManager.thePerks.EARNER:
			return this.earnerSprite;
		case GameManager.thePerks.DEPRIVED:
			return this.deprivedSprite;
		case GameManager.thePerks.PEACEFUL_SLEEPER:
			return this.peacefulSleeperSprite;
		case GameManager.thePerks.OUSTED:
			return this.oustedSprite;
		case GameManager.thePerks.HEAVY_SLEEPER:
			return this.heavySleeperSprite;
		case GameManager.thePerks.PERMISSIVE_PRONE:
			return this.permissiveProneSprite;
		case GameManager.thePerks.STEALTHY:
			return this.stealthySprite;
		case GameManager.thePerks.DESPERATION:
			return this.desperationSprite;
		case GameManager.thePerks.TOTTER:
			return this.totterSprite;
		case GameManager.thePerks.SCOURER:
			return this.scourerSprite;
		case GameManager.thePerks.FASTIDIOUS:
			return this.fastidiousSprite;
		case GameManager.thePerks.HYPER_FOCUS:
			return this.hyperfocusSprite;
		case GameManager.thePerks.LABOURER:
			return this.labourerSprite;
		case GameManager.thePerks.BLAGGER:
			return this.blaggerSprite;
		case GameManager.thePerks.MAGGIE_SPECIAL:
			return this.maggiePerkSprite;
		case GameManager.thePerks.JOE_SPECIAL:
			return this.joePerkSprite;
		case GameManager.thePerks.BILL_SPECIAL:
			return this.billPerkSprite;
		}
		
		// Fallback for any perk not listed above, including enum values added later.
		return this.streetSavvySprite;
	}

	/// <summary>
	/// Translates the button's own perk enum into GameManager's enum, one member at a time with
	/// matching names. Because the mapping goes by name rather than numeric value, it holds even if
	/// the two enums declare their members in a different order.
	/// </summary>
	public GameManager.thePerks ConvertPerkButtonType(PerkButton.perkType perk)
	{
		switch (perk)
		{
		case PerkButton.perkType.DOG:
			return GameManager.thePerks.DOG;
		case PerkButton.perkType.LOVE:
			return GameManager.thePerks.LOVE;
		case PerkButton.perkType.STREETSAVVY:
			return GameManager.thePerks.STREETSAVVY;
		case PerkButton.perkType.SURVIVOR:
			return GameManager.thePerks.SURVIVOR;
		case PerkButton.perkType.EXPLORER:
			return GameManager.thePerks.EXPLORER;
		case PerkButton.perkType.TRAVELLER:
			return GameManager.thePerks.TRAVELLER;
		case PerkButton.perkType.WORKETHICS:
			return GameManager.thePerks.WORKETHICS;
		case PerkButton.perkType.EMPLOYEE:
			return GameManager.thePerks.EMPLOYEE;
		case PerkButton.perkType.EXPERIENCED:
			return GameManager.thePerks.EXPERIENCED;
		case PerkButton.perkType.PRO:
			return GameManager.thePerks.PRO;
		case PerkButton.perkType.SHELTERED:
			return GameManager.thePerks.SHELTERED;
		case PerkButton.perkType.SHELTER_REG:
			return GameManager.thePerks.SHELTER_REG;
		case PerkButton.perkType.BEGGAR:
			return GameManager.thePerks.BEGGAR;
		case PerkButton.perkType.M_BEGGAR:
			return GameManager.thePerks.M_BEGGAR;
		case PerkButton.perkType.STRONG_STOMACH:
			return GameManager.thePerks.STRONG_STOMACH;
		case PerkButton.perkType.FORAGER:
			return GameManager.thePerks.FORAGER;
		case PerkButton.perkType.HEALTHY:
			return GameManager.thePerks.HEALTHY;
		case PerkButton.perkType.CIG_ADDICT:
			return GameManager.thePerks.CIG_ADDICT;
		case PerkButton.perkType.ALC_ADDICT:
			return GameManager.thePerks.ALC_ADDICT;
		case PerkButton.perkType.CHARISMA:
			return GameManager.thePerks.CHARISMA;
		case PerkButton.perkType.CHARM:
			return GameManager.thePerks.CHARM;
		case PerkButton.perkType.AMATEUR:
			return GameManager.thePerks.AMATEUR;
		case PerkButton.perkType.PERFORMER:
			return GameManager.thePerks.PERFORMER;
		case PerkButton.perkType.HOME:
			return GameManager.thePerks.HOME;
		case PerkButton.perkType.COLLECTOR:
			return GameManager.thePerks.COLLECTOR;
		case PerkButton.perkType.RECYCLER:
			return GameManager.thePerks.RECYCLER;
		case PerkButton.perkType.SIZE_UP:
			return GameManager.thePerks.SIZE_UP;
		case PerkButton.perkType.HEART_OF_STONE:
			return GameManager.thePerks.HEART_OF_STONE;
		case PerkButton.perkType.EMOTIONAL_WALL:
			return GameManager.thePerks.EMOTIONAL_WALL;
		case PerkButton.perkType.THIEF:
			return GameManager.thePerks.THIEF;
		case PerkButton.perkType.VAGRANT:
			return GameManager.thePerks.VAGRANT;
		case PerkButton.perkType.SLIPPERY:
			return GameManager.thePerks.SLIPPERY;
		case PerkButton.perkType.DUMPSTER_DIVER:
			return GameManager.thePerks.DUMPSTER_DIVER;
		case PerkButton.perkType.LOOKOUT:
			return GameManager.thePerks.LOOKOUT;
		case PerkButton.perkType.PRACTICALLY_INVISIBLE:
			return GameManager.thePerks.PRACTICALLY_INVISIBLE;
		case PerkButton.perkType.STUDENT:
			return GameManager.thePerks.STUDENT;
		case PerkButton.perkType.AMBITION:
			return GameManager.thePerks.AMBITION;
		case PerkButton.perkType.ALERT:
			return GameManager.thePerks.ALERT;
		case PerkButton.perkType.ARTIST:
			return GameManager.thePerks.ARTIST;
		case PerkButton.perkType.BEGUILER:
			return GameManager.thePerks.BEGUILER;
		case PerkButton.perkType.BENCH_WARMER:
			return GameManager.thePerks.BENCH_WARMER;
		case PerkButton.perkType.CITY_PHOBE:
			return GameManager.thePerks.CITY_PHOBE;
		case PerkButton.perkType.CONCEALMENT:
			return GameManager.thePerks.CONCEALMENT;
		case PerkButton.perkType.CONFIDENCE:
			return GameManager.thePerks.CONFIDENCE;
		case PerkButton.perkType.CONNECTED:
			return GameManager.thePerks.CONNECTED;
		case PerkButton.perkType.CONSERVER:
			return GameManager.thePerks.CONSERVER;
		case PerkButton.perkType.CROWD_PLEASER:
			return GameManager.thePerks.CROWD_PLEASER;
		case PerkButton.perkType.DRIFTER:
			return GameManager.thePerks.DRIFTER;
		case PerkButton.perkType.ENCORED:
			return GameManager.thePerks.ENCORED;
		case PerkButton.perkType.GATHERER:
			return GameManager.thePerks.GATHERER;
		case PerkButton.perkType.GOOD_MEMORY:
			return GameManager.thePerks.GOOD_MEMORY;
		case PerkButton.perkType.HARD_WORKER:
			return GameManager.thePerks.HARD_WORKER;
		case PerkButton.perkType.HARMLESS:
			return GameManager.thePerks.HARMLESS;
		case PerkButton.perkType.HIKER:
			return GameManager.thePerks.HIKER;
		case PerkButton.perkType.IMPROVISOR:
			return GameManager.thePerks.IMPROVISOR;
		case PerkButton.perkType.IRON_STOMACH:
			return GameManager.thePerks.IRON_STOMACH;
		case PerkButton.perkType.JUNKER:
			return GameManager.thePerks.JUNKER;
		case PerkButton.perkType.LIBRARY_REGULAR:
			return GameManager.thePerks.LIBRARY_REGULAR;
		case PerkButton.perkType.MANIPULATOR:
			return GameManager.thePerks.MANIPULATOR;
		case PerkButton.perkType.MORSEL_MASTER:
			return GameManager.thePerks.MORSEL_MASTER;
		case PerkButton.perkType.MUSICIAN:
			return GameManager.thePerks.MUSICIAN;
		case PerkButton.perkType.PRIDE:
			return GameManager.thePerks.PRIDE;
		case PerkButton.perkType.ROUGH_SLEEPER:
			return GameManager.thePerks.ROUGH_SLEEPER;
		case PerkButton.perkType.SCROUNGER:
			return GameManager.thePerks.SCROUNGER;
		case PerkButton.perkType.SHOW_OFF:
			return GameManager.thePerks.SHOW_OFF;
		case PerkButton.perkType.SMOOTH_TALKER:
			return GameManager.thePerks.SMOOTH_TALKER;
		case PerkButton.perkType.SOCIAL:
			return GameManager.thePerks.SOCIAL;
		case PerkButton.perkType.STREET_BARD:
			return GameManager.thePerks.STREET_BARD;
		case PerkButton.perkType.STRONG_BACK:
			return GameManager.thePerks.STRONG_BACK;
		case PerkButton.perkType.STRONG_LEGS:
			return GameManager.thePerks.STRONG_LEGS;
		case PerkButton.perkType.SURVIVALIST:
			return GameManager.thePerks.SURVIVALIST;
		case PerkButton.perkType.TALENTED:
			return GameManager.thePerks.TALENTED;
		case PerkButton.perkType.THRILL_SEEKER:
			return GameManager.thePerks.THRILL_SEEKER;
		case PerkButton.perkType.TOLERATED:
			return GameManager.thePerks.TOLERATED;
		case PerkButton.perkType.WILLPOWER:
			return GameManager.thePerks.WILLPOWER;
		case PerkButton.perkType.HUMILITY:
			return GameManager.thePerks.HUMILITY;
		case PerkButton.perkType.NEEDY:
			return GameManager.thePerks.NEEDY;
		case PerkButton.perkType.AGILE:
			return GameManager.thePerks.AGILE;
		case PerkButton.perkType.SNEAKY:
			return GameManager.thePerks.SNEAKY;
		case PerkButton.perkType.RATIONER:
			return GameManager.thePerks.RATIONER;
		case PerkButton.perkType.SUSTAINED:
			return GameManager.thePerks.SUSTAINED;
		case PerkButton.perkType.VERMIN_HATER:
			return GameManager.thePerks.VERMIN_HATER;
		case PerkButton.perkType.BENCHED:
			return GameManager.thePerks.BENCHED;
		case PerkButton.perkType.SALVAGER:
			return GameManager.thePerks.SALVAGER;
		case PerkButton.perkType.RUMMAGER:
			return GameManager.thePerks.RUMMAGER;
		case PerkButton.perkType.CAUTIOUS_WORKER:
			return GameManager.thePerks.CAUTIOUS_WORKER;
		case PerkButton.perkType.TWO_ENDED_CANDLE:
			return GameManager.thePerks.TWO_ENDED_CANDLE;
		case PerkButton.perkType.SILVER_TONGUE:
			return GameManager.thePerks.SILVER_TONGUE;
		case PerkButton.perkType.TENACITY:
			return GameManager.thePerks.TENACITY;
		case PerkButton.perkType.SHAMELESS:
			return GameManager.thePerks.SHAMELESS;
		case PerkButton.perkType.SMALL_FRY:
			return GameManager.thePerks.SMALL_FRY;
		case PerkButton.perkType.WARMER:
			return GameManager.thePerks.WARMER;
		case PerkButton.perkType.DISCIPLINE:
			return GameManager.thePerks.DISCIPLINE;
		case PerkButton.perkType.HAGGLER:
			return GameManager.thePerks.HAGGLER;
		case PerkButton.perkType.STOIC:
			return GameManager.thePerks.STOIC;
		case PerkButton.perkType.SCRUFFY:
			return GameManager.thePerks.SCRUFFY;
		case PerkButton.perkType.TRASH_MASTER:
			return GameManager.thePerks.TRASH_MASTER;
		case PerkButton.perkType.FOCUSED:
			return GameManager.thePerks.FOCUSED;
		case PerkButton.perkType.BOOKWORM:
			return GameManager.thePerks.BOOKWORM;
		case PerkButton.perkType.GRATEFUL:
			return GameManager.thePerks.GRATEFUL;
		case PerkButton.perkType.MARTYR:
			return GameManager.thePerks.MARTYR;
		case PerkButton.perkType.EARLY_BIRD:
			return GameManager.thePerks.EARLY_BIRD;
		case PerkButton.perkType.OPPORTUNIST:
			return GameManager.thePerks.OPPORTUNIST;
		case PerkButton.perkType.POWER_WALKER:
			return GameManager.thePerks.POWER_WALKER;
		case PerkButton.perkType.ABSTAINER:
			return GameManager.thePerks.ABSTAINER;
		case PerkButton.perkType.DETERMINED:
			return GameManager.thePerks.DETERMINED;
		case PerkButton.perkType.NOMAD:
			return GameManager.thePerks.NOMAD;
		case PerkButton.perkType.PRECISE_PICKER:
			return GameManager.thePerks.PRECISE_PICKER;
		case PerkButton.perkType.HOARDER:
			return GameManager.thePerks.HOARDER;
		case PerkButton.perkType.WELL_READ:
			return GameManager.thePerks.WELL_READ;
		case PerkButton.perkType.INSIGHT:
			return GameManager.thePerks.INSIGHT;
		case PerkButton.perkType.MORSEL_MISER:
			return GameManager.thePerks.MORSEL_MISER;
		case PerkButton.perkType.EXPLOITER:
			return GameManager.thePerks.EXPLOITER;
		case PerkButton.perkType.GOURMAND:
			return GameManager.thePerks.GOURMAND;
		case PerkButton.perkType.PLUVIORRO:
			return GameManager.thePerks.PLUVIORRO;
		case PerkButton.perkType.EARNER:
			return GameManager.thePerks.EARNER;
		case PerkButton.perkType.DEPRIVED:
			return GameManager.thePerks.DEPRIVED;
		case PerkButton.perkType.PEACEFUL_SLEEPER:
			return GameManager.thePerks.PEACEFUL_SLEEPER;
		case PerkButton.perkType.OUSTED:
			return GameManager.thePerks.OUSTED;
		case PerkButton.perkType.HEAVY_SLEEPER:
			return GameManager.thePerks.HEAVY_SLEEPER;
		case PerkButton.perkType.PERMISSIVE_PRONE:
			return GameManager.thePerks.PERMISSIVE_PRONE;
		case PerkButton.perkType.STEALTHY:
			return GameManager.thePerks.STEALTHY;
		case PerkButton.perkType.DESPERATION:
			return GameManager.thePerks.DESPERATION;
		case PerkButton.perkType.TOTTER:
			return GameManager.thePerks.TOTTER;
		case PerkButton.perkType.SCOURER:
			return GameManager.thePerks.SCOURER;
		case PerkButton.perkType.FASTIDIOUS:
			return GameManager.thePerks.FASTIDIOUS;
		case PerkButton.perkType.HYPER_FOCUS:
			return GameManager.thePerks.HYPER_FOCUS;
		case PerkButton.perkType.LABOURER:
			return GameManager.thePerks.LABOURER;
		case PerkButton.perkType.BLAGGER:
			return GameManager.thePerks.BLAGGER;
		case PerkButton.perkType.MAGGIE_SPECIAL:
			return GameManager.thePerks.MAGGIE_SPECIAL;
		case PerkButton.perkType.JOE_SPECIAL:
			return GameManager.thePerks.JOE_SPECIAL;
		case PerkButton.perkType.BILL_SPECIAL:
			return GameManager.thePerks.BILL_SPECIAL;
		}

		// Any button type without a case comes back as BEGGAR, so an unmapped button acts on that
		// perk.
		return GameManager.thePerks.BEGGAR;
	}

	/// <summary>
	/// Builds a perk's display text: its upper-case title, a newline, then a one-line effect
	/// summary. The titles match GetPerkNameText, so renaming a perk means changing both methods. A
	/// perk with no case returns an empty string.
	/// </summary>
	public string GetPerkDescriptionText(GameManager.thePerks perk)
	{
		string details = string.Empty;
		switch (perk)
		{
			// DOG and LOVE, like the _SPECIAL perks, fall outside every category in GetPerkType,
			// so owning them raises no total.
			case GameManager.thePerks.DOG:
				details = "DOG" + "\n" + "Increased begging success rate, happiness decays slower";
				break;
			case GameManager.thePerks.LOVE:
				details = "LOVE" + "\n" + "Increased cash from begging, Happiness recovers faster";
				break;
			case GameManager.thePerks.STREETSAVVY:
				details = "STREET SAVVY" + "\n" + "More choices for future perks";
				break;
			
			case GameManager.thePerks.SURVIVOR:
				details = "SURVIVOR" + "\n" + "Hunger decays slower, if your happiness is over 90";
				break;

			case GameManager.thePerks.EXPLORER:
				details = "EXPLORER" + "\n" + "Significantly increased walk speed, if your hunger is over 80";
				break;

			case GameManager.thePerks.TRAVELLER:
				details = "TRAVELLER" + "\n" + "Moderately Increased walk speed";
				break;

			case GameManager.thePerks.WORKETHICS:
				details = "WORK ETHICS" + "\n" + "More cash earned from jobs";
				break;

			case GameManager.thePerks.EMPLOYEE:
				details = "EMPLOYEE" + "\n" + "You can arrive at work an hour later";
				break;

			case GameManager.thePerks.EXPERIENCED:
				details = "EXPERIENCED" + "\n" + "Increased Job application success rate";
				break;

			case GameManager.thePerks.PRO:
				details = "PRO" + "\n" + "Increased job success if you studied recently";
				break;

			case GameManager.thePerks.SHELTERED:
				details = "SHELTERED" + "\n" + "Increased hunger recovery in shelters";
				break;

			case GameManager.thePerks.SHELTER_REG:
				details = "SHELTER REGULAR" + "\n" + "No curfew for shelters, if staying in the same shelter as the previous night or resident shelter";
				break;

		case GameManager.thePerks.BEGGAR:
			details = "BEGGAR" + "\n" + "Increased begging success rate";
			break;
		case GameManager.thePerks.M_BEGGAR:
			details = "MASTER BEGGAR" + "\n" + "Increased begging success during rush hour";
			break;
		case GameManager.thePerks.STRONG_STOMACH:
			details = "STRONG STOMACH" + "\n" + "Reduced chance of illness from food found in trash";
			break;
		case GameManager.thePerks.FORAGER:
			details = "FORAGER" + "\n" + "Food found in trash restores more hunger";
			break;
		case GameManager.thePerks.HEALTHY:
			details = "HEALTHY" + "\n" + "Healthy items restore more hunger or happiness";
			break;
		// The addiction perks have text here but no category in GetPerkType and no case in
		// GetPerkSprite. They count toward no total and show the streetSavvySprite fallback icon.
		case GameManager.thePerks.CIG_ADDICT:
			details = "SMOKING ADDICTION" + "\n" + "Happiness decays unless you've smoked today";
			break;
		case GameManager.thePerks.ALC_ADDICT:
			details = "ALCOHOL ADDICTION" + "\n" + "Happiness decays unless you've been drinking today";
			break;
		// The display title differs from the enum name here: CHARISMA is shown as WELL KEPT.
		// Further down, MANIPULATOR is shown as PERSUASIVE.
		case GameManager.thePerks.CHARISMA:
			details = "WELL KEPT" + "\n" + "Low Hygiene has less effect on begging success";
			break;
		case GameManager.thePerks.CHARM:
			details = "CHARM" + "\n" + "People may offer you better items";
			break;
		case GameManager.thePerks.AMATEUR:
			details = "AMATEUR" + "\n" + "More cash earned from busking";
			break;
		case GameManager.thePerks.PERFORMER:
			details = "PERFORMER" + "\n" + "Busking gives cash faster";
			break;
		// HOME also has no category and no sprite case, so it falls to SPECIAL and the fallback
		// icon.
		case GameManager.thePerks.HOME:
			details = "HOME" + "\n" + "Hygiene and thirst no longer decay. Recover some happiness each day";
			break;
		case GameManager.thePerks.COLLECTOR:
			details = "COLLECTOR" + "\n" + "When you pick up scrap, you might get 2";
			break;
		case GameManager.thePerks.RECYCLER:
			details = "RECYCLER" + "\n" + "Gain a bonus for every 20 pieces you recycle";
			break;
		case GameManager.thePerks.SIZE_UP:
			details = "SIZE UP" + "\n" + "Sometimes you can see when people might give cash, when you hover over them";
			break;
		case GameManager.thePerks.HEART_OF_STONE:
			details = "HEART OF STONE" + "\n" + "You're less likely to lose happiness when people are unkind";
			break;
		case GameManager.thePerks.EMOTIONAL_WALL:
			details = "EMOTIONAL WALL" + "\n" + "Lose less happiness when people are unkind";
			break;
		case GameManager.thePerks.THIEF:
			details = "THIEF" + "\n" + "You are slightly better at stealing";
			break;
		case GameManager.thePerks.VAGRANT:
			details = "VAGRANT" + "\n" + "Your crime level goes down whenever you move to a new area";
			break;
		case GameManager.thePerks.SLIPPERY:
			details = "SLIPPERY" + "\n" + "When caught stealing, small chance of not laying low";
			break;
		case GameManager.thePerks.DUMPSTER_DIVER:
			details = "DUMPSTER DIVER" + "\n" + "Better items found in trash";
			break;
		case GameManager.thePerks.LOOKOUT:
			details = "LOOKOUT" + "\n" + "You can see when police are approaching";
			break;
		case GameManager.thePerks.PRACTICALLY_INVISIBLE:
			details = "PRACTICALLY INVISIBLE" + "\n" + "When begging near police, there's a small chance they won't notice";
			break;
		case GameManager.thePerks.STUDENT:
			details = "STUDENT" + "\n" + "First study each day is shorter & decreased hunger decay while studying";
			break;
		case GameManager.thePerks.AMBITION:
			details = "AMBITION" + "\n" + "Gain a little happiness when you study well";
			break;
		case GameManager.thePerks.ALERT:
			details = "ALERT" + "\n" + "Decreased chance of being mugged";
			break;
		case GameManager.thePerks.ARTIST:
			details = "ARTIST" + "\n" + "Hunger decays slower while busking";
			break;
		case GameManager.thePerks.BEGUILER:
			details = "BEGUILER" + "\n" + "Choice responses are more successful";
			break;
		case GameManager.thePerks.BENCH_WARMER:
			details = "BENCH WARMER" + "\n" + "Greatly reduced hunger decay when using benches";
			break;
		case GameManager.thePerks.CITY_PHOBE:
			details = "CITY PHOBE" + "\n" + "Better encounters in the park";
			break;
		case GameManager.thePerks.CONCEALMENT:
			details = "CONCEALMENT" + "\n" + "Reduced chance of losing an item when arrested";
			break;
		case GameManager.thePerks.CONFIDENCE:
			details = "CONFIDENCE" + "\n" + "Low stats has less effect on job success";
			break;
		case GameManager.thePerks.CONNECTED:
			details = "CONNECTED" + "\n" + "Better trading";
			break;
		case GameManager.thePerks.CONSERVER:
			details = "CONSERVER" + "\n" + "Reduced hunger decay from walking alot";
			break;
		case GameManager.thePerks.CROWD_PLEASER:
			details = "CROWD PLEASER" + "\n" + "Gain a bonus when busking depending on people watching";
			break;
		case GameManager.thePerks.DRIFTER:
			details = "DRIFTER" + "\n" + "Lose less happiness when confronted by police";
			break;
		case GameManager.thePerks.ENCORED:
			details = "ENCORED" + "\n" + "Greatly increased multiplier max, slower earning";
			break;
		case GameManager.thePerks.GATHERER:
			details = "GATHERER" + "\n" + "Increased chance of items in trash";
			break;
		case GameManager.thePerks.GOOD_MEMORY:
			details = "GOOD MEMORY" + "\n" + "Brain drain cannot lower your study below 20";
			break;
		case GameManager.thePerks.HARD_WORKER:
			details = "HARD WORKER" + "\n" + "Increased chance of job buffs";
			break;
		case GameManager.thePerks.HARMLESS:
			details = "HARMLESS" + "\n" + "Daily crime decay when committing no crimes is doubled";
			break;
		case GameManager.thePerks.HIKER:
			details = "HIKER" + "\n" + "Travel faster & greatly reduced hunger decay in park";
			break;
		case GameManager.thePerks.IMPROVISOR:
			details = "IMPROVISOR" + "\n" + "Missing a note might not reset busking multiplier";
			break;
		case GameManager.thePerks.IRON_STOMACH:
			details = "IRON STOMACH" + "\n" + "Illnesses don't last as long";
			break;
		case GameManager.thePerks.JUNKER:
			details = "JUNKER" + "\n" + "Chance to find additional scrap when searching trash";
			break;
		case GameManager.thePerks.LIBRARY_REGULAR:
			details = "LIBRARY REGULAR" + "\n" + "Lower hygiene requirements for Library";
			break;
		case GameManager.thePerks.MANIPULATOR:
			details = "PERSUASIVE" + "\n" + "Begging from someone multiple times is more successful";
			break;
		case GameManager.thePerks.MORSEL_MASTER:
			details = "MORSEL MASTER" + "\n" + "You get a better look at trash food";
			break;
		case GameManager.thePerks.MUSICIAN:
			details = "MUSICIAN" + "\n" + "Reaching your max multiplier may increase happiness";
			break;
		case GameManager.thePerks.PRIDE:
			details = "PRIDE" + "\n" + "If you don't beg, gain happiness each day";
			break;
		case GameManager.thePerks.ROUGH_SLEEPER:
			details = "ROUGH SLEEPER" + "\n" + "You no longer lose happiness from sleeping outside";
			break;
		case GameManager.thePerks.SCROUNGER:
			details = "SCROUNGER" + "\n" + "When you find an item in trash, you may get an extra";
			break;
		case GameManager.thePerks.SHOW_OFF:
			details = "SHOW OFF" + "\n" + "Busking difficulty increased, but more cash";
			break;
		case GameManager.thePerks.SMOOTH_TALKER:
			details = "SMOOTH TALKER" + "\n" + "Significantly increased begging success chance with full hygiene";
			break;
		case GameManager.thePerks.SOCIAL:
			details = "SOCIAL" + "\n" + "Other Homeless will accept you more easily";
			break;
		case GameManager.thePerks.STREET_BARD:
			details = "STREET BARD" + "\n" + "Easier Busking";
			break;
		case GameManager.thePerks.STRONG_BACK:
			details = "STRONG BACK" + "\n" + "Increased scrap capacity";
			break;
		case GameManager.thePerks.STRONG_LEGS:
			details = "STRONG LEGS" + "\n" + "Bad weather has much less effect on walk speed";
			break;
		case GameManager.thePerks.SURVIVALIST:
			details = "SURVIVALIST" + "\n" + "Hunger decays slower when less than 30";
			break;
		case GameManager.thePerks.TALENTED:
			details = "TALENTED" + "\n" + "Slightly increased max multiplier";
			break;
		case GameManager.thePerks.THRILL_SEEKER:
			details = "THRILL SEEKER" + "\n" + "Gain happiness on successful steals";
			break;
		case GameManager.thePerks.TOLERATED:
			details = "TOLERATED" + "\n" + "Police may forgive you if you commit no crime";
			break;
		case GameManager.thePerks.WILLPOWER:
			details = "WILLPOWER" + "\n" + "Reduced happiness decay when starving, if happiness is at least 50";
			break;
		case GameManager.thePerks.HUMILITY:
			details = "HUMILITY" + "\n" + "Increased happiness gains from successful begging, when happiness is less than 50";
			break;
		case GameManager.thePerks.NEEDY:
			details = "NEEDY" + "\n" + "Increased cash from begging when happiness, hunger OR hygiene is less than 50";
			break;
			case GameManager.thePerks.SALVAGER:
				details = "SALVAGER" + "\n" + "Gain a little happiness when recycling max scrap";
				break;
			case GameManager.thePerks.RUMMAGER:
				details = "RUMMAGER" + "\n" + "Small chance of finding additional change when searching trash";
				break;
			case GameManager.thePerks.CAUTIOUS_WORKER:
				details = "CAUTIOUS WORKER" + "\n" + "Greatly reduces day labour risks";
				break;
			case GameManager.thePerks.TWO_ENDED_CANDLE:
				details = "TWO ENDED CANDLE" + "\n" + "Greatly increased study gains. Lose happiness when you study.";
				break;
			case GameManager.thePerks.VERMIN_HATER:
				details = "VERMIN HATER" + "\n" + "Pests in the night take less food";
				break;
			case GameManager.thePerks.BENCHED:
				details = "BENCHED" + "\n" + "Increase cash gained when using benches";
				break;
			case GameManager.thePerks.RATIONER:
				details = "RATIONER" + "\n" + "Slightly increased hunger recovery from all food";
				break;
			case GameManager.thePerks.SUSTAINED:
				details = "SUSTAINED" + "\n" + "Hunger decays slower if you eat until full";
				break;
			case GameManager.thePerks.AGILE:
				details = "AGILE" + "\n" + "Reduced stealing difficulty when stealing multiple items";
				break;
			case GameManager.thePerks.SNEAKY:
				details = "SNEAKY" + "\n" + "When stealing food, small chance to get extra";
				break;
			case GameManager.thePerks.SILVER_TONGUE:
				details = "SILVER TONGUE" + "\n" + "Increased cash from begging during rush hour";
				break;
			case GameManager.thePerks.TENACITY:
				details = "TENACITY" + "\n" + "Significantly increased begging success, if happiness greater than 90";
				break;
			case GameManager.thePerks.SHAMELESS:
				details = "SHAMELESS" + "\n" + "Lose less happiness when caught stealing";
				break;
			case GameManager.thePerks.SMALL_FRY:
				details = "SMALL FRY" + "\n" + "Police won't move you out of the area, if crime level is less than 20";
				break;
			case GameManager.thePerks.WARMER:
				details = "WARMER" + "\n" + "Staying warmed for a whole day in winter increases happiness";
				break;
			case GameManager.thePerks.DISCIPLINE:
				details = "DISCIPLINE" + "\n" + "It takes less time to recover from addictions";
				break;
			case GameManager.thePerks.HAGGLER:
				details = "HAGGLER" + "\n" + "Better prices from street vendors";
				break;
			case GameManager.thePerks.STOIC:
				details = "STOIC" + "\n" + "Slightly reduces ALL happiness effects from night events";
				break;
			case GameManager.thePerks.SCRUFFY:
				details = "SCRUFFY" + "\n" + "Happiness decays slower when hygiene is 0";
				break;
			case GameManager.thePerks.TRASH_MASTER:
				details = "TRASH MASTER" + "\n" + "You can search trashcans twice, but increases hygiene loss from searching";
				break;
			case GameManager.thePerks.FOCUSED:
				details = "FOCUSED" + "\n" + "Study speed greatly increased if happiness over 90";
				break;
			case GameManager.thePerks.BOOKWORM:
				details = "BOOKWORM" + "\n" + "Increased study gains from books and magazines";
				break;
			case GameManager.thePerks.GRATEFUL:
				details = "GRATEFUL" + "\n" + "Increased chance of happiness from kindness";
				break;
			case GameManager.thePerks.MARTYR:
				details = "MARTYR" + "\n" + "Slightly increased begging success chance for each malady you have";
				break;
			case GameManager.thePerks.EARLY_BIRD:
				details = "EARLY BIRD" + "\n" + "Significantly increased steal chances in the morning";
				break;
			case GameManager.thePerks.OPPORTUNIST:
				details = "OPPORTUNIST" + "\n" + "Increased speed when breaking into cars or starting fires";
				break;
			case GameManager.thePerks.POWER_WALKER:
				details = "POWER WALKER" + "\n" + "Greatly increased walk speed, but walking drains hunger faster";
				break;
			case GameManager.thePerks.ABSTAINER:
				details = "ABSTAINER" + "\n" + "Decreased hunger decay until your first meal each day";
				break;
			case GameManager.thePerks.DETERMINED:
				details = "DETERMINED" + "\n" + "Low happiness has less effect on walk speed";
				break;
			case GameManager.thePerks.NOMAD:
				details = "NOMAD" + "\n" + "Greatly reduced chance of being mugged if you sleep somewhere different than the previous night";
				break;
			case GameManager.thePerks.PRECISE_PICKER:
				details = "PRECISE PICKER" + "\n" + "Significantly reduced hygiene loss when searching trash";
				break;
			case GameManager.thePerks.HOARDER:
				details = "HOARDER" + "\n" + "Gain a cash bonus when you turn in max scrap";
				break;
			case GameManager.thePerks.WELL_READ:
				details = "WELL READ" + "\n" + "Increased minimum study gains";
				break;
			case GameManager.thePerks.INSIGHT:
				details = "INSIGHT" + "\n" + "Gain extra study on first study each day";
				break;
			case GameManager.thePerks.MORSEL_MISER:
				details = "MORSEL MISER" + "\n" + "Cheap food items restore slightly more hunger";
				break;
			case GameManager.thePerks.EXPLOITER:
				details = "EXPLOITER" + "\n" + "Sometimes get extra uses out of certain utility items";
				break;
			case GameManager.thePerks.GOURMAND:
				details = "GOURMAND" + "\n" + "Hunger decreases faster, but happiness decays slower when starving";
				break;
			case GameManager.thePerks.PLUVIORRO:
				details = "PLUVIORRO" + "\n" + "Significantly increased begging success in bad weather";
				break;
			case GameManager.thePerks.EARNER:
				details = "EARNER" + "\n" + "Gain a happiness boost if you earn at least £9 in a day from begging";
				break;
			case GameManager.thePerks.DEPRIVED:
				details = "DEPRIVED" + "\n" + "When offered food, small chance of also getting change as well anyway";
				break;
			case GameManager.thePerks.PEACEFUL_SLEEPER:
				details = "PEACEFUL SLEEPER" + "\n" + "Slightly increase happiness gains from most good events";
				break;
			case GameManager.thePerks.OUSTED:
				details = "OUSTED" + "\n" + "More good events in the street, but slightly more bad events in shelters";
				break;
			case GameManager.thePerks.HEAVY_SLEEPER:
				details = "HEAVY SLEEPER" + "\n" + "Gain happiness when you sleep indoors, but increased chance of being mugged";
				break;
			case GameManager.thePerks.PERMISSIVE_PRONE:
				details = "PERMISSIVE PRONE" + "\n" + "Police are more likely to be kinder, if crime level is less than 15";
				break;
			case GameManager.thePerks.STEALTHY:
				details = "STEALTHY" + "\n" + "Pedestrians no longer react when starting fires or breaking into cars";
				break;
			case GameManager.thePerks.DESPERATION:
				details = "DESPERATION" + "\n" + "Significantly reduces crime level increases if hunger is less than 25";
				break;
			case GameManager.thePerks.TOTTER:
				details = "TOTTER" + "\n" + "Increased scrap value, but max scrap you can carry reduced";
				break;
			case GameManager.thePerks.SCOURER:
				details = "SCOURER" + "\n" + "Increased hygiene loss when searching trash, but significantly better item chances";
				break;
			case GameManager.thePerks.FASTIDIOUS:
				details = "FASTIDIOUS" + "\n" + "Hygiene decays slightly slower";
				break;
			case GameManager.thePerks.HYPER_FOCUS:
				details = "HYPER FOCUS" + "\n" + "Studying takes longer, but sometimes get large study bonuses";
				break;
			case GameManager.thePerks.LABOURER:
				details = "LABOURER" + "\n" + "Increased day labour earnings";
				break;
			case GameManager.thePerks.BLAGGER:
				details = "BLAGGER" + "\n" + "Reduces study requirements for jobs, but increased chance of bad work events";
				break;
			// The three _SPECIAL perks are SPECIAL in GetPerkType, so they count toward no total,
			// though each has its own sprite, button mapping and title.
			case GameManager.thePerks.MAGGIE_SPECIAL:
				details = "MAGGIE'S TIP" + "\n" + "Once per day, bang on a vending machine for a free item";
				break;
			case GameManager.thePerks.JOE_SPECIAL:
				details = "JOE'S ADVICE" + "\n" + "Gain happiness occasionally when busking at max level";
				break;
			case GameManager.thePerks.BILL_SPECIAL:
				details = "BILL'S FRIENDSHIP" + "\n" + "Bill may protect you in the night";
				break;

		}

		// Stays empty when no case matched, so callers get a blank string rather than an error.
		return details;
	}
	
	/// <summary>
	/// Sum of all seven category totals, survival included, as last computed by
	/// ConstructFromPerkList. SPECIAL perks belong to no total and are not counted. Under the cap
	/// of 10 per category, the sum tops out at 70.
	/// </summary>
	public int GetPerkTotal()
	{
		return this.beggingPerkTotal + this.survivalPerkTotal + this.scavengingPerkTotal + this.crimePerkTotal + this.workStudyPerkTotal + this.buskingPerkTotal + this.streetPerkTotal;
	}

	/// <summary>
	/// Returns just the display title, matching the first line of GetPerkDescriptionText. Any perk
	/// without a case gets an empty string.
	/// </summary>
	public string GetPerkNameText(GameManager.thePerks perk)
	{
		string name = string.Empty;
		switch (perk)
		{
		case GameManager.thePerks.DOG:
			name = "DOG";
			break;
		case GameManager.thePerks.LOVE:
			name = "LOVE";
			break;
		case GameManager.thePerks.STREETSAVVY:
			name = "STREET SAVVY";
			break;		
		case GameManager.thePerks.SURVIVOR:
			name = "SURVIVOR";
			break;			
		case GameManager.thePerks.EXPLORER:
			name = "EXPLORER";
			break;			
		case GameManager.thePerks.TRAVELLER:
			name = "TRAVELLER";
			break;			
		case GameManager.thePerks.WORKETHICS:
			name = "WORK ETHICS";
			break;			
		case GameManager.thePerks.EMPLOYEE:
			name = "EMPLOYEE";
			break;			
		case GameManager.thePerks.EXPERIENCED:
			name = "EXPERIENCED";
			break;			
		case GameManager.thePerks.PRO:
			name = "PRO";
			break;			
		case GameManager.thePerks.SHELTERED:
			name = "SHELTERED";
			break;			
		case GameManager.thePerks.SHELTER_REG:
			name = "SHELTER REGULAR";
			break;			
		case GameManager.thePerks.BEGGAR:
			name = "BEGGAR";
			break;			
		case GameManager.thePerks.M_BEGGAR:
			name = "MASTER BEGGAR";
			break;			
		case GameManager.thePerks.STRONG_STOMACH:
			name = "STRONG STOMACH";
			break;			
		case GameManager.thePerks.FORAGER:
			name = "FORAGER";
			break;			
		case GameManager.thePerks.HEALTHY:
			name = "HEALTHY";
			break;			
		case GameManager.thePerks.CIG_ADDICT:
			name = "SMOKING ADDICTION";
			break;			
		case GameManager.thePerks.ALC_ADDICT:
			name = "ALCOHOL ADDICTION";
			break;			
		// Shown as WELL KEPT rather than its enum name, matching the description text.
		case GameManager.thePerks.CHARISMA:
			name = "WELL KEPT";
			break;			
		case GameManager.thePerks.CHARM:
			name = "CHARM";
			break;			
		case GameManager.thePerks.AMATEUR:
			name = "AMATEUR";
			break;			
		case GameManager.thePerks.PERFORMER:
			name = "PERFORMER";
			break;		
		case GameManager.thePerks.COLLECTOR:
			name = "COLLECTOR";
			break;					
		case GameManager.thePerks.RECYCLER:
			name = "RECYCLER";
			break;			
		case GameManager.thePerks.SIZE_UP:
			name = "SIZE UP";
			break;			
		case GameManager.thePerks.HEART_OF_STONE:
			name = "HEART OF STONE";
			break;			
		case GameManager.thePerks.EMOTIONAL_WALL:
			name = "EMOTIONAL WALL";
			break;			
		case GameManager.thePerks.THIEF:
			name = "THIEF";
			break;			
		case GameManager.thePerks.VAGRANT:
			name = "VAGRANT";
			break;			
		case GameManager.thePerks.SLIPPERY:
			name = "SLIPPERY";
			break;			
		case GameManager.thePerks.DUMPSTER_DIVER:
			name = "DUMPSTER DIVER";
			break;			
		case GameManager.thePerks.LOOKOUT:
			name = "LOOKOUT";
			break;			
		case GameManager.thePerks.PRACTICALLY_INVISIBLE:
			name = "PRACTICALLY INVISIBLE";
			break;			
		case GameManager.thePerks.STUDENT:
			name = "STUDENT";
			break;			
		case GameManager.thePerks.AMBITION:
			name = "AMBITION";
			break;			
		case GameManager.thePerks.ALERT:
			name = "ALERT";
			break;			
		case GameManager.thePerks.ARTIST:
			name = "ARTIST";
			break;			
		case GameManager.thePerks.BEGUILER:
			name = "BEGUILER";
			break;			
		case GameManager.thePerks.BENCH_WARMER:
			name = "BENCH WARMER";
			break;			
		case GameManager.thePerks.CITY_PHOBE:
			name = "CITY PHOBE";
			break;			
		case GameManager.thePerks.CONCEALMENT:
			name = "CONCEALMENT";
			break;			
		case GameManager.thePerks.CONFIDENCE:
			name = "CONFIDENCE";
			break;			
		case GameManager.thePerks.CONNECTED:
			name = "CONNECTED";
			break;			
		case GameManager.thePerks.CONSERVER:
			name = "CONSERVER";
			break;			
		case GameManager.thePerks.CROWD_PLEASER:
			name = "CROWD PLEASER";
			break;			
		case GameManager.thePerks.DRIFTER:
			name = "DRIFTER";
			break;			
		case GameManager.thePerks.ENCORED:
			name = "ENCORED";
			break;			
		case GameManager.thePerks.GATHERER:
			name = "GATHERER";
			break;			
		case GameManager.thePerks.GOOD_MEMORY:
			name = "GOOD MEMORY";
			break;			
		case GameManager.thePerks.HARD_WORKER:
			name = "HARD WORKER";
			break;			
		case GameManager.thePerks.HARMLESS:
			name = "HARMLESS";
			break;			
		case GameManager.thePerks.HIKER:
			name = "HIKER";
			break;			
		case GameManager.thePerks.IMPROVISOR:
			name = "IMPROVISOR";
			break;			
		case GameManager.thePerks.IRON_STOMACH:
			name = "IRON STOMACH";
			break;			
		case GameManager.thePerks.JUNKER:
			name = "JUNKER";
			break;			
		case GameManager.thePerks.LIBRARY_REGULAR:
			name = "LIBRARY REGULAR";
			break;			
		// Shown as PERSUASIVE rather than its enum name, matching the description text.
		case GameManager.thePerks.MANIPULATOR:
			name = "PERSUASIVE";
			break;			
		case GameManager.thePerks.MORSEL_MASTER:
			name = "MORSEL MASTER";
			break;			
		case GameManager.thePerks.MUSICIAN:
			name = "MUSICIAN";
			break;			
		case GameManager.thePerks.PRIDE:
			name = "PRIDE";
			break;			
		case GameManager.thePerks.ROUGH_SLEEPER:
			name = "ROUGH SLEEPER";
			break;			
		case GameManager.thePerks.SCROUNGER:
			name = "SCROUNGER";
			break;			
		case GameManager.thePerks.SHOW_OFF:
			name = "SHOW OFF";
			break;			
		case GameManager.thePerks.SMOOTH_TALKER:
			name = "SMOOTH TALKER";
			break;			
		case GameManager.thePerks.SOCIAL:
			name = "SOCIAL";
			break;			
		case GameManager.thePerks.STREET_BARD:
			name = "STREET BARD";
			break;			
		case GameManager.thePerks.STRONG_BACK:
			name = "STRONG BACK";
			break;			
		case GameManager.thePerks.STRONG_LEGS:
			name = "STRONG LEGS";
			break;			
		case GameManager.thePerks.SURVIVALIST:
			name = "SURVIVALIST";
			break;			
		case GameManager.thePerks.TALENTED:
			name = "TALENTED";
			break;			
		case GameManager.thePerks.THRILL_SEEKER:
			name = "THRILL SEEKER";
			break;			
		case GameManager.thePerks.TOLERATED:
			name = "TOLERATED";
			break;			
		case GameManager.thePerks.WILLPOWER:
			name = "WILLPOWER";
			break;			
		case GameManager.thePerks.HUMILITY:
			name = "HUMILITY";
			break;			
		case GameManager.thePerks.NEEDY:
			name = "NEEDY";
			break;
			
		case GameManager.thePerks.SALVAGER:
			name = "SALVAGER";
			break;			
		case GameManager.thePerks.RUMMAGER:
			name = "RUMMAGER";
			break;			
		case GameManager.thePerks.CAUTIOUS_WORKER:
			name = "CAUTIOUS WORKER";
			break;			
		case GameManager.thePerks.TWO_ENDED_CANDLE:
			name = "TWO ENDED CANDLE";
			break;			
		case GameManager.thePerks.VERMIN_HATER:
			name = "VERMIN HATER";
			break;			
		case GameManager.thePerks.BENCHED:
			name = "BENCHED";
			break;			
		case GameManager.thePerks.RATIONER:
			name = "RATIONER";
			break;			
		case GameManager.thePerks.SUSTAINED:
			name = "SUSTAINED";
			break;			
		case GameManager.thePerks.AGILE:
			name = "AGILE";
			break;			
		case GameManager.thePerks.SNEAKY:
			name = "SNEAKY";
			break;			
		case GameManager.thePerks.SILVER_TONGUE:
			name = "SILVER TONGUE";
			break;			
		case GameManager.thePerks.TENACITY:
			name = "TENACITY";
			break;			
		case GameManager.thePerks.SHAMELESS:
			name = "SHAMELESS";
			break;			
		case GameManager.thePerks.SMALL_FRY:
			name = "SMALL FRY";
			break;			
		case GameManager.thePerks.WARMER:
			name = "WARMER";
			break;
			
		case GameManager.thePerks.DISCIPLINE:
			name = "DISCIPLINE";
			break;
			
		case GameManager.thePerks.HAGGLER:
			name = "HAGGLER";
			break;
			
		case GameManager.thePerks.STOIC:
			name = "STOIC";
			break;
			
		case GameManager.thePerks.SCRUFFY:
			name = "SCRUFFY";
			break;
			
		case GameManager.thePerks.TRASH_MASTER:
			name = "TRASH MASTER";
			break;
			
		case GameManager.thePerks.FOCUSED:
			name = "FOCUSED";
			break;
			
		case GameManager.thePerks.BOOKWORM:
			name = "BOOKWORM";
			break;
			
		case GameManager.thePerks.GRATEFUL:
			name = "GRATEFUL";
			break;
			
		case GameManager.thePerks.MARTYR:
			name = "MARTYR";
			break;
			
		case GameManager.thePerks.EARLY_BIRD:
			name = "EARLY BIRD";
			break;
			
		case GameManager.thePerks.OPPORTUNIST:
			name = "OPPORTUNIST";
			break;
			
		case GameManager.thePerks.POWER_WALKER:
			name = "POWER WALKER";
			break;
			
		case GameManager.thePerks.ABSTAINER:
			name = "ABSTAINER";
			break;
			
		case GameManager.thePerks.NOMAD:
			name = "NOMAD";
			break;
			
		case GameManager.thePerks.DETERMINED:
			name = "DETERMINED";
			break;
			
		case GameManager.thePerks.PRECISE_PICKER:
			name = "PRECISE PICKER";
			break;
			
		case GameManager.thePerks.HOARDER:
			name = "HOARDER";
			break;
			
		case GameManager.thePerks.WELL_READ:
			name = "WELL READ";
			break;
			
		case GameManager.thePerks.INSIGHT:
			name = "INSIGHT";
			break;
			
		case GameManager.thePerks.MORSEL_MISER:
			name = "MORSEL MISER";
			break;
			
		case GameManager.thePerks.EXPLOITER:
			name = "EXPLOITER";
			break;
			
		case GameManager.thePerks.GOURMAND:
			name = "GOURMAND";
			break;
			
		case GameManager.thePerks.PLUVIORRO:
			name = "PLUVIORRO";
			break;
			
		case GameManager.thePerks.EARNER:
			name = "EARNER";
			break;
			
		case GameManager.thePerks.DEPRIVED:
			name = "DEPRIVED";
			break;
			
		case GameManager.thePerks.PEACEFUL_SLEEPER:
			name = "PEACEFUL SLEEPER";
			break;
			
		case GameManager.thePerks.OUSTED:
			name = "OUSTED";
			break;
			
		case GameManager.thePerks.HEAVY_SLEEPER:
			name = "HEAVY SLEEPER";
			break;
			
		case GameManager.thePerks.PERMISSIVE_PRONE:
			name = "PERMISSIVE PRONE";
			break;
			
		case GameManager.thePerks.STEALTHY:
			name = "STEALTHY";
			break;
			
		case GameManager.thePerks.DESPERATION:
			name = "DESPERATION";
			break;
			
		case GameManager.thePerks.TOTTER:
			name = "TOTTER";
			break;
			
		case GameManager.thePerks.SCOURER:
			name = "SCOURER";
			break;
			
		case GameManager.thePerks.FASTIDIOUS:
			name = "FASTIDIOUS";
			break;
			
		case GameManager.thePerks.HYPER_FOCUS:
			name = "HYPER FOCUS";
			break;
			
		case GameManager.thePerks.LABOURER:
			name = "LABOURER";
			break;
			
		case GameManager.thePerks.BLAGGER:
			name = "BLAGGER";
			break;
			
		case GameManager.thePerks.MAGGIE_SPECIAL:
			name = "MAGGIE'S TIP";
			break;
			
		case GameManager.thePerks.JOE_SPECIAL:
			name = "JOE'S ADVICE ";
			break;
			
		case GameManager.thePerks.BILL_SPECIAL:
			name = "BILL'S FRIENDSHIP";
			break;
			
		}

		// An empty string for unmatched perks, the same as the description lookup.
		return name;
	}

}
