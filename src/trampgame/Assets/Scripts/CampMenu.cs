/*
 * Drives the camp panel on the park map: when it opens, it picks a mode from whether Maggie and
 * Joe are at the camp and shows the talk, trade and steal buttons that fit that mode and the
 * relationship state. Activate rebuilds the panel through Setup, enables the park camp canvas
 * group and slides the panel in, which also starts the delayed speech bubbles. The button handlers
 * hand off to the talk, trade and popup systems. They share isDone, which blocks stealing, and
 * currentTradeDetails, which holds the standing trade offer. Leaving slides the panel out and
 * fades the parent canvas group away; the slide-in and slide-out coroutines stop each other by
 * name.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class CampMenu : MonoBehaviour
{
    /// <summary>
    /// Which of the two characters are at the camp; Setup picks the mode and every button handler
    /// and ShowSpeech branch on it.
    /// </summary>
    private enum CampModes
    {
        EMPTY, MAGGIE_ALONE, JOE_ALONE, BOTH
    }

    private CampModes currentMode;

    public RectTransform thePanel;
    public Image theBackgroundRenderer;

    //first shown
    private static bool firstShown = false;

    //buttons
    public GameObject theRestButton;
    public GameObject theStealButton;
    public GameObject theTalkButton;
    public GameObject theTradeButton;

    public GameObject joeSpeechObject;
    public GameObject maggieSpeechObject;
    public Image JoeImage;
    public Image MaggieImage;
    public Image tentImage;

    public Image repBarImage;
    public Text repBarText;

    public static CampMenu instance;

    public Text descText;
    private Text restText;

    /// <summary>
    /// Set after talking or stealing; while true, the steal button stays hidden and StealButton
    /// does nothing but refresh.
    /// </summary>
    public bool isDone = false;

    /// <summary>
    /// The standing beer-for-food offer; it is only replaced by CreateTrade, so reopening the camp
    /// keeps the same offer.
    /// </summary>
    private TradeDetails currentTradeDetails;

    public BoxCollider repBarCollider;

    public BuildingTextScript maggieBuildingText;
    public BuildingTextScript joeBuildingText;

    //our instance
    void Awake()
    {
        CampMenu.instance = this;
    }


    //update bars
    public void UpdateRepBar()
    {
        // Reputation is shown truncated and as a fraction of 100, e.g. 45.7 shows "45" with fill
        // 0.457.
        repBarText.text = ((int)Tramp.theTramp.homelessReputation).ToString();
        repBarImage.fillAmount = Tramp.theTramp.homelessReputation / 100f;
    }

    //setup
    public void Setup()
    {
        // The mode is chosen below from which characters are in the NOT_IN_STREET state: both
        // gives BOTH, one gives that character's mode, none gives EMPTY.
        currentMode = CampModes.BOTH;

        // An offer is only generated while getItem equals 0, so later Setup calls keep the current
        // one.
        if (currentTradeDetails.getItem == 0)
        {
            CreateTrade();
        }

        //update the rep bar
        repBarText.text = ((int)Tramp.theTramp.homelessReputation).ToString();
        repBarImage.fillAmount = Tramp.theTramp.homelessReputation / 100f;

        //determine mode
        if(HomelessManager.instance.GetCharacter(TRAMP_TYPES.MAGGIE).currentState == HOMELESS_STATES.NOT_IN_STREET && HomelessManager.instance.GetCharacter(TRAMP_TYPES.JOE).currentState == HOMELESS_STATES.NOT_IN_STREET)
        {
            currentMode = CampModes.BOTH;
        }
        else if (HomelessManager.instance.GetCharacter(TRAMP_TYPES.MAGGIE).currentState == HOMELESS_STATES.NOT_IN_STREET)
        {
            currentMode = CampModes.MAGGIE_ALONE;
        }
        else if (HomelessManager.instance.GetCharacter(TRAMP_TYPES.JOE).currentState == HOMELESS_STATES.NOT_IN_STREET)
        {
            currentMode = CampModes.JOE_ALONE;
        }
        else
        {
            currentMode = CampModes.EMPTY;
        }

        //turn off buttons
        theTalkButton.SetActive(false);
        theTradeButton.SetActive(false);
        theStealButton.SetActive(false);
        MaggieImage.gameObject.SetActive(false);
        JoeImage.gameObject.SetActive(false);

        //set rest button off
        theRestButton.SetActive(false);

        switch (currentMode)
        {
            //empty
            case CampModes.EMPTY:

                theTalkButton.SetActive(false);
                theTradeButton.SetActive(false);

                if (!isDone)
                    theStealButton.SetActive(true);
                else
                    theStealButton.SetActive(false);

                MaggieImage.gameObject.SetActive(false);
                JoeImage.gameObject.SetActive(false);
                descText.text = "There's no one here...";
                break;

            //joe is alone
            case CampModes.JOE_ALONE:

                //talk button
                if (StoryManager.instance.joeRelationshipStatus > RelationshipStatus.STRANGERS)
                    theTalkButton.SetActive(true);


                // With the DYSFUNCTIONAL_PAST malady, trading needs 10 less reputation than
                // TradeReputationRequirement, so a requirement of R becomes R-10.
                int tradeRepreq = 0;

                if (MaladyManager.instance.HasMalady(MaladyTypes.DYSFUNCTIONAL_PAST))
                {
                    tradeRepreq = -10;
                }

                //trade button
                if (Tramp.theTramp.homelessReputation >= (HomelessManager.TradeReputationRequirement+tradeRepreq) && StoryManager.instance.joeRelationshipStatus != RelationshipStatus.HATED && StoryManager.instance.joeRelationshipStatus != RelationshipStatus.STRANGERS)
                    theTradeButton.SetActive(true);

                theStealButton.SetActive(false);

                MaggieImage.gameObject.SetActive(false);
                JoeImage.gameObject.SetActive(true);

                descText.text = "There's someone by the tents...";
                break;

            //maggie is alone
            case CampModes.MAGGIE_ALONE:
                if (StoryManager.instance.maggieRelationshipStatus > RelationshipStatus.STRANGERS)
                    theTalkButton.SetActive(true);

                theTradeButton.SetActive(false);
                theStealButton.SetActive(false);

                MaggieImage.gameObject.SetActive(true);
                JoeImage.gameObject.SetActive(false);


                descText.text = "There's someone by the tents...";
                break;

            //both are here
            case CampModes.BOTH:

                //talk button
                if (StoryManager.instance.maggieRelationshipStatus > RelationshipStatus.STRANGERS || StoryManager.instance.joeRelationshipStatus > RelationshipStatus.STRANGERS)
                    theTalkButton.SetActive(true);

                // With both present, talk shows if either relationship is past STRANGERS, while
                // trade and steal stay hidden.
                theTradeButton.SetActive(false);
                theStealButton.SetActive(false);
                MaggieImage.gameObject.SetActive(true);
                JoeImage.gameObject.SetActive(true);
                descText.text = "There's some people living here...";
                break;
        }
    }

    //create trade
    public void CreateTrade()
    {
        // Always gives one beer for 1-3 of a random food, since the integer Random.Range excludes
        // its upper bound.
        currentTradeDetails.getItem = InventoryManager.instance.GetRandomFoodReward();
        currentTradeDetails.giveItem = ITEM_TYPES.BEER;
        currentTradeDetails.giveItemCount = 1;
        currentTradeDetails.getItemCount = UnityEngine.Random.Range(1, 4); //1-3

        // If the food is cheaper than the beer, the count is redrawn as 2-3.
        if (InventoryManager.instance.GetPriceForItem(currentTradeDetails.getItem) < InventoryManager.instance.GetPriceForItem(currentTradeDetails.giveItem))
            currentTradeDetails.getItemCount = UnityEngine.Random.Range(2, 4); //2-3

        // The CONNECTED perk adds one more, so counts can reach 4.
        if (GameManager.theGameManager.HasPerk(GameManager.thePerks.CONNECTED))
            currentTradeDetails.getItemCount += 1;
    }


    //start Rest button click
    public void RestButton()
    {
        MusicManager.theMusicManager.Click();
        // Stops the slide-in so the slide-out does not fight it.
        StopAllCoroutines();
        StartCoroutine("movePanelsBack");
    }

    //talkbutton
    public void TalkButton()
    {
        // With both present the conversation starts with Maggie; in EMPTY no talk starts, but
        // isDone is still set.
        if (currentMode == CampModes.MAGGIE_ALONE)
        {
            TalkManager.instance.InitiateTalk(TalkZoomTypes.CAMP, TRAMP_TYPES.MAGGIE, CONVERSATION_TYPES.PARK);
        }
        else if (currentMode == CampModes.JOE_ALONE)
        {
            TalkManager.instance.InitiateTalk(TalkZoomTypes.CAMP, TRAMP_TYPES.JOE, CONVERSATION_TYPES.PARK);
        }
        else if (currentMode == CampModes.BOTH)
        {
            TalkManager.instance.InitiateTalk(TalkZoomTypes.CAMP, TRAMP_TYPES.MAGGIE, CONVERSATION_TYPES.PARK);
        }

        isDone = true;
    }

    //stealbutton
    public void StealButton()
    {
        //if not done
        if (!isDone)
        {
            //create item and give reputation penalty
            isDone = true;
            // The reputation penalty and steal count apply even when the search finds nothing.
            Tramp.theTramp.changeReputation(-5);

            GameManager.theGameManager.IncreaseCampStealCount(0);

            // Random.value above 0.4 gives roughly a 60% chance of finding food.
            if (UnityEngine.Random.value > 0.4f)
            {
                ITEM_TYPES reward = InventoryManager.instance.GetRandomFoodReward();


                InventoryManager.instance.AddItemToInventory(reward, 1);


                string popupDescText = "You cautiously search through the camp for anything useful...\n\nIt's a " + InventoryManager.instance.GetItemName(reward) + "!\n\nStealing from the others on the street... this is a new low.";

                Popup.thePopup.ShowPopup(Popup.POPUP_TYPES.CAMP_STEAL, popupDescText, InventoryManager.instance.GetSpriteForItem(reward), PERK_TYPES.BEGGING);
            }

            else
            {
                string popupDescText = "You search around the tents and things in the camp...\n\nBut you find nothing.\n\nThe act weighs heavily on your reputation.";

                Popup.thePopup.ShowPopup(Popup.POPUP_TYPES.CAMP_STEAL_FAIL, popupDescText, null, PERK_TYPES.BEGGING);
            }
        }


        //refresh
        Setup();
        // Setup has just rebuilt the buttons, so the steal button disappears now that isDone is
        // set.
        UpdateRepBar();
    }

    //trade
    public void TradeButton()
    {
        // Ignored while a trade menu is already open; the offer shown is the stored one from
        // CreateTrade.
        if (!TradeMenu.isShowing)
        {
            TradeMenu.instance.Setup(ITEM_TYPES.BEER, currentTradeDetails.getItem, currentTradeDetails.giveItemCount, currentTradeDetails.getItemCount);
        }
    }

    //leave button
    public void leaveButton()
    {
        MusicManager.theMusicManager.Click();

        // Also stops ShowSpeech and any slide-in before the exit coroutines start.
        StopAllCoroutines();
        ParkMapManager.instance.StopAllCoroutines();
        repBarCollider.enabled = false;

        //close the trade menu
        if (TradeMenu.isShowing)
            TradeMenu.instance.Close();

        //turn off interactabilty
        ParkMapManager.instance.campCanvasGroup.interactable = false;
        // Input is cut at once so no button can be pressed during the fade.
        ParkMapManager.instance.campCanvasGroup.blocksRaycasts = false;

        // The slide-out and the fade run at the same time.
        StartCoroutine("movePanelsBack");
        StartCoroutine("shopFade");
    }

    //acctivate
    public void Activate()
    {
        // The instance is re-registered here as well as in Awake, then the buttons are rebuilt
        // before the panel becomes interactive.
        CampMenu.instance = this;
        Setup();

        //turn on interactabilty
        ParkMapManager.instance.campCanvasGroup.interactable = true;
        ParkMapManager.instance.campCanvasGroup.blocksRaycasts = true;

        repBarCollider.enabled = true;

        // Static, so it is shared across instances; shopFade and OnDisable clear it.
        isShowing = true;

        StopAllCoroutines();
        // movePanels also starts ShowSpeech.
        StartCoroutine("movePanels");
    }

    //on disable
    void OnDisable()
    {
        //not shown
        if (!isShowing)
            return;

        //turn it off
        isShowing = false;
    }



    //shown
    public static bool isShowing = false;


    //show speech after a delay
    IEnumerator ShowSpeech()
    {
        // Speech bubbles appear 1 s after opening; with both present Joe speaks first and Maggie
        // 1.6 s later, and EMPTY shows none.
        yield return new WaitForSeconds(1.0f);

        switch (currentMode)
        {
            case CampModes.BOTH:
                //first joe
                joeSpeechObject.SetActive(true);
                yield return new WaitForSeconds(1.6f);

                //then maggie
                maggieSpeechObject.SetActive(true);
                break;

            case CampModes.MAGGIE_ALONE:
                maggieSpeechObject.SetActive(true);
                break;

            case CampModes.JOE_ALONE:
                joeSpeechObject.SetActive(true);
                break;

        }
    }

    //move panels
    IEnumerator movePanels()
    {
        // Started and stopped by name so movePanelsBack can cancel it.
        StopCoroutine("movePanelsBack");
        StartCoroutine("ShowSpeech");

        var time = 0.0f;

        while (time < 1.0f)
        {
            var dX = thePanel.localPosition.x;

            // Lerping from the current x with a rising t eases the panel toward -220 and lands it
            // there once t nears 1.
            dX = Mathf.Lerp(dX, -220f, time);

            thePanel.localPosition = new Vector3(dX, thePanel.localPosition.y, thePanel.localPosition.z);


            yield return null;
            // t rises by deltaTime/1.5, so the slide lasts about 1.5 seconds.
            time += Time.deltaTime / 1.5f;
        }
    }

    //move panels back
    public void DoPanelMoveBack()
    {
        StartCoroutine("movePanelsBack");
    }

    //move panels in
    public void DoPanelMoveIn()
    {
        StartCoroutine("movePanels");
    }

    //move panels back
    IEnumerator movePanelsBack()
    {
        // Cancels any slide-in so the two do not pull the panel in opposite directions.
        StopCoroutine("movePanels");

        Tooltip.theTooltip.Hide();

        var time = 0.0f;

        while (time < 1.0f)
        {
            var dX = thePanel.localPosition.x;

            // Eases toward -550 the same way; after t passes 0.125 (about 0.19 s), day time is
            // turned on every frame until the slide ends.
            dX = Mathf.Lerp(dX, -550, time);

            thePanel.localPosition = new Vector3(dX,  thePanel.localPosition.y, thePanel.localPosition.z);

            //turn day time on
            if (time > 0.125f)
                TimeManager.theTimeManager.TurnDayTime(true);

            yield return null;
            time += Time.deltaTime / 1.5f;
        }
    }

    //hide shop
    IEnumerator shopFade()
    {
        // Fades the parent CanvasGroup, not this object, over about 2.2 seconds (t grows by 0.45
        // per second).
        var theCanvas = transform.parent.GetComponent<CanvasGroup>();
        var time = 0.0f;
        while (time < 1.0f)
        {
            theCanvas.alpha = Mathf.Lerp(theCanvas.alpha, 0.0f, time);
            yield return null;
            time += Time.deltaTime * 0.45f;
        }
        // Alpha is forced to 0 because the loop may exit just short of the target.
        theCanvas.alpha = 0;
        isShowing = false;
        theCanvas.interactable = false;
        theCanvas.blocksRaycasts = false;
    }
}
