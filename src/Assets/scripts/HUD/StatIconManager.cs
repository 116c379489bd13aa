/*
 * Drives a row of fourteen HUD status icons from the player's current condition, polling game
 * state through a coroutine that waits 0.75 seconds and then starts a fresh copy of itself at the
 * end of each pass. Each pass may first raise a one-time cold-weather popup. It then hides any
 * visible icon whose condition no longer holds, and fills the lowest free slot with at most one
 * new icon chosen by a fixed priority order. Slots after that free slot are hidden, so visible
 * icons stay packed from stat1 onward. The public *Done flags stop individual icon types from
 * being added, and the static instance exposes the component once Start has run.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Must sit on an active GameObject for polling to work. StartCoroutine and WaitForSeconds are
/// MonoBehaviour facilities, and deactivating the GameObject stops the running coroutine; nothing
/// in this class starts it again afterwards.
/// </summary>
public class StatIconManager : MonoBehaviour
{
    /// <summary>
    /// Static handle to this manager. It is set in Start rather than Awake, so it stays null for
    /// any caller that reads it before this component's first frame. A second StatIconManager in
    /// the scene would overwrite it when its own Start runs.
    /// </summary>
    public static StatIconManager instance;
    /// <summary>
    /// The fourteen slot references, assigned in the Inspector. Their numeric order is the order
    /// the code fills: stat1 is always tried first and stat14 last. Every one must be assigned,
    /// because Start calls Hide on each and the add phase calls Hide and ShowIcon on them by name,
    /// so a missing slot throws a NullReferenceException.
    /// </summary>
    public StatIcon stat1;
    public StatIcon stat2;
    public StatIcon stat3;
    public StatIcon stat4;
    public StatIcon stat5;
    public StatIcon stat6;
    public StatIcon stat7;
    public StatIcon stat8;
    public StatIcon stat9;
    public StatIcon stat10;
    public StatIcon stat11;
    public StatIcon stat12;
    public StatIcon stat13;
    public StatIcon stat14;
    /// <summary>
    /// Per-type suppression switches. While one is true, the add phase skips that type and falls
    /// through to the next type in priority order. The removal phase ignores them, so an icon that
    /// is already showing stays until its own condition clears even if its flag is then set. This
    /// class only reads them.
    /// </summary>
    public bool hungerDone;
    public bool sickDone;
    public bool exposedDone;
    public bool rainDone;
    public bool drunkDone;
    public bool dogHungerDone;
    public bool begWarningDone;
    public bool deoDone;
    public bool layingLowDone;
    public bool badHygieneDone;
    public bool coffeeDone;
    public bool sanitizerDone;
    public bool warmedDone;
    public bool illNegateDone;
    public bool illPreventDone;
    public bool brainDrainDone;
    public bool libraryDone;
    /// <summary>
    /// Covers both the MANIC and DEPRESSIVE types; setting it blocks either bipolar icon from being
    /// added.
    /// </summary>
    public bool bipolarDone;
    public bool pepDrinkDone;
    public bool periodDone;
    /// <summary>
    /// The same fourteen slots in array form, with index 0 holding stat1. Only Start and the
    /// removal loop walk this array; the add phase uses the named fields directly, so the two must
    /// stay in the same order.
    /// </summary>
    private StatIcon[] theIcons;

    /// <summary>
    /// Builds the slot array, hides every slot so the HUD starts empty, and begins polling. The
    /// first pass waits before reading anything, so game state is first read about 0.75 seconds
    /// after this Start.
    /// </summary>
    void Start()
    {
        instance = this;
        // The size 14 must match the number of stat fields. The explicit assignments below bind
        // index i to stat(i+1), which the removal loop relies on to cover every slot.
        theIcons = new StatIcon[14];
        theIcons[0] = stat1;
        theIcons[1] = stat2;
        theIcons[2] = stat3;
        theIcons[3] = stat4;
        theIcons[4] = stat5;
        theIcons[5] = stat6;
        theIcons[6] = stat7;
        theIcons[7] = stat8;
        theIcons[8] = stat9;
        theIcons[9] = stat10;
        theIcons[10] = stat11;
        theIcons[11] = stat12;
        theIcons[12] = stat13;
        theIcons[13] = stat14;

        // Hiding every slot before polling starts means the first add pass finds stat1 free and
        // fills from the front.
        foreach (StatIcon icon in theIcons)
        {
            icon.Hide();
        }
        // Started by method name as a string, so renaming CheckStatsAndUpdate without also
        // changing this string and the matching call at the end of the coroutine leaves the loop
        // never running. The string form also means StopCoroutine with the same name can stop it.
        StartCoroutine("CheckStatsAndUpdate");
    }

    /// <summary>
    /// One polling pass. It waits, derives thresholds from inventory and maladies, may raise the
    /// cold popup, hides stale icons, adds at most one icon, and then starts a fresh copy of
    /// itself. The cycle therefore repeats roughly every 0.75 seconds as a chain of short
    /// coroutines rather than one long loop. All thresholds are recomputed each pass, so picking up
    /// or losing a bookmark, umbrella or bandana takes effect on the next pass. Tramp.theTramp,
    /// GameManager.theGameManager and the other static managers are read without null checks, so
    /// they must exist once the wait ends.
    /// </summary>
    IEnumerator CheckStatsAndUpdate()
    {
        // A new WaitForSeconds is made on every pass because each pass is a separate coroutine.
        // The wait comes first, so all state below is read after the delay, not when the pass was
        // started.
        WaitForSeconds waiter = new WaitForSeconds(0.75f);
        yield return waiter;
        // Number of days without study that BRAIN_DRAIN tolerates. The add check uses strictly
        // greater-than and the removal check uses less-or-equal. The base is 2; a bookmark sets it
        // to 3 and ADHD then subtracts 1. Nothing gives 2, bookmark only gives 3, ADHD only gives
        // 1, and both give 2. With a threshold of 2, daysSincelastStudy 3 shows the icon and 2
        // hides it.
        int daysBeforeBrainDrain = 2;

        if (InventoryManager.instance.GetItemCount(ITEM_TYPES.BOOKMARK) > 0)
        {
            // Assigned rather than added to, so holding several bookmarks still gives 3.
            daysBeforeBrainDrain = 3;
        }
        if (MaladyManager.instance.HasMalady(MaladyTypes.ADHD))
        {
            // Runs after the bookmark step, so ADHD lowers whichever base was chosen by one.
            daysBeforeBrainDrain -= 1;
        }
        // Read once per pass and shared by the RAIN removal check and every RAIN add check. Any
        // count above zero counts as holding an umbrella.
        bool hasUmbrella = InventoryManager.instance.GetItemCount(ITEM_TYPES.UMBRELLA) > 0;

        // Police warning count at which BEGGING_WARNING appears: 3, or 4 with a bandana. With 3
        // warnings and no bandana the icon shows. A showing icon is hidden again when the count
        // falls below the limit, or when a bandana is picked up while the count is still exactly
        // 3.
        int maxWarnings = 3;
        if (InventoryManager.instance.GetItemCount(ITEM_TYPES.BANDANA) > 0)
        {
            maxWarnings = 4;
        }

        //Check for a one-time message about cold windy weather.
        if(!GameManager.theGameManager.hasShownColdWarning && GameManager.theGameManager.isWinter && !Tramp.theTramp.isWarmed)
        {
            // The flag is set before the popup is raised, so no later pass raises it again. The
            // check needs winter and the player not warmed at the moment of the pass, and it has
            // nothing to do with the icon slots.
            GameManager.theGameManager.hasShownColdWarning = true;
            // Only the popup type selects the message here; the text argument is string.Empty and
            // the remaining arguments are fixed values.
            Popup.thePopup.ShowPopup(Popup.POPUP_TYPES.COLD_WARNING, string.Empty, null, PERK_TYPES.BEGGING, 0);
        }

        //check all the visible icons and remove any that are no longer needed 
        foreach (StatIcon icon in theIcons)
        {
            // Only visible icons are examined. Each branch tests the icon's type against the
            // opposite of the condition that adds it, so a type stays up while its add condition
            // still holds. The *Done flags play no part here. Because of the else-if chain, at
            // most one branch runs for each icon.
            if (icon.isShowing == true)
            {
                // HUNGRY is added only when hunger is exactly 0 and is hidden once hunger rises
                // above 0.
                if (icon.thisType == StatIcon.STAT_TYPE.HUNGRY && Tramp.theTramp.hunger > 0)
                {
                    icon.Hide();
                }
                else if (icon.thisType == StatIcon.STAT_TYPE.SICK && !Tramp.theTramp.isSick)
                {
                    // Hidden on the first pass in which isSick is false.
                    icon.Hide();
                }
                else if (icon.thisType == StatIcon.STAT_TYPE.RAIN)
                {
                    // The rain warning is hidden when rain stops, when an umbrella is held, or
                    // while the player is in a toilet, bar, library or shelter. The train is not
                    // on this list, unlike in the EXPOSED check, so a RAIN icon stays up while on
                    // the train if it is still raining.
                    if (!TimeManager.isRaining || hasUmbrella || Tramp.theTramp.isInToilet || Tramp.theTramp.isInBar || Tramp.theTramp.isInLibrary || Tramp.theTramp.isInShelter)
                    {
                        icon.Hide();
                    }
                    else
                    {
                        // Keeps the icon visible and moves straight on to the next slot in the
                        // loop.
                        continue;//don't remove this warning.
                    }
                }
                else if (icon.thisType == StatIcon.STAT_TYPE.DRUNK && !Tramp.theTramp.isDrunk)
                {
                    // Tied directly to isDrunk; it clears on the first pass after the flag turns
                    // false.
                    icon.Hide();
                }
                else if (icon.thisType == StatIcon.STAT_TYPE.DOG_HUNGRY && (Tramp.theTramp.dogHunger >= 30 || !GameManager.theGameManager.HasPerk(GameManager.thePerks.DOG)))
                {
                    // Dog hunger uses 30 as its line: the icon is shown below 30 and hidden at 30
                    // or more. It is also hidden when the DOG perk is gone, so losing the perk
                    // clears the icon even while dog hunger is still low.
                    icon.Hide();
                }
                else if (icon.thisType == StatIcon.STAT_TYPE.BEGGING_WARNING && Tramp.theTramp.policeWarningCount < maxWarnings)
                {
                    // Compares against the maxWarnings computed for this pass, so the bandana
                    // bonus applies to removal as well as to adding.
                    icon.Hide();
                }
                else if (icon.thisType == StatIcon.STAT_TYPE.DEO && !Tramp.hasDeoderant)
                {
                    // Reads hasDeoderant from the Tramp type itself rather than through theTramp,
                    // the same way the add checks do.
                    icon.Hide();
                }
                else if (icon.thisType == StatIcon.STAT_TYPE.LAY_LOW && !GameManager.theGameManager.hasStolenToday)
                {
                    // Driven by the per-day hasStolenToday flag on GameManager; the icon stays
                    // while that flag is true.
                    icon.Hide();
                }
                else if (icon.thisType == StatIcon.STAT_TYPE.BAD_HYGIENE && Tramp.theTramp.hygiene >= 20)
                {
                    // Hygiene uses 20 as its line. An icon added at 19 is hidden once hygiene
                    // reaches 20.
                    icon.Hide();
                }
                else if (icon.thisType == StatIcon.STAT_TYPE.COFFEE && !Tramp.theTramp.drankCoffeeToday)
                {
                    // Driven by the per-day drankCoffeeToday flag; the icon lasts as long as that
                    // flag stays true.
                    icon.Hide();
                }
                else if (icon.thisType == StatIcon.STAT_TYPE.SANITIZER && Tramp.theTramp.sanitizerCountRemaining < 1)
                {
                    // Shown while at least one sanitizer use remains and hidden once the count is
                    // 0 or below.
                    icon.Hide();
                }
                else if (icon.thisType == StatIcon.STAT_TYPE.WARMED && !Tramp.theTramp.isWarmed)
                {
                    // Follows isWarmed. The same flag also hides EXPOSED and blocks the cold
                    // popup, so warming up swaps one icon for the other over the next passes.
                    icon.Hide();
                }
                else if (icon.thisType == StatIcon.STAT_TYPE.ILL_PREVENT && !Tramp.theTramp.takenPills)
                {
                    // ILL_PREVENT is paired with takenPills and ILL_NEGATE with takenVitamins, and
                    // the add phase uses the same pairing.
                    icon.Hide();
                }
                else if (icon.thisType == StatIcon.STAT_TYPE.ILL_NEGATE && !Tramp.theTramp.takenVitamins)
                {
                    // Hidden once takenVitamins is false.
                    icon.Hide();
                }
                else if (icon.thisType == StatIcon.STAT_TYPE.BRAIN_DRAIN && (GameManager.theGameManager.daysSincelastStudy <= daysBeforeBrainDrain || Tramp.theTramp.study <= 0.0f))
                {
                    // Hidden when the days since the last study are back at or under the
                    // threshold, or when study is 0 or less. With a threshold of 3 from a
                    // bookmark, daysSincelastStudy 3 hides it, while 4 keeps it unless study has
                    // dropped to 0.
                    icon.Hide();
                }
                else if (icon.thisType == StatIcon.STAT_TYPE.EXPOSED && (!GameManager.theGameManager.isWinter || Tramp.theTramp.isWarmed || Tramp.theTramp.isInToilet || Tramp.theTramp.isInBar || Tramp.theTramp.isInLibrary || Tramp.theTramp.isInTrain || Tramp.theTramp.isInShelter))
                {
                    // Exposure is hidden outside winter, once warmed, or in any sheltered place.
                    // Here the train counts as shelter alongside the toilet, bar, library and
                    // shelter.
                    icon.Hide();
                }
                else if (icon.thisType == StatIcon.STAT_TYPE.LIBRARY_BOOK && LibraryMenu.instance.currentBookEffect == BOOK_EFFECTS.NONE)
                {
                    // Hidden once the current book effect has gone back to NONE.
                    icon.Hide();
                }
                else if (icon.thisType == StatIcon.STAT_TYPE.MANIC && !Tramp.theTramp.isManic)
                {
                    // MANIC and DEPRESSIVE are the two states of the single isManic flag. MANIC
                    // clears when isManic turns false and DEPRESSIVE clears when it turns true. A
                    // mood swing therefore removes the old icon in this loop, and the add phase
                    // can put up the other one. Neither removal check looks at the BI_POLAR
                    // malady.
                    icon.Hide();
                }
                else if (icon.thisType == StatIcon.STAT_TYPE.DEPRESSIVE && Tramp.theTramp.isManic)
                {
                    // The mirror of the MANIC check: a depressive icon goes away as soon as
                    // isManic is true.
                    icon.Hide();
                }
                else if (icon.thisType == StatIcon.STAT_TYPE.PEP_DRINK && GameManager.theGameManager.pepDrinkDays < 1)
                {
                    // Lasts while pepDrinkDays is at least 1; at 0 or below the icon is hidden.
                    icon.Hide();
                }
                else if (icon.thisType == StatIcon.STAT_TYPE.PERIOD && !GameManager.theGameManager.periodNeedsHandling)
                {
                    // Hidden once periodNeedsHandling is false.
                    icon.Hide();
                }
            }
        }

        // Read once after the removal loop and shared by every slot block below. The MANIC and
        // DEPRESSIVE add checks need it; the removal checks above do not use it.
        bool hasBipolar = MaladyManager.instance.HasMalady(MaladyTypes.BI_POLAR);

        //then check for icons that need to be added for each one that is not shown.
        if (!stat1.isShowing)
        {
            // The slot blocks form an else-if chain, so only the first free slot is handled on
            // this pass. Here that slot is stat1, and every later slot is hidden before a type is
            // chosen, because no icon may stay visible after an empty slot. Icons dropped this way
            // can come back on later passes, one per pass, if their conditions still hold.
            stat2.Hide();
            stat3.Hide();
            stat4.Hide();
            stat5.Hide();
            stat6.Hide();
            stat7.Hide();
            stat8.Hide();
            stat9.Hide();
            stat10.Hide();
            stat11.Hide();
            stat12.Hide();
            stat13.Hide();
            stat14.Hide();
            // The priority chain repeated in all fourteen slot blocks. Types are tried in this
            // order: hungry, sick, rain, drunk, dog hungry, begging warning, deodorant, bad
            // hygiene, lay low, coffee, sanitizer, warmed, ill prevent, ill negate, brain drain,
            // exposed, library book, manic, depressive, pep drink, period. The first type whose
            // condition holds and whose *Done flag is false takes the slot. If none qualifies, the
            // slot stays empty until a later pass.
            if (Tramp.theTramp.hunger == 0 && !hungerDone)
            {
                stat1.ShowIcon(StatIcon.STAT_TYPE.HUNGRY);
            }
            else if (Tramp.theTramp.isSick && !sickDone)
            {
                stat1.ShowIcon(StatIcon.STAT_TYPE.SICK);
            }
            else if (TimeManager.isRaining && hasUmbrella == false && !rainDone && !Tramp.theTramp.isInToilet && !Tramp.theTramp.isInBar && !Tramp.theTramp.isInLibrary && !Tramp.theTramp.isInShelter)
            {
                // Uses the same shelter list as the RAIN removal check, so an icon added here is
                // not removed on the next pass while conditions are unchanged.
                stat1.ShowIcon(StatIcon.STAT_TYPE.RAIN);
            }
            else if (Tramp.theTramp.isDrunk && !drunkDone)
            {
                stat1.ShowIcon(StatIcon.STAT_TYPE.DRUNK);
            }
            else if (Tramp.theTramp.dogHunger < 30 && !dogHungerDone && GameManager.theGameManager.HasPerk(GameManager.thePerks.DOG))
            {
                // Needs the DOG perk as well as dog hunger under 30. With the perk, dogHunger 29
                // qualifies and 30 does not.
                stat1.ShowIcon(StatIcon.STAT_TYPE.DOG_HUNGRY);
            }
            else if (Tramp.theTramp.policeWarningCount >= maxWarnings && !begWarningDone)
            {
                stat1.ShowIcon(StatIcon.STAT_TYPE.BEGGING_WARNING);
            }
            else if (Tramp.hasDeoderant && !deoDone)
            {
                stat1.ShowIcon(StatIcon.STAT_TYPE.DEO);
            }
            else if (Tramp.theTramp.hygiene < 20 && !badHygieneDone)
            {
                stat1.ShowIcon(StatIcon.STAT_TYPE.BAD_HYGIENE);
            }
            else if (GameManager.theGameManager.hasStolenToday && !layingLowDone)
            {
                stat1.ShowIcon(StatIcon.STAT_TYPE.LAY_LOW);
            }
            else if (Tramp.theTramp.drankCoffeeToday && !coffeeDone)
            {
                stat1.ShowIcon(StatIcon.STAT_TYPE.COFFEE);
            }
            else if (Tramp.theTramp.sanitizerCountRemaining > 0 && !sanitizerDone)
            {
                stat1.ShowIcon(StatIcon.STAT_TYPE.SANITIZER);
            }
            else if (Tramp.theTramp.isWarmed && !warmedDone)
            {
                stat1.ShowIcon(StatIcon.STAT_TYPE.WARMED);
            }
            else if (Tramp.theTramp.takenPills && !illPreventDone)
            {
                stat1.ShowIcon(StatIcon.STAT_TYPE.ILL_PREVENT);
            }
            else if (Tramp.theTramp.takenVitamins && !illNegateDone)
            {
                stat1.ShowIcon(StatIcon.STAT_TYPE.ILL_NEGATE);
            }
            else if (GameManager.theGameManager.daysSincelastStudy > daysBeforeBrainDrain && Tramp.theTramp.study > 0.0f && !brainDrainDone)
            {
                stat1.ShowIcon(StatIcon.STAT_TYPE.BRAIN_DRAIN);
            }
            else if (GameManager.theGameManager.isWinter && !Tramp.theTramp.isWarmed && !exposedDone && !Tramp.theTramp.isInToilet && !Tramp.theTramp.isInBar && !Tramp.theTramp.isInLibrary && !Tramp.theTramp.isInShelter && !Tramp.theTramp.isInTrain)
            {
                stat1.ShowIcon(StatIcon.STAT_TYPE.EXPOSED);
            }
            else if (LibraryMenu.instance != null && LibraryMenu.instance.currentBookEffect != BOOK_EFFECTS.NONE && !libraryDone)
            {
                // The null check on LibraryMenu.instance comes first, and the short-circuit &&
                // means currentBookEffect is never read when there is no library menu.
                stat1.ShowIcon(StatIcon.STAT_TYPE.LIBRARY_BOOK);
            }
            else if(hasBipolar && Tramp.theTramp.isManic && !bipolarDone)
            {
                // Both bipolar branches need the BI_POLAR malady and share bipolarDone. isManic
                // picks which of the two icons is shown.
                stat1.ShowIcon(StatIcon.STAT_TYPE.MANIC);
            }
            else if (hasBipolar && !Tramp.theTramp.isManic && !bipolarDone)
            {
                stat1.ShowIcon(StatIcon.STAT_TYPE.DEPRESSIVE);
            }
            else if (GameManager.theGameManager.pepDrinkDays > 0 & !pepDrinkDone)
            {
                // Uses the non-short-circuit &, so both operands are always evaluated; with two
                // bools the result is the same as with &&.
                stat1.ShowIcon(StatIcon.STAT_TYPE.PEP_DRINK);
            }
            else if (GameManager.theGameManager.periodNeedsHandling & !periodDone)
            {
                stat1.ShowIcon(StatIcon.STAT_TYPE.PERIOD);
            }
        }
        else if (!stat2.isShowing)
        {
            // Reached only when stat1 is showing and stat2 is free. Slots 3 to 14 are hidden, so
            // after this pass at most stat1 and stat2 are visible. For example, with stat1, stat2
            // and stat3 showing, if removal hides stat2, this block also hides stat3 and then
            // chooses one type for stat2.
            stat3.Hide();
            stat4.Hide();
            stat5.Hide();
            stat6.Hide();
            stat7.Hide();
            stat8.Hide();
            stat9.Hide();
            stat10.Hide();
            stat11.Hide();
            stat12.Hide();
            stat13.Hide();
            stat14.Hide();
            if (Tramp.theTramp.hunger == 0 && !hungerDone)
            {
                stat2.ShowIcon(StatIcon.STAT_TYPE.HUNGRY);
            }
            else if (Tramp.theTramp.isSick && !sickDone)
            {
                stat2.ShowIcon(StatIcon.STAT_TYPE.SICK);
            }
            else if (TimeManager.isRaining && hasUmbrella == false && !rainDone && !Tramp.theTramp.isInToilet && !Tramp.theTramp.isInBar && !Tramp.theTramp.isInLibrary && !Tramp.theTramp.isInShelter)
            {
                stat2.ShowIcon(StatIcon.STAT_TYPE.RAIN);
            }
            else if (Tramp.theTramp.isDrunk && !drunkDone)
            {
                stat2.ShowIcon(StatIcon.STAT_TYPE.DRUNK);
            }
            else if (Tramp.theTramp.dogHunger < 30 && !dogHungerDone && GameManager.theGameManager.HasPerk(GameManager.thePerks.DOG))
            {
                // Dog hunger is the fifth type tried. Any of hunger, sickness, rain or drunkenness
                // that qualifies takes this slot first.
                stat2.ShowIcon(StatIcon.STAT_TYPE.DOG_HUNGRY);
            }
            else if (Tramp.theTramp.policeWarningCount >= maxWarnings && !begWarningDone)
            {
                stat2.ShowIcon(StatIcon.STAT_TYPE.BEGGING_WARNING);
            }
            else if (Tramp.hasDeoderant && !deoDone)
            {
                stat2.ShowIcon(StatIcon.STAT_TYPE.DEO);
            }
            else if (Tramp.theTramp.hygiene < 20 && !badHygieneDone)
            {
                stat2.ShowIcon(StatIcon.STAT_TYPE.BAD_HYGIENE);
            }
            else if (GameManager.theGameManager.hasStolenToday && !layingLowDone)
            {
                stat2.ShowIcon(StatIcon.STAT_TYPE.LAY_LOW);
            }
            else if (Tramp.theTramp.drankCoffeeToday && !coffeeDone)
            {
                stat2.ShowIcon(StatIcon.STAT_TYPE.COFFEE);
            }
            else if (Tramp.theTramp.sanitizerCountRemaining > 0 && !sanitizerDone)
            {
                stat2.ShowIcon(StatIcon.STAT_TYPE.SANITIZER);
            }
            else if (Tramp.theTramp.isWarmed && !warmedDone)
            {
                stat2.ShowIcon(StatIcon.STAT_TYPE.WARMED);
            }
            else if (Tramp.theTramp.takenPills && !illPreventDone)
            {
                stat2.ShowIcon(StatIcon.STAT_TYPE.ILL_PREVENT);
            }
            else if (Tramp.theTramp.takenVitamins && !illNegateDone)
            {
                stat2.ShowIcon(StatIcon.STAT_TYPE.ILL_NEGATE);
            }
            else if (GameManager.theGameManager.daysSincelastStudy > daysBeforeBrainDrain && Tramp.theTramp.study > 0.0f && !brainDrainDone)
            {
                stat2.ShowIcon(StatIcon.STAT_TYPE.BRAIN_DRAIN);
            }
            else if (GameManager.theGameManager.isWinter && !Tramp.theTramp.isWarmed && !exposedDone && !Tramp.theTramp.isInToilet && !Tramp.theTramp.isInBar && !Tramp.theTramp.isInLibrary && !Tramp.theTramp.isInShelter && !Tramp.theTramp.isInTrain)
            {
                stat2.ShowIcon(StatIcon.STAT_TYPE.EXPOSED);
            }
            else if (LibraryMenu.instance != null && LibraryMenu.instance.currentBookEffect != BOOK_EFFECTS.NONE && !libraryDone)
            {
                stat2.ShowIcon(StatIcon.STAT_TYPE.LIBRARY_BOOK);
            }
            else if (hasBipolar && Tramp.theTramp.isManic && !bipolarDone)
            {
                stat2.ShowIcon(StatIcon.STAT_TYPE.MANIC);
            }
            else if (hasBipolar && !Tramp.theTramp.isManic && !bipolarDone)
            {
                stat2.ShowIcon(StatIcon.STAT_TYPE.DEPRESSIVE);
            }
            else if (GameManager.theGameManager.pepDrinkDays > 0 & !pepDrinkDone)
            {
                stat2.ShowIcon(StatIcon.STAT_TYPE.PEP_DRINK);
            }
            else if (GameManager.theGameManager.periodNeedsHandling & !periodDone)
            {
                stat2.ShowIcon(StatIcon.STAT_TYPE.PERIOD);
            }
        }
        else if (!stat3.isShowing)
        {
            // Third slot. It is reached only when stat1 and stat2 are both showing; slots 4 to 14
            // are cleared first.
            stat4.Hide();
            stat5.Hide();
            stat6.Hide();
            stat7.Hide();
            stat8.Hide();
            stat9.Hide();
            stat10.Hide();
            stat11.Hide();
            stat12.Hide();
            stat13.Hide();
            stat14.Hide();
            if (Tramp.theTramp.hunger == 0 && !hungerDone)
            {
                stat3.ShowIcon(StatIcon.STAT_TYPE.HUNGRY);
            }
            else if (Tramp.theTramp.isSick && !sickDone)
            {
                stat3.ShowIcon(StatIcon.STAT_TYPE.SICK);
            }
            else if (TimeManager.isRaining && hasUmbrella == false && !rainDone && !Tramp.theTramp.isInToilet && !Tramp.theTramp.isInBar && !Tramp.theTramp.isInLibrary && !Tramp.theTramp.isInShelter)
            {
                stat3.ShowIcon(StatIcon.STAT_TYPE.RAIN);
            }
            else if (Tramp.theTramp.isDrunk && !drunkDone)
            {
                stat3.ShowIcon(StatIcon.STAT_TYPE.DRUNK);
            }
            else if (Tramp.theTramp.dogHunger < 30 && !dogHungerDone && GameManager.theGameManager.HasPerk(GameManager.thePerks.DOG))
            {
                stat3.ShowIcon(StatIcon.STAT_TYPE.DOG_HUNGRY);
            }
            else if (Tramp.theTramp.policeWarningCount >= maxWarnings && !begWarningDone)
            {
                // With maxWarnings at 3, a count of 3 qualifies here. With a bandana the same
                // count does not, and this check fails until the fourth warning.
                stat3.ShowIcon(StatIcon.STAT_TYPE.BEGGING_WARNING);
            }
            else if (Tramp.hasDeoderant && !deoDone)
            {
                stat3.ShowIcon(StatIcon.STAT_TYPE.DEO);
            }
            else if (Tramp.theTramp.hygiene < 20 && !badHygieneDone)
            {
                stat3.ShowIcon(StatIcon.STAT_TYPE.BAD_HYGIENE);
            }
            else if (GameManager.theGameManager.hasStolenToday && !layingLowDone)
            {
                stat3.ShowIcon(StatIcon.STAT_TYPE.LAY_LOW);
            }
            else if (Tramp.theTramp.drankCoffeeToday && !coffeeDone)
            {
                stat3.ShowIcon(StatIcon.STAT_TYPE.COFFEE);
            }
            else if (Tramp.theTramp.sanitizerCountRemaining > 0 && !sanitizerDone)
            {
                stat3.ShowIcon(StatIcon.STAT_TYPE.SANITIZER);
            }
            else if (Tramp.theTramp.isWarmed && !warmedDone)
            {
                stat3.ShowIcon(StatIcon.STAT_TYPE.WARMED);
            }
            else if (Tramp.theTramp.takenPills && !illPreventDone)
            {
                stat3.ShowIcon(StatIcon.STAT_TYPE.ILL_PREVENT);
            }
            else if (Tramp.theTramp.takenVitamins && !illNegateDone)
            {
                stat3.ShowIcon(StatIcon.STAT_TYPE.ILL_NEGATE);
            }
            else if (GameManager.theGameManager.daysSincelastStudy > daysBeforeBrainDrain && Tramp.theTramp.study > 0.0f && !brainDrainDone)
            {
                stat3.ShowIcon(StatIcon.STAT_TYPE.BRAIN_DRAIN);
            }
            else if (GameManager.theGameManager.isWinter && !Tramp.theTramp.isWarmed && !exposedDone && !Tramp.theTramp.isInToilet && !Tramp.theTramp.isInBar && !Tramp.theTramp.isInLibrary && !Tramp.theTramp.isInShelter && !Tramp.theTramp.isInTrain)
            {
                stat3.ShowIcon(StatIcon.STAT_TYPE.EXPOSED);
            }
            else if (LibraryMenu.instance != null && LibraryMenu.instance.currentBookEffect != BOOK_EFFECTS.NONE && !libraryDone)
            {
                stat3.ShowIcon(StatIcon.STAT_TYPE.LIBRARY_BOOK);
            }
            else if (hasBipolar && Tramp.theTramp.isManic && !bipolarDone)
            {
                stat3.ShowIcon(StatIcon.STAT_TYPE.MANIC);
            }
            else if (hasBipolar && !Tramp.theTramp.isManic && !bipolarDone)
            {
                stat3.ShowIcon(StatIcon.STAT_TYPE.DEPRESSIVE);
            }
            else if (GameManager.theGameManager.pepDrinkDays > 0 & !pepDrinkDone)
            {
                stat3.ShowIcon(StatIcon.STAT_TYPE.PEP_DRINK);
            }
            else if (GameManager.theGameManager.periodNeedsHandling & !periodDone)
            {
                stat3.ShowIcon(StatIcon.STAT_TYPE.PERIOD);
            }
        }
        else if (!stat4.isShowing)
        {
            // Fourth slot. Slots 5 to 14 are hidden, so this pass can leave at most four icons on
            // screen.
            stat5.Hide();
            stat6.Hide();
            stat7.Hide();
            stat8.Hide();
            stat9.Hide();
            stat10.Hide();
            stat11.Hide();
            stat12.Hide();
            stat13.Hide();
            stat14.Hide();
            if (Tramp.theTramp.hunger == 0 && !hungerDone)
            {
                stat4.ShowIcon(StatIcon.STAT_TYPE.HUNGRY);
            }
            else if (Tramp.theTramp.isSick && !sickDone)
            {
                stat4.ShowIcon(StatIcon.STAT_TYPE.SICK);
            }
            else if (TimeManager.isRaining && hasUmbrella == false && !rainDone && !Tramp.theTramp.isInToilet && !Tramp.theTramp.isInBar && !Tramp.theTramp.isInLibrary && !Tramp.theTramp.isInShelter)
            {
                stat4.ShowIcon(StatIcon.STAT_TYPE.RAIN);
            }
            else if (Tramp.theTramp.isDrunk && !drunkDone)
            {
                stat4.ShowIcon(StatIcon.STAT_TYPE.DRUNK);
            }
            else if (Tramp.theTramp.dogHunger < 30 && !dogHungerDone && GameManager.theGameManager.HasPerk(GameManager.thePerks.DOG))
            {
                stat4.ShowIcon(StatIcon.STAT_TYPE.DOG_HUNGRY);
            }
            else if (Tramp.theTramp.policeWarningCount >= maxWarnings && !begWarningDone)
            {
                stat4.ShowIcon(StatIcon.STAT_TYPE.BEGGING_WARNING);
            }
            else if (Tramp.hasDeoderant && !deoDone)
            {
                stat4.ShowIcon(StatIcon.STAT_TYPE.DEO);
            }
            else if (Tramp.theTramp.hygiene < 20 && !badHygieneDone)
            {
                // Bad hygiene is tried before lay low, although the removal loop checks them in
                // the other order. Because removal tests each icon's own type, that order does not
                // change which icons are removed.
                stat4.ShowIcon(StatIcon.STAT_TYPE.BAD_HYGIENE);
            }
            else if (GameManager.theGameManager.hasStolenToday && !layingLowDone)
            {
                stat4.ShowIcon(StatIcon.STAT_TYPE.LAY_LOW);
            }
            else if (Tramp.theTramp.drankCoffeeToday && !coffeeDone)
            {
                stat4.ShowIcon(StatIcon.STAT_TYPE.COFFEE);
            }
            else if (Tramp.theTramp.sanitizerCountRemaining > 0 && !sanitizerDone)
            {
                stat4.ShowIcon(StatIcon.STAT_TYPE.SANITIZER);
            }
            else if (Tramp.theTramp.isWarmed && !warmedDone)
            {
                stat4.ShowIcon(StatIcon.STAT_TYPE.WARMED);
            }
            else if (Tramp.theTramp.takenPills && !illPreventDone)
            {
                stat4.ShowIcon(StatIcon.STAT_TYPE.ILL_PREVENT);
            }
            else if (Tramp.theTramp.takenVitamins && !illNegateDone)
            {
                stat4.ShowIcon(StatIcon.STAT_TYPE.ILL_NEGATE);
            }
            else if (GameManager.theGameManager.daysSincelastStudy > daysBeforeBrainDrain && Tramp.theTramp.study > 0.0f && !brainDrainDone)
            {
                stat4.ShowIcon(StatIcon.STAT_TYPE.BRAIN_DRAIN);
            }
            else if (GameManager.theGameManager.isWinter && !Tramp.theTramp.isWarmed && !exposedDone && !Tramp.theTramp.isInToilet && !Tramp.theTramp.isInBar && !Tramp.theTramp.isInLibrary && !Tramp.theTramp.isInShelter && !Tramp.theTramp.isInTrain)
            {
                stat4.ShowIcon(StatIcon.STAT_TYPE.EXPOSED);
            }
            else if (LibraryMenu.instance != null && LibraryMenu.instance.currentBookEffect != BOOK_EFFECTS.NONE && !libraryDone)
            {
                stat4.ShowIcon(StatIcon.STAT_TYPE.LIBRARY_BOOK);
            }
            else if (hasBipolar && Tramp.theTramp.isManic && !bipolarDone)
            {
                stat4.ShowIcon(StatIcon.STAT_TYPE.MANIC);
            }
            else if (hasBipolar && !Tramp.theTramp.isManic && !bipolarDone)
            {
                stat4.ShowIcon(StatIcon.STAT_TYPE.DEPRESSIVE);
            }
            else if (GameManager.theGameManager.pepDrinkDays > 0 & !pepDrinkDone)
            {
                stat4.ShowIcon(StatIcon.STAT_TYPE.PEP_DRINK);
            }
            else if (GameManager.theGameManager.periodNeedsHandling & !periodDone)
            {
                stat4.ShowIcon(StatIcon.STAT_TYPE.PERIOD);
            }
        }
        else if (!stat5.isShowing)
        {
            // Fifth slot. It is reached only when stats 1 to 4 are all showing, and every slot
            // from 6 to 14 is hidden.
            stat6.Hide();
            stat7.Hide();
            stat8.Hide();
            stat9.Hide();
            stat10.Hide();
            stat11.Hide();
            stat12.Hide();
            stat13.Hide();
            stat14.Hide();
            if (Tramp.theTramp.hunger == 0 && !hungerDone)
            {
                stat5.ShowIcon(StatIcon.STAT_TYPE.HUNGRY);
            }
            else if (Tramp.theTramp.isSick && !sickDone)
            {
                stat5.ShowIcon(StatIcon.STAT_TYPE.SICK);
            }
            else if (TimeManager.isRaining && hasUmbrella == false && !rainDone && !Tramp.theTramp.isInToilet && !Tramp.theTramp.isInBar && !Tramp.theTramp.isInLibrary && !Tramp.theTramp.isInShelter)
            {
                stat5.ShowIcon(StatIcon.STAT_TYPE.RAIN);
            }
            else if (Tramp.theTramp.isDrunk && !drunkDone)
            {
                stat5.ShowIcon(StatIcon.STAT_TYPE.DRUNK);
            }
            else if (Tramp.theTramp.dogHunger < 30 && !dogHungerDone && GameManager.theGameManager.HasPerk(GameManager.thePerks.DOG))
            {
                stat5.ShowIcon(StatIcon.STAT_TYPE.DOG_HUNGRY);
            }
            else if (Tramp.theTramp.policeWarningCount >= maxWarnings && !begWarningDone)
            {
                stat5.ShowIcon(StatIcon.STAT_TYPE.BEGGING_WARNING);
            }
            else if (Tramp.hasDeoderant && !deoDone)
            {
                stat5.ShowIcon(StatIcon.STAT_TYPE.DEO);
            }
            else if (Tramp.theTramp.hygiene < 20 && !badHygieneDone)
            {
                stat5.ShowIcon(StatIcon.STAT_TYPE.BAD_HYGIENE);
            }
            else if (GameManager.theGameManager.hasStolenToday && !layingLowDone)
            {
                stat5.ShowIcon(StatIcon.STAT_TYPE.LAY_LOW);
            }
            else if (Tramp.theTramp.drankCoffeeToday && !coffeeDone)
            {
                stat5.ShowIcon(StatIcon.STAT_TYPE.COFFEE);
            }
            else if (Tramp.theTramp.sanitizerCountRemaining > 0 && !sanitizerDone)
            {
                stat5.ShowIcon(StatIcon.STAT_TYPE.SANITIZER);
            }
            else if (Tramp.theTramp.isWarmed && !warmedDone)
            {
                stat5.ShowIcon(StatIcon.STAT_TYPE.WARMED);
            }
            else if (Tramp.theTramp.takenPills && !illPreventDone)
            {
                stat5.ShowIcon(StatIcon.STAT_TYPE.ILL_PREVENT);
            }
            else if (Tramp.theTramp.takenVitamins && !illNegateDone)
            {
                stat5.ShowIcon(StatIcon.STAT_TYPE.ILL_NEGATE);
            }
            else if (GameManager.theGameManager.daysSincelastStudy > daysBeforeBrainDrain && Tramp.theTramp.study > 0.0f && !brainDrainDone)
            {
                // With ADHD and no bookmark, the threshold is 1, so two days without study and a
                // positive study value qualify here.
                stat5.ShowIcon(StatIcon.STAT_TYPE.BRAIN_DRAIN);
            }
            else if (GameManager.theGameManager.isWinter && !Tramp.theTramp.isWarmed && !exposedDone && !Tramp.theTramp.isInToilet && !Tramp.theTramp.isInBar && !Tramp.theTramp.isInLibrary && !Tramp.theTramp.isInShelter && !Tramp.theTramp.isInTrain)
            {
                stat5.ShowIcon(StatIcon.STAT_TYPE.EXPOSED);
            }
            else if (LibraryMenu.instance != null && LibraryMenu.instance.currentBookEffect != BOOK_EFFECTS.NONE && !libraryDone)
            {
                stat5.ShowIcon(StatIcon.STAT_TYPE.LIBRARY_BOOK);
            }
            else if (hasBipolar && Tramp.theTramp.isManic && !bipolarDone)
            {
                stat5.ShowIcon(StatIcon.STAT_TYPE.MANIC);
            }
            else if (hasBipolar && !Tramp.theTramp.isManic && !bipolarDone)
            {
                stat5.ShowIcon(StatIcon.STAT_TYPE.DEPRESSIVE);
            }
            else if (GameManager.theGameManager.pepDrinkDays > 0 & !pepDrinkDone)
            {
                stat5.ShowIcon(StatIcon.STAT_TYPE.PEP_DRINK);
            }
            else if (GameManager.theGameManager.periodNeedsHandling & !periodDone)
            {
                stat5.ShowIcon(StatIcon.STAT_TYPE.PERIOD);
            }
        }
        else if (!stat6.isShowing)
        {
            // Sixth slot. Slots 7 to 14 are cleared before a type is chosen.
            stat7.Hide();
            stat8.Hide();
            stat9.Hide();
            stat10.Hide();
            stat11.Hide();
            stat12.Hide();
            stat13.Hide();
            stat14.Hide();
            if (Tramp.theTramp.hunger == 0 && !hungerDone)
            {
                stat6.ShowIcon(StatIcon.STAT_TYPE.HUNGRY);
            }
            else if (Tramp.theTramp.isSick && !sickDone)
            {
                stat6.ShowIcon(StatIcon.STAT_TYPE.SICK);
            }
            else if (TimeManager.isRaining && hasUmbrella == false && !rainDone && !Tramp.theTramp.isInToilet && !Tramp.theTramp.isInBar && !Tramp.theTramp.isInLibrary && !Tramp.theTramp.isInShelter)
            {
                stat6.ShowIcon(StatIcon.STAT_TYPE.RAIN);
            }
            else if (Tramp.theTramp.isDrunk && !drunkDone)
            {
                stat6.ShowIcon(StatIcon.STAT_TYPE.DRUNK);
            }
            else if (Tramp.theTramp.dogHunger < 30 && !dogHungerDone && GameManager.theGameManager.HasPerk(GameManager.thePerks.DOG))
            {
                stat6.ShowIcon(StatIcon.STAT_TYPE.DOG_HUNGRY);
            }
            else if (Tramp.theTramp.policeWarningCount >= maxWarnings && !begWarningDone)
            {
                stat6.ShowIcon(StatIcon.STAT_TYPE.BEGGING_WARNING);
            }
            else if (Tramp.hasDeoderant && !deoDone)
            {
                stat6.ShowIcon(StatIcon.STAT_TYPE.DEO);
            }
            else if (Tramp.theTramp.hygiene < 20 && !badHygieneDone)
            {
                stat6.ShowIcon(StatIcon.STAT_TYPE.BAD_HYGIENE);
            }
            else if (GameManager.theGameManager.hasStolenToday && !layingLowDone)
            {
                stat6.ShowIcon(StatIcon.STAT_TYPE.LAY_LOW);
            }
            else if (Tramp.theTramp.drankCoffeeToday && !coffeeDone)
            {
                stat6.ShowIcon(StatIcon.STAT_TYPE.COFFEE);
            }
            else if (Tramp.theTramp.sanitizerCountRemaining > 0 && !sanitizerDone)
            {
                stat6.ShowIcon(StatIcon.STAT_TYPE.SANITIZER);
            }
            else if (Tramp.theTramp.isWarmed && !warmedDone)
            {
                stat6.ShowIcon(StatIcon.STAT_TYPE.WARMED);
            }
            else if (Tramp.theTramp.takenPills && !illPreventDone)
            {
                stat6.ShowIcon(StatIcon.STAT_TYPE.ILL_PREVENT);
            }
            else if (Tramp.theTramp.takenVitamins && !illNegateDone)
            {
                stat6.ShowIcon(StatIcon.STAT_TYPE.ILL_NEGATE);
            }
            else if (GameManager.theGameManager.daysSincelastStudy > daysBeforeBrainDrain && Tramp.theTramp.study > 0.0f && !brainDrainDone)
            {
                stat6.ShowIcon(StatIcon.STAT_TYPE.BRAIN_DRAIN);
            }
            else if (GameManager.theGameManager.isWinter && !Tramp.theTramp.isWarmed && !exposedDone && !Tramp.theTramp.isInToilet && !Tramp.theTramp.isInBar && !Tramp.theTramp.isInLibrary && !Tramp.theTramp.isInShelter && !Tramp.theTramp.isInTrain)
            {
                // The exposure icon also needs the player to be outside every shelter, the train
                // included, which the one-time cold popup above does not check.
                stat6.ShowIcon(StatIcon.STAT_TYPE.EXPOSED);
            }
            else if (LibraryMenu.instance != null && LibraryMenu.instance.currentBookEffect != BOOK_EFFECTS.NONE && !libraryDone)
            {
                stat6.ShowIcon(StatIcon.STAT_TYPE.LIBRARY_BOOK);
            }
            else if (hasBipolar && Tramp.theTramp.isManic && !bipolarDone)
            {
                stat6.ShowIcon(StatIcon.STAT_TYPE.MANIC);
            }
            else if (hasBipolar && !Tramp.theTramp.isManic && !bipolarDone)
            {
                stat6.ShowIcon(StatIcon.STAT_TYPE.DEPRESSIVE);
            }
            else if (GameManager.theGameManager.pepDrinkDays > 0 & !pepDrinkDone)
            {
                stat6.ShowIcon(StatIcon.STAT_TYPE.PEP_DRINK);
            }
            else if (GameManager.theGameManager.periodNeedsHandling & !periodDone)
            {
                stat6.ShowIcon(StatIcon.STAT_TYPE.PERIOD);
            }
        }
        else if (!stat7.isShowing)
        {
            // Seventh slot. It is reached only when stats 1 to 6 are showing; slots 8 to 14 are
            // hidden.
            stat8.Hide();
            stat9.Hide();
            stat10.Hide();
            stat11.Hide();
            stat12.Hide();
            stat13.Hide();
            stat14.Hide();
            if (Tramp.theTramp.hunger == 0 && !hungerDone)
            {
                stat7.ShowIcon(StatIcon.STAT_TYPE.HUNGRY);
            }
            else if (Tramp.theTramp.isSick && !sickDone)
            {
                stat7.ShowIcon(StatIcon.STAT_TYPE.SICK);
            }
            else if (TimeManager.isRaining && hasUmbrella == false && !rainDone && !Tramp.theTramp.isInToilet && !Tramp.theTramp.isInBar && !Tramp.theTramp.isInLibrary && !Tramp.theTramp.isInShelter)
            {
                stat7.ShowIcon(StatIcon.STAT_TYPE.RAIN);
            }
            else if (Tramp.theTramp.isDrunk && !drunkDone)
            {
                stat7.ShowIcon(StatIcon.STAT_TYPE.DRUNK);
            }
            else if (Tramp.theTramp.dogHunger < 30 && !dogHungerDone && GameManager.theGameManager.HasPerk(GameManager.thePerks.DOG))
            {
                stat7.ShowIcon(StatIcon.STAT_TYPE.DOG_HUNGRY);
            }
            else if (Tramp.theTramp.policeWarningCount >= maxWarnings && !begWarningDone)
            {
                stat7.ShowIcon(StatIcon.STAT_TYPE.BEGGING_WARNING);
            }
            else if (Tramp.hasDeoderant && !deoDone)
            {
                stat7.ShowIcon(StatIcon.STAT_TYPE.DEO);
            }
            else if (Tramp.theTramp.hygiene < 20 && !badHygieneDone)
            {
                stat7.ShowIcon(StatIcon.STAT_TYPE.BAD_HYGIENE);
            }
            else if (GameManager.theGameManager.hasStolenToday && !layingLowDone)
            {
                stat7.ShowIcon(StatIcon.STAT_TYPE.LAY_LOW);
            }
            else if (Tramp.theTramp.drankCoffeeToday && !coffeeDone)
            {
                stat7.ShowIcon(StatIcon.STAT_TYPE.COFFEE);
            }
            else if (Tramp.theTramp.sanitizerCountRemaining > 0 && !sanitizerDone)
            {
                stat7.ShowIcon(StatIcon.STAT_TYPE.SANITIZER);
            }
            else if (Tramp.theTramp.isWarmed && !warmedDone)
            {
                stat7.ShowIcon(StatIcon.STAT_TYPE.WARMED);
            }
            else if (Tramp.theTramp.takenPills && !illPreventDone)
            {
                stat7.ShowIcon(StatIcon.STAT_TYPE.ILL_PREVENT);
            }
            else if (Tramp.theTramp.takenVitamins && !illNegateDone)
            {
                stat7.ShowIcon(StatIcon.STAT_TYPE.ILL_NEGATE);
            }
            else if (GameManager.theGameManager.daysSincelastStudy > daysBeforeBrainDrain && Tramp.theTramp.study > 0.0f && !brainDrainDone)
            {
                stat7.ShowIcon(StatIcon.STAT_TYPE.BRAIN_DRAIN);
            }
            else if (GameManager.theGameManager.isWinter && !Tramp.theTramp.isWarmed && !exposedDone && !Tramp.theTramp.isInToilet && !Tramp.theTramp.isInBar && !Tramp.theTramp.isInLibrary && !Tramp.theTramp.isInShelter && !Tramp.theTramp.isInTrain)
            {
                stat7.ShowIcon(StatIcon.STAT_TYPE.EXPOSED);
            }
            else if (LibraryMenu.instance != null && LibraryMenu.instance.currentBookEffect != BOOK_EFFECTS.NONE && !libraryDone)
            {
                stat7.ShowIcon(StatIcon.STAT_TYPE.LIBRARY_BOOK);
            }
            else if (hasBipolar && Tramp.theTramp.isManic && !bipolarDone)
            {
                // Because isManic is either true or false, a player with BI_POLAR and bipolarDone
                // false always passes one of the two bipolar checks. That holds only if no
                // higher-priority type took the slot first.
                stat7.ShowIcon(StatIcon.STAT_TYPE.MANIC);
            }
            else if (hasBipolar && !Tramp.theTramp.isManic && !bipolarDone)
            {
                stat7.ShowIcon(StatIcon.STAT_TYPE.DEPRESSIVE);
            }
            else if (GameManager.theGameManager.pepDrinkDays > 0 & !pepDrinkDone)
            {
                stat7.ShowIcon(StatIcon.STAT_TYPE.PEP_DRINK);
            }
            else if (GameManager.theGameManager.periodNeedsHandling & !periodDone)
            {
                stat7.ShowIcon(StatIcon.STAT_TYPE.PERIOD);
            }
        }
        else if (!stat8.isShowing)
        {
            // Eighth slot. The six slots after it are cleared first.
            stat9.Hide();
            stat10.Hide();
            stat11.Hide();
            stat12.Hide();
            stat13.Hide();
            stat14.Hide();
            if (Tramp.theTramp.hunger == 0 && !hungerDone)
            {
                stat8.ShowIcon(StatIcon.STAT_TYPE.HUNGRY);
            }
            else if (Tramp.theTramp.isSick && !sickDone)
            {
                stat8.ShowIcon(StatIcon.STAT_TYPE.SICK);
            }
            else if (TimeManager.isRaining && hasUmbrella == false && !rainDone && !Tramp.theTramp.isInToilet && !Tramp.theTramp.isInBar && !Tramp.theTramp.isInLibrary && !Tramp.theTramp.isInShelter)
            {
                stat8.ShowIcon(StatIcon.STAT_TYPE.RAIN);
            }
            else if (Tramp.theTramp.isDrunk && !drunkDone)
            {
                stat8.ShowIcon(StatIcon.STAT_TYPE.DRUNK);
            }
            else if (Tramp.theTramp.dogHunger < 30 && !dogHungerDone && GameManager.theGameManager.HasPerk(GameManager.thePerks.DOG))
            {
                stat8.ShowIcon(StatIcon.STAT_TYPE.DOG_HUNGRY);
            }
            else if (Tramp.theTramp.policeWarningCount >= maxWarnings && !begWarningDone)
            {
                stat8.ShowIcon(StatIcon.STAT_TYPE.BEGGING_WARNING);
            }
            else if (Tramp.hasDeoderant && !deoDone)
            {
                stat8.ShowIcon(StatIcon.STAT_TYPE.DEO);
            }
            else if (Tramp.theTramp.hygiene < 20 && !badHygieneDone)
            {
                stat8.ShowIcon(StatIcon.STAT_TYPE.BAD_HYGIENE);
            }
            else if (GameManager.theGameManager.hasStolenToday && !layingLowDone)
            {
                stat8.ShowIcon(StatIcon.STAT_TYPE.LAY_LOW);
            }
            else if (Tramp.theTramp.drankCoffeeToday && !coffeeDone)
            {
                stat8.ShowIcon(StatIcon.STAT_TYPE.COFFEE);
            }
            else if (Tramp.theTramp.sanitizerCountRemaining > 0 && !sanitizerDone)
            {
                stat8.ShowIcon(StatIcon.STAT_TYPE.SANITIZER);
            }
            else if (Tramp.theTramp.isWarmed && !warmedDone)
            {
                stat8.ShowIcon(StatIcon.STAT_TYPE.WARMED);
            }
            else if (Tramp.theTramp.takenPills && !illPreventDone)
            {
                stat8.ShowIcon(StatIcon.STAT_TYPE.ILL_PREVENT);
            }
            else if (Tramp.theTramp.takenVitamins && !illNegateDone)
            {
                stat8.ShowIcon(StatIcon.STAT_TYPE.ILL_NEGATE);
            }
            else if (GameManager.theGameManager.daysSincelastStudy > daysBeforeBrainDrain && Tramp.theTramp.study > 0.0f && !brainDrainDone)
            {
                stat8.ShowIcon(StatIcon.STAT_TYPE.BRAIN_DRAIN);
            }
            else if (GameManager.theGameManager.isWinter && !Tramp.theTramp.isWarmed && !exposedDone && !Tramp.theTramp.isInToilet && !Tramp.theTramp.isInBar && !Tramp.theTramp.isInLibrary && !Tramp.theTramp.isInShelter && !Tramp.theTramp.isInTrain)
            {
                stat8.ShowIcon(StatIcon.STAT_TYPE.EXPOSED);
            }
            else if (LibraryMenu.instance != null && LibraryMenu.instance.currentBookEffect != BOOK_EFFECTS.NONE && !libraryDone)
            {
                stat8.ShowIcon(StatIcon.STAT_TYPE.LIBRARY_BOOK);
            }
            else if (hasBipolar && Tramp.theTramp.isManic && !bipolarDone)
            {
                stat8.ShowIcon(StatIcon.STAT_TYPE.MANIC);
            }
            else if (hasBipolar && !Tramp.theTramp.isManic && !bipolarDone)
            {
                stat8.ShowIcon(StatIcon.STAT_TYPE.DEPRESSIVE);
            }
            else if (GameManager.theGameManager.pepDrinkDays > 0 & !pepDrinkDone)
            {
                // PEP_DRINK is tried after every other type except PERIOD, so it only takes this
                // slot when no earlier type qualifies.
                stat8.ShowIcon(StatIcon.STAT_TYPE.PEP_DRINK);
            }
            else if (GameManager.theGameManager.periodNeedsHandling & !periodDone)
            {
                stat8.ShowIcon(StatIcon.STAT_TYPE.PERIOD);
            }
        }
        else if (!stat9.isShowing)
        {
            // Ninth slot. Slots 10 to 14 are hidden before the priority chain runs.
            stat10.Hide();
            stat11.Hide();
            stat12.Hide();
            stat13.Hide();
            stat14.Hide();
            if (Tramp.theTramp.hunger == 0 && !hungerDone)
            {
                stat9.ShowIcon(StatIcon.STAT_TYPE.HUNGRY);
            }
            else if (Tramp.theTramp.isSick && !sickDone)
            {
                stat9.ShowIcon(StatIcon.STAT_TYPE.SICK);
            }
            else if (TimeManager.isRaining && hasUmbrella == false && !rainDone && !Tramp.theTramp.isInToilet && !Tramp.theTramp.isInBar && !Tramp.theTramp.isInLibrary && !Tramp.theTramp.isInShelter)
            {
                stat9.ShowIcon(StatIcon.STAT_TYPE.RAIN);
            }
            else if (Tramp.theTramp.isDrunk && !drunkDone)
            {
                stat9.ShowIcon(StatIcon.STAT_TYPE.DRUNK);
            }
            else if (Tramp.theTramp.dogHunger < 30 && !dogHungerDone && GameManager.theGameManager.HasPerk(GameManager.thePerks.DOG))
            {
                stat9.ShowIcon(StatIcon.STAT_TYPE.DOG_HUNGRY);
            }
            else if (Tramp.theTramp.policeWarningCount >= maxWarnings && !begWarningDone)
            {
                stat9.ShowIcon(StatIcon.STAT_TYPE.BEGGING_WARNING);
            }
            else if (Tramp.hasDeoderant && !deoDone)
            {
                // Checks hasDeoderant on the Tramp type itself, like the removal branch, so both
                // phases read the same flag.
                stat9.ShowIcon(StatIcon.STAT_TYPE.DEO);
            }
            else if (Tramp.theTramp.hygiene < 20 && !badHygieneDone)
            {
                stat9.ShowIcon(StatIcon.STAT_TYPE.BAD_HYGIENE);
            }
            else if (GameManager.theGameManager.hasStolenToday && !layingLowDone)
            {
                stat9.ShowIcon(StatIcon.STAT_TYPE.LAY_LOW);
            }
            else if (Tramp.theTramp.drankCoffeeToday && !coffeeDone)
            {
                stat9.ShowIcon(StatIcon.STAT_TYPE.COFFEE);
            }
            else if (Tramp.theTramp.sanitizerCountRemaining > 0 && !sanitizerDone)
            {
                stat9.ShowIcon(StatIcon.STAT_TYPE.SANITIZER);
            }
            else if (Tramp.theTramp.isWarmed && !warmedDone)
            {
                stat9.ShowIcon(StatIcon.STAT_TYPE.WARMED);
            }
            else if (Tramp.theTramp.takenPills && !illPreventDone)
            {
                stat9.ShowIcon(StatIcon.STAT_TYPE.ILL_PREVENT);
            }
            else if (Tramp.theTramp.takenVitamins && !illNegateDone)
            {
                stat9.ShowIcon(StatIcon.STAT_TYPE.ILL_NEGATE);
            }
            else if (GameManager.theGameManager.daysSincelastStudy > daysBeforeBrainDrain && Tramp.theTramp.study > 0.0f && !brainDrainDone)
            {
                stat9.ShowIcon(StatIcon.STAT_TYPE.BRAIN_DRAIN);
            }
            else if (GameManager.theGameManager.isWinter && !Tramp.theTramp.isWarmed && !exposedDone && !Tramp.theTramp.isInToilet && !Tramp.theTramp.isInBar && !Tramp.theTramp.isInLibrary && !Tramp.theTramp.isInShelter && !Tramp.theTramp.isInTrain)
            {
                stat9.ShowIcon(StatIcon.STAT_TYPE.EXPOSED);
            }
            else if (LibraryMenu.instance != null && LibraryMenu.instance.currentBookEffect != BOOK_EFFECTS.NONE && !libraryDone)
            {
                stat9.ShowIcon(StatIcon.STAT_TYPE.LIBRARY_BOOK);
            }
            else if (hasBipolar && Tramp.theTramp.isManic && !bipolarDone)
            {
                stat9.ShowIcon(StatIcon.STAT_TYPE.MANIC);
            }
            else if (hasBipolar && !Tramp.theTramp.isManic && !bipolarDone)
            {
                stat9.ShowIcon(StatIcon.STAT_TYPE.DEPRESSIVE);
            }
            else if (GameManager.theGameManager.pepDrinkDays > 0 & !pepDrinkDone)
            {
                stat9.ShowIcon(StatIcon.STAT_TYPE.PEP_DRINK);
            }
            else if (GameManager.theGameManager.periodNeedsHandling & !periodDone)
            {
                stat9.ShowIcon(StatIcon.STAT_TYPE.PERIOD);
            }
        }
        else if (!stat10.isShowing)
        {
            // Tenth slot. It is reached only when the nine slots before it are all showing; slots
            // 11 to 14 are cleared.
            stat11.Hide();
            stat12.Hide();
            stat13.Hide();
            stat14.Hide();
            if (Tramp.theTramp.hunger == 0 && !hungerDone)
            {
                stat10.ShowIcon(StatIcon.STAT_TYPE.HUNGRY);
            }
            else if (Tramp.theTramp.isSick && !sickDone)
            {
                stat10.ShowIcon(StatIcon.STAT_TYPE.SICK);
            }
            else if (TimeManager.isRaining && hasUmbrella == false && !rainDone && !Tramp.theTramp.isInToilet && !Tramp.theTramp.isInBar && !Tramp.theTramp.isInLibrary && !Tramp.theTramp.isInShelter)
            {
                stat10.ShowIcon(StatIcon.STAT_TYPE.RAIN);
            }
            else if (Tramp.theTramp.isDrunk && !drunkDone)
            {
                stat10.ShowIcon(StatIcon.STAT_TYPE.DRUNK);
            }
            else if (Tramp.theTramp.dogHunger < 30 && !dogHungerDone && GameManager.theGameManager.HasPerk(GameManager.thePerks.DOG))
            {
                stat10.ShowIcon(StatIcon.STAT_TYPE.DOG_HUNGRY);
            }
            else if (Tramp.theTramp.policeWarningCount >= maxWarnings && !begWarningDone)
            {
                stat10.ShowIcon(StatIcon.STAT_TYPE.BEGGING_WARNING);
            }
            else if (Tramp.hasDeoderant && !deoDone)
            {
                stat10.ShowIcon(StatIcon.STAT_TYPE.DEO);
            }
            else if (Tramp.theTramp.hygiene < 20 && !badHygieneDone)
            {
                stat10.ShowIcon(StatIcon.STAT_TYPE.BAD_HYGIENE);
            }
            else if (GameManager.theGameManager.hasStolenToday && !layingLowDone)
            {
                stat10.ShowIcon(StatIcon.STAT_TYPE.LAY_LOW);
            }
            else if (Tramp.theTramp.drankCoffeeToday && !coffeeDone)
            {
                stat10.ShowIcon(StatIcon.STAT_TYPE.COFFEE);
            }
            else if (Tramp.theTramp.sanitizerCountRemaining > 0 && !sanitizerDone)
            {
                // Qualifies with one or more sanitizer uses left; a count of 0 fails here and also
                // hides a showing SANITIZER icon.
                stat10.ShowIcon(StatIcon.STAT_TYPE.SANITIZER);
            }
            else if (Tramp.theTramp.isWarmed && !warmedDone)
            {
                stat10.ShowIcon(StatIcon.STAT_TYPE.WARMED);
            }
            else if (Tramp.theTramp.takenPills && !illPreventDone)
            {
                stat10.ShowIcon(StatIcon.STAT_TYPE.ILL_PREVENT);
            }
            else if (Tramp.theTramp.takenVitamins && !illNegateDone)
            {
                stat10.ShowIcon(StatIcon.STAT_TYPE.ILL_NEGATE);
            }
            else if (GameManager.theGameManager.daysSincelastStudy > daysBeforeBrainDrain && Tramp.theTramp.study > 0.0f && !brainDrainDone)
            {
                stat10.ShowIcon(StatIcon.STAT_TYPE.BRAIN_DRAIN);
            }
            else if (GameManager.theGameManager.isWinter && !Tramp.theTramp.isWarmed && !exposedDone && !Tramp.theTramp.isInToilet && !Tramp.theTramp.isInBar && !Tramp.theTramp.isInLibrary && !Tramp.theTramp.isInShelter && !Tramp.theTramp.isInTrain)
            {
                stat10.ShowIcon(StatIcon.STAT_TYPE.EXPOSED);
            }
            else if (LibraryMenu.instance != null && LibraryMenu.instance.currentBookEffect != BOOK_EFFECTS.NONE && !libraryDone)
            {
                stat10.ShowIcon(StatIcon.STAT_TYPE.LIBRARY_BOOK);
            }
            else if (hasBipolar && Tramp.theTramp.isManic && !bipolarDone)
            {
                stat10.ShowIcon(StatIcon.STAT_TYPE.MANIC);
            }
            else if (hasBipolar && !Tramp.theTramp.isManic && !bipolarDone)
            {
                stat10.ShowIcon(StatIcon.STAT_TYPE.DEPRESSIVE);
            }
            else if (GameManager.theGameManager.pepDrinkDays > 0 & !pepDrinkDone)
            {
                stat10.ShowIcon(StatIcon.STAT_TYPE.PEP_DRINK);
            }
            else if (GameManager.theGameManager.periodNeedsHandling & !periodDone)
            {
                stat10.ShowIcon(StatIcon.STAT_TYPE.PERIOD);
            }
        }
        else if (!stat11.isShowing)
        {
            // Eleventh slot. The three slots after it are hidden first.
            stat12.Hide();
            stat13.Hide();
            stat14.Hide();
            if (Tramp.theTramp.hunger == 0 && !hungerDone)
            {
                stat11.ShowIcon(StatIcon.STAT_TYPE.HUNGRY);
            }
            else if (Tramp.theTramp.isSick && !sickDone)
            {
                stat11.ShowIcon(StatIcon.STAT_TYPE.SICK);
            }
            else if (TimeManager.isRaining && hasUmbrella == false && !rainDone && !Tramp.theTramp.isInToilet && !Tramp.theTramp.isInBar && !Tramp.theTramp.isInLibrary && !Tramp.theTramp.isInShelter)
            {
                stat11.ShowIcon(StatIcon.STAT_TYPE.RAIN);
            }
            else if (Tramp.theTramp.isDrunk && !drunkDone)
            {
                stat11.ShowIcon(StatIcon.STAT_TYPE.DRUNK);
            }
            else if (Tramp.theTramp.dogHunger < 30 && !dogHungerDone && GameManager.theGameManager.HasPerk(GameManager.thePerks.DOG))
            {
                stat11.ShowIcon(StatIcon.STAT_TYPE.DOG_HUNGRY);
            }
            else if (Tramp.theTramp.policeWarningCount >= maxWarnings && !begWarningDone)
            {
                stat11.ShowIcon(StatIcon.STAT_TYPE.BEGGING_WARNING);
            }
            else if (Tramp.hasDeoderant && !deoDone)
            {
                stat11.ShowIcon(StatIcon.STAT_TYPE.DEO);
            }
            else if (Tramp.theTramp.hygiene < 20 && !badHygieneDone)
            {
                stat11.ShowIcon(StatIcon.STAT_TYPE.BAD_HYGIENE);
            }
            else if (GameManager.theGameManager.hasStolenToday && !layingLowDone)
            {
                stat11.ShowIcon(StatIcon.STAT_TYPE.LAY_LOW);
            }
            else if (Tramp.theTramp.drankCoffeeToday && !coffeeDone)
            {
                stat11.ShowIcon(StatIcon.STAT_TYPE.COFFEE);
            }
            else if (Tramp.theTramp.sanitizerCountRemaining > 0 && !sanitizerDone)
            {
                stat11.ShowIcon(StatIcon.STAT_TYPE.SANITIZER);
            }
            else if (Tramp.theTramp.isWarmed && !warmedDone)
            {
                stat11.ShowIcon(StatIcon.STAT_TYPE.WARMED);
            }
            else if (Tramp.theTramp.takenPills && !illPreventDone)
            {
                // takenPills leads to ILL_PREVENT and is tried before takenVitamins, so when both
                // hold, the prevent icon wins this slot.
                stat11.ShowIcon(StatIcon.STAT_TYPE.ILL_PREVENT);
            }
            else if (Tramp.theTramp.takenVitamins && !illNegateDone)
            {
                stat11.ShowIcon(StatIcon.STAT_TYPE.ILL_NEGATE);
            }
            else if (GameManager.theGameManager.daysSincelastStudy > daysBeforeBrainDrain && Tramp.theTramp.study > 0.0f && !brainDrainDone)
            {
                stat11.ShowIcon(StatIcon.STAT_TYPE.BRAIN_DRAIN);
            }
            else if (GameManager.theGameManager.isWinter && !Tramp.theTramp.isWarmed && !exposedDone && !Tramp.theTramp.isInToilet && !Tramp.theTramp.isInBar && !Tramp.theTramp.isInLibrary && !Tramp.theTramp.isInShelter && !Tramp.theTramp.isInTrain)
            {
                stat11.ShowIcon(StatIcon.STAT_TYPE.EXPOSED);
            }
            else if (LibraryMenu.instance != null && LibraryMenu.instance.currentBookEffect != BOOK_EFFECTS.NONE && !libraryDone)
            {
                stat11.ShowIcon(StatIcon.STAT_TYPE.LIBRARY_BOOK);
            }
            else if (hasBipolar && Tramp.theTramp.isManic && !bipolarDone)
            {
                stat11.ShowIcon(StatIcon.STAT_TYPE.MANIC);
            }
            else if (hasBipolar && !Tramp.theTramp.isManic && !bipolarDone)
            {
                stat11.ShowIcon(StatIcon.STAT_TYPE.DEPRESSIVE);
            }
            else if (GameManager.theGameManager.pepDrinkDays > 0 & !pepDrinkDone)
            {
                stat11.ShowIcon(StatIcon.STAT_TYPE.PEP_DRINK);
            }
            else if (GameManager.theGameManager.periodNeedsHandling & !periodDone)
            {
                stat11.ShowIcon(StatIcon.STAT_TYPE.PERIOD);
            }

        }
        else if (!stat12.isShowing)
        {
            // Twelfth slot. Only stat13 and stat14 lie beyond it and both are hidden first.
            stat13.Hide();
            stat14.Hide();
            if (Tramp.theTramp.hunger == 0 && !hungerDone)
            {
                stat12.ShowIcon(StatIcon.STAT_TYPE.HUNGRY);
            }
            else if (Tramp.theTramp.isSick && !sickDone)
            {
                stat12.ShowIcon(StatIcon.STAT_TYPE.SICK);
            }
            else if (TimeManager.isRaining && hasUmbrella == false && !rainDone && !Tramp.theTramp.isInToilet && !Tramp.theTramp.isInBar && !Tramp.theTramp.isInLibrary && !Tramp.theTramp.isInShelter)
            {
                stat12.ShowIcon(StatIcon.STAT_TYPE.RAIN);
            }
            else if (Tramp.theTramp.isDrunk && !drunkDone)
            {
                stat12.ShowIcon(StatIcon.STAT_TYPE.DRUNK);
            }
            else if (Tramp.theTramp.dogHunger < 30 && !dogHungerDone && GameManager.theGameManager.HasPerk(GameManager.thePerks.DOG))
            {
                stat12.ShowIcon(StatIcon.STAT_TYPE.DOG_HUNGRY);
            }
            else if (Tramp.theTramp.policeWarningCount >= maxWarnings && !begWarningDone)
            {
                stat12.ShowIcon(StatIcon.STAT_TYPE.BEGGING_WARNING);
            }
            else if (Tramp.hasDeoderant && !deoDone)
            {
                stat12.ShowIcon(StatIcon.STAT_TYPE.DEO);
            }
            else if (Tramp.theTramp.hygiene < 20 && !badHygieneDone)
            {
                stat12.ShowIcon(StatIcon.STAT_TYPE.BAD_HYGIENE);
            }
            else if (GameManager.theGameManager.hasStolenToday && !layingLowDone)
            {
                stat12.ShowIcon(StatIcon.STAT_TYPE.LAY_LOW);
            }
            else if (Tramp.theTramp.drankCoffeeToday && !coffeeDone)
            {
                // Coffee and theft are per-day flags on different objects: drankCoffeeToday on
                // Tramp and hasStolenToday on GameManager. Both are read fresh each pass.
                stat12.ShowIcon(StatIcon.STAT_TYPE.COFFEE);
            }
            else if (Tramp.theTramp.sanitizerCountRemaining > 0 && !sanitizerDone)
            {
                stat12.ShowIcon(StatIcon.STAT_TYPE.SANITIZER);
            }
            else if (Tramp.theTramp.isWarmed && !warmedDone)
            {
                stat12.ShowIcon(StatIcon.STAT_TYPE.WARMED);
            }
            else if (Tramp.theTramp.takenPills && !illPreventDone)
            {
                stat12.ShowIcon(StatIcon.STAT_TYPE.ILL_PREVENT);
            }
            else if (Tramp.theTramp.takenVitamins && !illNegateDone)
            {
                stat12.ShowIcon(StatIcon.STAT_TYPE.ILL_NEGATE);
            }
            else if (GameManager.theGameManager.daysSincelastStudy > daysBeforeBrainDrain && Tramp.theTramp.study > 0.0f && !brainDrainDone)
            {
                stat12.ShowIcon(StatIcon.STAT_TYPE.BRAIN_DRAIN);
            }
            else if (GameManager.theGameManager.isWinter && !Tramp.theTramp.isWarmed && !exposedDone && !Tramp.theTramp.isInToilet && !Tramp.theTramp.isInBar && !Tramp.theTramp.isInLibrary && !Tramp.theTramp.isInShelter && !Tramp.theTramp.isInTrain)
            {
                stat12.ShowIcon(StatIcon.STAT_TYPE.EXPOSED);
            }
            else if (LibraryMenu.instance != null && LibraryMenu.instance.currentBookEffect != BOOK_EFFECTS.NONE && !libraryDone)
            {
                stat12.ShowIcon(StatIcon.STAT_TYPE.LIBRARY_BOOK);
            }
            else if (hasBipolar && Tramp.theTramp.isManic && !bipolarDone)
            {
                stat12.ShowIcon(StatIcon.STAT_TYPE.MANIC);
            }
            else if (hasBipolar && !Tramp.theTramp.isManic && !bipolarDone)
            {
                stat12.ShowIcon(StatIcon.STAT_TYPE.DEPRESSIVE);
            }
            else if (GameManager.theGameManager.pepDrinkDays > 0 & !pepDrinkDone)
            {
                stat12.ShowIcon(StatIcon.STAT_TYPE.PEP_DRINK);
            }
            else if (GameManager.theGameManager.periodNeedsHandling & !periodDone)
            {
                stat12.ShowIcon(StatIcon.STAT_TYPE.PERIOD);
            }
        }
        else if (!stat13.isShowing)
        {
            // Thirteenth slot. Only stat14 needs clearing before a type is chosen.
            stat14.Hide();
            if (Tramp.theTramp.hunger == 0 && !hungerDone)
            {
                // The chain is the same as in every earlier block; only the target slot differs,
                // so a change to any condition has to be repeated in all fourteen blocks.
                stat13.ShowIcon(StatIcon.STAT_TYPE.HUNGRY);
            }
            else if (Tramp.theTramp.isSick && !sickDone)
            {
                stat13.ShowIcon(StatIcon.STAT_TYPE.SICK);
            }
            else if (TimeManager.isRaining && hasUmbrella == false && !rainDone && !Tramp.theTramp.isInToilet && !Tramp.theTramp.isInBar && !Tramp.theTramp.isInLibrary && !Tramp.theTramp.isInShelter)
            {
                stat13.ShowIcon(StatIcon.STAT_TYPE.RAIN);
            }
            else if (Tramp.theTramp.isDrunk && !drunkDone)
            {
                stat13.ShowIcon(StatIcon.STAT_TYPE.DRUNK);
            }
            else if (Tramp.theTramp.dogHunger < 30 && !dogHungerDone && GameManager.theGameManager.HasPerk(GameManager.thePerks.DOG))
            {
                stat13.ShowIcon(StatIcon.STAT_TYPE.DOG_HUNGRY);
            }
            else if (Tramp.theTramp.policeWarningCount >= maxWarnings && !begWarningDone)
            {
                stat13.ShowIcon(StatIcon.STAT_TYPE.BEGGING_WARNING);
            }
            else if (Tramp.hasDeoderant && !deoDone)
            {
                stat13.ShowIcon(StatIcon.STAT_TYPE.DEO);
            }
            else if (Tramp.theTramp.hygiene < 20 && !badHygieneDone)
            {
                stat13.ShowIcon(StatIcon.STAT_TYPE.BAD_HYGIENE);
            }
            else if (GameManager.theGameManager.hasStolenToday && !layingLowDone)
            {
                stat13.ShowIcon(StatIcon.STAT_TYPE.LAY_LOW);
            }
            else if (Tramp.theTramp.drankCoffeeToday && !coffeeDone)
            {
                stat13.ShowIcon(StatIcon.STAT_TYPE.COFFEE);
            }
            else if (Tramp.theTramp.sanitizerCountRemaining > 0 && !sanitizerDone)
            {
                stat13.ShowIcon(StatIcon.STAT_TYPE.SANITIZER);
            }
            else if (Tramp.theTramp.isWarmed && !warmedDone)
            {
                stat13.ShowIcon(StatIcon.STAT_TYPE.WARMED);
            }
            else if (Tramp.theTramp.takenPills && !illPreventDone)
            {
                stat13.ShowIcon(StatIcon.STAT_TYPE.ILL_PREVENT);
            }
            else if (Tramp.theTramp.takenVitamins && !illNegateDone)
            {
                stat13.ShowIcon(StatIcon.STAT_TYPE.ILL_NEGATE);
            }
            else if (GameManager.theGameManager.daysSincelastStudy > daysBeforeBrainDrain && Tramp.theTramp.study > 0.0f && !brainDrainDone)
            {
                stat13.ShowIcon(StatIcon.STAT_TYPE.BRAIN_DRAIN);
            }
            else if (GameManager.theGameManager.isWinter && !Tramp.theTramp.isWarmed && !exposedDone && !Tramp.theTramp.isInToilet && !Tramp.theTramp.isInBar && !Tramp.theTramp.isInLibrary && !Tramp.theTramp.isInShelter && !Tramp.theTramp.isInTrain)
            {
                stat13.ShowIcon(StatIcon.STAT_TYPE.EXPOSED);
            }
            else if (LibraryMenu.instance != null && LibraryMenu.instance.currentBookEffect != BOOK_EFFECTS.NONE && !libraryDone)
            {
                stat13.ShowIcon(StatIcon.STAT_TYPE.LIBRARY_BOOK);
            }
            else if (hasBipolar && Tramp.theTramp.isManic && !bipolarDone)
            {
                stat13.ShowIcon(StatIcon.STAT_TYPE.MANIC);
            }
            else if (hasBipolar && !Tramp.theTramp.isManic && !bipolarDone)
            {
                stat13.ShowIcon(StatIcon.STAT_TYPE.DEPRESSIVE);
            }
            else if (GameManager.theGameManager.pepDrinkDays > 0 & !pepDrinkDone)
            {
                stat13.ShowIcon(StatIcon.STAT_TYPE.PEP_DRINK);
            }
            else if (GameManager.theGameManager.periodNeedsHandling & !periodDone)
            {
                stat13.ShowIcon(StatIcon.STAT_TYPE.PERIOD);
            }
        }
        else if (!stat14.isShowing)
        {
            // The last slot has nothing after it to hide. When all fourteen slots are showing,
            // none of these blocks runs and no icon is added until removal frees one.
            if (Tramp.theTramp.hunger == 0 && !hungerDone)
            {
                stat14.ShowIcon(StatIcon.STAT_TYPE.HUNGRY);
            }
            else if (Tramp.theTramp.isSick && !sickDone)
            {
                stat14.ShowIcon(StatIcon.STAT_TYPE.SICK);
            }
            else if (TimeManager.isRaining && hasUmbrella == false && !rainDone && !Tramp.theTramp.isInToilet && !Tramp.theTramp.isInBar && !Tramp.theTramp.isInLibrary && !Tramp.theTramp.isInShelter)
            {
                stat14.ShowIcon(StatIcon.STAT_TYPE.RAIN);
            }
            else if (Tramp.theTramp.isDrunk && !drunkDone)
            {
                stat14.ShowIcon(StatIcon.STAT_TYPE.DRUNK);
            }
            else if (Tramp.theTramp.dogHunger < 30 && !dogHungerDone && GameManager.theGameManager.HasPerk(GameManager.thePerks.DOG))
            {
                stat14.ShowIcon(StatIcon.STAT_TYPE.DOG_HUNGRY);
            }
            else if (Tramp.theTramp.policeWarningCount >= maxWarnings && !begWarningDone)
            {
                stat14.ShowIcon(StatIcon.STAT_TYPE.BEGGING_WARNING);
            }
            else if (Tramp.hasDeoderant && !deoDone)
            {
                stat14.ShowIcon(StatIcon.STAT_TYPE.DEO);
            }
            else if (Tramp.theTramp.hygiene < 20 && !badHygieneDone)
            {
                stat14.ShowIcon(StatIcon.STAT_TYPE.BAD_HYGIENE);
            }
            else if (GameManager.theGameManager.hasStolenToday && !layingLowDone)
            {
                stat14.ShowIcon(StatIcon.STAT_TYPE.LAY_LOW);
            }
            else if (Tramp.theTramp.drankCoffeeToday && !coffeeDone)
            {
                stat14.ShowIcon(StatIcon.STAT_TYPE.COFFEE);
            }
            else if (Tramp.theTramp.sanitizerCountRemaining > 0 && !sanitizerDone)
            {
                stat14.ShowIcon(StatIcon.STAT_TYPE.SANITIZER);
            }
            else if (Tramp.theTramp.isWarmed && !warmedDone)
            {
                stat14.ShowIcon(StatIcon.STAT_TYPE.WARMED);
            }
            else if (Tramp.theTramp.takenPills && !illPreventDone)
            {
                stat14.ShowIcon(StatIcon.STAT_TYPE.ILL_PREVENT);
            }
            else if (Tramp.theTramp.takenVitamins && !illNegateDone)
            {
                stat14.ShowIcon(StatIcon.STAT_TYPE.ILL_NEGATE);
            }
            else if (GameManager.theGameManager.daysSincelastStudy > daysBeforeBrainDrain && Tramp.theTramp.study > 0.0f && !brainDrainDone)
            {
                stat14.ShowIcon(StatIcon.STAT_TYPE.BRAIN_DRAIN);
            }
            else if (GameManager.theGameManager.isWinter && !Tramp.theTramp.isWarmed && !exposedDone && !Tramp.theTramp.isInToilet && !Tramp.theTramp.isInBar && !Tramp.theTramp.isInLibrary && !Tramp.theTramp.isInShelter && !Tramp.theTramp.isInTrain)
            {
                stat14.ShowIcon(StatIcon.STAT_TYPE.EXPOSED);
            }
            else if (LibraryMenu.instance != null && LibraryMenu.instance.currentBookEffect != BOOK_EFFECTS.NONE && !libraryDone)
            {
                stat14.ShowIcon(StatIcon.STAT_TYPE.LIBRARY_BOOK);
            }
            else if (hasBipolar && Tramp.theTramp.isManic && !bipolarDone)
            {
                stat14.ShowIcon(StatIcon.STAT_TYPE.MANIC);
            }
            else if (hasBipolar && !Tramp.theTramp.isManic && !bipolarDone)
            {
                stat14.ShowIcon(StatIcon.STAT_TYPE.DEPRESSIVE);
            }
            else if (GameManager.theGameManager.pepDrinkDays > 0 & !pepDrinkDone)
            {
                stat14.ShowIcon(StatIcon.STAT_TYPE.PEP_DRINK);
            }
            else if (GameManager.theGameManager.periodNeedsHandling & !periodDone)
            {
                // PERIOD is the last type tried. It only appears in a slot when every other type
                // either does not apply or has its *Done flag set.
                stat14.ShowIcon(StatIcon.STAT_TYPE.PERIOD);
            }
        }
        //restart the coroutine to continue the loop.
        StartCoroutine("CheckStatsAndUpdate");
    }
}
