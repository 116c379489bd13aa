/*
 * Runs the police station panel using Tramp's crimeLevel. When its object is enabled after scene
 * start, it stops paper selling, refreshes the crime bar and Wait button, and slides the panel in.
 * Leaving runs two coroutines at once: one slides the panel out and turns day time back on, the
 * other fades the parent CanvasGroup and then deactivates the parent. Deactivating the parent in
 * turn triggers OnDisable.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class PoliceMenu : MonoBehaviour {

    public static bool isShowing = false;

    public RectTransform thePanel;
    public Image theBackgroundRenderer;
    static bool firstShown = false;

    public GameObject theWaitButton;

    public GameObject theLeaveButton;
    public Text theText;

    public static PoliceMenu instance;

    public Image crimeBarImage;
    public Text crimeBarText;

    void Start() {
        instance = this;
    }

    void UpdateCrimeBar() {
        // The text truncates toward zero while the fill uses the raw value over 100, so a
        // crimeLevel of 73.6 shows "73" with the bar 0.736 full.
        crimeBarText.text = ((int)Tramp.theTramp.crimeLevel).ToString();
        crimeBarImage.fillAmount = (Tramp.theTramp.crimeLevel / 100.0f);
    }

    public void WaitButton() {
        MusicManager.theMusicManager.Click();

        // This uses the same 50 threshold that SetCanUse applies to the Wait button, and the
        // PrisonEvent.isShowing check stops a repeat click from opening the event again.
        if (Tramp.theTramp.crimeLevel >= 50.0f && !PrisonEvent.isShowing) {
            PrisonEvent.isTurnedIn = true;
            Tramp.theTramp.ShowPrisonEvent();
        }
    }

    public void leaveButton() {
        MusicManager.theMusicManager.Click();
        MusicManager.theMusicManager.FadeAmbienceIn();

        // Clearing all coroutines first halts a slide-in still in progress before the slide-out
        // and the fade start side by side.
        StopAllCoroutines();
        Tramp.theTramp.DoZoom(false);

        StartCoroutine("movePanelsBack");
        StartCoroutine("shopFade");
    }




    void OnEnable() {
        // On the first enable, or any enable within 3 seconds of a level load, only firstShown is
        // set and none of the setup below runs.
        if (Time.timeSinceLevelLoad < 3 || !firstShown) {
            firstShown = true;
            return;
        }

        GameManager.theGameManager.TogglePauseOff();
        MusicManager.theMusicManager.FadeAmbienceOut();

        if (Tramp.theTramp.isSellingPapers) {
            Tramp.theTramp.stopSellingPapers();
        }

        SetCanUse();

        isShowing = true;

        StopAllCoroutines();

        StartCoroutine("movePanels");

    }

    public void SetCanUse() {
        if (Tramp.theTramp.crimeLevel >= 50.0f) {
            theWaitButton.SetActive(true);
        } else {
            theWaitButton.SetActive(false);
        }

        UpdateCrimeBar();
    }

    void OnDisable() {
        GameManager.theGameManager.TogglePauseOn();

        // TogglePauseOn runs on every disable, even when shopFade has already cleared isShowing.
        if (!isShowing) {
            return;
        }
        isShowing = false;
    }

    IEnumerator movePanels() {
        StopCoroutine("movePanelsBack");
        TimeManager.theTimeManager.TurnDayTime(false);

        float t = 0;
        // Each frame lerps from the current x toward -220 by a growing t, so the panel eases in
        // over about 1.5 seconds and y is forced to 0.
        while (t < 1.0f) {
            float y = thePanel.transform.localPosition.x;
            y = Mathf.Lerp(y, -220, t);
            thePanel.transform.localPosition = new Vector3(y, 0, thePanel.transform.localPosition.z);
            yield return null;
            t += Time.deltaTime / 1.5f;
        }
    }

    IEnumerator movePanelsBack() {

        StopCoroutine("movePanels");

        float t = 0;
        while (t < 1.0f) {
            float x = thePanel.transform.localPosition.x;
            x = Mathf.Lerp(x, -720, t);

            // Once t passes 0.125, about 0.19 seconds in, day time is switched on again on every
            // remaining frame.
            if (t > 0.125f) {
                TimeManager.theTimeManager.TurnDayTime(true);
            }

            thePanel.transform.localPosition = new Vector3(x, 0, thePanel.transform.localPosition.z);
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
            t += Time.deltaTime * 2.0f;
        }

        theCanvas.alpha = 0;
        yield return new WaitForSeconds(0.15f);

        Tramp.theTramp.updateScale();
        isShowing = false;
        theCanvas.interactable = false;
        theCanvas.blocksRaycasts = false;
        // Deactivating the parent disables this component too, so OnDisable runs next.
        transform.parent.gameObject.SetActive(false);
    }

}
