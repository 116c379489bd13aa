/*
 * Picks one night event per call, applies its rewards on request, and saves a short history of
 * recent events in PlayerPrefs. ChooseEvent first tries a story event from StoryManager. Otherwise
 * it filters allNightEvents through IsEventUsable and the recent history, swaps in a first-night
 * pool once per location, and draws a non-mugging event that a mugging roll may override. It
 * records the choice, saves the history and pre-rolls random item lists into
 * NightEvent.instance.randomRewardItems, which HandleReward later reads for some reward types.
 * Start loads the history before any choice is made.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class NightEventManager : MonoBehaviour
{
    /// <summary>
    /// General event pool. Its entries' names also form the PlayerPrefs keys, so only events listed
    /// here can be saved and restored as history.
    /// </summary>
    public NightEventObject[] allNightEvents;
    private NightEventObject previousStoryEvent;
    public NightEventObject getDogEvent;
    public NightEventObject loseDogEvent;
    public NightEventObject drugsEvent;

    /// <summary>
    /// These two pools replace the filtered candidates on the first night in a shelter and the
    /// first night outside. Their entries are added without any IsEventUsable check.
    /// </summary>
    public NightEventObject[] firstShelterEvents;
    public NightEventObject[] firstStreetEvents;

    private int nightCount;
    /// <summary>
    /// Recent events, oldest first. Events in this list are left out of the general pool, and its
    /// last entries drive the streak checks in IsEventUsable. It is trimmed from the front to keep
    /// it at 15 or fewer.
    /// </summary>
    private List<NightEventObject> previousNightEvents = new List<NightEventObject>();

    void Start()
    {
        // Restores the history so that events from the previous session stay excluded on the first
        // choice.
        LoadPreviousEvents();
    }

    /// <summary>
    /// Returns the night's event. As side effects it updates GameManager's story counter and
    /// first-night flags, the history, and the pre-rolled reward list. If no event can be chosen,
    /// it drops the oldest history entry and calls itself again, so each retry lets one more
    /// excluded event back into the pool.
    /// </summary>
    public NightEventObject ChooseEvent()
    {
        List<NightEventObject> usableNightEvents = new List<NightEventObject>();

        //StoryEvent
        if (Random.Range(0, 100) < 14 || GameManager.theGameManager.daysSinceLastStory > 3)
        {
            // The enclosing roll passes for 14 of the integers 0–99, or always once
            // daysSinceLastStory reaches 4. Even then, story events wait until dayCount is at
            // least 3.
            if (GameManager.theGameManager.dayCount > 2)
            {
                NightEventObject storyEvent = StoryManager.instance.ChooseStoryEvent();
                // A story event returns early. It is not added to the history and gets no
                // pre-rolled item rewards. If StoryManager returns nothing or an unusable event,
                // the normal pool is used instead.
                if (storyEvent != null && IsEventUsable(storyEvent))
                {
                    GameManager.theGameManager.daysSinceLastStory = 0;
                    return storyEvent;
                }
            }
        }

        // This line is reached whenever no story event is returned, including when the story roll
        // passed but produced nothing usable.
        GameManager.theGameManager.daysSinceLastStory++;

        //Add all usable events
        for (int i = 0; i < allNightEvents.Length; i++)
        {
            // Excluding history entries keeps any of the last 15 events from repeating.
            if (IsEventUsable(allNightEvents[i]) && !previousNightEvents.Contains(allNightEvents[i]))
            {
                usableNightEvents.Add(allNightEvents[i]);
            }
        }

        // On the first night at a location, the flag is set here and the filtered list is thrown
        // away in favour of the first-night pool. A recursive retry therefore falls back to the
        // general pool.
        if (Tramp.theTramp.isInShelter)
        {
            if (GameManager.theGameManager.hasSleptShelter == false)
            {
                GameManager.theGameManager.hasSleptShelter = true;

                usableNightEvents.Clear();

                for (int i = 0; i < firstShelterEvents.Length; i++)
                {
                    usableNightEvents.Add(firstShelterEvents[i]);
                }
            }
        }
        else
        {
            if (GameManager.theGameManager.hasSleptOutside == false)
            {
                GameManager.theGameManager.hasSleptOutside = true;

                usableNightEvents.Clear();

                for (int i = 0; i < firstStreetEvents.Length; i++)
                {
                    usableNightEvents.Add(firstStreetEvents[i]);
                }
            }
        }



        // Trimming before the add below caps the history at 15. A list of 15 drops to 14 and
        // returns to 15 once the new event is added.
        if (previousNightEvents.Count > 14)
        {
            previousNightEvents.RemoveAt(0);
        }

        NightEventObject theEvent = null;

        // A draw happens only if some candidate is not a mugging. That guarantees the redraw loop
        // has a non-mugging event to land on. If every candidate is a mugging event, theEvent
        // stays null unless the mugging roll below picks one.
        if (usableNightEvents.Exists(e => e.isMuggingEvent == false))
        {
            theEvent = usableNightEvents[Random.Range(0, usableNightEvents.Count)];

            while (theEvent.isMuggingEvent == true)
            {
                theEvent = usableNightEvents[Random.Range(0, usableNightEvents.Count)];
            }
        }

        //MUGGING
        float muggingChance = 8f + Tramp.cashAmount;
        // The mugging check passes when an integer in [0, roll ceiling) falls below muggingChance.
        // Example: cash 20, no perks, outdoors, reputation 0 and 5 permanent items give a chance
        // of 28 and a ceiling of 545 − 10 = 535. That is 28 of 535 values, about 5%.
        int randomMuggingRoll = 545;
        // A higher ceiling lowers the odds. With ALERT, a chance of 28 becomes roughly 28 in 765
        // once the other adjustments apply.
        if (GameManager.theGameManager.HasPerk(GameManager.thePerks.ALERT) == true)
            randomMuggingRoll = 775;

        if (Tramp.theTramp.isInShelter)
        {
            // Shelter nights add 7 to the chance, so the example above rises from 28 to 35.
            muggingChance += 7f;
        }

        if (GameManager.theGameManager.HasPerk(GameManager.thePerks.HEAVY_SLEEPER) == true)
        {
            muggingChance += 10;
        }

        // This only raises the ceiling, so it lowers the mugging odds while the nomad state is
        // active.
        if (GameManager.theGameManager.HasPerk(GameManager.thePerks.NOMAD) == true && GameManager.theGameManager.nomadActive == true)
            randomMuggingRoll += 505;

        // Reputation is truncated and added to the ceiling. Higher reputation lowers the odds, and
        // negative reputation raises them.
        randomMuggingRoll += (int)Tramp.theTramp.homelessReputation;

        // Each permanent item carried takes 2 off the ceiling, so a larger inventory makes a
        // mugging more likely.
        randomMuggingRoll -= InventoryManager.instance.GetPermItemCount() * 2;


        // This comes after all bonuses so it overrides them. No roll of 0 or more is below −1, so
        // muggings cannot happen before day 5.
        if (GameManager.theGameManager.dayCount < 5)
        {
            muggingChance = -1f;
        }

        // This override comes last, so it beats the early-day block. A chance of 2000 passes
        // whenever the ceiling is at most 2000, as with the base ceiling of 545.
        if (NightEvent.instance.currentNightEffect == SpecialNightEffect.WATCHED_IN_SHELTER_MUGGING && Tramp.theTramp.isInShelter)
        {
            muggingChance = 2000f;
        }

        // On success, the loop keeps overwriting, so the last mugging event in the candidate list
        // replaces the earlier pick. If no mugging event is a candidate, the earlier pick stands.
        if (Random.Range(0, randomMuggingRoll) < muggingChance)
        {
            for (int i = 0; i < usableNightEvents.Count; i++)
            {
                if (usableNightEvents[i].isMuggingEvent == true)
                {
                    theEvent = usableNightEvents[i];
                }
            }
        }

        //Randomly Choose Event...
        if (theEvent == null || usableNightEvents.Count == 0)
        {
            // Each retry reruns the story roll, increments daysSinceLastStory again and rerolls
            // every random veto in IsEventUsable.
            if (previousNightEvents.Count > 0)
            {
                previousNightEvents.RemoveAt(0);
            }
            return ChooseEvent();
        }

        // The history is saved after every addition so that the exclusion window survives a
        // restart.
        previousNightEvents.Add(theEvent);
        SavePreviousEvents();

        //Reward Events
        for (int i = 0; i < theEvent.rewards.Length; i++)
        {
            // Only rewards, yes1RewardsA, yes1RewardsB and noRewards are pre-rolled. The integer
            // Random.Range excludes its maximum, so min 1 and max 3 yield 1 or 2. Every Create
            // call clears the shared list, so only the last random-item reward across these loops
            // keeps its items.
            int rewardAmount = Random.Range(theEvent.rewards[i].rewardMin, theEvent.rewards[i].rewardMax);

            if (theEvent.rewards[i].theType == NightRewardTypes.RandomPermItem)
            {
                // This passes rewardAmount as the copy count with the default of one type. An
                // amount of 3 gives three copies of a single random permanent item.
                CreateRandomPermItemRewards(rewardAmount);
            }

            if (theEvent.rewards[i].theType == NightRewardTypes.RandomDrinkItem)
            {
                // Here the length of awardedItems sets how many random drinks are drawn. Their
                // contents are ignored, and each drink is repeated rewardAmount times.
                CreateRandomDrinkRewards(rewardAmount, theEvent.rewards[i].awardedItems.Length);
            }

            if (theEvent.rewards[i].theType == NightRewardTypes.RandomUseItem)
            {
                CreateRandomFoodRewards(rewardAmount, theEvent.rewards[i].awardedItems.Length);
            }
        }

        for (int i = 0; i < theEvent.yes1RewardsA.Length; i++)
        {
            int rewardAmount = Random.Range(theEvent.yes1RewardsA[i].rewardMin, theEvent.yes1RewardsA[i].rewardMax);

            if (theEvent.yes1RewardsA[i].theType == NightRewardTypes.RandomPermItem)
            {
                CreateRandomPermItemRewards(rewardAmount);
            }

            if (theEvent.yes1RewardsA[i].theType == NightRewardTypes.RandomDrinkItem)
            {
                CreateRandomDrinkRewards(rewardAmount, theEvent.yes1RewardsA[i].awardedItems.Length);
            }

            if (theEvent.yes1RewardsA[i].theType == NightRewardTypes.RandomUseItem)
            {
                CreateRandomFoodRewards(rewardAmount, theEvent.yes1RewardsA[i].awardedItems.Length);
            }
        }

        for (int i = 0; i < theEvent.yes1RewardsB.Length; i++)
        {
            int rewardAmount = Random.Range(theEvent.yes1RewardsB[i].rewardMin, theEvent.yes1RewardsB[i].rewardMax);

            if (theEvent.yes1RewardsB[i].theType == NightRewardTypes.RandomPermItem)
            {
                CreateRandomPermItemRewards(rewardAmount);
            }

            if (theEvent.yes1RewardsB[i].theType == NightRewardTypes.RandomDrinkItem)
            {
                CreateRandomDrinkRewards(rewardAmount, theEvent.yes1RewardsB[i].awardedItems.Length);
            }

            if (theEvent.yes1RewardsB[i].theType == NightRewardTypes.RandomUseItem)
            {
                CreateRandomFoodRewards(rewardAmount, theEvent.yes1RewardsB[i].awardedItems.Length);
            }
        }

        for (int i = 0; i < theEvent.noRewards.Length; i++)
        {
            int rewardAmount = Random.Range(theEvent.noRewards[i].rewardMin, theEvent.noRewards[i].rewardMax);

            if (theEvent.noRewards[i].theType == NightRewardTypes.RandomPermItem)
            {
                CreateRandomPermItemRewards(rewardAmount);
            }

            if (theEvent.noRewards[i].theType == NightRewardTypes.RandomDrinkItem)
            {
                CreateRandomDrinkRewards(rewardAmount, theEvent.noRewards[i].awardedItems.Length);
            }

            if (theEvent.noRewards[i].theType == NightRewardTypes.RandomUseItem)
            {
                CreateRandomFoodRewards(rewardAmount, theEvent.noRewards[i].awardedItems.Length);
            }
        }

        return theEvent;
    }

    /// <summary>
    /// Fills NightEvent.instance.randomRewardItems with numberOfItemTypes random food picks, each
    /// repeated numberOfItems times. Arguments of (2, 3) give six entries: three picks, twice each.
    /// Picks may repeat, and a zero for either argument leaves the list empty.
    /// </summary>
    public void CreateRandomFoodRewards(int numberOfItems = 1, int numberOfItemTypes = 1)
    {
        NightEvent.instance.randomRewardItems.Clear();

        for (int i = 0; i < numberOfItemTypes; i++)
        {
            ITEM_TYPES theItem = InventoryManager.instance.GetRandomFoodReward();

            for (int j = 0; j < numberOfItems; j++)
            {
                NightEvent.instance.randomRewardItems.Add(theItem);
            }
        }
    }

    /// <summary>
    /// This follows the same pattern and uses the same shared list as the food version, so calling
    /// one after the other discards the first result.
    /// </summary>
    public void CreateRandomDrinkRewards(int numberOfItems = 1, int numberOfItemTypes = 1)
    {
        NightEvent.instance.randomRewardItems.Clear();

        for (int i = 0; i < numberOfItemTypes; i++)
        {
            ITEM_TYPES theItem = InventoryManager.instance.GetRandomDrinkReward();

            for (int j = 0; j < numberOfItems; j++)
            {
                NightEvent.instance.randomRewardItems.Add(theItem);
            }
        }
    }

    /// <summary>
    /// The permanent-item pool uses the same clear-and-fill pattern. HandleReward's RandomPermItem
    /// case adds one unit per list entry.
    /// </summary>
    public void CreateRandomPermItemRewards(int numberOfItems = 1, int numberOfItemTypes = 1)
    {
        NightEvent.instance.randomRewardItems.Clear();

        for (int i = 0; i < numberOfItemTypes; i++)
        {
            ITEM_TYPES theItem = InventoryManager.instance.GetRandomItemReward();

            for (int j = 0; j < numberOfItems; j++)
            {
                NightEvent.instance.randomRewardItems.Add(theItem);
            }
        }
    }

    /// <summary>
    /// Applies every reward in the branch chosen by id, and falls back to the default rewards for
    /// an unmatched id. For each reward, an amount is rolled, adjusted by a fixed chain of
    /// modifiers, then dispatched by type. Later modifiers see earlier changes, and the mugging
    /// step replaces the amount outright.
    /// </summary>
    public void HandleReward(NightEventObject theNightEvent, NIGHTREWARDID id)
    {
        NightEventReward[] theRewards = theNightEvent.rewards;

        switch (id)
        {
            case NIGHTREWARDID.DEFAULT: theRewards = theNightEvent.rewards; break;
            case NIGHTREWARDID.YES1A: theRewards = theNightEvent.yes1RewardsA; break;
            case NIGHTREWARDID.YES1B: theRewards = theNightEvent.yes1RewardsB; break;
            case NIGHTREWARDID.YES2: theRewards = theNightEvent.yes2Rewards; break;
            case NIGHTREWARDID.NO: theRewards = theNightEvent.noRewards; break;
        }

        foreach (NightEventReward theReward in theRewards)
        {
            // This is an integer roll with an exclusive maximum, widened to float so the mugging
            // formula's fractional loss fits later.
            float rewardAmount = Random.Range(theReward.rewardMin, theReward.rewardMax);

            // This only worsens cash losses, for example −3 becomes −5.
            if (MaladyManager.instance.HasMalady(MaladyTypes.NEED_TO_FORGET) && theReward.theType == NightRewardTypes.Cash && rewardAmount < 0)
            {
                rewardAmount -= 2;
            }

            //If mugged and they have a wallet, don't go under 5
            int walletMinAmount = Random.Range(5, 10);
            // For mugging events, a wallet holder with cash above the floor never drops below it.
            // Example: cash 12, amount −10 and floor 7 raise the amount to −5. This step runs for
            // every reward type of a mugging event, not only cash.
            if (theNightEvent.isMuggingEvent && InventoryManager.instance.GetItemCount(ITEM_TYPES.WALLET) > 0 && Tramp.cashAmount > walletMinAmount) //Has a wallet
            {
                while (Tramp.cashAmount + rewardAmount < walletMinAmount)
                {
                    rewardAmount += 1;
                }
            }

            // STOIC pulls cash changes toward zero: +3 becomes +2 and −5 becomes −3. Amounts from
            // −2 to +1 are unchanged.
            if (GameManager.theGameManager.HasPerk(GameManager.thePerks.STOIC) && theReward.theType == NightRewardTypes.Cash)
            {
                if (rewardAmount > 1)
                    rewardAmount -= 1;
                if (rewardAmount < -2)
                    rewardAmount += 2;
            }

            // This applies only to entries that are pure losses, with rewardMax below zero. They
            // lose one more after day 20 and another after day 40.
            if (theReward.theType == NightRewardTypes.Cash && theReward.rewardMax < 0)
            {
                if (GameManager.theGameManager.dayCount > 20)
                    rewardAmount -= 1;

                if (GameManager.theGameManager.dayCount > 40)
                    rewardAmount -= 1;
            }

            // A mugging's cash loss replaces everything computed so far: −(55% of cash + 10..18).
            // Example: cash 40 and a roll of 12 give −34. A wallet floor of 15 then raises that to
            // −25, leaving exactly 15.
            if (theNightEvent.isMuggingEvent && theReward.theType == NightRewardTypes.Cash) //mugging
            {
                rewardAmount = -1 * (Tramp.cashAmount * 0.55f + Random.Range(10, 19));

                walletMinAmount = Random.Range(10, 20);
                if (InventoryManager.instance.GetItemCount(ITEM_TYPES.WALLET) > 0 && Tramp.cashAmount > walletMinAmount) //Has a wallet
                {
                    while (Tramp.cashAmount + rewardAmount < walletMinAmount)
                    {
                        rewardAmount += 1;
                    }
                }

            }

            // This applies only to gains. Random.value above 0.7 adds 1 about 30% of the time.
            if (theReward.theType == NightRewardTypes.Cash && rewardAmount > 0f && GameManager.theGameManager.HasPerk(GameManager.thePerks.PEACEFUL_SLEEPER) == true)
            {
                if (Random.value > 0.7f)
                    rewardAmount += 1;
            }
            

            // The integer casts below truncate toward zero, so −2.5 becomes −2 for happiness,
            // hunger, hygiene and the similar stats.
            switch (theReward.theType)
            {
                case NightRewardTypes.Warming: Tramp.theTramp.SetWarmed(); break;
                case NightRewardTypes.Cash: Tramp.theTramp.giveCash(rewardAmount); break;
                case NightRewardTypes.Happiness: Tramp.theTramp.changeHappiness((int)rewardAmount); break;
                case NightRewardTypes.Crime: Tramp.theTramp.changeCrime(rewardAmount); break;
                case NightRewardTypes.HomelessRep: Tramp.theTramp.changeReputation(rewardAmount); break;
                case NightRewardTypes.Hunger: Tramp.theTramp.changeHunger((int)rewardAmount); break;
                case NightRewardTypes.Hygiene: Tramp.theTramp.changeHygiene((int)rewardAmount); break;
                case NightRewardTypes.Dog_hunger: Tramp.theTramp.changeDogHunger((int)rewardAmount); break;

                case NightRewardTypes.AddictionCounselling:
                    {
                        GameManager.theGameManager.addictionCounsellingActive = true;
                        break;
                    }

                // Sets sickDays back to 0 so the illness counts from this night even if the tramp
                // was already sick.
                case NightRewardTypes.Sick:
                    {
                        Tramp.theTramp.isSick = true;
                        Tramp.theTramp.sickDays = 0;

                        Popup.thePopup.ShowPopup(Popup.POPUP_TYPES.SICK);
                        break;
                    }

                // The perk-point cases roll a fresh amount and ignore rewardAmount and its
                // modifiers.
                case NightRewardTypes.StreetPerkPoints:
                    {
                        PerkManager.instance.IncreaseStreet(Random.Range(theReward.rewardMin, theReward.rewardMax));
                        break;
                    }

                case NightRewardTypes.SurvivalPerkPoints:
                    {
                        PerkManager.instance.IncreaseSurvival(Random.Range(theReward.rewardMin, theReward.rewardMax));
                        break;
                    }

                case NightRewardTypes.CrimePerkPoints:
                    {
                        PerkManager.instance.IncreaseCrime(Random.Range(theReward.rewardMin, theReward.rewardMax));
                        break;
                    }

                // The malady comes from the event, not from this reward entry.
                case NightRewardTypes.Malady:
                    {

                        MaladyManager.instance.AddMalady(theNightEvent.maladyReward);
                        break;
                    }

                // When both bounds are negative, each listed item is removed with a count rolled
                // from the negated bounds. Otherwise each item is added with its own roll. The
                // scratchcard counter goes up once per listed entry, not per unit.
                case NightRewardTypes.Item:
                    {
                        ITEM_TYPES[] rewardItems = theReward.awardedItems;

                        for (int i = 0; i < rewardItems.Length; i++)
                        {
                            if (theReward.rewardMax < 0 && theReward.rewardMin < 0)
                            {
                                InventoryManager.instance.RemoveItemFromInventory(rewardItems[i], Random.Range(-theReward.rewardMin, -theReward.rewardMax));
                            }
                            else
                            {
                                if (rewardItems[i] == ITEM_TYPES.SCRATCHCARD)
                                {
                                    GameManager.theGameManager.foundScratchcardCount++;
                                }

                                InventoryManager.instance.AddItemToInventory(rewardItems[i], Random.Range(theReward.rewardMin, theReward.rewardMax));
                            }
                        }
                        break;
                    }
                case NightRewardTypes.MaggiePromiseMade: StoryManager.instance.promisedMaggieNoAlc = true; break;
                // The promise counts as fulfilled only if it has not already been marked broken.
                case NightRewardTypes.JoeConvincedNoAlc: StoryManager.instance.joeAddicted = false;
                    if (!StoryManager.instance.brokenPromiseMaggie) { StoryManager.instance.fulfilledPromiseMaggie = true; }
                    break;
                case NightRewardTypes.BuskingPerkPoints:
                    {
                        // Unlike the other perk cases, busking uses the modified amount, truncated
                        // to an integer.
                        PerkManager.instance.IncreaseBusking((int)rewardAmount);
                        break;
                    }
                // This relies on ChooseEvent having filled the shared list for this event.
                // Duplicate entries give one unit each.
                case NightRewardTypes.RandomPermItem:
                    {
                        for (int i = 0; i < NightEvent.instance.randomRewardItems.Count; i++)
                        {
                            ITEM_TYPES theReward1 = NightEvent.instance.randomRewardItems[i];
                            InventoryManager.instance.AddItemToInventory(theReward1, 1);
                        }
                        break;
                    }


                // Both bounds must be positive to grant the dog. Any other setting removes it.
                case NightRewardTypes.GetDog:
                    if (theReward.rewardMax > 0 && theReward.rewardMin > 0)
                    {
                        GameManager.theGameManager.ActivateDog();
                    }
                    else
                    {
                        GameManager.theGameManager.DeactivateDog();
                    }

                    break;
                case NightRewardTypes.HadDrugs: GameManager.theGameManager.DoDrugs(); break;

                // This case ignores the pre-rolled list and draws rewardMax fresh random drinks,
                // one unit each.
                case NightRewardTypes.RandomDrinkItem:
                    {
                        for (int i = 0; i < theReward.rewardMax; i++)
                        {
                            ITEM_TYPES theReward1 = InventoryManager.instance.GetRandomDrinkReward();
                            InventoryManager.instance.AddItemToInventory(theReward1, 1);
                        }
                        break;
                    }
                // Each pre-rolled entry gets its own count roll, so an item listed twice is added
                // twice with independent counts.
                case NightRewardTypes.RandomUseItem:
                    {
                        for (int i = 0; i < NightEvent.instance.randomRewardItems.Count; i++)
                        {
                            ITEM_TYPES theReward1 = NightEvent.instance.randomRewardItems[i];
                            InventoryManager.instance.AddItemToInventory(theReward1, Random.Range(theReward.rewardMin, theReward.rewardMax));
                        }
                        break;
                    }
                // Up to three permanent items can be taken, and a BEER result skips that removal.
                // A second theft needs more than 12 permanent items and a 6-in-10 roll. A third
                // needs more than 16 and a 5-in-10 roll. Each count is rechecked after earlier
                // removals.
                case NightRewardTypes.RemoveRandomPerm:
                    {
                        ITEM_TYPES theReward1 = InventoryManager.instance.GetRandomPermItemFromInventory();
                        if (theReward1 != ITEM_TYPES.BEER) //is type not beer
                        {
                            InventoryManager.instance.RemoveItemFromInventory(theReward1, 1);
                            Popup.thePopup.ShowPopup(Popup.POPUP_TYPES.ITEM_LOST, "Something was stolen in the night...", InventoryManager.instance.GetSpriteForItem(theReward1));
                        }

                        if (InventoryManager.instance.GetPermItemCount() > 12 && Random.Range(0, 10) < 6)
                        {
                            theReward1 = InventoryManager.instance.GetRandomPermItemFromInventory();
                            if (theReward1 != ITEM_TYPES.BEER) //is type not beer
                            {
                                InventoryManager.instance.RemoveItemFromInventory(theReward1, 1);
                                Popup.thePopup.ShowPopup(Popup.POPUP_TYPES.ITEM_LOST, "Something was stolen in the night...", InventoryManager.instance.GetSpriteForItem(theReward1));
                            }
                        }

                        if (InventoryManager.instance.GetPermItemCount() > 16 && Random.Range(0, 10) > 4)
                        {
                            theReward1 = InventoryManager.instance.GetRandomPermItemFromInventory();
                            if (theReward1 != ITEM_TYPES.BEER) //is type not beer
                            {
                                InventoryManager.instance.RemoveItemFromInventory(theReward1, 1);
                                Popup.thePopup.ShowPopup(Popup.POPUP_TYPES.ITEM_LOST, "Something was stolen in the night...", InventoryManager.instance.GetSpriteForItem(theReward1));
                            }
                        }
                        break;
                    }
                case NightRewardTypes.HadASmoke: GameManager.theGameManager.HaveASmoke(); break;

                // This does nothing without food. Each removal takes 1–3 random food items, since
                // the upper bound is exclusive, and an infestation level above 1 adds a second
                // removal.
                case NightRewardTypes.Pest:
                    {
                        if (InventoryManager.instance.HasFood())
                        {
                            if (GovEvent.instance.GetEventLevel(GovEvent.TYPE.PEST_INFEST) > 1)
                            {
                                InventoryManager.instance.RemoveRandomFood(Random.Range(1, 4));
                            }

                            InventoryManager.instance.RemoveRandomFood(Random.Range(1, 4));
                            Popup.thePopup.ShowPopup(Popup.POPUP_TYPES.PEST);
                        }
                        break;
                    }
                case NightRewardTypes.HadADrink: GameManager.theGameManager.HaveADrink(); break;
                // Every perk in the reward's list is awarded, including perks already held if they
                // are listed.
                case NightRewardTypes.Perk:
                    {
                        foreach (GameManager.thePerks thePerk in theReward.awardedPerk)
                        {
                            GameManager.theGameManager.AwardPerk(thePerk);
                        }
                        break;
                    }
                case NightRewardTypes.BillMet: StoryManager.instance.metBill = true; break;
                case NightRewardTypes.MaggieMet: StoryManager.instance.metMaggie = true; break;
                case NightRewardTypes.JoeMet: StoryManager.instance.metJoe = true; break;
                // These standing cases check StoryManager first and do nothing if it is missing.
                case NightRewardTypes.Maggie_standing: if (StoryManager.instance) { StoryManager.instance.ChangeStanding(TRAMP_TYPES.MAGGIE, (int)rewardAmount); } break;
                case NightRewardTypes.Joe_standing: if (StoryManager.instance) { StoryManager.instance.ChangeStanding(TRAMP_TYPES.JOE, (int)rewardAmount); } break;
                case NightRewardTypes.Bill_standing: if (StoryManager.instance) { StoryManager.instance.ChangeStanding(TRAMP_TYPES.BILL, (int)rewardAmount); } break;
                case NightRewardTypes.SentToBuilding:
                    {
                        // The x position defaults to a random shelter building and is replaced by
                        // BusManager's target when a BusManager exists. Only x changes, so y and z
                        // stay put.
                        float buildingPosX = GameManager.theGameManager.shelterBuildings[Random.Range(0, GameManager.theGameManager.shelterBuildings.Count)].transform.position.x;
                        if (BusManager.instance) { buildingPosX = BusManager.instance.GetTargetBuildingPosition(theNightEvent.sendToBuilding).x; }

                        // Sending the tramp to the shelter also warms them and sets the shelter
                        // flag that later checks read.
                        if(theNightEvent.sendToBuilding == BusManager.destinations.SHELTER)
                        {
                            Tramp.theTramp.SetWarmed();
                            Tramp.theTramp.isInShelter = true;
                        }

                        Tramp.theTramp.transform.position = new Vector3(buildingPosX, Tramp.theTramp.transform.position.y, Tramp.theTramp.transform.position.z);

                        // Moving the tramp ends any bench state so it does not persist at the new
                        // spot.
                        if (Tramp.theTramp.isOnBench) { Tramp.theTramp.StopBench(); }
                        break;
                    }
                case NightRewardTypes.ResidencyLost: GameManager.theGameManager.LoseResidency(); break;
                case NightRewardTypes.ResidencyProgress: GameManager.theGameManager.residencyDayCount += (int)rewardAmount; break;

                // Negative bounds dirty the clothes and add two days since the last wash.
                // Otherwise the clothes are cleaned, the day count resets to 0, or to −1 with a
                // spare top, and hygiene gets +100.
                case NightRewardTypes.Laundry:
                    {
                        if (theReward.rewardMin < 0 && theReward.rewardMax < 0)
                        {
                            MaladyManager.instance.AddMalady(MaladyTypes.DIRTY_CLOTHES);
                            GameManager.theGameManager.daysSinceLastClothingWash += 2;
                        }
                        else
                        {
                            MaladyManager.instance.RemoveMalady(MaladyTypes.DIRTY_CLOTHES);
                            GameManager.theGameManager.daysSinceLastClothingWash = 0;

                            if (InventoryManager.instance.GetItemCount(ITEM_TYPES.SPARE_TOP) > 0)
                            {
                                GameManager.theGameManager.daysSinceLastClothingWash--;
                            }

                            Tramp.theTramp.changeHygiene(100);
                        }
                        break;
                    }
            }
        }
    }

    /// <summary>
    /// Turns each requirement into a number, with 1 or 0 for yes/no checks, and compares it with
    /// CheckAmount, leaving the loop at the first failed comparison. After that come fixed flags
    /// and random vetoes, which can only clear usable. Because of those rolls, two calls for the
    /// same event can disagree.
    /// </summary>
    public bool IsEventUsable(NightEventObject theNightEvent)
    {
        bool usable = true;

        if (theNightEvent.theRequirements != null)
        {
            for (int k = 0; k < theNightEvent.theRequirements.Length; k++)
            {
                // The value defaults to 0, so a yes/no requirement that is not met compares as 0.
                // For example, IsRaining EqualTo 0 passes on a dry night.
                float requirementAmount = 0;

                if (theNightEvent.theRequirements[k].theRequirement == NightEventRequirements.REQUIREMENTS.UNKNOWN)
                {
                    usable = false;
                    continue;
                }

                switch (theNightEvent.theRequirements[k].theRequirement)
                {
                    case NightEventRequirements.REQUIREMENTS.Happiness: requirementAmount = Tramp.theTramp.happiness; break;
                    case NightEventRequirements.REQUIREMENTS.Hunger: requirementAmount = Tramp.theTramp.hunger; break;
                    case NightEventRequirements.REQUIREMENTS.Hygiene: requirementAmount = GameManager.theGameManager.hygiene; break;
                    case NightEventRequirements.REQUIREMENTS.HasDog: requirementAmount = GameManager.theGameManager.hasDog; break;
                    case NightEventRequirements.REQUIREMENTS.Cash: requirementAmount = Tramp.cashAmount; break;
                    case NightEventRequirements.REQUIREMENTS.IsSick: { if (Tramp.theTramp.isSick) { requirementAmount = 1; } break; }
                    case NightEventRequirements.REQUIREMENTS.Reputation: requirementAmount = Tramp.theTramp.homelessReputation; break;
                    case NightEventRequirements.REQUIREMENTS.IsRaining: { if (TimeManager.isRaining) { requirementAmount = 1; } break; }
                    case NightEventRequirements.REQUIREMENTS.IsWinter: { if (GameManager.theGameManager.isWinter) { requirementAmount = 1; } break; }
                    case NightEventRequirements.REQUIREMENTS.HasDrunkToday: { if (Tramp.theTramp.hasDrunkToday) { requirementAmount = 1; } break; }
                    case NightEventRequirements.REQUIREMENTS.HasSmokedToday: { if (Tramp.theTramp.hasSmokedToday) { requirementAmount = 1; } break; }
                    case NightEventRequirements.REQUIREMENTS.IsAddictedToDrink: { if (MaladyManager.instance.HasMalady(MaladyTypes.ALC_ADDICT)) { requirementAmount = 1; } break; }
                    case NightEventRequirements.REQUIREMENTS.IsAddictedToSmoke: { if (MaladyManager.instance.HasMalady(MaladyTypes.CIG_ADDICT)) { requirementAmount = 1; } break; }
                    case NightEventRequirements.REQUIREMENTS.ClassRequired: { if (ProgressionManager.instance.currentCharacterClass == theNightEvent.theRequirements[k].theRequiredClass) { requirementAmount = 1; } break; }
                    case NightEventRequirements.REQUIREMENTS.Crime: requirementAmount = Tramp.theTramp.crimeLevel; break;
                    case NightEventRequirements.REQUIREMENTS.HasJob: { if (Tramp.hasJob) { requirementAmount = 1; } break; }
                    case NightEventRequirements.REQUIREMENTS.HasPerk: { if (GameManager.theGameManager.HasPerk(theNightEvent.theRequirements[k].perkToCheck)) { requirementAmount = 1; } break; }
                    case NightEventRequirements.REQUIREMENTS.MaggieRelationshipLevel: requirementAmount = (int)StoryManager.instance.maggieRelationshipStatus; break;
                    case NightEventRequirements.REQUIREMENTS.JoeRelationshipLevel: requirementAmount = (int)StoryManager.instance.joeRelationshipStatus; break;
                    case NightEventRequirements.REQUIREMENTS.BillRelationshipLevel: requirementAmount = (int)StoryManager.instance.billRelationshipStatus; break;
                    case NightEventRequirements.REQUIREMENTS.FoodCount: requirementAmount = InventoryManager.instance.GetFoodCount(); break;
                    case NightEventRequirements.REQUIREMENTS.HasItem: if (InventoryManager.instance.GetItemCount(theNightEvent.theRequirements[k].itemToCheck) > 0) requirementAmount = 1; break;
                    // Yields 1 if any inventory entry is permanent. The inner break only leaves
                    // the for loop, and the case's own break ends the switch.
                    case NightEventRequirements.REQUIREMENTS.HasItemForTrade: { for(int z = 0; z < InventoryManager.instance.theInventory.Count; z++) { if (InventoryManager.instance.theInventory[z].isPermanent) { requirementAmount = 1; break; } } break; }
                    case NightEventRequirements.REQUIREMENTS.MetBill: if (StoryManager.instance.metBill) { requirementAmount = 1; } break;
                    case NightEventRequirements.REQUIREMENTS.MetMaggie: if (StoryManager.instance.metMaggie) { requirementAmount = 1; } break;
                    case NightEventRequirements.REQUIREMENTS.MetJoe: if (StoryManager.instance.metJoe) { requirementAmount = 1; } break;
                    case NightEventRequirements.REQUIREMENTS.DayCount: requirementAmount = GameManager.theGameManager.dayCount; break;
                    case NightEventRequirements.REQUIREMENTS.PermItemCount: requirementAmount = InventoryManager.instance.GetPermItemCount(); break;
                    case NightEventRequirements.REQUIREMENTS.MaggiePromiseBroken: if (StoryManager.instance.brokenPromiseMaggie) { requirementAmount = 1; } break;
                    case NightEventRequirements.REQUIREMENTS.JoeAddicted: if (StoryManager.instance.joeAddicted) { requirementAmount = 1; } break;
                    case NightEventRequirements.REQUIREMENTS.MaggiePromiseFulfilled: if (StoryManager.instance.fulfilledPromiseMaggie) { requirementAmount = 1; } break;
                    // This requirement reads hasStolenToday.
                    case NightEventRequirements.REQUIREMENTS.IsLayingLow: if (GameManager.theGameManager.hasStolenToday) { requirementAmount = 1; } break;
                    case NightEventRequirements.REQUIREMENTS.HasResidency: if (GameManager.theGameManager.hasResidency) { requirementAmount = 1; } break;

                    case NightEventRequirements.REQUIREMENTS.BeggingPerkCount: requirementAmount = PerkManager.instance.beggingPerkTotal; break;
                    case NightEventRequirements.REQUIREMENTS.StreetPerkCount: requirementAmount = PerkManager.instance.streetPerkTotal; break;
                    case NightEventRequirements.REQUIREMENTS.SurvivalPerkCount: requirementAmount = PerkManager.instance.survivalPerkTotal; break;
                    case NightEventRequirements.REQUIREMENTS.CrimePerkCount: requirementAmount = PerkManager.instance.crimePerkTotal; break;
                    case NightEventRequirements.REQUIREMENTS.ScavengingPerkCount: requirementAmount = PerkManager.instance.scavengingPerkTotal; break;
                    case NightEventRequirements.REQUIREMENTS.BuskingPerkCount: requirementAmount = PerkManager.instance.buskingPerkTotal; break;
                    case NightEventRequirements.REQUIREMENTS.WorkStudyPerkCount: requirementAmount = PerkManager.instance.workStudyPerkTotal; break;
                    case NightEventRequirements.REQUIREMENTS.isSubClass: { if (StoryManager.instance.currentSubClass == theNightEvent.theRequirements[k].theSubclass) { requirementAmount = 1; } break; }
                    case NightEventRequirements.REQUIREMENTS.AddictedToBliss: { if (MaladyManager.instance.HasMalady(MaladyTypes.DRUGS_ADDICT)) { requirementAmount = 1; } break; }
                }



                // Each requirement overwrites the previous result, so only the check just made
                // decides whether the loop breaks.
                usable = CheckAmount(requirementAmount, theNightEvent.theRequirements[k]);

                // An IsWinter requirement fails on any day when daysSinceLastWinterChange is below
                // 1, whatever its comparison says.
                if (theNightEvent.theRequirements[k].theRequirement == NightEventRequirements.REQUIREMENTS.IsWinter && GameManager.theGameManager.daysSinceLastWinterChange < 1)
                {
                    usable = false;
                }

                if (!usable)
                {
                    break;
                }

                if (theNightEvent.theRequirements[k].theRequirement == NightEventRequirements.REQUIREMENTS.HasPerk)
                {
                    if (GameManager.theGameManager.HasPerk(theNightEvent.theRequirements[k].perkToCheck))
                    {
                        usable = false;
                    }
                }
            }
        }

        // A gender restriction applies only when requiresGender is set.
        if (theNightEvent.requiresGender == true)
        {
            if (ProgressionManager.instance.currentGender != theNightEvent.requiredGender)
            {
                usable = false;
            }
        }

        // These two checks make the women's shelter an opt-in and an opt-out location for each
        // event.
        if (theNightEvent.onlyShowInWomenShelter == true && Tramp.theTramp.isInWomenShelter == false)
            usable = false;

        if (theNightEvent.canShowInWomenShelter == false && Tramp.theTramp.isInWomenShelter == true)
            usable = false;

        if (theNightEvent.indoorsOnly == true && Tramp.theTramp.isInShelter == false)
            usable = false;

        if (theNightEvent.outdoorsOnly == true && Tramp.theTramp.isInShelter == true)
            usable = false;


        // BAD events outdoors can be vetoed by a tent (71–99, 29 in 100) or a sleeping bag (91–99,
        // 9 in 100). The two rolls are independent.
        if (!Tramp.theTramp.isInShelter && theNightEvent.theType == NightEventTypes.BAD) //Out on street
        {
            if (InventoryManager.instance.GetItemCount(ITEM_TYPES.TENT) > 0 && Random.Range(0, 100) > 70)
            {
                usable = false;
            }
            if (InventoryManager.instance.GetItemCount(ITEM_TYPES.SLEEPINGBAG) > 0 && Random.Range(0, 100) > 90)
            {
                usable = false;
            }
        }

        //Multiple Events in a row protection
        if (previousNightEvents.Count > 2)
        {
            // These streak checks run only once the history has at least 3 entries. A SAFE event
            // never follows a SAFE event, and a BAD event after two BADs is vetoed 65% of the
            // time.
            if (theNightEvent.theType == NightEventTypes.SAFE && previousNightEvents[previousNightEvents.Count - 1].theType == NightEventTypes.SAFE)
            {
                usable = false;
            }

            if (theNightEvent.theType == NightEventTypes.BAD &&
                previousNightEvents.Count > 1 &&
                previousNightEvents[previousNightEvents.Count - 1].theType == NightEventTypes.BAD &&
                previousNightEvents[previousNightEvents.Count - 2].theType == NightEventTypes.BAD)
            {
                if (Random.Range(0, 100) < 65) //Chance of being fine....
                {
                    usable = false;
                }
            }
        }

        //Happy/Crappy Events...
        if (Tramp.theTramp.happiness > 88f && theNightEvent.theType == NightEventTypes.SAFE)
        {
            // Very happy tramps lose SAFE events 70% of the time.
            if (Random.Range(0, 100) < 70)
            {
                usable = false;
            }
        }
        else if (Tramp.theTramp.happiness > 65f && theNightEvent.theType == NightEventTypes.SAFE)
        {
            // For happiness above 65 up to 88, SAFE events are vetoed 27% of the time.
            if (Random.Range(0, 100) < 27)
            {
                usable = false;
            }
        }
        else if (theNightEvent.theType == NightEventTypes.SAFE)
        {
            // For happiness from 40 up to 65, SAFE events are vetoed 10% of the time. Below 40
            // there is no veto here.
            if (Random.Range(0, 100) < 10 && Tramp.theTramp.happiness >= 40f)
            {
                usable = false;
            }
        }

        //Happiness below 20%
        if (Tramp.theTramp.happiness < 20f && theNightEvent.theType == NightEventTypes.BAD)
        {
            // Happiness below 20 spares the tramp a BAD event 24% of the time.
            if (Random.Range(0, 100) < 24) //Chance of being fine....
            {
                usable = false;
            }
        }


        // High reality levels cut SAFE events by 35% on top of the happiness checks.
        if (ProgressionManager.instance.currentRealityLevel > 8 && theNightEvent.theType == NightEventTypes.SAFE)
        {
            if (Random.Range(0, 100) < 35)
            {
                usable = false;
            }
        }

        // No SAFE events before day 2, so early nights draw from the other types.
        if (GameManager.theGameManager.dayCount < 2 && theNightEvent.theType == NightEventTypes.SAFE)
        {
            usable = false;
        }

        // OUSTED drops about 9% of SAFE shelter events and about 15% of BAD street events.
        if (GameManager.theGameManager.HasPerk(GameManager.thePerks.OUSTED))
        {
            if (Tramp.theTramp.isInShelter && theNightEvent.theType == NightEventTypes.SAFE)
            {
                if (Random.value > 0.91f)
                    usable = false;
            }

            if (!Tramp.theTramp.isInShelter && theNightEvent.theType == NightEventTypes.BAD)
            {
                if (Random.value > 0.85f)
                    usable = false;
            }
        }

        return usable;
    }

    /// <summary>
    /// EqualTo uses exact float equality. A condition not covered by the switch returns false.
    /// </summary>
    bool CheckAmount(float theAmount, NightEventRequirements theRequirement)
    {
        switch (theRequirement.theCondition)
        {
            case NightEventRequirements.CONDITIONS.EqualTo: if (theAmount == theRequirement.theAmount) { return true; } break;
            case NightEventRequirements.CONDITIONS.GreaterThan: if (theAmount > theRequirement.theAmount) { return true; } break;
            case NightEventRequirements.CONDITIONS.LessThan: if (theAmount < theRequirement.theAmount) { return true; } break;
        }
        return false;
    }

    /// <summary>
    /// Writes a 1 or 0 for each event under "PrevEvents" plus the event's name. Writes happen only
    /// when the history has entries, and each key is written once per history entry with the same
    /// value. Order is not saved.
    /// </summary>
    public void SavePreviousEvents()
    {
        for (int i = 0; i < allNightEvents.Length; i++)
        {
            for (int j = 0; j < previousNightEvents.Count; j++)
            {
                if (previousNightEvents.Contains(allNightEvents[i]))
                {
                    PlayerPrefs.SetInt("PrevEvents" + allNightEvents[i].name, 1);
                }
                else
                {
                    PlayerPrefs.SetInt("PrevEvents" + allNightEvents[i].name, 0);
                }
            }
        }

    }

    /// <summary>
    /// Rebuilds the history in allNightEvents order, not in the order the events happened. The cap
    /// of 15 then removes whichever saved events come first in that array.
    /// </summary>
    public void LoadPreviousEvents()
    {
        for (int i = 0; i < allNightEvents.Length; i++)
        {
            if (PlayerPrefs.GetInt("PrevEvents" + allNightEvents[i].name, 0) == 1)
            {
                previousNightEvents.Add(allNightEvents[i]);
            }
        }

        while (previousNightEvents.Count > 15)
        {
            previousNightEvents.RemoveAt(0);
        }

    }
}
