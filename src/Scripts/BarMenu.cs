/*
 * Runs the bar's side panel: opening it slides the panel in, buying charges the price and starts
 * the bar event, and leaving slides the panel out and fades the parent canvas before deactivating
 * it. OnEnable and OnDisable pair with GameManager's pause toggles. The static isShowing flag is
 * set on open and cleared by OnDisable or the fade. movePanels and movePanelsBack each stop the
 * other, so only one slide runs at a time.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class BarMenu : MonoBehaviour
{
    public RectTransform thePanel;
    public static BarMenu instance;
    public Image theBackgroundRenderer;
    public float price = 4.99f;
    static bool firstShown;
    public GameObject theRestButton;
    public Text theText;
    public GameObject barEvent;
    public GameObject statsObject;
    public Button theBuyButton;

    // Use this for initialization
    void Start ()
    {
        instance = this;
    }

    public void buy()
    {
        // While isInBar is set the bar event is running, so a second purchase is refused silently,
        // without the negative click.
        if (Tramp.theTramp.isInBar)
        {
            return;
        }

        if (Tramp.cashAmount < this.price)
        {
            MusicManager.theMusicManager.NegClick();
        }
        else
        {
            // Service is refused during the evening countdown and morning rush states, the same
            // states SetCanUse reports as closed.
            if (TimeManager.theTimeManager.currentTimeState == TimeManager.TIME_STATES.PM_EOD_COUNDOWN || TimeManager.theTimeManager.currentTimeState == TimeManager.TIME_STATES.AM_RUSHHOUR)
            {
                MusicManager.theMusicManager.NegClick();
            }
            else
            {
                Tramp.theTramp.giveCash(-this.price);
                Tramp.theTramp.isInBar = true;
                Tramp.theTramp.hasDrunkToday = true;
                Tramp.theTramp.daysWithoutDrinking = 0;
                GameManager.theGameManager.beerUseCount++;
                // beerUseCount resets only when addiction rises. From the third purchase,
                // Random.Range(0, 12) gives 0 to 11 and must fall below 2 + count. At count 3 that
                // is 5 in 12, at count 4 it is 6 in 12, and from count 10 every roll succeeds.
                if (GameManager.theGameManager.beerUseCount > 2)
                {
                    if (Random.Range(0, 12) < 2 + GameManager.theGameManager.beerUseCount)
                    {
                        MaladyManager.instance.IncreaseAlcAddiction();
                        GameManager.theGameManager.beerUseCount = 0;
                    }
                }

                Tramp.theTramp.changeHunger(40);
                MusicManager.theMusicManager.Click();
                barEvent.SetActive(true);
            }
        }
    }

    /// <summary>
    /// Later checks overwrite earlier ones, so a building that turns the homeless away shows its
    /// refusal even during opening hours.
    /// </summary>
    public void SetCanUse()
    {
        if (TimeManager.theTimeManager.currentTimeState == TimeManager.TIME_STATES.PM_EOD_COUNDOWN || TimeManager.theTimeManager.currentTimeState == TimeManager.TIME_STATES.AM_RUSHHOUR || TimeManager.hours > 19f)
        {
            theText.text = "We're Open from MIDDAY Until 8PM";
            theBuyButton.gameObject.SetActive(false);
            statsObject.SetActive(false);
        }
        else
        {
            theText.text = System.String.Empty;
            theBuyButton.gameObject.SetActive(true);
            statsObject.SetActive(true);
        }

        if (Building.currentSelectedBuilding)
        {
            if (Building.currentSelectedBuilding.willTurnAwayHomeless)
            {
                theText.text = "You can't come in here...";
                theBuyButton.gameObject.SetActive(false);
                statsObject.gameObject.SetActive(false);
            }
        }

        // Only the rest button's label colour changes. The button stays clickable, and buy itself
        // rejects a short balance with the negative click.
        if (Tramp.cashAmount < this.price)
        {
            theRestButton.GetComponentInChildren<Text>().color = Color.red;
        }else
        {
            theRestButton.GetComponentInChildren<Text>().color = Color.white;
        }
    }

    public void leaveButton()
    {
        if (Tramp.theTramp.isInBar)
        {
            return;
        }
        MusicManager.theMusicManager.Click();
        MusicManager.theMusicManager.FadeAmbienceIn();
        // Clears any slide or fade still running so the pair started below don't compete with an
        // earlier one.
        StopAllCoroutines();
        Tramp.theTramp.DoZoom(false);
        StartCoroutine("movePanelsBack");
        StartCoroutine("shopFade");
    }

    void OnEnable()
    {
        // The first enable, or any enable within three seconds of a level load, only marks
        // firstShown, so the panel neither slides in nor unpauses while the scene is being set up.
        if (Time.timeSinceLevelLoad < 3f || !firstShown)
        {
            firstShown = true;
        }
        else
        {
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
    }

    void OnDisable()
    {
        GameManager.theGameManager.TogglePauseOn();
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
        TimeManager.theTimeManager.TurnDayTime(false);

        // Each frame lerps from the current x toward -220 by a growing t, which gives an ease-out.
        // t climbs by deltaTime/4, so the slide takes about four seconds.
        for (float t = 0f; t < 1; t += Time.deltaTime / 4f)
        {
            float newX1 = thePanel.localPosition.x;
            newX1 = Mathf.Lerp(newX1, -220, t);
            thePanel.localPosition = new Vector3(newX1, thePanel.localPosition.y, thePanel.localPosition.z);

            yield return null;
        }
    }

    IEnumerator movePanelsBack()
    {
        StopCoroutine("movePanels");

        for (float t = 0f; t < 1; t += Time.deltaTime / 4f)
        {
            // Past t 0.125, about half a second in, daytime is switched back on, and the call
            // repeats on every later frame.
            if(t > 0.125f)
            {
                TimeManager.theTimeManager.TurnDayTime(true);
            }
            float newX1 = thePanel.localPosition.x;
            newX1 = Mathf.Lerp(newX1, -720, t);
            thePanel.localPosition = new Vector3(newX1, thePanel.localPosition.y, thePanel.localPosition.z);

            yield return null;
        }
    }

    public static bool isShowing = false;
    IEnumerator shopFade()
    {
        yield return new WaitForSeconds(0.25f);
        
        CanvasGroup theCanvas = transform.parent.GetComponent<CanvasGroup>();
        for (float t = 0f; t < 1; t += Time.deltaTime * 2)
        {
            theCanvas.alpha = Mathf.Lerp(theCanvas.alpha, 0f, t);

            yield return null;
        }
        theCanvas.alpha = 0f;

        yield return new WaitForSeconds(0.15f);
        Tramp.theTramp.updateScale();
        isShowing = false;
        theCanvas.interactable = false;
        theCanvas.blocksRaycasts = false;

        // Deactivating the parent disables this object too, which runs OnDisable and its pause
        // toggle.
        transform.parent.gameObject.SetActive(false);
    }
}
