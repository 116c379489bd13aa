/*
 * Runs the end-of-day night screen. When its GameObject is enabled it picks a night event, applies
 * the overnight stat changes and fades in the panel, showing the event text with either yes/no
 * buttons or a continue button. yesButton and noButton swap the body text to a response through
 * fadeText, which first applies the reward tied to the text being replaced, while
 * SortAndResizeIcons redraws the reward icons for the chosen branch. resumeButton can show an
 * appended winter notice, then starts hide, which applies the final reward, runs the daily
 * bookkeeping across the game's managers, triggers dawn and fades the panel out until the
 * GameObject deactivates itself. Throughout, a text's index in the event's theTexts picks the
 * reward branch: 0 is default, 1 and 2 are the two yes outcomes, 3 and 4 are no, and 5 is the
 * second yes.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System.Collections.Generic;

public class NightEvent : MonoBehaviour
{
    /// <summary>
    /// Supplies the night event objects (random, dog, lose-dog, drugs) and applies their rewards
    /// through HandleReward; this class only chooses among them, shows them and draws their icons.
    /// </summary>
    public NightEventManager theNightEventManager;
    public UnityEngine.UI.Text titleText;
    public UnityEngine.UI.Text bodyText;
    /// <summary>
    /// True while a yes/no answer is pending; the fade coroutines show the yes/no buttons when it
    /// is set and the continue button otherwise, and resumeButton will not start hide while it is
    /// true.
    /// </summary>
    public bool choiceActive = false;
	public UnityEngine.UI.Button posButton;
	public UnityEngine.UI.Button conButton;
	public UnityEngine.UI.Button negButton;
	public Text noText;
	public Text yesText;
    /// <summary>
    /// Single icon that noButton and the dontUseObjectInfo path in fadeColour set directly;
    /// DoOutroMusic reads its sprite to pick happy or sad music.
    /// </summary>
    public Image rewardIcon;
    /// <summary>
    /// One slot per reward, where slot i shows reward i of the branch SortAndResizeIcons is
    /// drawing, so it needs at least as many entries as any reward list it is given.
    /// </summary>
    public Image[] rewardIcons;
    public Sprite rewardSad;
    public Sprite rewardHappy;
    public Sprite rewardHunger;
    public Sprite rewardHygienePos;
    public Sprite rewardHyieneNeg;
    public Sprite rewardCrime;
    public Sprite rewardReputation;
    public Sprite rewardReputationNeg;
    public Sprite rewardPerk;
    public Sprite rewardCash;
    public Sprite rewardCashNeg;
    public Sprite sentToBuildingSprite;
    public Sprite sickSprite;
    public Sprite injuredSprite;
    public Sprite rewardPest;
    public Sprite rewardMugged;
    public Sprite drugsSprite;
    /// <summary>
    /// showWinter is set each night when CheckWinter returns nonzero, which makes setEvent append a
    /// winter line to the texts; showWinterDone makes resumeButton show that line only once.
    /// </summary>
    bool showWinter = false;
    bool showWinterDone = false;
    public GameObject transitionObject;



    /// <summary>
    /// Cleared on each OnEnable; SortAndResizeIcons reads it to draw icons for RandomUseItem,
    /// RandomPermItem and RandomDrinkItem rewards.
    /// </summary>
    public List<ITEM_TYPES> randomRewardItems = new List<ITEM_TYPES>();


    /// <summary>
    /// Set in Start and again in setEvent, since OnEnable runs before Start on the first
    /// activation.
    /// </summary>
    public static NightEvent instance;

    /// <summary>
    /// Static flag, true from OnEnable until hide ends or the object is disabled.
    /// </summary>
    static public bool isShowing = false;
    /// <summary>
    /// When assigned, this event replaces whatever setEvent would otherwise choose, including the
    /// dog and drugs events.
    /// </summary>
    public NightEventObject currentDebugEvent;
    /// <summary>
    /// Item the Trade event offers; yesButton removes one from the inventory and then sets this to
    /// TRASH, which it treats as meaning no trade is pending.
    /// </summary>
    public ITEM_TYPES eventTradeItem;
    NightEventObject currentNightEventObject;
    /// <summary>
    /// Static count of nights before the stray dog event can appear again; setEvent lowers it by
    /// one each night and sets it to 12 or 25 when a dog event is chosen.
    /// </summary>
    static int daysUntilCanShowDogEvent = 0;
    List<int> previousEvents = new List<int>();

    bool requirementsMet = true;
    /// <summary>
    /// Set true in setEvent; the fade coroutines only handle rewards and redraw icons while it is
    /// set.
    /// </summary>
    bool usingEventObject = true;

    enum eventType
    {
        EVENT_MUG,//0
        EVENT_DOG,
        EVENT_ANGRY_TRAMP,
		EVENT_NOTHING,
		EVENT_NOTHING2,
		EVENT_NOTHING3,
        EVENT_COLD,//6
        EVENT_SAD,
        EVENT_WET,
        EVENT_KIND_PERSON_MONEY,
        EVENT_KIND_PERSON_FOOD,
        EVENT_CRUELGANG,//11
        EVENT_HUNGRY,//12
        EVENT_HOPE,//13
        EVENT_NEEDY_TRAMP,//14
        EVENT_HAPPY,//15
        EVENT_VIOLENCE,//16
        EVENT_FEAR, //17
        EVENT_DOG_BAD,//18
        EVENT_DRUGS,//19
    }

    /// <summary>
    /// Read by noButton and fadeColour to choose special responses and sprites; setEvent and hide
    /// set it to EVENT_NOTHING.
    /// </summary>
    eventType currentEvent;
    

    public CanvasGroup theGroup;
    public CanvasGroup statsGroup;
    public CanvasGroup smallStatsGroup;
    List<string> statStrings;
    List<Sprite> theIconSprites;

    public Text statsText;
    public Image statsSprite;

    /// <summary>
    /// True when the event has more than five texts, so index 5 exists; yesButton keeps
    /// choiceActive on for the first yes so that a second choice follows.
    /// </summary>
    bool hasExtraChoice = false;

    /// <summary>
    /// The event's texts, plus one extra winter line at the end when showWinter is set; every
    /// reward lookup matches bodyText.text against these entries by index.
    /// </summary>
    string[] extraStories;

    /// <summary>
    /// Set from outside; hide acts on it once, teleporting the named characters near the player,
    /// and then sets it back to NOTHING.
    /// </summary>
    public SpecialNightEffect currentNightEffect = SpecialNightEffect.NOTHING;


    /// <summary>
    /// Set on the first accepted continue press so that repeated clicks cannot start hide twice;
    /// setEvent clears it each night and the winter notice step clears it again.
    /// </summary>
    bool resumeDone = false;

    /// <summary>
    /// When true, SortAndResizeIcons and the fade coroutines skip event object data, and fadeColour
    /// shows a happy or sad rewardIcon instead; hide sets it back to false.
    /// </summary>
    bool dontUseObjectInfo = false;


    /// <summary>
    /// Time.time of the last accepted continue press; resumeButton ignores presses within 1.6 s of
    /// it.
    /// </summary>
    float timeSinceLastPush;

    void Start()
    {
        // Button labels are read from the buttons' child Text components, replacing any inspector
        // values, so that setEvent can rewrite yes/no captions each night.
        instance = this;
        noText = negButton.GetComponentInChildren<Text>();
        yesText = posButton.GetComponentInChildren<Text>();
    }

    void OnEnable()
    {

        // Reset so the first continue press of the night passes the 1.6 s debounce in resumeButton
        // at once.
        timeSinceLastPush = 0;

        if (TimerTextColourPulse.instance)
        {
            TimerTextColourPulse.instance.StopPulse();
        }

        choiceActive = false;
        requirementsMet = true;

        randomRewardItems.Clear();


        // The event and its texts must be ready before fadeColour starts, because the fade-in
        // later compares bodyText.text with extraStories to pick the icons.
        setEvent();       
        statsGroup.alpha = 0;

        // Fades the panel in and, on the way, starts DoTransitionFade; statsGroup is hidden just
        // before.
        StartCoroutine(fadeColour(true));


        isShowing = true;

        // An injury lasts only until nightfall: it is removed here and a popup reports the cure.
        if(MaladyManager.instance.HasMalady(MaladyTypes.INJURED))
        {
            MaladyManager.instance.RemoveMalady(MaladyTypes.INJURED);
            Popup.thePopup.ShowPopup(Popup.POPUP_TYPES.INJURED_CURED, string.Empty, null, PERK_TYPES.BEGGING, 0);
        }
        theGroup.interactable = true;
        theGroup.blocksRaycasts = true;
        // The fade coroutines depend on scaled time (deltaTime and WaitForSeconds), so a paused
        // time scale would freeze the night screen.
        Time.timeScale = 1;

        Popup.isShowing = false;

        if(MusicManager.theMusicManager)
        {
            // Day music stops here; DoOutroMusic picks new music when hide runs.
            MusicManager.theMusicManager.StopMusic(true);
        }

        if (GameManager.theGameManager)
        {
            GameManager.theGameManager.HideWarningText();
        }
    }

    /// <summary>
    /// Hides the panel and stops it blocking input; isShowing is also cleared here in case the
    /// object is disabled without hide finishing.
    /// </summary>
    void OnDisable()
    {
        isShowing = false;
        theGroup.alpha = 0;
        theGroup.interactable = false;
        theGroup.blocksRaycasts = false;
    }

    void setEvent()
    {
        // OnEnable can run before Start on first activation, so instance may still be unset here.
        if (!instance)
            instance = this;

        resumeDone = false;
        usingEventObject = true;

        // A nonzero result from CheckWinter means winter starts or ends tonight; isWinter later
        // decides which of the two messages is appended.
        int winterDay = GameManager.theGameManager.CheckWinter();

        if (winterDay != 0)
        {
            showWinter = true;
        }
        else
        {
            showWinter = false;
        }

        showWinterDone = false;

        // Default for the night; nothing in setEvent changes it afterwards.
        currentEvent = eventType.EVENT_NOTHING;

        // Texts and icon start transparent and buttons hidden so that fadeColour can fade them in
        // after the panel.
        bodyText.color = Color.clear;
        titleText.color = Color.clear;
        rewardIcon.color = Color.clear;
        if(posButton && posButton.gameObject)
            posButton.gameObject.SetActive(false);
        if (posButton && posButton.gameObject)
            negButton.gameObject.SetActive(false);
        if (posButton && posButton.gameObject)
            conButton.gameObject.SetActive(false);

        // Panel alpha is set to full at once here; the fade loop in fadeColour then lerps from
        // this value toward its target.
        theGroup.alpha = 1;

        if (PoliceLookController.instance)
        {
            PoliceLookController.instance.DeactivateBoth();
        }

        GameManager.theGameManager.hasStolenToday = false;
        bodyText.fontSize = 15;
        bodyText.alignment = TextAnchor.UpperLeft;
        rewardIcon.enabled = true;

        // Saved before the overnight happiness changes and the event choice below.
        GameManager.theGameManager.saveGame();
        // Sleeping rough: a sleeping bag gives +1, a tent +2, and without ROUGH_SLEEPER there is
        // −2; with both items and no perk the net change is +1 + 2 − 2 = +1.
        if (InventoryManager.instance.GetItemCount(ITEM_TYPES.SLEEPINGBAG) > 0 && !Tramp.theTramp.isInShelter)
        {
            Tramp.theTramp.changeHappiness(1,false,0);
        }

        if (InventoryManager.instance.GetItemCount(ITEM_TYPES.TENT) > 0 && !Tramp.theTramp.isInShelter)
        {
            Tramp.theTramp.changeHappiness(2, false, 0);
        }

        if (!Tramp.theTramp.isInShelter && !GameManager.theGameManager.HasPerk(GameManager.thePerks.ROUGH_SLEEPER))
        {
            Tramp.theTramp.changeHappiness(-2,false,0);
        }

        // PRIDE gives 3 or 4 happiness (integer Random.Range excludes its upper bound) on nights
        // when the player did not beg; the begging and trash flags are cleared for the next day
        // right after.
        if(!Tramp.theTramp.beggedToday && GameManager.theGameManager.HasPerk(GameManager.thePerks.PRIDE))
        {
            Tramp.theTramp.changeHappiness(Random.Range(3, 5), false, 0);
        }
        Tramp.theTramp.searchedTrashToday = false;
        Tramp.theTramp.beggedToday = false;

        choiceActive = false;

        // Counts down one night per setEvent, so with 12 the stray dog event can return on the
        // 12th night after it was shown.
        if (daysUntilCanShowDogEvent > 0)
            daysUntilCanShowDogEvent--;

        int senarioEventChance = Random.Range(0,13);
        int rewardChoiceEvent = Random.Range(0, 10);
        NightEventObject chosenEvent = theNightEventManager.ChooseEvent();

        // Stray dog event: needs food, no dog, an expired cooldown and sleeping outside, and then
        // passes on about 18% of nights (Random.value > 0.82).
        if (InventoryManager.instance.HasFood() && GameManager.theGameManager.hasDog == 0 && daysUntilCanShowDogEvent < 1 && !Tramp.theTramp.isInShelter && Random.value > 0.82f)
        {
            daysUntilCanShowDogEvent = 12;

            chosenEvent = theNightEventManager.getDogEvent;
        }

        // A starving dog is lost; this takes precedence over the drugs event in the else-if branch
        // and over the stray dog chosen above, with a 25-night cooldown.
        if (Tramp.theTramp.dogHunger <= 0 && GameManager.theGameManager.hasDog == 1)
        {
            daysUntilCanShowDogEvent = 25;

            chosenEvent = theNightEventManager.loseDogEvent;
        }
        else if (Tramp.theTramp.happiness < 20 && !MaladyManager.instance.HasMalady(MaladyTypes.DRUGS_ADDICT) && !GameManager.theGameManager.drugsEventShown && !Tramp.theTramp.isInShelter)
        {
            chosenEvent = theNightEventManager.drugsEvent;
            GameManager.theGameManager.drugsEventShown = true;
        }



        if (currentDebugEvent != null)
        {
            chosenEvent = currentDebugEvent;
        }




        // Every later step reads this object, so it must be set before the texts and icons are
        // built.
        currentNightEventObject = chosenEvent;

        titleText.text = "Another  day  is  over...";

        // The offered item's name is appended to the first text, completing a question; the change
        // is written into the event object's own text array.
        if(currentNightEventObject.identifier == "Trade")
        {
            eventTradeItem = InventoryManager.instance.GetRandomPermItemFromInventory();
            currentNightEventObject.theTexts[0] += InventoryManager.instance.GetItemName(eventTradeItem) + "?'";
        }

        // Swears are replaced in place in the event's text array, before the texts are copied into
        // bodyText and extraStories.
        if (!GameManager.canSwear)
        {
            for (int i = 0; i < chosenEvent.theTexts.Length; i++)
            {
                string stringToEdit = chosenEvent.theTexts[i];
                chosenEvent.theTexts[i] = GameManager.theGameManager.ReplaceSwears(stringToEdit);
            }
        }

        // Text 0 is always the opening story; the other indices hold the responses used by
        // yesButton and noButton.
        bodyText.text = chosenEvent.theTexts[0];
        extraStories = chosenEvent.theTexts;

        // More than one text means the event asks a question, so the yes/no buttons replace the
        // continue button.
        if (extraStories.Length > 1)
            choiceActive = true;
        else
            choiceActive = false;

        if (extraStories.Length > 5)
            hasExtraChoice = true;
        else
            hasExtraChoice = false;

        // The single rewardIcon is hidden for text events; the rewardIcons slots show the rewards
        // instead.
        if (extraStories != null && extraStories.Length > 0)
            rewardIcon.enabled = false;

        // Empty button captions in the event object fall back to YES and NO.
        if (!dontUseObjectInfo && currentNightEventObject)
        {
            if (!string.IsNullOrEmpty(currentNightEventObject.yesButtonText))
            {
                yesText.text = currentNightEventObject.yesButtonText;
            }
            else
            {
                yesText.text = "YES";
            }

            if (!string.IsNullOrEmpty(currentNightEventObject.noButtonText))
            {
                noText.text = currentNightEventObject.noButtonText;
            }
            else
            {
                noText.text = "NO";
            }
        }
        else
        {
            noText.text = "NO";
            yesText.text = "YES";
        }


        // Adds one winter line after the event texts (or makes it the only entry when there are
        // none); e.g. 4 texts become 5 entries with the notice at index 4, outside the theTexts
        // range that the reward lookups walk.
        if (showWinter)
        {
            if (extraStories != null)
            {
                if (extraStories.Length > 0)
                {
                    string[] newArray = new string[extraStories.Length + 1];

                    for (int i = 0; i < extraStories.Length; i++)
                    {
                        newArray[i] = extraStories[i];
                    }

                    if (GameManager.theGameManager.isWinter)
                    {
                        newArray[newArray.Length - 1] = "WINTER HAS COME";
                    }
                    else
                    {
                        newArray[newArray.Length - 1] = "WINTER IS OVER";
                    }

                    extraStories = newArray;
                }
                else
                {
                    extraStories = new string[1];

                    if (GameManager.theGameManager.isWinter)
                    {
                        extraStories[0] = "WINTER HAS COME";
                    }
                    else
                    {
                        extraStories[0] = "WINTER IS OVER";
                    }
                }
            }
            else
            {
                extraStories = new string[1];

                if (GameManager.theGameManager.isWinter)
                {
                    extraStories[0] = "WINTER HAS COME";
                }
                else
                {
                    extraStories[0] = "WINTER IS OVER";
                }

            }

        }

        // A question event hides every reward icon until an answer is given; a single-text event
        // draws its default rewards now.
        if (extraStories != null && extraStories.Length > 0)
        {
            if(extraStories.Length > 1)
            {
                for(int h = 0; h < rewardIcons.Length; h++)
                {
                    rewardIcons[h].gameObject.SetActive(false);
                }
            }
            else
            {
                SortAndResizeIcons(NIGHTREWARDID.DEFAULT);
            }
        }
        else
        {
            SortAndResizeIcons(NIGHTREWARDID.DEFAULT);
        }

    }

    /// <summary>
    /// Draws icons for one reward branch of currentNightEventObject without applying anything: it
    /// collects types, a rolled amount per reward and the awarded items, picks a sprite per type,
    /// and then lays random items into the free slots. The rolled amounts only decide between
    /// positive and negative sprites.
    /// </summary>
    void SortAndResizeIcons(NIGHTREWARDID choice)
    {

        // Slot 0 is left as it is and every other slot is disabled.
        if (dontUseObjectInfo)
        {
            for(int d = 1; d < rewardIcons.Length; d++)
            {
                rewardIcons[d].enabled = false;
            }
            return;
        }

        int currentRewardCount = 0;

        // Parallel lists: entry i of rewardTypes and rewardAmounts describes reward i, which later
        // maps to rewardIcons[i].
        List<NightRewardTypes> rewardTypes = new List<NightRewardTypes>();
        List<int> rewardAmounts = new List<int>();
        List<ITEM_TYPES> rewardItems = new List<ITEM_TYPES>();

        if(rewardIcons[0])
            rewardIcons[0].sprite = null;

        bool isInjured = false;

        // The four branches are built the same way from different reward arrays; a choice without
        // a case here, such as YES2, leaves the lists empty, so every icon ends up hidden.
        switch (choice)
        {
            case NIGHTREWARDID.DEFAULT:

                for (int i = 0; i < currentNightEventObject.rewards.Length; i++)
                {

                    rewardTypes.Add(currentNightEventObject.rewards[i].theType);
                    // The amount is drawn between rewardMin and rewardMax only to choose a sign
                    // for the icon; the amount actually granted comes from
                    // NightEventManager.HandleReward.
                    rewardAmounts.Add(Random.Range(currentNightEventObject.rewards[i].rewardMin, currentNightEventObject.rewards[i].rewardMax));

                    if (currentNightEventObject.rewards[i].awardedItems.Length > 0)
                    {
                        for (int k = 0; k < currentNightEventObject.rewards[i].awardedItems.Length; k++)
                        {
                            rewardItems.Add(currentNightEventObject.rewards[i].awardedItems[k]);
                        }
                    }

                    // Random item rewards add every entry of randomRewardItems, which some other
                    // code fills after OnEnable clears it.
                    if (currentNightEventObject.rewards[i].theType == NightRewardTypes.RandomUseItem || currentNightEventObject.rewards[i].theType == NightRewardTypes.RandomPermItem || currentNightEventObject.rewards[i].theType ==NightRewardTypes.RandomDrinkItem)
                    {
                        for (int j = 0; j < randomRewardItems.Count; j++)
                        {
                            rewardItems.Add(randomRewardItems[j]);
                        }
                    }

                    // Only the event-wide maladyReward is checked, so any Malady reward in the
                    // branch is marked as an injury whenever that malady is INJURED.
                    if(currentNightEventObject.rewards[i].theType == NightRewardTypes.Malady && currentNightEventObject.maladyReward == MaladyTypes.INJURED)
                    {
                        isInjured = true;
                    }
                }
                break;

            case NIGHTREWARDID.YES1A:
                for (int i = 0; i < currentNightEventObject.yes1RewardsA.Length; i++)
                {

                    rewardTypes.Add(currentNightEventObject.yes1RewardsA[i].theType);
                    rewardAmounts.Add(Random.Range(currentNightEventObject.yes1RewardsA[i].rewardMin, currentNightEventObject.yes1RewardsA[i].rewardMax));

                    if (currentNightEventObject.yes1RewardsA[i].awardedItems.Length > 0)
                    {
                        for (int k = 0; k < currentNightEventObject.yes1RewardsA[i].awardedItems.Length; k++)
                        {
                            rewardItems.Add(currentNightEventObject.yes1RewardsA[i].awardedItems[k]);
                        }
                    }


                    if (currentNightEventObject.yes1RewardsA[i].theType == NightRewardTypes.RandomUseItem || currentNightEventObject.yes1RewardsA[i].theType == NightRewardTypes.RandomPermItem || currentNightEventObject.yes1RewardsA[i].theType == NightRewardTypes.RandomDrinkItem)
                    {
                        for (int j = 0; j < randomRewardItems.Count; j++)
                        {
                            rewardItems.Add(randomRewardItems[j]);
                        }
                    }

                    if (currentNightEventObject.yes1RewardsA[i].theType == NightRewardTypes.Malady && currentNightEventObject.maladyReward == MaladyTypes.INJURED)
                    {
                        isInjured = true;
                    }
                }
                break;
            case NIGHTREWARDID.YES1B:
                for (int i = 0; i < currentNightEventObject.yes1RewardsB.Length; i++)
                {

                    rewardTypes.Add(currentNightEventObject.yes1RewardsB[i].theType);
                    rewardAmounts.Add(Random.Range(currentNightEventObject.yes1RewardsB[i].rewardMin, currentNightEventObject.yes1RewardsB[i].rewardMax));

                    if (currentNightEventObject.yes1RewardsB[i].awardedItems.Length > 0)
                    {
                        for (int k = 0; k < currentNightEventObject.yes1RewardsB[i].awardedItems.Length; k++)
                        {
                            rewardItems.Add(currentNightEventObject.yes1RewardsB[i].awardedItems[k]);
                        }
                    }

                    if (currentNightEventObject.yes1RewardsB[i].theType == NightRewardTypes.RandomUseItem || currentNightEventObject.yes1RewardsB[i].theType == NightRewardTypes.RandomPermItem || currentNightEventObject.yes1RewardsB[i].theType == NightRewardTypes.RandomDrinkItem)
                    {
                        for (int j = 0; j < randomRewardItems.Count; j++)
                        {
                            rewardItems.Add(randomRewardItems[j]);
                        }
                    }

                    if (currentNightEventObject.yes1RewardsB[i].theType == NightRewardTypes.Malady && currentNightEventObject.maladyReward == MaladyTypes.INJURED)
                    {
                        isInjured = true;
                    }
                }
                break;

            case NIGHTREWARDID.NO:
                for (int i = 0; i < currentNightEventObject.noRewards.Length; i++)
                {

                    rewardTypes.Add(currentNightEventObject.noRewards[i].theType);
                    rewardAmounts.Add(Random.Range(currentNightEventObject.noRewards[i].rewardMin, currentNightEventObject.noRewards[i].rewardMax));

                    if (currentNightEventObject.noRewards[i].awardedItems.Length > 0)
                    {
                        for (int k = 0; k < currentNightEventObject.noRewards[i].awardedItems.Length; k++)
                        {
                            rewardItems.Add(currentNightEventObject.noRewards[i].awardedItems[k]);
                        }
                    }

                    if (currentNightEventObject.noRewards[i].theType == NightRewardTypes.RandomUseItem || currentNightEventObject.noRewards[i].theType == NightRewardTypes.RandomPermItem || currentNightEventObject.noRewards[i].theType == NightRewardTypes.RandomDrinkItem)
                    {
                        for (int j = 0; j < randomRewardItems.Count; j++)
                        {
                            rewardItems.Add(randomRewardItems[j]);
                        }
                    }

                    if (currentNightEventObject.noRewards[i].theType == NightRewardTypes.Malady && currentNightEventObject.maladyReward == MaladyTypes.INJURED)
                    {
                        isInjured = true;
                    }
                }
                break;
        }

        // Every slot is cleared and hidden first, so icons from a previous branch never stay on
        // screen.
        for(int s = 0; s < rewardIcons.Length; s++)
        {
            rewardIcons[s].sprite = null;

            rewardIcons[s].gameObject.SetActive(false);
        }

        // Slot i follows reward i; the null check skips unassigned slots but does not guard the
        // index, so more rewards than slots would overrun the array.
        for (int i = 0; i < rewardTypes.Count; i++)
        {
            if(!rewardIcons[i])
                continue;

            rewardIcons[i].sprite = null;

            switch (rewardTypes[i])
            {
                case NightRewardTypes.Happiness:

                    if (rewardAmounts[i] < 0)
                    {
                        rewardIcons[i].sprite = rewardSad;
                    }
                    else
                    {
                        rewardIcons[i].sprite = rewardHappy;
                    }

                    break;
                case NightRewardTypes.RemoveRandomPerm:
                    rewardIcons[i].sprite = rewardMugged;
                    break;
                case NightRewardTypes.Hygiene:

                    if (rewardAmounts[i] < 0)
                    {
                        rewardIcons[i].sprite = rewardHyieneNeg;
                    }
                    else
                    {
                        rewardIcons[i].sprite = rewardHygienePos;
                    }

                    break;
                case NightRewardTypes.HomelessRep:
                    if (rewardAmounts[i] < 0)
                    {
                        rewardIcons[i].sprite = rewardReputationNeg;
                    }
                    else
                    {
                        rewardIcons[i].sprite = rewardReputation;
                    }
                    break;
                case NightRewardTypes.HadDrugs:
                    rewardIcons[i].sprite = drugsSprite;
                    break;
                case NightRewardTypes.Pest:
                    rewardIcons[i].sprite = rewardPest;
                    break;
                case NightRewardTypes.Malady:
                    rewardIcons[i].sprite = rewardSad;
                    break;
                case NightRewardTypes.Item:
                    // Each item overwrites the same slot, so the sprite of the last awarded item
                    // is the one shown.
                    for (int j = 0; j < rewardItems.Count; j++)
                    {
                        rewardIcons[i].sprite = InventoryManager.instance.GetSpriteForItem(rewardItems[j]);
                    }
                    break;
                case NightRewardTypes.RandomPermItem:
                case NightRewardTypes.RandomUseItem:
                    for (int j = 0; j < randomRewardItems.Count; j++)
                    {
                        rewardIcons[i].sprite = InventoryManager.instance.GetSpriteForItem(randomRewardItems[j]);
                    }
                    break;
                case NightRewardTypes.Crime:
                    rewardIcons[i].sprite = rewardCrime;
                    break;
                case NightRewardTypes.Hunger:
                    rewardIcons[i].sprite = rewardHunger;
                    break;
                case NightRewardTypes.Perk:
                case NightRewardTypes.StreetPerkPoints:
                case NightRewardTypes.CrimePerkPoints:
                case NightRewardTypes.SurvivalPerkPoints:
                case NightRewardTypes.BuskingPerkPoints:
                    rewardIcons[i].sprite = rewardPerk;
                    break;
                // A zero cash roll counts as negative and shows rewardCashNeg.
                case NightRewardTypes.Cash:

                    if (rewardAmounts[i] > 0)
                    {
                        rewardIcons[i].sprite = rewardCash;
                    }
                    else
                    {
                        rewardIcons[i].sprite = rewardCashNeg;
                    }

                    break;
                case NightRewardTypes.SentToBuilding:
                    rewardIcons[i].sprite = sentToBuildingSprite;
                    break;
                case NightRewardTypes.Sick:
                    rewardIcons[i].sprite = sickSprite;
                    break;
            }

            // Overrides the sad malady sprite chosen above when the branch's malady is an injury.
            if (isInjured && rewardTypes[i] == NightRewardTypes.Malady)
            {
                rewardIcons[i].sprite = injuredSprite;
            }

            // Residency rewards never get an icon; each shown icon increases currentRewardCount,
            // which the next pass uses as the first free slot.
            if (rewardIcons[i].sprite != null && rewardTypes[i] != NightRewardTypes.ResidencyLost && rewardTypes[i] != NightRewardTypes.ResidencyProgress)
            {
                rewardIcons[i].enabled = true;
                rewardIcons[i].gameObject.SetActive(true);
                currentRewardCount++;
                // Non-default branches start transparent so that fadeText's colour loop fades them
                // in with the new text.
                if (choice != NIGHTREWARDID.DEFAULT)
                {
                    rewardIcons[i].color = Color.clear;
                }
            }
            else
            {
                rewardIcons[i].gameObject.SetActive(false);
                rewardIcons[i].enabled = false;
            }

            if(rewardIcons[i].sprite == null)
            {
                rewardIcons[i].enabled = false;
            }
        }

        // Puts each random item into its own slot after the visible icons; e.g. rewards
        // [Happiness, RandomUseItem] with two random items fill slots 0 and 1 above and then slots
        // 2 and 3 here, while a slot past the array end only raises the count.
        for (int i = 0; i < rewardTypes.Count; i++)
        {
            if(!rewardIcons[i])
                continue;

            switch (rewardTypes[i])
            {
                // Only a sprite is set for these extra slots; they stay inactive here and are
                // switched on by fadeColour's last pass, which activates each slot that has a
                // sprite.
                case NightRewardTypes.RandomPermItem:
                case NightRewardTypes.RandomUseItem:
                    for (int j = 0; j < randomRewardItems.Count; j++)
                    {
                        if (currentRewardCount < rewardIcons.Length && rewardIcons[currentRewardCount])
                        {
                            rewardIcons[currentRewardCount].sprite = InventoryManager.instance.GetSpriteForItem(randomRewardItems[j]);
                        }
                        currentRewardCount++;
                    }
                    break;
            }
        }

        // Any slot that ended without a sprite is hidden.
        for(int i = 0; i < rewardIcons.Length; i++)
        {
            if(rewardIcons[i].sprite == null)
            {
                rewardIcons[i].gameObject.SetActive(false);
            }
        }

    }


    /// <summary>
    /// Continue button. It shows the appended winter line first if there is one, and starts hide
    /// only when no question is pending.
    /// </summary>
    public void resumeButton()
    {
        // The clock is set to five minutes before dawn on every press, including one that the
        // guard below rejects.
        TimeManager.hours = TimeManager.theTimeManager.dawnHour;
        TimeManager.minutes = 55;
        // A press is ignored within 1.6 s of the last accepted one, while the panel is below 0.85
        // alpha (still fading), or after hide has already been started.
        if (Time.time - timeSinceLastPush < 1.6f || theGroup.alpha < 0.85f || resumeDone) { return; }


        resumeDone = true;

		timeSinceLastPush = Time.time;

		MusicManager.theMusicManager.Click();

          

        // The winter step clears resumeDone so that the next accepted press can go on to hide, and
        // showWinterDone stops the notice being shown again.
        if (showWinter && !showWinterDone)
        {
            resumeDone = false;
            showWinterDone = true;

            for(int i = 0; i < rewardIcons.Length; i++)
            {
                rewardIcons[i].gameObject.SetActive(false);
            }

            // Stops any running fade so that it cannot overwrite the text or the alpha set by the
            // new coroutine.
            StopAllCoroutines();
            StartCoroutine(fadeText(extraStories[extraStories.Length - 1]));
        }
        else if (!choiceActive)
        {
            StopAllCoroutines();
            // Started by name, after all other coroutines on this object are stopped.
            StartCoroutine("hide");
        }
    }

    /// <summary>
    /// Shows a yes response: it picks a random index between the event class's two yes selection
    /// constants, fades that text in, carries out a pending trade and draws that branch's icons.
    /// </summary>
    public void yesButton()
    {
      



        MusicManager.theMusicManager.Click();

        // With an extra choice, the first yes keeps choiceActive on so that the buttons return
        // after this response; the flag is cleared so that the next yes ends the question.
        if (!hasExtraChoice)
        {
            choiceActive = false;
        }

        if(hasExtraChoice)
            hasExtraChoice = false;

        // The upper bound is passed +1 because integer Random.Range excludes its maximum, so both
        // constants can be drawn.
        int choice = UnityEngine.Random.Range(NightEventObject.yesTextSelection, NightEventObject.YesTextSelection2 + 1);

        StartCoroutine(fadeText(extraStories[choice]));

        // Removes exactly one traded item; resetting eventTradeItem to TRASH stops a repeat
        // removal.
        if((currentNightEventObject.identifier == "Trade") && (eventTradeItem != ITEM_TYPES.TRASH))
        {
            InventoryManager.instance.RemoveItemFromInventory(eventTradeItem, 1);
            eventTradeItem = ITEM_TYPES.TRASH;
        }

        if (currentNightEventObject != null && !dontUseObjectInfo)
        {
            // The first yes index draws the YES1A rewards, and any other index draws YES1B.
            if (choice == NightEventObject.yesTextSelection)
            {
                SortAndResizeIcons(NIGHTREWARDID.YES1A);
            }
            else
            {
                SortAndResizeIcons(NIGHTREWARDID.YES1B);
            }
        }


    }

    /// <summary>
    /// Shows a no response and ends the question, including any extra choice.
    /// </summary>
    public void noButton()
    {

        MusicManager.theMusicManager.Click();

        choiceActive = false;
        hasExtraChoice = false;
        rewardIcon.enabled = true;


        // The special cases use fixed text slots, EVENT_DRUGS adding 10 happiness with a happy
        // icon; every other event draws between the two no selection constants, inclusive.
        switch (currentEvent)
        {
            case eventType.EVENT_DRUGS:
                Tramp.theTramp.changeHappiness(10, false, 0);
                rewardIcon.sprite = rewardHappy;
                rewardIcon.enabled = true;
                StartCoroutine(fadeText(extraStories[2]));
                break;
            case eventType.EVENT_DOG:
                
                StartCoroutine(fadeText(extraStories[UnityEngine.Random.Range(2, 4)]));
                break;
            default:
                StartCoroutine(fadeText(extraStories[UnityEngine.Random.Range(NightEventObject.NoTextSelection, NightEventObject.NoTextSelection2 + 1)]));
                break;
        }

        // Icons show the NO branch whichever text was picked.
        if (currentNightEventObject != null && !dontUseObjectInfo)
        {
            SortAndResizeIcons(NIGHTREWARDID.NO);
        }

        
    }

    /// <summary>
    /// Closes the night. It applies special effects and the final reward, runs the daily
    /// bookkeeping, clears the per-day flags, calls DoDawn and fades the panel out. The player can
    /// move again 0.1 s after the fade-out starts.
    /// </summary>
    IEnumerator hide()
	{

        TimeManager.hours = TimeManager.theTimeManager.dawnHour;
        TimeManager.minutes = 55;

        // Any combination not listed, including NOTHING, teleports nobody.
        switch (currentNightEffect)
        {
            case SpecialNightEffect.BILL_TELEPORTED:
                HomelessManager.instance.TeleportCharacterNearPlayer(TRAMP_TYPES.BILL);
                break;
            case SpecialNightEffect.JOE_TELEPORTED:
                HomelessManager.instance.TeleportCharacterNearPlayer(TRAMP_TYPES.JOE);
                break;
            case SpecialNightEffect.MAGGIE_TELEPORTED:
                HomelessManager.instance.TeleportCharacterNearPlayer(TRAMP_TYPES.MAGGIE);
                break;
            case SpecialNightEffect.ALL_TELEPORTED:
                HomelessManager.instance.TeleportCharacterNearPlayer(TRAMP_TYPES.BILL);
                HomelessManager.instance.TeleportCharacterNearPlayer(TRAMP_TYPES.JOE);
                HomelessManager.instance.TeleportCharacterNearPlayer(TRAMP_TYPES.MAGGIE);
                break;
            case SpecialNightEffect.MAGGIE_JOE_TELEPORTED:
                HomelessManager.instance.TeleportCharacterNearPlayer(TRAMP_TYPES.JOE);
                HomelessManager.instance.TeleportCharacterNearPlayer(TRAMP_TYPES.MAGGIE);
                break;
        }

        currentNightEffect = SpecialNightEffect.NOTHING;

        // Each night grants 22 to 25 street perk points and 4 survival points.
        if (PerkManager.instance)
            PerkManager.instance.IncreaseStreet(UnityEngine.Random.Range(22, 26));

        if (PerkManager.instance)
            PerkManager.instance.IncreaseSurvival(4);

        if (Tramp.theTramp.isInShelter && GameManager.theGameManager.HasPerk(GameManager.thePerks.HEAVY_SLEEPER))
        {
            Tramp.theTramp.changeHappiness(1,false,0);
        }

        // EARNER pays a happiness bonus when at least 9 was earned by begging today; the counter
        // is reset for the next day whether or not the bonus was paid.
        if(GameManager.theGameManager.HasPerk(GameManager.thePerks.EARNER) && GameManager.theGameManager.beggingCashEarnedToday >= 9)
        {
            Tramp.theTramp.changeHappiness(2, true, 2);
        }
        GameManager.theGameManager.beggingCashEarnedToday = 0;

        GameManager.theGameManager.DeactivateAnimatedDecor();

        MessageBubble.amountOfBubbles = 0;

        // nomadActive becomes true when the player leaves a shelter after staying in one, moves to
        // a different shelter than the last one, or enters a shelter after a night outside; it is
        // false otherwise.
        GameManager.theGameManager.nomadActive = false;
        if (GameManager.theGameManager.stayedInShelterLastNight && !Tramp.theTramp.isInShelter)
        {
            GameManager.theGameManager.nomadActive = true;
        }
        else
        {
        
            if (Building.currentSelectedBuilding && GameManager.theGameManager.lastShelterStayedAtID != Building.currentSelectedBuilding.thisShelterID && Tramp.theTramp.isInShelter)
            {
                GameManager.theGameManager.nomadActive = true;
            }
            else if(!GameManager.theGameManager.stayedInShelterLastNight && Tramp.theTramp.isInShelter)
            {
                GameManager.theGameManager.nomadActive = true;
            }
            else
            {
                GameManager.theGameManager.nomadActive = false;
            }
        }

        // Applies the reward of the text left on screen: indices 1 and 2 are the yes outcomes, 3
        // and 4 are no, 5 is the second yes. The winter line lies past the theTexts range and
        // never matches.
        if (currentNightEventObject != null && currentNightEventObject.theTexts.Length > 0 && currentNightEventObject.theTexts.Length > 1 && !dontUseObjectInfo)
        {
            for(int i = 0; i < currentNightEventObject.theTexts.Length; i++)
            {
                if (extraStories[i] == bodyText.text)
                {
                    switch (i)
                    {
                        case 1:
                            theNightEventManager.HandleReward(currentNightEventObject, NIGHTREWARDID.YES1A);
                            break;
                        case 2:
                            theNightEventManager.HandleReward(currentNightEventObject, NIGHTREWARDID.YES1B);
                            break;
                        case 3:
                            theNightEventManager.HandleReward(currentNightEventObject, NIGHTREWARDID.NO);
                            break;
                        case 4:
                            theNightEventManager.HandleReward(currentNightEventObject, NIGHTREWARDID.NO);
                            break;
                        case 5:
                            theNightEventManager.HandleReward(currentNightEventObject, NIGHTREWARDID.YES2);
                            break;
                    }
                }
            }            
        }


        // If the opening text is still shown, as for events without a question, the default
        // rewards are applied here.
        if (bodyText.text == currentNightEventObject.theTexts[0] && !dontUseObjectInfo && theNightEventManager != null)
        {
            theNightEventManager.HandleReward(currentNightEventObject, NIGHTREWARDID.DEFAULT);
        }

        if (GameManager.theGameManager) 
		{
			GameManager.theGameManager.ReactivateScrap();
		}

        // WARMER rewards a day in which the player did not feel cold; the flag is then cleared so
        // that the outdoor winter check below can set it for the next day.
        if(GameManager.theGameManager && !GameManager.theGameManager.hasFeltColdToday && GameManager.theGameManager.HasPerk(GameManager.thePerks.WARMER))
        {
            Tramp.theTramp.changeHappiness(2,false, 0);
        }
        GameManager.theGameManager.hasFeltColdToday = false;


        // Bipolar costs 2 happiness on each night outside a manic phase.
        if (MaladyManager.instance.HasMalady(MaladyTypes.BI_POLAR) && !Tramp.theTramp.isManic)
        {
            Tramp.theTramp.changeHappiness(-2, false, 0);
        }

        // A crime-free day lowers crime by 5, or by 10 with HARMLESS, and extends the crime-free
        // streak, which is not reset here.
        if (!Tramp.theTramp.hasCommittedCrimeToday)
        {
            if (GameManager.theGameManager.HasPerk(GameManager.thePerks.HARMLESS))
            {
                Tramp.theTramp.changeCrime(-10f);
            }
            else
            {
                Tramp.theTramp.changeCrime(-5f);
            }

            GameManager.theGameManager.daysWithoutCrime += 1;

            // With TOLERATED, a streak of 3 or more days clears both warning counts at once.
            if (GameManager.theGameManager.daysWithoutCrime > 2 && GameManager.theGameManager.HasPerk(GameManager.thePerks.TOLERATED))
            {
                Tramp.theTramp.policeWarningCount = 0;
                GameManager.theGameManager.policeWarningCount = 0;
            }

            // Without that perk, from a 4-day streak one warning is removed per night; e.g. a
            // count of 2 becomes 1, and the game manager's count is then copied from the player's.
            if (GameManager.theGameManager.daysWithoutCrime > 3)
            {
                if (Tramp.theTramp.policeWarningCount > 1 || GameManager.theGameManager.policeWarningCount > 0)
                {
                   
                    Tramp.theTramp.policeWarningCount -= 1;
                    GameManager.theGameManager.policeWarningCount = Tramp.theTramp.policeWarningCount;
                }
            }
            
        }

        Tramp.theTramp.delusionSet = false;

        // Government events come more often at higher reality levels: above 9 on days 3, 6, 9 and
        // so on, above 7 on days divisible by 3 after day 4 (6, 9, ...), and otherwise on days
        // divisible by 4 after day 4 (8, 12, ...).
        if (ProgressionManager.instance.currentRealityLevel > 9)
        {
            if ((GameManager.theGameManager.dayCount) % 3 == 0 && GameManager.theGameManager.dayCount > 2)
                GovEvent.instance.CreateEvent();
        }
        else if (ProgressionManager.instance.currentRealityLevel > 7)
        {
            if ((GameManager.theGameManager.dayCount) % 3 == 0 && GameManager.theGameManager.dayCount > 4)
                GovEvent.instance.CreateEvent();
        }
        else
        {
            if ((GameManager.theGameManager.dayCount) % 4 == 0)
            {
                if(GameManager.theGameManager.dayCount > 4 || GameManager.theGameManager.dayCount == 5)
                    GovEvent.instance.CreateEvent();
            }
        }


        // Happiness of 42 or less extends the low streak and more than 55 extends the high streak;
        // e.g. 50 resets both counters to 0.
        if(Tramp.theTramp.happiness <= 42f)
        {
            GameManager.theGameManager.lowHappinessDays += 1;
        }
        else
        {
            GameManager.theGameManager.lowHappinessDays = 0;
        }

        if(Tramp.theTramp.happiness > 55)
        {
            GameManager.theGameManager.daysWithHighHappiness += 1;
        }
        else
        {
            GameManager.theGameManager.daysWithHighHappiness = 0;
        }

        if (MaladyManager.instance)
            MaladyManager.instance.CheckMaladies();

        // Pests hit food when sleeping outside, or anywhere once the infestation level is above 2;
        // inside a shelter, paranoia costs 2 happiness instead.
        if (!Tramp.theTramp.isInShelter || GovEvent.instance.GetEventLevel(GovEvent.TYPE.PEST_INFEST) > 2)
        {
            // The chance is a percentage: e.g. 6 food items at infestation level 1 with a secure
            // bag gives (7 + 3 + 5 − 5) × 0.5 = 5, which passes for Range(0,100) results 0 to 4.
            float pestChance = 7;

            pestChance += InventoryManager.instance.GetFoodCount() * 0.5f; 

            if(GovEvent.instance.GetEventLevel(GovEvent.TYPE.PEST_INFEST) > 0)
            {
                pestChance += 5;
            }

            if(InventoryManager.instance.GetItemCount(ITEM_TYPES.SECURE_BAG) > 0)
            {
                pestChance -= 5;
                pestChance *= 0.5f;
            }

            // Above infestation level 1 an extra 1 to 3 food items go as well, so 3 to 6 are lost
            // in total instead of 2 or 3.
            if (UnityEngine.Random.Range(0, 100) < pestChance && InventoryManager.instance.HasFood())
            {
                if (GovEvent.instance.GetEventLevel(GovEvent.TYPE.PEST_INFEST) > 1)
                {
                    InventoryManager.instance.RemoveRandomFood(UnityEngine.Random.Range(1, 4));
                }

                InventoryManager.instance.RemoveRandomFood(UnityEngine.Random.Range(2, 4));

                Popup.thePopup.ShowPopup(Popup.POPUP_TYPES.PEST, string.Empty, null, PERK_TYPES.BEGGING, 0);
            }

            // Sleeping outside unwarmed in winter marks the next day as cold, which blocks
            // WARMER's bonus the following night.
            if(GameManager.theGameManager.isWinter && !Tramp.theTramp.isWarmed)
            {
                GameManager.theGameManager.hasFeltColdToday = true;
            }
        }
        else if (MaladyManager.instance != null)
        {
            if (MaladyManager.instance.HasMalady(MaladyTypes.PARANOIA))
            {
                Tramp.theTramp.changeHappiness(-2,false,0);
            }
        }

        // Daily refresh of the menus and vendors; each call that checks for a null singleton is
        // skipped when that singleton is absent.
        if(CharityEvent.instance)
            CharityEvent.instance.CheckEndedEvents();

        if(ClinicMenu.instance)
            ClinicMenu.instance.GenerateItems();

        if(GameManager.theGameManager)
		    GameManager.theGameManager.GenerateVendors();
        if (BridgeMenu.instance)
            BridgeMenu.instance.CreateNewTrade();
        if (CampMenu.instance)
            CampMenu.instance.CreateTrade();

        if (LibraryMenu.instance)
            LibraryMenu.instance.DoRentalChecks();

        // Study decays after maxDays nights without studying (2, or 3 with a bookmark, minus 1
        // with ADHD); e.g. bookmark, ADHD and study 80 give maxDays 2 and a loss of 5 + 2 + 1 = 8
        // from the third such night.
        if (!GameManager.theGameManager.hasStudiedToday)
        {
            GameManager.theGameManager.daysSincelastStudy++;

            int maxDays = 2;

            if (InventoryManager.instance.GetItemCount(ITEM_TYPES.BOOKMARK) > 0)
            {
                maxDays = 3;
            }

            int statLoss = 4;
            if (MaladyManager.instance.HasMalady(MaladyTypes.ADHD))
            {
                maxDays--;
                statLoss = 5;
            }
            if (Tramp.theTramp.study > 50)
            {
                statLoss += 2;
            }
            if (Tramp.theTramp.study > 75)
            {
                statLoss += 1;
            }

            if (GameManager.theGameManager.daysSincelastStudy > maxDays)
            {
                Tramp.theTramp.changeStudy(-statLoss);
            }
            else if(!Tramp.hasJob)
            {
                if (InventoryManager.instance.GetItemCount(ITEM_TYPES.BOOKMARK) > 0)
                {
                    if (Random.value > 0.25f)
                    {
                        Tramp.theTramp.changeStudy(-1);
                    }
                }
                else
                {
                    Tramp.theTramp.changeStudy(-1);
                }
            }
        }

        if(HomelessManager.instance)
             HomelessManager.instance.SpawnTramps();

		Tramp.isBusking = false;
        GameManager.theGameManager.hasStudiedToday = false;
        Tramp.theTramp.hasCommittedCrimeToday = false;
        GameManager.theGameManager.usedLibraryToday = false;
        Tramp.hasWorkedToday = false;
        // Captured before the flag is reset, because the winter sickness check below needs today's
        // value.
        bool tookPillsToday = Tramp.theTramp.takenPills;
        Tramp.theTramp.takenPills = false;
        TimeManager.theTimeManager.drugsPopupShown = false;

        

        // Dawn is triggered only after all the daily state above has been updated.
        TimeManager.theTimeManager.DoDawn();


        Tramp.theTramp.theRenderer.enabled = true;

        GameManager.theGameManager.TogglePauseOn();

        Tramp.theTramp.RestartHygieneTimer();

        if(InventoryManager.instance.GetItemCount(ITEM_TYPES.LIBRARY_BOOK) > 0)
        {
            GameManager.theGameManager.bookRentalDays += 1;
        }

        // Energy drink days count down; at zero the coffee flag drops and with it the walk speed
        // buff, e.g. 1 day left becomes 0 and the buff is cleared tonight.
        if(GameManager.theGameManager.energyDrinkDays > 0)
        {
            GameManager.theGameManager.energyDrinkDays -= 1;
        }
        if(GameManager.theGameManager.energyDrinkDays < 1)
        {
            Tramp.theTramp.drankCoffeeToday = false;
        }
        if(!Tramp.theTramp.drankCoffeeToday)
        {
            Tramp.theTramp.walkSpeedBuff = 0;
        }

        SaturationController.instance.StopDrunk();
        
        GameManager.theGameManager.hasWarmedToday = false;
        GameManager.theGameManager.usedTextbookToday = false;
        GameManager.theGameManager.usedNovelToday = false;
        dontUseObjectInfo = false;
        isShowing = false;
        
        // Leaves the sleeping pose, either by idling or by getting off the bench.
        if (!Tramp.theTramp.isOnBench)
        {
            Tramp.theTramp.theAnimator.switchAnim(TheAnimator.animStates.STATE_IDLE);
        }
        else
        {
            Tramp.theTramp.StopBench();
        }

        // Winter sickness needs a night outside following another night outside, winter for more
        // than one day, a 50% roll, no pills, no warmth, no blanket, and the player not already
        // sick.
        if (!Tramp.theTramp.isInShelter && !GameManager.theGameManager.stayedInShelterLastNight && GameManager.theGameManager.isWinter && GameManager.theGameManager.daysSinceLastWinterChange > 1 && UnityEngine.Random.Range(0, 10) < 5 && !Tramp.theTramp.isSick && !tookPillsToday && !Tramp.theTramp.isWarmed && GameManager.theGameManager.dayCount > 0 && InventoryManager.instance.GetItemCount(ITEM_TYPES.BLANKET) == 0)
        {
            // Vitamins absorb one sickness and are used up.
            if(Tramp.theTramp.takenVitamins)
            {
                Tramp.theTramp.takenVitamins = false;
            }
            else
            {
                Tramp.theTramp.isSick = true;

                Popup.thePopup.ShowPopup(Popup.POPUP_TYPES.SICK, "Sleeping outside in the cold weather has made you ill.", null, PERK_TYPES.BEGGING, 0);
            }            
        }

        // Each addiction follows the same pattern: a day without the substance either ends the
        // addiction once the day count exceeds its recovery time, or adds a day and shows a
        // withdrawal popup.
        if (MaladyManager.instance && MaladyManager.instance.HasMalady(MaladyTypes.ALC_ADDICT) && !Tramp.theTramp.hasDrunkToday)
        {
            if (Tramp.theTramp.daysWithoutDrinking > MaladyManager.instance.GetAlcRecoveryTime())
            {
                MaladyManager.instance.RemoveAlcAddiction();
                Popup.thePopup.ShowPopup(Popup.POPUP_TYPES.NO_ADDICT_DRINK, string.Empty, null, PERK_TYPES.BEGGING, 0);
                Tramp.theTramp.daysWithoutDrinking = 0;
                GameManager.theGameManager.saveGame();
            }
            else
            {
                Popup.thePopup.ShowPopup(Popup.POPUP_TYPES.WITHDRAWAL_DRINK, string.Empty, null, PERK_TYPES.BEGGING, 0);
                Tramp.theTramp.daysWithoutDrinking += 1;
            }
        }

        if (MaladyManager.instance.HasMalady(MaladyTypes.CIG_ADDICT) && !Tramp.theTramp.hasSmokedToday)
        {
            if (Tramp.theTramp.daysWithoutSmoking > MaladyManager.instance.GetCigRecoveryTime())
            {
                MaladyManager.instance.RemoveCigAddiction();
                Popup.thePopup.ShowPopup(Popup.POPUP_TYPES.NO_ADDICT_SMOKE, string.Empty, null, PERK_TYPES.BEGGING, 0);
                Tramp.theTramp.daysWithoutSmoking = 0;
                GameManager.theGameManager.saveGame();
            }
            else
            {
                Popup.thePopup.ShowPopup(Popup.POPUP_TYPES.WITHDRAWAL_SMOKE, string.Empty, null, PERK_TYPES.BEGGING, 0);
                Tramp.theTramp.daysWithoutSmoking += 1;
            }
        }

        if (MaladyManager.instance.HasMalady(MaladyTypes.DRUGS_ADDICT) && !GameManager.theGameManager.hasTakenDrugsToday)
        {
            if (GameManager.theGameManager.daysWithoutDrugs > MaladyManager.instance.GetDrugsRecoveryTime())
            {
                MaladyManager.instance.RemoveDrugAddiction();
                Popup.thePopup.ShowPopup(Popup.POPUP_TYPES.NO_ADDICT_DRUGS, string.Empty, null, PERK_TYPES.BEGGING, 0);
                GameManager.theGameManager.saveGame();
            }
            else
            {
                GameManager.theGameManager.daysWithoutDrugs += 1;
                Popup.thePopup.ShowPopup(Popup.POPUP_TYPES.DRUG_WITHDRAWAL, string.Empty, null, PERK_TYPES.BEGGING, 0);
            }
        }

        // Per-day flags are reset after the addiction checks that read them.
        GameManager.theGameManager.hasTakenDrugsToday = false;
        GameManager.theGameManager.shortStudyUsed = false;
        // stayedInShelterLastNight is only cleared here; this class never sets it to true.
        if (!Tramp.theTramp.isInShelter)
        {
            GameManager.theGameManager.stayedInShelterLastNight = false;
        }
        // Offers a new job each night unless the player has a job or an application is in
        // progress.
        if (!Tramp.hasJob && JobsMenu.theJobsMenu && !JobsMenu.applicationInProgress)
        {
            JobsMenu.theJobsMenu.setupJob(false);
        }
        
        // Counts nights spent outside while holding residency.
        if(!Tramp.theTramp.isInShelter && GameManager.theGameManager.hasResidency)
        {
            GameManager.theGameManager.daysWithResidencyNotAtShelter++;
        }

        
        currentEvent = eventType.EVENT_NOTHING;
        Tramp.theTramp.hasDrunkToday = false;
        Tramp.theTramp.hasSmokedToday = false;

        GameManager.theGameManager.workLateWarningDone = false;

        DoOutroMusic();


        // Fades the panel out and deactivates the GameObject after about 3.6 s, which runs
        // OnDisable.
        StartCoroutine(fadeColour(false));
		yield return new WaitForSeconds(0.1f);
		
        // Runs 0.1 s into the fade-out, while the fade coroutine keeps running.
        ProgressionManager.instance.CheckCharacterUnlocks(GameManager.CHARACTER_CLASS.POVERTY);
        Tramp.theTramp.canMove = true;
    }

    /// <summary>
    /// Chooses the dawn music: winter music if winter arrived tonight and is active, happy music if
    /// the single rewardIcon shows the happy sprite, sad music otherwise. The 20% and 35% checks
    /// play the outro after the first choice.
    /// </summary>
    void DoOutroMusic()
    {
        if (showWinter && GameManager.theGameManager.isWinter)
        {
            MusicManager.theMusicManager.PlayMusic(MusicManager.MUSIC_TYPES.WINTER, true, 1f, 0.031f);
        }
        else if (rewardIcon.sprite == rewardHappy)
        {
            MusicManager.theMusicManager.PlayMusic(MusicManager.MUSIC_TYPES.HAPPY_MOMENT, true, 1f, 0.031f);
            if (Random.value < 0.2f)
            {
                MusicManager.theMusicManager.PlayMusic(MusicManager.MUSIC_TYPES.OUTRO, true, 1f, 0.031f);
            }
        }
        else
        {
            MusicManager.theMusicManager.PlayMusic(MusicManager.MUSIC_TYPES.SAD_MOMENT, true, 1f, 0.031f);
        }

        // The 35% outro chance (Random.value > 0.65) applies on all nights except when the winter
        // music was chosen.
        if (!(showWinter && GameManager.theGameManager.isWinter) && Random.value > 0.65f)
        {
            MusicManager.theMusicManager.PlayMusic(MusicManager.MUSIC_TYPES.OUTRO, true, 1f, 0.031f);
        }
    }

	/// <summary>
	/// fadeIn true runs the full reveal: transition, panel, title, body text, then icons and
	/// buttons. false fades the panel to zero, waits 2 s and deactivates the GameObject.
	/// </summary>
	public IEnumerator fadeColour(bool fadeIn)
	{
		float target = 1.0f;

		if (!fadeIn)
		{
			target = 0.0f;
		}

        // DoTransitionFade is started by name so that StopCoroutine by name can end a previous run
        // before the new one starts.
        if (fadeIn)
        {
            StopCoroutine("DoTransitionFade");
            StartCoroutine("DoTransitionFade");
        }

        

        Time.timeScale = 1f;

         if (target == 1)
		{
			bodyText.color = Color.clear;
			titleText.color = Color.clear;
            rewardIcon.color = Color.clear;
            posButton.gameObject.SetActive(false);
            negButton.gameObject.SetActive(false);
            conButton.gameObject.SetActive(false);

            // Without event object data the single icon shows happy for SAFE events and the dog
            // event, and sad otherwise, with the bad dog event always sad.
            if(dontUseObjectInfo)
            {
                rewardIcon.enabled = true;
                if (currentNightEventObject.theType == NightEventTypes.SAFE || currentEvent == eventType.EVENT_DOG)
                {
                    rewardIcon.sprite = rewardHappy;
                }
                else
                {
                    rewardIcon.sprite = rewardSad;
                }

                if (currentEvent == eventType.EVENT_DOG_BAD)
                {
                    rewardIcon.sprite = rewardSad;
                }
            }

        }

		// t grows by deltaTime / 1.6, so the loop takes about 1.6 s; each frame lerps from the
		// current alpha, which eases the change toward the target.
		for(float t = 0.0f;t < 1.0f; t += Time.deltaTime / 1.6f)
		{
			float newAlpha = Mathf.Lerp(theGroup.alpha, target, t);
			theGroup.alpha = newAlpha;
			yield return null;
		}

		if (target == 1)
		{
            Color titleColour = new Color(0.9f, 0.9f, 0.9f, 1f);
            
            // Title fades in over about 1 s to light grey, then 0.3 s later the body text and icon
            // fade to white over about 1.6 s.
            for (float t = 0.0f; t < 1.0f; t += Time.deltaTime )
			{
				Color newColour = Color.Lerp(titleText.color, titleColour, t);
				titleText.color = newColour;
				yield return null;
			}

			yield return new WaitForSeconds(0.3f);

			for(float t = 0.0f; t < 1.0f; t+=Time.deltaTime/1.6f)
			{
				Color newColour = Color.Lerp(bodyText.color, Color.white, t);
				bodyText.color = newColour;
                rewardIcon.color = newColour;
                yield return null;
			}
		}

		if (target == 0)
		{
			yield return new WaitForSeconds(2.0f);
			gameObject.SetActive(false);
		}

		if (target == 1)
		{

            // After the 0.8 s pause the icons for the text now on screen are drawn, matching
            // bodyText.text to an extraStories index but skipping the winter lines.
            yield return new WaitForSeconds(0.8f);


            if (!dontUseObjectInfo)
            {
                    if(currentNightEventObject.theTexts.Length > 1 && usingEventObject)
                {
                    for (int i = 0; i < currentNightEventObject.theTexts.Length; i++)
                    {
                        if (extraStories[i] == bodyText.text && extraStories[i] != "WINTER HAS COME" && extraStories[i] != "WINTER IS OVER")
                        {
                            switch (i)
                            {
                                case 0:
                                    SortAndResizeIcons(NIGHTREWARDID.DEFAULT);
                                    break;
                                case 1:
                                    SortAndResizeIcons(NIGHTREWARDID.YES1A);
                                    break;
                                case 2:
                                    SortAndResizeIcons(NIGHTREWARDID.YES1B);
                                    break;
                                case 3:
                                    SortAndResizeIcons(NIGHTREWARDID.NO);
                                    break;
                                case 4:
                                    SortAndResizeIcons(NIGHTREWARDID.NO);
                                    break;
                                case 5:
                                    SortAndResizeIcons(NIGHTREWARDID.YES2);
                                    break;
                            }
                        }
                    }
                
                }
                else if(usingEventObject)
                {
                    SortAndResizeIcons(NIGHTREWARDID.DEFAULT);
                }
            }

            // Icons are shown only when no question is pending; with a question, they wait until
            // fadeText shows the response.
            for (int i = 0; i < rewardIcons.Length; i++)
            {
                if (rewardIcons[i].sprite != null)
                {
                    rewardIcons[i].enabled = !choiceActive;
                    rewardIcons[i].gameObject.SetActive(!choiceActive);
                }
            }

            rewardIcon.enabled = !choiceActive;
            rewardIcon.gameObject.SetActive(!choiceActive);

            if(rewardIcon.sprite == null)
            {
                rewardIcon.gameObject.SetActive(false);
            }

            // Yes and no appear together while a question is pending, and continue appears
            // otherwise.
            posButton.gameObject.SetActive(choiceActive);
            negButton.gameObject.SetActive(choiceActive);
            conButton.gameObject.SetActive(!choiceActive);
        }
	}

	
	
    /// <summary>
    /// Replaces the body text with a response or the winter line: it first applies the reward of
    /// the text still shown, then swaps the text, draws the icons for the new text and fades it in
    /// over about 1.6 s.
    /// </summary>
    public IEnumerator fadeText(string newText)
	{
        // WaitForSeconds and Time.deltaTime follow the time scale, so the coroutine would stall if
        // time were paused.
        if (Time.timeScale != 1f)
        {
            Time.timeScale = 1f;
        }

        // Rewards are applied for the text being replaced, found by its index: opening text 0
        // grants the default branch when the first answer is given.
        if (currentNightEventObject.theTexts.Length > 1 && usingEventObject)
        {
            for (int i = 0; i < currentNightEventObject.theTexts.Length; i++)
            {
                if (extraStories[i] == bodyText.text && extraStories[i] != "WINTER HAS COME" && extraStories[i] != "WINTER IS OVER")
                {
                    switch (i)
                    {

                        case 0:

                            theNightEventManager.HandleReward(currentNightEventObject, NIGHTREWARDID.DEFAULT);

                            break;
                        case 1:

                            theNightEventManager.HandleReward(currentNightEventObject, NIGHTREWARDID.YES1A);

                            break;
                        case 2:

                            theNightEventManager.HandleReward(currentNightEventObject, NIGHTREWARDID.YES1B);

                            break;
                        case 3:

                            theNightEventManager.HandleReward(currentNightEventObject, NIGHTREWARDID.NO);

                            break;
                        case 4:

                            theNightEventManager.HandleReward(currentNightEventObject, NIGHTREWARDID.NO);

                            break;
                        case 5:

                            theNightEventManager.HandleReward(currentNightEventObject, NIGHTREWARDID.YES2);

                            break;
                    }
                }
            }
        }
        else if (usingEventObject)
        {
            theNightEventManager.HandleReward(currentNightEventObject, NIGHTREWARDID.DEFAULT);
        }

        Color newColour = Color.clear;
        bodyText.color = newColour;
        rewardIcon.color = newColour;

        // The winter lines are centred at size 28; every other text uses size 15, top-left.
        if (showWinter)
        {
            if (newText == "WINTER HAS COME" || newText == "WINTER IS OVER")
            {
                bodyText.alignment = TextAnchor.MiddleCenter;
                bodyText.fontSize = 28;
            }
            else
            {
                bodyText.fontSize = 15;
                bodyText.alignment = TextAnchor.UpperLeft;
            }
        }
        else
        {
            bodyText.fontSize = 15;
            bodyText.alignment = TextAnchor.UpperLeft;
        }

        bodyText.text = newText;

        // All buttons are hidden during the swap so that no answer can be given mid-fade.
        conButton.gameObject.SetActive(false);
        posButton.gameObject.SetActive(false);
        negButton.gameObject.SetActive(false);
        yield return new WaitForSeconds(0.8f);

        // The icons are redrawn for the new text once it is in place, using the same
        // index-to-branch mapping.
        if (!dontUseObjectInfo)
        {
            if (currentNightEventObject.theTexts.Length > 1 && usingEventObject)
            {
                for (int i = 0; i < currentNightEventObject.theTexts.Length; i++)
                {
                    if (extraStories[i] == bodyText.text && extraStories[i] != "WINTER HAS COME" && extraStories[i] != "WINTER IS OVER")
                    {
                        switch (i)
                        {
                            case 0:
                                SortAndResizeIcons(NIGHTREWARDID.DEFAULT);
                                break;
                            case 1:
                                SortAndResizeIcons(NIGHTREWARDID.YES1A);
                                break;
                            case 2:
                                SortAndResizeIcons(NIGHTREWARDID.YES1B);
                                break;
                            case 3:
                                SortAndResizeIcons(NIGHTREWARDID.NO);
                                break;
                            case 4:
                                SortAndResizeIcons(NIGHTREWARDID.NO);
                                break;
                            case 5:
                                SortAndResizeIcons(NIGHTREWARDID.YES2);
                                break;
                        }
                    }
                }

            }
            else if (usingEventObject)
            {
                SortAndResizeIcons(NIGHTREWARDID.DEFAULT);
            }
        }

        // The winter notice never shows reward icons.
        if (showWinter)
        {
            if (newText == "WINTER HAS COME" || newText == "WINTER IS OVER")
            {
                for (int i = 0; i < rewardIcons.Length; i++)
                {
                    rewardIcons[i].gameObject.SetActive(false);
                }
            }
        }


        // Only active icons fade in with the text; slots kept inactive stay hidden.
        for (float t=0.0f; t<1.0f; t+=Time.deltaTime/1.6f)
		{
			Color theColour = Color.Lerp(bodyText.color, Color.white, t);
			bodyText.color = theColour;

            for(int i = 0; i < rewardIcons.Length; i++)
            {
                if(rewardIcons[i].gameObject.activeInHierarchy)
                    rewardIcons[i].color = theColour;
            }
			yield return null;

		}

		// Same rule as the fade-in: yes/no while a question is pending, continue otherwise.
		conButton.gameObject.SetActive(!choiceActive);
		posButton.gameObject.SetActive(choiceActive);
        negButton.gameObject.SetActive(choiceActive);
    }

    string GetTip()
    {
        string theTip = "You should always try to find shelter, especially in winter.";

        switch(UnityEngine.Random.Range(0, 28))
        {
            case 0:
                theTip = "People are more generous if you have good hygiene.";
                break;
            case 1:
                theTip = "Spend time in bars or libraries and wait for rain to stop.";
                break;
            case 2:
                theTip = "Have you tried entering all of the different buildings yet?";
                break;
            case 3:
                theTip = "Bars are a good way to boost happiness, but don't get an addiction...";
                break;
            case 4:
                theTip = "Night events will depend on how your play and many things can happen. You might even make some friends...";
                break;
            case 5:
                theTip = "Studying in libraries will make job applications more successful.";
                break;
            case 6:
                theTip = "Job applications are more successful if you have good hygiene.";
                break;
            case 7:
                theTip = "Perks can be gained by repeating certain actions. Almost everything has a perk tied to it.";
                break;
            case 8:
                theTip = "You can get sick if you eat bad food or are exposed to bad weather too often.";
                break;
            case 9:
                theTip = "Some shop items give new ways of getting cash...";
                break;
            case 10:
                theTip = "Walking will make your hunger decrease slightly faster.";
                break;
            case 11:
                theTip = "Staying out in the rain can make you miserable, but your hygiene won't go down.";
                break;
            case 12:
                theTip = "Have you tried applying for a job yet?";
                break;
            case 13:
                theTip = "Hygiene, study and certain items will help you get a job.";
                break;
            case 14:
                theTip = "Always remember to stay in areas with a nearby shelter as it gets dark...";
                break;
            case 15:
                theTip = "Staying out in the streets at night can lead to some unique night events";
                break;
            case 16:
                theTip = "Night events are random, but change depending on your situation and stats...";
                break;
            case 17:
                theTip = "Winter arrives every 3 days and then lasts for 2 days. Be prepared.";
                break;
            case 18:
                theTip = "Remember, it's all over if your happiness gets to 0.";
                break;
            case 19:
                theTip = "Shops and some other buildings have new items everyday.";
                break;

            case 21:
                theTip = "Be careful begging while police are around, they might force you to move elsewhere.";
                break;
            case 22:
                theTip = "Stealing from shops is very risky. But when you're desperate...";
                break;
            case 23:
                theTip = "If you're arrested, you spend a night in jail and gain full hunger and hygiene.\nBut you lose your items and a lot of happiness.";
                break;
            case 24:
                theTip = "All the streets are named after the backers of our Kickstarter";
                break;
            case 25:
                theTip = "Check out the real estate building to rent a home.";
                break;
            case 26:
                theTip = "Every city is different, if you don't like where you are, you can keep walking to generate a new one.";
                break;
        }
        return theTip;
    }

    /// <summary>
    /// Moves transitionObject from the origin down to y −65 in about 1 s after a 0.7 s wait, holds
    /// for 1 s, then slides it toward y −1200.
    /// </summary>
    IEnumerator DoTransitionFade()
    {
        transitionObject.transform.localPosition = new Vector3(0, 0, 0);
        Vector3 startPosition = transitionObject.transform.localPosition;
        Vector3 endPosition = new Vector3(0, -65f, 0);

        WaitForSeconds waiter = new WaitForSeconds(0.7f);
        yield return waiter;

        for(float t = 0; t < 1f ; t += Time.deltaTime * 1f)
        {
            transitionObject.transform.localPosition = Vector3.Lerp(startPosition,endPosition,t);
            yield return null;
        }

        waiter = new WaitForSeconds(1f);
        yield return waiter;

        endPosition = new Vector3(0, -1200f, 0);
        startPosition = transitionObject.transform.localPosition;

        // t rises by deltaTime × 0.00128, so reaching 1 would take about 781 s; each frame lerps
        // from the current position, so the slide speeds up as t grows. The loop ends when
        // fadeColour stops it by name, StopAllCoroutines runs, or the GameObject is deactivated.
        for (float t = 0; t < 1f; t += Time.deltaTime * 0.00128f)
        {
            transitionObject.transform.localPosition = Vector3.Lerp(transitionObject.transform.localPosition, endPosition, t);
            yield return null;
        }

        yield break;
    }



}
