/*
 * Holds the serialized data for one night event: texts, button labels, reward lists tied to the
 * player's answers, placement and gender limits, and requirements. NightEventRequirements pairs a
 * checked quantity or flag with a comparison and an amount. NightEventReward gives a reward kind
 * with a minimum and maximum and the items or perks it grants. IsGoodReward reports whether the
 * reward list for a chosen answer holds an item reward with a positive minimum.
 */
using System;
using UnityEngine;

public class NightEventObject : MonoBehaviour
{
    public static int yesTextSelection = 1;
    public static int YesTextSelection2 = 2;
    public static int NoTextSelection = 3;
    public static int NoTextSelection2 = 4;
    public static int YesConYesTextSelection = 5;
    public static int YesConNoTextSelection = 6;
    public string identifier;
    /// <summary>
    /// TextArea shows each entry in the inspector as a box of 6 to 18 lines.
    /// </summary>
    [TextArea(6, 18)]
    public string[] theTexts;
    public string yesButtonText;
    public string noButtonText;
    [Space]
    public NightEventReward[] rewards;
    public NightEventReward[] yes1RewardsA;
    public NightEventReward[] yes1RewardsB;
    public NightEventReward[] yes2Rewards;
    public NightEventReward[] noRewards;
    public bool canShowInWomenShelter = true;
    public GENDERS requiredGender = GENDERS.FEMALE;
    [Space]
    public bool outdoorsOnly;
    public bool indoorsOnly;
    public bool onlyShowInWomenShelter;
    public bool requiresGender;
    public NightEventTypes theType;
    public NightEventRequirements[] theRequirements;
    public bool isMuggingEvent;
    public SpecialNightEffect theSpecialNightEffect;
    public MaladyTypes maladyReward;
    public BusManager.destinations sendToBuilding;

    /// <summary>
    /// id 1 checks yes1RewardsA, 2 checks yes1RewardsB and 3 checks noRewards. Any other id returns
    /// false, and rewards and yes2Rewards are not examined here.
    /// </summary>
    public bool IsGoodReward(int id)
    {
        switch (id)
        {
            case 1:
                for (int i = 0; i < this.yes1RewardsA.Length; i++)
                {
                    // An entry counts only if it is an ITEM reward with rewardMin above 0, so an
                    // ITEM entry with minimum 0 and maximum 3 does not count.
                    if (this.yes1RewardsA[i].rewardMin > 0 && this.yes1RewardsA[i].theType == NightRewardTypes.ITEM)
                    {
                        return true;
                    }
                }
                break;
            case 2:
                for (int i = 0; i < this.yes1RewardsB.Length; i++)
                {
                    if (this.yes1RewardsB[i].rewardMin > 0 && this.yes1RewardsB[i].theType == NightRewardTypes.ITEM)
                    {
                        return true;
                    }
                }
                break;
            case 3:
                for (int i = 0; i < this.noRewards.Length; i++)
                {
                    if (this.noRewards[i].rewardMin > 0 && this.noRewards[i].theType == NightRewardTypes.ITEM)
                    {
                        return true;
                    }
                }
                break;
        }
        // Also returned when the chosen list is empty or has no qualifying entry.
        return false;
    }
}

[Serializable]
public class NightEventRequirements
{
    public enum REQUIREMENTS
    {
        NONE,
        Happiness,
        Hunger,
        Hygiene,
        IsSick,
        IsAddictedToDrink,
        IsAddictedToSmoke,
        HasDog,
        Cash,
        Reputation,
        IsRaining,
        IsWinter,
        HasDrunkToday,
        HasSmokedToday,
        ClassRequired,
        Crime,
        HasJob,
        MaggieRelationshipLevel,
        BillRelationshipLevel,
        JoeRelationshipLevel,
        HasPerk,
        HasItem,
        HasItemForTrade,
        DayCount,
        PermItemCount,
        JoeAddicted,
        MaggiePromiseBroken,
        MaggiePromiseFulfilled,
        HasResidency,
        MetMaggie,
        MetJoe,
        MetBill,
        isSubClass,
        AddictedToBliss,
        IsLayingLow,
        BeggingPerkCount,
        SurvivalPerkCount,
        CrimePerkCount,
        StreetPerkCount,
        BuskingPerkCount,
        ScavengingPerkCount,
        WorkStudyPerkCount,
        FoodCount,
        UNKNOWN
    }

    public enum CONDITIONS
    {
        GreaterThan,
        LessThan,
        EqualTo
    }

    /// <summary>
    /// theCondition and theAmount form the comparison, for example Cash with GreaterThan and 50.
    /// The class, subclass, perk and item fields hold the target for requirements that name one.
    /// </summary>
    public REQUIREMENTS theRequirement = REQUIREMENTS.NONE;
    public CONDITIONS theCondition;
    public GameManager.CHARACTER_CLASS theRequiredClass;
    public STORY_SUBCLASSES theSubclass;
    public GameManager.thePerks perkToCheck;
    public ITEM_TYPES itemToCheck;
    public int theAmount = 0;
}

[Serializable]
public class NightEventReward
{
    public NightRewardTypes theType = NightRewardTypes.ITEM;
    /// <summary>
    /// rewardMin and rewardMax bound the amount; IsGoodReward reads only rewardMin and theType.
    /// </summary>
    public int rewardMin;
    public int rewardMax;
    public ITEM_TYPES[] awardedItems;
    public GameManager.thePerks[] awardedPerk;
}
