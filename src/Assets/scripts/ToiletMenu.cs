/*
 * Drives the toilet menu panel. Each enable after the first pauses off, fades the ambience out,
 * stops paper selling, sets up the wait button and slides the panel in. Leaving slides the panel
 * back, fades the parent CanvasGroup and then deactivates the parent. Waiting either warms the
 * tramp at once, when the survival-skills book is active, or hides the buttons and advances time
 * by an hour. isShowing is static so other code can check whether the menu is open.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ToiletMenu : MonoBehaviour
{
    public RectTransform thePanel;
    public Image theBackgroundRenderer;

    public static bool isShowing = false;
    /// <summary>
    /// firstShown is static, so it is shared by every instance and kept across scene loads within
    /// one run.
    /// </summary>
    static bool firstShown = false;

    public GameObject theWaitButton;
    public GameObject theWashButton;
    public GameObject theLeaveButton;

    public Text theText;
    public Text waitButtonText;

    public static ToiletMenu instance;
    public float price = 5;

    // Use this for initialization
    void Start()
    {
        instance = this;
    }

    public void WaitButton()
    {
        // With the survival-skills book active, the rain stops and the tramp is warmed at once,
        // and the buttons stay visible. Otherwise all three buttons are hidden while time advances
        // to the next whole hour; for example, hours 14.6 is cast to 14 and waits to 15.
        if (LibraryMenu.instance && LibraryMenu.instance.currentBookEffect == BOOK_EFFECTS.SURVIVAL_SKILLS)
        {
            TimeManager.theTimeManager.StopRain();
            Tramp.theTramp.SetWarmed();
        }
        else
        {
            Tramp.theTramp.isInToilet = true;
            theWaitButton.SetActive(false);
            theWashButton.SetActive(false);
            theLeaveButton.SetActive(false);

            TimeManager.theTimeManager.WaitToHour((int)TimeManager.hours + 1);
        }
    }

    public void WashButton()
    {
        MusicManager.theMusicManager.Wash();
        Tramp.theTramp.changeHygiene(100);
    }

    public void leaveButton()
    {
        MusicManager.theMusicManager.Click();
        MusicManager.theMusicManager.FadeAmbienceIn();
        StopAllCoroutines();
        Tramp.theTramp.DoZoom(false);
        StartCoroutine("movePanelsBack");
        StartCoroutine("shopFade");
    }

    void OnEnable()
    {
        // The first enable, or any enable within three seconds of a level load, only sets
        // firstShown and returns before any pausing, fading or panel movement.
        if (Time.timeSinceLevelLoad < 3.0f || firstShown == false)
        {
            firstShown = true;
            return;
        }

        GameManager.theGameManager.TogglePauseOff();
        MusicManager.theMusicManager.FadeAmbienceOut();

        if (Tramp.theTramp.isSellingPapers)
        {
            Tramp.theTramp.stopSellingPapers();
        }

        SetCanUse();

        isShowing = true;
        StopAllCoroutines();
        StartCoroutine("movePanels");
    }

    public void SetCanUse()
    {
        // Later checks override earlier ones. Winter replaces the rain label, and from
        // TOILET_CLOSE_HOUR onward the button is hidden whatever the weather.
        theWaitButton.SetActive(false);

        if (TimeManager.isRaining || TimeManager.startedRaining)
        {
            waitButtonText.text = "TAKE SHELTER";
            theWaitButton.SetActive(true);
        }
        if (GameManager.theGameManager.isWinter)
        {
            waitButtonText.text = "WARM UP";
            theWaitButton.SetActive(true);
        }

        if(TimeManager.hours >= GameManager.TOILET_CLOSE_HOUR) {
          theWaitButton.SetActive(false);
        }
    }

    void OnDisable()
    {
        GameManager.theGameManager.TogglePauseOn();

        if (isShowing == false)
            return;

        isShowing = false;
    }

    IEnumerator movePanels()
    {
        StopCoroutine("movePanelsBack");
        TimeManager.theTimeManager.TurnDayTime(false);

        float t = 0;
        while (t < 1.0f)
        {
            float newX = thePanel.localPosition.x;
            // Lerping from the current x with a rising t eases the panel toward x = -220 over
            // about 1.5 seconds.
            newX = Mathf.Lerp(newX, -220, t);
            thePanel.localPosition = new Vector3(newX, 0, thePanel.localPosition.z);

            yield return null;
            t += Time.deltaTime / 1.5f;
        }
    }

    IEnumerator movePanelsBack()
    {
        StopCoroutine("movePanels");


        float t = 0;
        while (t < 1.0f)
        {
            float newX = thePanel.localPosition.x;
            newX = Mathf.Lerp(newX, -720, t);

            // Day time is switched back on once t passes 0.125, which is about 0.19 seconds in. It
            // is then called again on every later frame of the slide.
            if (t > 0.125f)
            {
                TimeManager.theTimeManager.TurnDayTime(true);
            }
            thePanel.localPosition = new Vector3(newX, 0, thePanel.localPosition.z);

            yield return null;
            t += Time.deltaTime / 1.5f;
        }
    }

    IEnumerator shopFade()
    {
        yield return new WaitForSeconds(0.25f);
        // After a quarter second, the parent's alpha fades at twice the rate, taking about half a
        // second, and then snaps to 0. Deactivating the parent at the end also disables this
        // object, which runs OnDisable.
        CanvasGroup theCanvas = transform.parent.GetComponent<CanvasGroup>();

        float t = 0;
        while (t < 1.0f)
        {
            theCanvas.alpha = Mathf.Lerp(theCanvas.alpha, 0, t);

            yield return null;
            t += Time.deltaTime * 2;
        }
        theCanvas.alpha = 0;

        yield return new WaitForSeconds(0.15f);
        Tramp.theTramp.updateScale();
        isShowing = false;
        theCanvas.interactable = false;
        theCanvas.blocksRaycasts = false;
        transform.parent.gameObject.SetActive(false);
    }
}
