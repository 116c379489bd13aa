/*
 * Shows a left or right police image that pops in with a punch-scale effect. After a pause, the
 * shared CanvasGroup fades out and both images are hidden. Nothing is shown while the player is
 * inside a building.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class PoliceLookController : MonoBehaviour {
    public static PoliceLookController instance;

    public Image policeLeftImage;
    public Image policeRightImage;
    CanvasGroup theCanvasGroup;

    void Start() {
        instance = this;
        theCanvasGroup = GetComponent<CanvasGroup>();
    }

    public void ActivateLeft() {
        DoActivation(policeLeftImage);
    }

    public void ActivateRight() {
        DoActivation(policeRightImage);
    }

    void DoActivation(Image theImage) {
        if (GameManager.theGameManager.IsInBuilding()) {
            return;
        }

        theCanvasGroup.alpha = 1;
        iTween.PunchScale(theImage.gameObject, new Vector3(1.07f, 1.07f, 1.07f), 0.8f);
        theImage.enabled = true;
        // Restarting the fade on each call means repeated activations keep the canvas visible for
        // another full 2.6 seconds.
        StopCoroutine("FadeCanvas");
        StartCoroutine("FadeCanvas");
    }



    IEnumerator FadeCanvas() {

        float t = 0;
        WaitForSeconds waiter = new WaitForSeconds(2.6f);
        yield return waiter;

        while (t < 1.0f) {
            // The alpha is lerped from its current value, so it falls toward zero over about one
            // second before both images are disabled.
            theCanvasGroup.alpha = Mathf.Lerp(theCanvasGroup.alpha, 0.0f, t);

            yield return null;
            t += Time.deltaTime * 1.0f;
        }


        DeactivateBoth();
    }



    public void DeactivateBoth() {
        policeLeftImage.enabled = false;
        policeRightImage.enabled = false;
    }



}
