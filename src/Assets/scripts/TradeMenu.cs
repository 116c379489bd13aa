/*
 * Presents an item trade offer. Setup stores the give and get items and amounts, draws the icons
 * and counts, and fades the panel in with a punch. DoTrade swaps the inventory items, triggers
 * camp or bridge speech reactions and refreshes reputation bars. It then either rebuilds the UI
 * for another identical trade or closes when a permanent item was involved. tradeDone blocks
 * repeats after a permanent-item trade until the next Setup.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class TradeMenu : MonoBehaviour {
    public static bool isShowing;
    public static TradeMenu instance;
    public CanvasGroup theCanvasGroup;

    public GameObject theButton;
    public GameObject giveItemCross;

    public BuildingTextScript bridgeSpeech;
    public BuildingTextScript campSpeech;

    int currentGiveAmount = 1;
    int currentGetAmount = 1;

    public Text countTextGive;
    public Text countTextGet;

    ITEM_TYPES currentGiveItem;
    ITEM_TYPES currentGetItem;

    bool tradeDone = false;

    public Image giveItemImage;
    public Image getItemImage;

	void Awake () {
		instance = this;
	}

    public void Setup(ITEM_TYPES giveItem, ITEM_TYPES getItem, int giveRequired = 1, int getGiven = 1)
    {
        currentGetItem = getItem;
        currentGiveItem = giveItem;

        currentGetAmount = getGiven;
        currentGiveAmount = giveRequired;

        // Permanent items are traded singly whatever amount the caller passed, so each side's
        // amount is forced to 1.
        if (InventoryManager.instance.IsItemPermanent(currentGetItem))
        {
            currentGetAmount = 1;
        }

        if (InventoryManager.instance.IsItemPermanent(currentGiveItem))
        {
            currentGiveAmount = 1;
        }

        tradeDone = false;

        CreateUI();
        Open();
    }

    void CreateUI()
    {
        // get

        countTextGet.text = "x" + currentGetAmount;
        countTextGive.text = "x" + currentGiveAmount;

        // A count label shows only for amounts of 2 or more; a single item shows just its icon.
        if (currentGetAmount < 2)
        {
            countTextGet.gameObject.SetActive(false);
        }
        else
        {
            countTextGet.gameObject.SetActive(true);
        }

        // give

        if (currentGiveAmount < 2)
        {
            countTextGive.gameObject.SetActive(false);
        }
        else
        {
            countTextGive.gameObject.SetActive(true);
        }

        giveItemImage.sprite = InventoryManager.instance.GetSpriteForItem(currentGiveItem);
        getItemImage.sprite = InventoryManager.instance.GetSpriteForItem(currentGetItem);

        // If the player holds fewer than the required give amount, a cross covers the give item
        // and the trade button is hidden. For example, needing 3 while holding 2 disables trading.
        if (InventoryManager.instance.GetItemCount(currentGiveItem) < currentGiveAmount)
        {
            giveItemCross.SetActive(true);
            theButton.SetActive(false);
        }
        else
        {
            giveItemCross.SetActive(false);
            theButton.SetActive(true);
        }
    }

    public void DoTrade()
    {
        // Refuses the trade when the player already owns the permanent item on offer.
        if (InventoryManager.instance.GetItemCount(currentGetItem) > 0 && InventoryManager.instance.IsItemPermanent(currentGetItem))
        {
            return;
        }

        if (!tradeDone)
        {
            // Giving beer or cigarettes applies a reputation change between -1 and -2.
            if (currentGiveItem == ITEM_TYPES.BEER || currentGiveItem == ITEM_TYPES.CIGARETTES)
            {
                Tramp.theTramp.changeReputation(Random.Range(-1f, -2f));
            }

            // The give count is not rechecked here. DoTrade relies on CreateUI having hidden the
            // button when the player is short.
            InventoryManager.instance.RemoveItemFromInventory(currentGiveItem, currentGiveAmount);
            InventoryManager.instance.AddItemToInventory(currentGetItem, currentGetAmount);

            if (BridgeMenu.isShowing)
            {
                bridgeSpeech.TradeReaction();
            }

            if (CampMenu.isShowing)
            {
                campSpeech.TradeReaction();
            }

            if (SteamContoller.instance)
            {
                SteamContoller.instance.AddAchievement(SteamContoller.ACHIEVEMENTS.TRADING);
            }

            // After a non-permanent trade the menu stays open, and CreateUI reruns so the button
            // and cross reflect the reduced stock.
            if (InventoryManager.instance.IsItemPermanent(currentGiveItem) || InventoryManager.instance.IsItemPermanent(currentGetItem))
            {
                Close();
                tradeDone = true;
            }
            else
            {
                CreateUI();
            }

            if (CampMenu.instance)
            {
                CampMenu.instance.UpdateRepBar();
            }
            if (BridgeMenu.instance)
            {
                BridgeMenu.instance.UpdateRepBar();
            }
        }
    }

    public void Close()
    {
        StopAllCoroutines();
        // Stopping all coroutines first keeps an earlier fade from competing with this one over
        // the alpha.
        StartCoroutine("Fade", true);
    }

	void Open()
	{
        isShowing = true;

        StopAllCoroutines();
        StartCoroutine("Fade", false);

        // Stops any running iTween on this object before punching it upward by 1.85 over 1.2
        // seconds.
        iTween.Stop(gameObject);
        iTween.PunchPosition(gameObject, new Vector3(0, 1.85f, 0), 1.2f);
    }

    IEnumerator Fade(bool fadeOut)
    {
        float alphaTarget = 1;
        // Fading out clears interaction and isShowing at once, before the alpha reaches 0. Fading
        // in enables interaction immediately while the alpha rises.
        if (fadeOut)
        {
            theCanvasGroup.blocksRaycasts = false;
            theCanvasGroup.interactable = false;
            alphaTarget = 0;
            isShowing = false;
        }
        else
        {
            theCanvasGroup.blocksRaycasts = true;
            theCanvasGroup.interactable = true;
        }
        float t = 0;
        while (t < 1)
        {
            // Lerping from the current alpha with t rising by deltaTime approaches the target over
            // about one second. The alpha is not snapped at the end.
            theCanvasGroup.alpha = Mathf.Lerp(theCanvasGroup.alpha, alphaTarget, t);
            yield return null;
            t += Time.deltaTime;
        }
    }
}
