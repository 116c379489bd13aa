/*
 * Runs the timed break-in. StartBreakIn marks currentParkedCar used, freezes the player, fades the
 * menu in and fills a progress bar. When the bar is full the menu hides and the reward popup
 * shows, and Stop cancels midway. currentParkedCar must already be set by ParkedCar before
 * StartBreakIn. The TogglePauseOff at the start is matched by TogglePauseOn in ShowRewardPopup,
 * Stop and FadeMenuOut.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ParkedCarMenu : MonoBehaviour
{
	// PUbic
	public static ParkedCarMenu instance;
	public CanvasGroup theCanvasGroup;
	public Image barFillImage;
	public ParkedCar currentParkedCar;
	public bool isCurrentlyBreakingIn;

	public static bool isShowing = false;


	// Use this for initialization
	void Start ()
	{
		instance = this;

    }



    private void ShowRewardPopup()
    {
        isShowing = false;
        Tramp.theTramp.canMove = true;
        isCurrentlyBreakingIn = false;
        GameManager.theGameManager.TogglePauseOn();
        Popup.thePopup.ShowPopup(Popup.POPUP_TYPES.PARKED_CAR_REWARD, string.Empty, null);
    }


    public void Stop()
    {
        isCurrentlyBreakingIn = false;
        isShowing = false;
        StopAllCoroutines();
        theCanvasGroup.alpha = 0.0f;
        theCanvasGroup.blocksRaycasts = theCanvasGroup.interactable = false;
        Tramp.theTramp.canMove = true;
        GameManager.theGameManager.TogglePauseOn();
    }


    // ===================== CUSTOM =====================
    public void StartBreakIn()
    {
        GameManager.theGameManager.TogglePauseOff();
        isCurrentlyBreakingIn = true;
        currentParkedCar.SetUsed();
        // Clears earlier runs so that repeated calls don't stack the fade or the fill.
        StopAllCoroutines();
        Tramp.theTramp.canMove = false;
        StartCoroutine("FadeMenuIn");
        StartCoroutine("DoBreakIn");
    }


    private IEnumerator DoBreakIn()
    {
        // A speed of 0.09 fills the bar in about 11 s, and OPPORTUNIST's 0.16 takes about 6.3 s.
        float speed = 0.09f;
        if (GameManager.theGameManager.HasPerk(GameManager.thePerks.OPPORTUNIST))
        {
            speed = 0.16f;
        }
        for (float t = 0.0f; t < 1.0f; t += Time.deltaTime * speed)
        {
            barFillImage.fillAmount = Mathf.Lerp(0.0f,1.0f, t);
            // Ends once t passes 0.98, forcing the bar full.
            if (t > 0.98f)
            {
                barFillImage.fillAmount = 1.0f;
                t = 1.0f;
                break;
            }
            yield return null;
        }
        theCanvasGroup.alpha = 0.0f;
        theCanvasGroup.blocksRaycasts = theCanvasGroup.interactable = false;
        ShowRewardPopup();
    }

    private IEnumerator FadeMenuIn()
    {
        theCanvasGroup.blocksRaycasts = theCanvasGroup.interactable = false;
        isShowing = true;
        iTween.PunchScale(this.gameObject, new Vector3(1.05f, 1.05f, 1.05f), 0.5f);
        // A step of 4.5 per second fades in over about 0.22 s, and input is enabled only
        // afterwards.
        for (float t = 0.0f; t < 1.0f; t += Time.deltaTime * 4.5f)
        {
            theCanvasGroup.alpha = Mathf.Lerp(0.0f, 1.0f, t);
            yield return null;
        }
        theCanvasGroup.blocksRaycasts = theCanvasGroup.interactable = true;
    }

    private IEnumerator FadeMenuOut()
    {
		isShowing = false;
		// Input and movement are restored before the fade, which takes about 0.15 s.
		theCanvasGroup.interactable = theCanvasGroup.blocksRaycasts = false;
        GameManager.theGameManager.TogglePauseOn();
        Tramp.theTramp.canMove = true;
		for (float t = 0.0f; t < 1.0f; t += Time.deltaTime * 6.5f)
		{
			theCanvasGroup.alpha = Mathf.Lerp (1.0f,0.0f, t);
			yield return null;
		}
	}
}
