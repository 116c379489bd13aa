/*
 * Slides a pocket bar between its starting Y and pocketBarEndYPosition, and fades the quick-bar
 * slots in step with it. Slot contents persist in PlayerPrefs under "QuickSlots" plus the slot
 * index. -1 marks an empty slot and any other value is an ITEM_TYPES cast. LoadData runs from
 * Start after the start Y is recorded.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class PocketManager : MonoBehaviour {
    public static PocketManager instance;

    public float pocketBarEndYPosition;

    /// <summary>
    /// This is captured in Start from the bar's scene position, so closing the bar returns it
    /// there.
    /// </summary>
    float pocketBarStartYPosition;
    public GameObject pocketBar;

    public CanvasGroup theSlotsGroup;

    public QuickBarSlot[] theQuickBarSlots;

    public QuickBarSlot currentlySelectedSlot;

    public bool isOpen = false;


    void Start() {
        instance = this;
        pocketBarStartYPosition = pocketBar.transform.localPosition.y;
        LoadData();
    }
    
    public void ToggleMenu() {
        // Cancelling first keeps a half-finished tween from fighting the new one when the bar is
        // toggled quickly.
        LeanTween.cancel(pocketBar);

        if (isOpen) {
            LeanTween.moveLocalY(pocketBar, pocketBarStartYPosition, 0.5f).setEase(LeanTweenType.easeOutCirc);
        } else {
            LeanTween.moveLocalY(pocketBar, pocketBarEndYPosition, 0.65f).setEase(LeanTweenType.easeOutCirc);
        }


        if (!PauseMenu.isShowing && !GameManager.theGameManager.IsInBuilding()) {
            MusicManager.theMusicManager.Click();
        }

        StopCoroutine("DoFade");
        StartCoroutine("DoFade");

        // isOpen flips only after DoFade has started; the coroutine reads the old value before its
        // first yield. Closing therefore fades the slots to 0 at once, while opening waits 0.35
        // seconds and then fades them to 1.
        isOpen = !isOpen;
    }

    public void UpdateSlots() {
        for (int a = 0; a < theQuickBarSlots.Length; a++) {
            theQuickBarSlots[a].setupPerks();
        }
    }

    IEnumerator DoFade() {
        float targetAlpha = 1;

        if (isOpen) {
            targetAlpha = 0;
        } else {
            yield return new WaitForSeconds(0.35f);
        }

        float t = 0;
        while (t < 1.0f) {
            theSlotsGroup.alpha = Mathf.Lerp(theSlotsGroup.alpha, targetAlpha, t);
            yield return null;
            t += Time.deltaTime * 1.0f;
        }


    }



    public void SetItemSlot(QuickBarSlot theSlot, ITEM_TYPES theType) {
        theSlot.theItem = theType;
        theSlot.currentState = ItemSlotStates.FILLED;

        theSlot.setupPerks();
    }

    public void EmptySlot(QuickBarSlot theSlot) {
        // An empty slot still holds TRASH as its item, so currentState, not theItem, tells whether
        // a slot is filled.
        theSlot.theItem = ITEM_TYPES.TRASH;
        theSlot.currentState = ItemSlotStates.EMPTY;
        theSlot.setupPerks();
    }

    public void LoadData() {
        for (int a = 0; a < theQuickBarSlots.Length; a++) {
            // Slot 2, for example, reads key "QuickSlots2". A missing key yields -1 and empties
            // the slot.
            int theData = PlayerPrefs.GetInt("QuickSlots" + a.ToString(), -1);

            if (theData == -1) {
                EmptySlot(theQuickBarSlots[a]);
            } else {
                ITEM_TYPES loadedType = (ITEM_TYPES)theData;
                SetItemSlot(theQuickBarSlots[a], loadedType);
            }
        }

    }

    public void SaveData() {
        for (int a = 0; a < theQuickBarSlots.Length; a++) {
            if (theQuickBarSlots[a].currentState == ItemSlotStates.FILLED) {
                PlayerPrefs.SetInt("QuickSlots" + a.ToString(), (int)theQuickBarSlots[a].theItem);
            } else {
                PlayerPrefs.SetInt("QuickSlots" + a.ToString(), -1);
            }
        }
    }

}
