/*
 * Runs the park picnic panel. SetupPicnic picks a mode from winter and the hour, then sets the
 * button label, the description and the visible figures to match. RestButton sends the chosen mode
 * to a Popup and then locks the panel into DONE. Activate makes ParkMapManager's picnic
 * CanvasGroup clickable and slides the panel in. leaveButton blocks clicks at once, then slides
 * the panel out and fades the parent CanvasGroup without deactivating anything.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class PicnicMenu : MonoBehaviour {

    public static bool isShowing = false;

    private PicnicMode currentMode;
    /// <summary>
    /// DONE is set only by SetDone and is handled by no case in either switch, so setup leaves the
    /// visuals as they were and a click only reruns SetDone.
    /// </summary>
    private enum PicnicMode {
                LEFTOVERS_SEARCH,
                BEG,
                WINTER_SEARCH,
                DONE
    };


    public RectTransform thePanel;
    public Image theBackgroundRenderer;
    static bool firstShown = false;

    public GameObject theRestButton;
    Text theButtonText;

    public GameObject coupleObject;
    public GameObject catcherObject;
    public Text descText;

    public static PicnicMenu instance;


    void Awake() {
        instance = this;
        // The button's Text is cached from its children here, before SetupPicnic writes to it.
        theButtonText = theRestButton.GetComponentInChildren<Text>();
    }

    public void RestButton() {
       
        MusicManager.theMusicManager.Click();

        switch (currentMode) {
            case PicnicMode.BEG:
            BegForFood();
            break;

            case PicnicMode.LEFTOVERS_SEARCH:
            FindLeftovers();
            break;

            case PicnicMode.WINTER_SEARCH:
            WinterSearch();
            break;
        }

        // SetDone runs after every click, whatever the mode, so each setup allows a single action.
        SetDone();
    }

    public void FindLeftovers() {
        Popup.thePopup.ShowPopup(Popup.POPUP_TYPES.PARK_PICNIC_SEARCH, string.Empty, null, PERK_TYPES.BEGGING, 0);

    }

    public void BegForFood() {
        Popup.thePopup.ShowPopup(Popup.POPUP_TYPES.PARK_PICNIC_BEG, string.Empty, null, PERK_TYPES.BEGGING, 0);

    }

    public void WinterSearch() {
        // Winter search opens the same popup type with the same arguments as FindLeftovers; only
        // the description set in SetupPicnic differs.
        Popup.thePopup.ShowPopup(Popup.POPUP_TYPES.PARK_PICNIC_SEARCH, string.Empty, null, PERK_TYPES.BEGGING, 0);

    }


    public void SetupPicnic() {
        theRestButton.SetActive(true);
        
        // Winter takes priority over the hour. Outside winter, hour 16 gives BEG and hour 17 or
        // later gives LEFTOVERS_SEARCH.
        if (GameManager.theGameManager.isWinter) {
            currentMode = PicnicMode.WINTER_SEARCH;
        } else if (TimeManager.hours < 17) {
            currentMode = PicnicMode.BEG;

        } else {
            currentMode = PicnicMode.LEFTOVERS_SEARCH;
        }

        switch (currentMode) {
            case PicnicMode.BEG:
            catcherObject.SetActive(true);
            coupleObject.SetActive(true);
            theButtonText.text = "BEG";
            descText.text = "Maybe someone is feeling kind...";
            break;

            case PicnicMode.LEFTOVERS_SEARCH:
            catcherObject.SetActive(false);
            coupleObject.SetActive(false);
            theButtonText.text = "SEARCH";
            descText.text = "There could be some leftover food around here...";
            break;

            case PicnicMode.WINTER_SEARCH:
            catcherObject.SetActive(false);
            coupleObject.SetActive(false);
            theButtonText.text = "SEARCH";
            descText.text = "It's winter. There probably isn't much around here...";
            break;


        }
    }

    void SetDone() {
        currentMode = PicnicMode.DONE;
        theRestButton.SetActive(false);
        descText.text = "There's nothing more to do here right now";
    }

    public void leaveButton() {
        MusicManager.theMusicManager.Click();

        StopAllCoroutines();
        // ParkMapManager's coroutines are stopped as well, and its picnic group stops taking input
        // at once, so clicks during the slow fade are ignored.
        ParkMapManager.instance.StopAllCoroutines();

        ParkMapManager.instance.picnicCanvasGroup.interactable = false;
        ParkMapManager.instance.picnicCanvasGroup.blocksRaycasts = false;


        StartCoroutine("movePanelsBack");
        StartCoroutine("shopFade");
    }

    public void Activate() {
        // instance is set again here as well as in Awake, so it points at whichever menu was last
        // activated.
        instance = this;
        ParkMapManager.instance.picnicCanvasGroup.interactable = true;
        ParkMapManager.instance.picnicCanvasGroup.blocksRaycasts = true;
        isShowing = true;

        StopAllCoroutines();
        StartCoroutine("movePanels");
    }


    void OnDisable() {
        if (!isShowing) {
            return;
        }
        isShowing = false;
    }

    IEnumerator movePanels() {
        StopCoroutine("movePanelsBack");

        float t = 0;
        // As in the slide-out, x is lerped from its current value by a rising t, giving an ease
        // over about 1.5 seconds. Unlike the police panel, y is kept.
        while (t < 1.0f) {
            float x = thePanel.transform.localPosition.x;
            x = Mathf.Lerp(x, -220, t);
            thePanel.transform.localPosition = new Vector3(x, thePanel.transform.localPosition.y, thePanel.transform.localPosition.z);
            yield return null;
            t += Time.deltaTime / 1.5f;
        }
    }

    IEnumerator movePanelsBack() {

        StopCoroutine("movePanels");

        float t = 0;
        while (t < 1.0f) {
            float x = thePanel.transform.localPosition.x;
            // The panel slides to x -550 while shopFade runs alongside it.
            x = Mathf.Lerp(x, -550, t);
            thePanel.transform.localPosition = new Vector3(x, thePanel.transform.localPosition.y, thePanel.transform.localPosition.z);
            yield return null;
            t += Time.deltaTime / 1.5f;
        }


    }

    IEnumerator shopFade() {
        yield return new WaitForSeconds(0.25f);

        CanvasGroup theCanvas = transform.parent.GetComponent<CanvasGroup>();


        float t = 0;
        while (t < 1.0f) {
            theCanvas.alpha = Mathf.Lerp(theCanvas.alpha, 0.0f, t);

            yield return null;
            // The rate of 0.45 stretches the fade to about 2.2 seconds. The group ends transparent
            // and non-interactive, but the object stays active.
            t += Time.deltaTime * 0.45f;
        }

        theCanvas.alpha = 0;
        yield return new WaitForSeconds(0.15f);
        isShowing = false;
        theCanvas.interactable = false;
        theCanvas.blocksRaycasts = false;
    }

}
