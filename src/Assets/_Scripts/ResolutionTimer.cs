/*
 * Shows a confirmation panel after a resolution change and counts down from 10. The change is
 * reverted at the end unless ConfirmButton is pressed first. Confirm saves the settings and stops
 * the countdown; Revert hides the panel and restores the resolution through both the settings
 * manager and the pause menu.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class ResolutionTimer : MonoBehaviour {

    public static ResolutionTimer instance;
    public SettingsManager theSettingsManager;

    public CanvasGroup theCanvasGroup;
    public Text countdownText;


    void Awake() {
        instance = this;
    }
    void OnDestroy() {
        instance = null;
    }

    public void ShowResolutionTimer() {
        // Restarting clears any countdown still running from an earlier change.
        StopAllCoroutines();

        theCanvasGroup.alpha = 1f;
        theCanvasGroup.interactable = true;
        theCanvasGroup.blocksRaycasts = true;
        StartCoroutine("DoTimer");
    }

    public void ConfirmButton() {
        theCanvasGroup.alpha = 0f;
        theCanvasGroup.interactable = false;
        theCanvasGroup.blocksRaycasts = false;
        if (theSettingsManager) {
            theSettingsManager.SaveData();
        }
        StopAllCoroutines();
    }

    public void RevertButton() {
        theCanvasGroup.alpha = 0f;
        theCanvasGroup.interactable = false;
        theCanvasGroup.blocksRaycasts = false;
        if (theSettingsManager) {
            theSettingsManager.RevertResolution();
        }
        // Scene 0 is excluded from the pause menu revert.
        if (PauseMenu.instance != null && Application.loadedLevel != 0) {
            PauseMenu.instance.RevertResolution();
        }
    }

    IEnumerator DoTimer() {

        int secondsToWait = 10;

        WaitForSeconds waiter = new WaitForSeconds(1f);
        // Shows 10 down to 0 with one second each, so the revert comes after about 11 seconds.
        for (int i = secondsToWait; i > -1; i--) {
            countdownText.text = i.ToString();
            yield return waiter;
        }

        RevertButton();
    }

}
