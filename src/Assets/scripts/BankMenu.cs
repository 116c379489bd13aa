/*
 * Runs the bank panel: each enable after the first, and 3 seconds after level load, calls
 * TogglePauseOff, fades ambience, stops paper selling, fills the texts and slides the panel in.
 * Deposit opens the account when the player has residency, then moves all carried cash into
 * balance; withdraw moves the whole balance back. Leave slides the panel out and fades the parent
 * CanvasGroup, then deactivates the parent, which runs OnDisable. The balance lasts between
 * sessions only through SaveData and LoadData.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

// The bank: with a residential address the player opens an account and keeps cash in it, safe from the street.
// Without residency the account is blocked (TimeManager), and the savings wait until residency comes back.
public class BankMenu : MonoBehaviour
{
    public static bool isShowing = false;
    public static BankMenu instance;
    /// <summary>
    /// Static, so it outlives scene reloads: only the first enable of the whole session is skipped
    /// by this flag.
    /// </summary>
    private static bool firstShown = false;

    public RectTransform thePanel;
    public Text theText, balanceText;
    public float balance;

    void Awake()
    {
        instance = this;
    }

    void OnEnable()
    {
        // Either case skips the setup. So does every enable within 3 seconds of a level load, such
        // as the panel's own activation when the scene starts.
        if (Time.timeSinceLevelLoad < 3.0f || !firstShown)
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
        SetupText();
        isShowing = true;
        // Stops a leftover movePanelsBack or shopFade, which would otherwise keep fading and then
        // deactivate the panel just opened.
        StopAllCoroutines();
        StartCoroutine("movePanels");
    }

    void OnDisable()
    {
        GameManager.theGameManager.TogglePauseOn();
        isShowing = false;
    }

    void SetupText()
    {
        balanceText.text = "Balance: £" + balance.ToString("F2");
        if (GameManager.theGameManager.hasBankAccount)
        {
            theText.text = "Welcome back. You can keep your cash safe here.";
        }
        else if (GameManager.theGameManager.hasResidency)
        {
            theText.text = "You can open an account with your residential address.";
        }
        else
        {
            theText.text = "Sorry, we need a residential address before you can use an account.";
        }
    }

    // Opens the account if the player has residency, then pays in all the cash the player carries.
    public void DepositButton()
    {
        if (!GameManager.theGameManager.hasBankAccount && GameManager.theGameManager.hasResidency)
        {
            GameManager.theGameManager.hasBankAccount = true;
            // Opening an account starts this counter over at zero.
            GameManager.theGameManager.daysWithoutResidencyWithAccount = 0;
        }
        // This also covers a player with neither account nor residency. Depositing with no cash
        // gives the negative click.
        if (!GameManager.theGameManager.hasBankAccount || Tramp.cashAmount <= 0)
        {
            MusicManager.theMusicManager.NegClick();
            return;
        }
        MusicManager.theMusicManager.Click();
        balance += Tramp.cashAmount;
        // The balance is raised before giveCash, so both steps read the same cash amount. For
        // example, with £3.50 carried, the balance rises by 3.50 and giveCash(-3.50) brings the
        // carried cash to zero.
        Tramp.theTramp.giveCash(-Tramp.cashAmount);
        SetupText();
    }

    public void WithdrawButton()
    {
        if (!GameManager.theGameManager.hasBankAccount || balance <= 0)
        {
            MusicManager.theMusicManager.NegClick();
            return;
        }
        MusicManager.theMusicManager.Click();
        // Unlike deposit, this adds straight to the cash field and does not go through giveCash.
        Tramp.cashAmount += balance;
        balance = 0;
        SetupText();
    }

    public void leaveButton()
    {
        MusicManager.theMusicManager.Click();
        StopAllCoroutines();
        StartCoroutine("movePanelsBack");
        StartCoroutine("shopFade");
        Tramp.theTramp.DoZoom(false);
    }

    public void SaveData()
    {
        PlayerPrefs.SetFloat("bankBalance", balance);
    }

    public void LoadData()
    {
        balance = PlayerPrefs.GetFloat("bankBalance", 0f);
    }

    private IEnumerator movePanels()
    {
        // Each frame lerps from the current x, not the start, so the panel eases toward -220
        // quickly. The loop itself runs about 4 seconds.
        for (float t = 0.0f; t < 1.0f; t += Time.deltaTime / 4.0f)
        {
            thePanel.localPosition = new Vector3(Mathf.Lerp(thePanel.localPosition.x, -220.0f, t), 0.0f, thePanel.localPosition.z);
            yield return null;
        }
    }

    private IEnumerator movePanelsBack()
    {
        // The loop stops at t 0.93, after about 1.4 seconds, so the panel ends near -720 but not
        // exactly on it.
        for (float t = 0.0f; t < 0.93f; t += Time.deltaTime / 1.5f)
        {
            thePanel.localPosition = new Vector3(Mathf.Lerp(thePanel.localPosition.x, -720.0f, t), 0.0f, thePanel.localPosition.z);
            yield return null;
        }
    }

    /// <summary>
    /// Waits 0.25 seconds, fades the alpha over about a third of a second and snaps it to 0. After
    /// 0.1 seconds more it deactivates the parent, which disables this object and runs OnDisable.
    /// </summary>
    private IEnumerator shopFade()
    {
        yield return new WaitForSeconds(0.25f);
        CanvasGroup theCanvas = transform.parent.GetComponent<CanvasGroup>();
        for (float t = 0.0f; t < 1.0f; t += Time.deltaTime * 3.0f)
        {
            theCanvas.alpha = Mathf.Lerp(theCanvas.alpha, 0.0f, t);
            yield return null;
        }
        theCanvas.alpha = 0.0f;
        yield return new WaitForSeconds(0.1f);
        Tramp.theTramp.updateScale();
        isShowing = false;
        theCanvas.interactable = false;
        theCanvas.blocksRaycasts = false;
        transform.parent.gameObject.SetActive(false);
    }
}
