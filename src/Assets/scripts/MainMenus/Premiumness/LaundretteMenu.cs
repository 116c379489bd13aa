/*
 * Runs the launderette panel. OnEnable fades out the ambience, sets the open or closed text and
 * the button colours, stops paper selling and slides the panel in. The two wash handlers charge
 * cash, lower the clothing-wash counter and advance time by an hour. leaveButton slides the panel
 * out and fades the parent CanvasGroup, and the fade ends by deactivating the parent, which fires
 * OnDisable. Coroutines are started by name so that each slide can stop the opposite one with
 * StopCoroutine(string).
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
public class LaundretteMenu : MonoBehaviour
{
    public static LaundretteMenu instance = null;
    public static bool isShowing;
    public float price = 2.99f;
    public float premiumPrice = 5.5f;
    public RectTransform thePanel;
    public Image theBackgroundRenderer;
    /// <summary>
    /// Static, so it is shared by every instance and keeps its value across scene loads.
    /// </summary>
    static bool firstShown;
    public Text mainDescriptionText;
    private Color origTextColour;
    public Text buyButtonText;
    public Text premiumButtonText;
    public GameObject washButton;
    public GameObject premiumWashButton;
    public GameObject leaveButtonObject;
    public Color normalColour;
    public Color closedColour;

    private void Awake()
    {
        instance = this;
        origTextColour = new Color(0.6f, 0.6f, 0.6f, 1);
    }

    /// <summary>
    /// Only recolours the button labels: white when the player can afford the wash, hygiene is
    /// under 100 and the hour is before 18, red otherwise. The buttons stay pressable, so
    /// WashButton and PremiumWashButton repeat these checks themselves.
    /// </summary>
    public void SetCanUse()
    {
        bool turnAway = false;

        if (TimeManager.hours >= 18)
        {
            turnAway = true;

            mainDescriptionText.text = "The Launderette is closed after 6PM";
            theBackgroundRenderer.color = closedColour;
        }
        else
        {
            mainDescriptionText.text = "Wash your clothes & restore hygiene" + "\n\n" + "Premium keeps clothes clean for longer";
            theBackgroundRenderer.color = normalColour;
        }

        // Example: with cash 3.00 and hygiene 80 at hour 10, the 2.99 wash turns white but the 5.5
        // premium wash turns red.
        if (Tramp.cashAmount >= price && Tramp.theTramp.hygiene < 100 && !turnAway)
        {
            buyButtonText.color = Color.white;
        }
        else
        {
            buyButtonText.color = Color.red;
        }

        if (Tramp.cashAmount >= premiumPrice && Tramp.theTramp.hygiene < 100 && !turnAway)
        {
            premiumButtonText.color = Color.white;
        }
        else
        {
            premiumButtonText.color = Color.red;
        }
    }

    public void WashButton()
    {
        if (Tramp.cashAmount >= price && Tramp.theTramp.hygiene < 100 && TimeManager.hours < 18)
        {
            MusicManager.theMusicManager.Click();

            // Hides all three buttons so nothing else can be pressed while the wash runs.
            premiumWashButton.SetActive(false);
            washButton.SetActive(false);
            leaveButtonObject.SetActive(false);

            Tramp.theTramp.giveCash(-price);

            GameManager.theGameManager.daysSinceLastClothingWash = 0;

            // A spare top lowers the counter by one more, giving -1 instead of 0.
            if (InventoryManager.instance.GetItemCount(ITEM_TYPES.SPARE_TOP) > 0)
            {
                GameManager.theGameManager.daysSinceLastClothingWash--;
            }

            // If hours holds a fraction, the cast drops it, so at 14.5 this waits only until 15.
            TimeManager.theTimeManager.WaitToHour((int)TimeManager.hours + 1);

            Popup.thePopup.ShowPopup(Popup.POPUP_TYPES.WASHING_CLOTHES, string.Empty, null, PERK_TYPES.BEGGING, 0);
        }
        else
        {
            MusicManager.theMusicManager.NegClick();
        }
    }

    public void PremiumWashButton()
    {
        if (Tramp.cashAmount >= premiumPrice && Tramp.theTramp.hygiene < 100 && TimeManager.hours < 18)
        {
            MusicManager.theMusicManager.Click();

            premiumWashButton.SetActive(false);
            washButton.SetActive(false);
            leaveButtonObject.SetActive(false);

            Tramp.theTramp.giveCash(-premiumPrice);

            // Premium starts the counter two days below a normal wash, so with a spare top it ends
            // at -3 against -1.
            GameManager.theGameManager.daysSinceLastClothingWash = -2;

            if (InventoryManager.instance.GetItemCount(ITEM_TYPES.SPARE_TOP) > 0)
            {
                GameManager.theGameManager.daysSinceLastClothingWash--;
            }

            TimeManager.theTimeManager.WaitToHour((int)TimeManager.hours + 1);

            Popup.thePopup.ShowPopup(Popup.POPUP_TYPES.WASHING_CLOTHES_PREMIUM, string.Empty, null, PERK_TYPES.BEGGING, 0);
        }
        else
        {
            MusicManager.theMusicManager.NegClick();
        }
    }

    public void leaveButton()
    {
        MusicManager.theMusicManager.Click();
        MusicManager.theMusicManager.FadeAmbienceIn();

        // Cancels a slide-in that may still be running before the slide-out and the fade start.
        StopAllCoroutines();
        Tramp.theTramp.DoZoom(false);
        StartCoroutine("movePanelsBack");
        StartCoroutine("shopFade");
    }

    private void OnEnable()
    {
        // Skips the first enable ever and any enable within 3 seconds of a level load, so startup
        // activation neither toggles pause nor slides the panel.
        if (Time.timeSinceLevelLoad < 3 || !firstShown)
        {
            firstShown = true;

            return;
        }

        MusicManager.theMusicManager.FadeAmbienceOut();

        GameManager.theGameManager.TogglePauseOff();

        SetCanUse();

        if (Tramp.theTramp.isSellingPapers)
        {
            Tramp.theTramp.stopSellingPapers();
        }

        isShowing = true;

        StopAllCoroutines();
        StartCoroutine("movePanels");
    }

    private void OnDisable()
    {
        // Runs on every disable, including the skipped startup ones; isShowing is cleared only if
        // it was set.
        GameManager.theGameManager.TogglePauseOn();

        if (!isShowing)
        {
            return;
        }

        isShowing = false;
    }

    private IEnumerator movePanels()
    {
        StopCoroutine("movePanelsBack");

        TimeManager.theTimeManager.TurnDayTime(false);

        // Lerp starts from the current x each frame, so the panel eases toward -220. t grows by
        // deltaTime/1.5, so the loop lasts about 1.5 seconds.
        for (float t = 0; t < 1;)
        {
            float X = thePanel.localPosition.x;

            X = Mathf.Lerp(X, -220, t);

            thePanel.localPosition = new Vector3(X, thePanel.localPosition.y, thePanel.localPosition.z);

            yield return null;

            t += Time.deltaTime / 1.5f;
        }
    }

    private IEnumerator movePanelsBack()
    {
        StopCoroutine("movePanels");

        for (float t = 0; t < 1;)
        {
            float X = thePanel.localPosition.x;

            X = Mathf.Lerp(X, -720, t);

            // Once t passes 0.125 (about 0.19 s), TurnDayTime(true) is called on every remaining
            // frame.
            if (t > 0.125f)
            {
                TimeManager.theTimeManager.TurnDayTime(true);
            }

            thePanel.localPosition = new Vector3(X, thePanel.localPosition.y, thePanel.localPosition.z);

            yield return null;

            t += Time.deltaTime / 1.5f;
        }
    }

    private IEnumerator shopFade()
    {
        // Waits 0.25 s so the slide-out is under way before the fade starts.
        yield return new WaitForSeconds(0.25f);

        CanvasGroup theCanvas = transform.parent.GetComponent<CanvasGroup>();

        for (float t = 0; t < 1;)
        {
            theCanvas.alpha = Mathf.Lerp(theCanvas.alpha, 0, t);

            yield return null;

            // t reaches 1 after about 0.5 s. Alpha is then set to exactly 0 because the eased lerp
            // can stop short of it.
            t += Time.deltaTime * 2;
        }

        theCanvas.alpha = 0;

        yield return new WaitForSeconds(0.15f);

        Tramp.theTramp.updateScale();

        isShowing = false;

        theCanvas.interactable = false;
        theCanvas.blocksRaycasts = false;

        // Deactivating the parent makes this object inactive, which calls OnDisable and stops its
        // remaining coroutines.
        transform.parent.gameObject.SetActive(false);
    }
}
