/*
 * Runs the bridge panel in the park, where the player can rest in winter, trade with the homeless
 * group and talk to Bill, each gated by homeless reputation or relationship. Activate enables the
 * shared bridge canvas group and slides the panel in. Setup fills the buttons, the text and the
 * reputation bar. leaveButton cuts input at once, slides the panel out and fades the canvas. The
 * pending trade in currentTradeDetails is built by CreateNewTrade and handed to TradeMenu by
 * TradeButton. movePanels and movePanelsBack stop each other.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;


public class BridgeMenu : MonoBehaviour
{

    public static bool isShowing = false;
    public RectTransform thePanel;
    public Text menuText;
    public Image theBackgroundRenderer;
    public BuildingTextScript billBuildingText;
    public GameObject theRestButton;
    public GameObject theTalkButton;
    public GameObject theTradeButton;
    public static BridgeMenu instance;
    /// <summary>
    /// Only CreateNewTrade assigns this, so the same offer stays between visits until a new trade
    /// is generated.
    /// </summary>
    private TradeDetails currentTradeDetails;
    public BoxCollider repBarCollider;
    public GameObject billObject;
    public GameObject speechObject;
    public GameObject billSpeechObject;
    bool billIsHere;

    public Image repBarImage;
    public Text repBarText;
    // Use this for initialization
    void Awake ()
    {
        instance = this;
	}

    public void Setup()
    {
        // A zero get count triggers generation of a fresh trade.
        if (currentTradeDetails.getItemCount == 0)
        {
            CreateNewTrade();
        }

        // reqRep lowers both the rest and trade thresholds by 20 when the player has the
        // DYSFUNCTIONAL_PAST malady and positive reputation. For example, a requirement of 30
        // becomes 10.
        int reqRep = 0;
        if (MaladyManager.instance.HasMalady(MaladyTypes.DYSFUNCTIONAL_PAST) && Tramp.theTramp.homelessReputation > 0)
        {
            reqRep = -20;
        }

        // Rest needs both winter and enough reputation.
        if (!GameManager.theGameManager.isWinter || Tramp.theTramp.homelessReputation < HomelessManager.RestReputationRequirement + reqRep)
        {
            theRestButton.SetActive(false);
        } else{ theRestButton.SetActive(true); }

        if(Tramp.theTramp.homelessReputation < HomelessManager.TradeReputationRequirement + reqRep)
        {
            theTradeButton.SetActive(false);
        } else { theTradeButton.SetActive(true); }

        if (HomelessManager.instance.GetCharacter(TRAMP_TYPES.BILL).currentState != HOMELESS_STATES.NOT_IN_STREET)
        {
            billIsHere = false;
        }
        else
        {
            billIsHere = true;
        }

        billIsHere = true;
        if (!billIsHere)
        {
            billObject.SetActive(false);
            theTalkButton.SetActive(false);
        }
        else
        {
            billObject.SetActive(true);
            // The talk button is switched on only when Bill's relationship is better than HATED.
            if(StoryManager.instance.billRelationshipStatus > RelationshipStatus.HATED && billIsHere)
            {
                theTalkButton.SetActive(true);
            }
        }

        if (Tramp.theTramp.homelessReputation < HomelessManager.TradeReputationRequirement + reqRep)
        {
            menuText.text = "Some others are here too. \n\nMaybe they'll be more welcoming with a better reputation...";
        }else
        {
            menuText.text = "Some others are here too...";
        }

        // Reputation is read on a 0 to 100 scale. For example, 45.7 shows as 45 because the cast
        // truncates, and it fills the bar to 0.457.
        repBarText.text = ((int)Tramp.theTramp.homelessReputation).ToString();
        repBarImage.fillAmount = Tramp.theTramp.homelessReputation / 100f;
    }

    public void UpdateRepBar()
    {
        repBarText.text = ((int)Tramp.theTramp.homelessReputation).ToString();
        repBarImage.fillAmount = Tramp.theTramp.homelessReputation / 100f;
    }
    public void CreateNewTrade()
    {
        // Both sides start as BEER so the loop body runs at least once. The loop repeats while
        // give and get are the same item.
        currentTradeDetails = new TradeDetails();

        currentTradeDetails.getItem = ITEM_TYPES.BEER;
        currentTradeDetails.giveItem = ITEM_TYPES.BEER;
        currentTradeDetails.getItemCount = 1;
        currentTradeDetails.giveItemCount = 1;

        int count = 0;
        while(currentTradeDetails.giveItem == currentTradeDetails.getItem)
        {
            count++;

            // Values run from 1 to 9. Cases 1 to 4 are specific deals, while 5 to 9, five chances
            // in nine, fall to default: a permanent item for clothing.
            switch(Random.Range(1, 10))
            {
                default:
                    currentTradeDetails.giveItem = InventoryManager.instance.GetRandomPermItemFromInventory();
                    currentTradeDetails.getItem = InventoryManager.instance.GetRandomClothingReward();
                    // A beer on either side abandons this attempt and recurses into a new
                    // CreateNewTrade, whose fresh object replaces currentTradeDetails. The return
                    // keeps this call from changing it further.
                    if (currentTradeDetails.giveItem == ITEM_TYPES.BEER || currentTradeDetails.getItem == ITEM_TYPES.BEER)
                    {
                        CreateNewTrade();
                        return;
                    }
                    break;
                case 1:
                    currentTradeDetails.giveItem = ITEM_TYPES.CIGARETTES;
                    currentTradeDetails.getItem = InventoryManager.instance.GetRandomFoodReward();
                    // Integer Random.Range gives 1 to 3 food items.
                    currentTradeDetails.getItemCount = Random.Range(1, 4);
                    break;
                case 2:
                    currentTradeDetails.giveItem = ITEM_TYPES.BEER;
                    currentTradeDetails.getItem = InventoryManager.instance.GetRandomFoodReward();
                    currentTradeDetails.getItemCount = Random.Range(1, 4);
                    break;
                case 3:
                    currentTradeDetails.giveItem = InventoryManager.instance.GetRandomUseItemFromInventory();
                    currentTradeDetails.getItem = InventoryManager.instance.GetRandomClothingReward();
                    // Three or four used items buy a single clothing item.
                    currentTradeDetails.giveItemCount = Random.Range(3, 5);
                    currentTradeDetails.getItemCount = 1;
                    break;
                case 4:
                    currentTradeDetails.giveItem = InventoryManager.instance.GetRandomUseItemFromInventory();
                    // An empty inventory pick restarts generation the same way.
                    if (currentTradeDetails.giveItem == ITEM_TYPES.NONE) { CreateNewTrade(); return; }
                    currentTradeDetails.getItem = InventoryManager.instance.GetRandomClothingReward();
                    currentTradeDetails.giveItemCount = Random.Range(2, 5);
                    currentTradeDetails.getItemCount = Random.Range(1, 4);
                    if (currentTradeDetails.giveItem == ITEM_TYPES.NONE || currentTradeDetails.giveItem == ITEM_TYPES.BEER || currentTradeDetails.getItem == ITEM_TYPES.BEER)
                    {
                        CreateNewTrade();
                        return;
                    }
                    break;
            }

            // Owning a radio replaces whatever give item was rolled with one radio. A cheap
            // reward, priced under 7 and not permanent, then gets one extra unit.
            if (InventoryManager.instance.GetItemCount(ITEM_TYPES.RADIO) > 0)
            {
                currentTradeDetails.giveItem = ITEM_TYPES.RADIO;
                currentTradeDetails.giveItemCount = 1;

                if(InventoryManager.instance.GetPriceForItem(currentTradeDetails.getItem) < 7f && !InventoryManager.instance.IsItemPermanent(currentTradeDetails.getItem))
                {
                    currentTradeDetails.getItemCount += 1;
                }
            }

            if (GameManager.theGameManager.HasPerk(GameManager.thePerks.CONNECTED))
            {
                // A roll below 7 out of 0 to 9 gives the CONNECTED perk a 7 in 10 chance of one
                // more reward item.
                if(Random.Range(0, 10) < 7)
                {
                    currentTradeDetails.getItemCount += 1;
                }
            }

            // When the reward is priced lower than what the player gives, one extra reward unit is
            // added.
            if (InventoryManager.instance.GetPriceForItem(currentTradeDetails.getItem) < InventoryManager.instance.GetPriceForItem(currentTradeDetails.giveItem))
            {

                currentTradeDetails.getItemCount += 1;
            }


            // After more than ten matching rolls, cigarettes become the give item, which ends the
            // loop unless the reward is also cigarettes.
            if (currentTradeDetails.giveItem == currentTradeDetails.getItem && count > 10)
            {
                currentTradeDetails.giveItem = ITEM_TYPES.CIGARETTES;
            }
        }
    }

    /// <summary>
    /// Only slides the panel out; the canvas alpha and input settings are left as they are.
    /// </summary>
    public void RestButton()
    {
        MusicManager.theMusicManager.Click();
        StopAllCoroutines();
        StartCoroutine("movePanelsBack");
    }

    public void WarmUp()
    {
        Tramp.theTramp.SetWarmed();
    }


    public void TalkButton()
    {
        TalkManager.instance.InitiateTalk(TalkZoomTypes.BRIDGE, TRAMP_TYPES.BILL, CONVERSATION_TYPES.PARK);
       if (billIsHere)
        {
            string blahText = "Hm? Who are you?";

            switch (StoryManager.instance.billRelationshipStatus)
            {
                case RelationshipStatus.HATED:
                    blahText = "You're no friend of mine.";
                    break;
                case RelationshipStatus.LIKED:
                case RelationshipStatus.TRUSTED:
                    if (GameManager.theGameManager.timesHelpedOtherHomeless >= GameManager.HelpingHomelessThreshold)
                    {
                        blahText = "Hey, I got time to teach ya a thing or two 'bout stayin' safe.";
                    }
                    else
                    {
                        switch (Random.Range(0, 3))
                        {
                            default:
                                blahText = "I wish there was more kindness out here...";
                                break;
                            case 1:
                                blahText = "There's too much hate in the streets these days.";
                                break;
                            case 2:
                                blahText = "Maybe I can teach ya somethin' ...when I'm in the mood.";
                                break;
                        }
                    }
                    break;
            }
        }
    }

    public void TradeButton()
    {
        if (!TradeMenu.isShowing)
        {
            // The radio override is applied again here, so a radio gained after the trade was
            // generated still takes the give slot.
            if(InventoryManager.instance.GetItemCount(ITEM_TYPES.RADIO) > 0)
            {
                currentTradeDetails.giveItem = ITEM_TYPES.RADIO;
                currentTradeDetails.giveItemCount = 1;

            }

            // TradeMenu is set up only when it isn't already showing.
            TradeMenu.instance.Setup(currentTradeDetails.giveItem, currentTradeDetails.getItem, currentTradeDetails.giveItemCount, currentTradeDetails.getItemCount);
        }
    }

    public void leaveButton()
    {
        MusicManager.theMusicManager.Click();
        // Stops the park map's coroutines as well as this panel's, then turns off the rep bar
        // collider and any open trade.
        ParkMapManager.instance.StopAllCoroutines();
        StopAllCoroutines();
        repBarCollider.enabled = false;
        if (TradeMenu.isShowing)
        {
            TradeMenu.instance.Close();
        }
        // Input on the shared canvas is cut immediately, and the visual fade follows in shopFade.
        ParkMapManager.instance.bridgeCanvasGroup.interactable = false;
        ParkMapManager.instance.bridgeCanvasGroup.blocksRaycasts = false;
        StartCoroutine("movePanelsBack");
        StartCoroutine("shopFade");
    }

    public void DoPanelMoveBack()
    {
        StartCoroutine("movePanelsBack");
    }

    public void DoPanelMoveIn()
    {
        StartCoroutine("movePanels");
    }

    /// <summary>
    /// Works as the counterpart of leaveButton: it reasserts the static instance, restores input on
    /// the shared bridge canvas group and the rep bar collider, and slides the panel in.
    /// </summary>
    public void Activate()
    {
        instance = this;
        ParkMapManager.instance.bridgeCanvasGroup.interactable = true;
        ParkMapManager.instance.bridgeCanvasGroup.blocksRaycasts = true;
        repBarCollider.enabled = true;
        isShowing = true;
        StopAllCoroutines();
        StartCoroutine("movePanels");
    }

    void OnDisable()
    {
        // Clears the static flag whenever the panel is disabled while showing.
        if (!isShowing)
        {
            return;
        }
        else
        {
            isShowing = false;
        }
    }

    IEnumerator movePanels()
    {
        StopCoroutine("movePanelsBack");

        // t grows by deltaTime/1.5, so the ease-out slide toward -220 takes about 1.5 seconds
        // before the speech bubbles appear.
        for (float t = 0f; t < 1; t += Time.deltaTime / 1.5f)
        {
            float newX1 = thePanel.localPosition.x;
            newX1 = Mathf.Lerp(newX1, -220, t);
            thePanel.localPosition = new Vector3(newX1, thePanel.localPosition.y, thePanel.localPosition.z);

            yield return null;
        }
        speechObject.SetActive(true);

        if (billIsHere)
        {
            // Bill's bubble is held back while a conversation is on screen.
            if (!TalkManager.isShowing)
            {
                billSpeechObject.SetActive(true);
            }
        }
    }

    IEnumerator movePanelsBack()
    {
        StopCoroutine("movePanels");
        Tooltip.theTooltip.Hide();

        for (float t = 0f; t < 1; t += Time.deltaTime / 1.5f)
        {
            float newX1 = thePanel.localPosition.x;
            newX1 = Mathf.Lerp(newX1, -550, t);
            thePanel.localPosition = new Vector3(newX1, thePanel.localPosition.y, thePanel.localPosition.z);

            yield return null;
        }

        // The speech and Bill's building text are kept while a conversation is on screen.
        if (!TalkManager.isShowing)
        {
            speechObject.SetActive(false);
            billBuildingText.FadeOut();
        }
    }

    IEnumerator shopFade()
    {
        yield return new WaitForSeconds(0.25f);
        
        ParkMapManager.instance.StopAllCoroutines();
        CanvasGroup theCanvas = transform.parent.GetComponent<CanvasGroup>();
        // t rises by deltaTime*0.45, so the fade lasts about 2.2 seconds. The parent stays active,
        // and only its alpha and input are switched off.
        for (float t = 0f; t < 1; t += Time.deltaTime * 0.45f)
        {
            theCanvas.alpha = Mathf.Lerp(theCanvas.alpha, 0f, t);

            yield return null;
        }
        theCanvas.alpha = 0f;
        yield return new WaitForSeconds(0.15f);
        isShowing = false;
        theCanvas.interactable = false;
        theCanvas.blocksRaycasts = false;
    }
}
