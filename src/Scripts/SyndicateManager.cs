/*
 * Runs a pot-sharing screen where the player sets how much cash to pool alongside two other
 * contributors, then reveals the hidden share, pays out a third of the total and records whether
 * the player paid in enough. OnEnable or DoFade rolls the other contributions and seeds the
 * player's share. The increase and decrease buttons adjust it, and FinishButton starts the timed
 * DoFinish sequence. DoFinish animates the reveal, settles the cash, calls Respond for reputation,
 * standing and dialogue, then hides the menu. The pot values live in private fields that these
 * methods share, and GameManager counters carry payment history across days.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Pairs a question type with a reply string; nothing else in this file reads it.
/// </summary>
public class Response
{
    public QUESTION_TYPES theQuestionType;
    public string reponseText;
}

public class SyndicateManager : MonoBehaviour
{
    /// <summary>
    /// Static flag set true by DoFade and false by Hide, so other code can check whether the menu
    /// is up without a reference.
    /// </summary>
    public static bool isShowing;
    public CanvasGroup theGroup;

    public Text maggiePotText, joePotText, youPotText, yourCutText, potTotalText;

    public Image trampCharacterImage;
    public GameObject finishButton;

    public Sprite povertySprite, mentalSprite, addictSprite, veteranSprite, abandonedSprite;
    public Sprite povertySpriteF, mentalSpriteF, addictSpriteF, veteranSpriteF, abandonedSpriteF;

    /// <summary>
    /// Assigned in Start, so it stays null until this component's first Start has run.
    /// </summary>
    public static SyndicateManager instance = null;

    /// <summary>
    /// Hidden when Finish is pressed so the pot can't change during the reveal; DoFade shows them
    /// again.
    /// </summary>
    public GameObject[] buttonsToDisable;

    float potTotal;

    /// <summary>
    /// Maggie's contribution is shown at once, but Joe's stays hidden as "£???" until DoFinish
    /// reveals it.
    /// </summary>
    float maggiePot;
    float joePot;
    float youPot;

    void Start()
    {
        instance = this;
    }

    void OnEnable()
    {
        SetCharacterSprite();
        SetupSyndicateValues();
    }

    /// <summary>
    /// Marks today's pot as done, then locks the controls before the reveal coroutine starts.
    /// </summary>
    public void FinishButton()
    {
        GameManager.theGameManager.syndicateDoneToday = true;

        for (int i = 0; i < buttonsToDisable.Length; i++)
        {
            buttonsToDisable[i].SetActive(false);
        }

        StartCoroutine("DoFinish");
    }

    /// <summary>
    /// Runs for about 6.7 seconds of waits before Respond and Hide run, and each step builds on
    /// text set by the step before.
    /// </summary>
    IEnumerator DoFinish()
    {
        yield return new WaitForSeconds(0.6f);

        joePotText.text = "£" + joePot.ToString("F2") + "\nfor the pot";

        iTween.PunchScale(joePotText.gameObject, new Vector3(0.2f, 0.2f, 0.2f), 1f);
        iTween.ColorFrom(joePotText.gameObject, Color.green, 1f);

        yield return new WaitForSeconds(0.74f);

        // potTotal is recomputed here because UpdateTexts left out the hidden Joe share.
        potTotal = maggiePot + joePot + youPot;
        potTotalText.text = "TOTAL\n£" + potTotal.ToString("F2");

        iTween.PunchScale(potTotalText.gameObject, new Vector3(0.35f, 0.35f, 0.35f), 1.45f);

        yield return new WaitForSeconds(1.24f);

        bool paidTooLittleIn = false;

        // The player's cut is a third of the whole pot. For example, pots of 5, 6 and 4 make a
        // total of 15 and a cut of 4.95.
        float yourCut = potTotal * 0.33f;

        // Underpaid if 90% of the cut is more than the player's pot plus 1, or if that pot plus 1
        // is under 125% of Maggie's. With the example above, 4.455 > 5 is false but 5 < 6.25 is
        // true, so the player counts as underpaid.
        if (yourCut * 0.9f > youPot + 1f || youPot + 1f < maggiePot * 1.25)
        {
            paidTooLittleIn = true;
        }

        yourCutText.text = "YOUR CUT\n£" + yourCut.ToString("F2");

        // Swaps the two labels: the total fades out and drops to -44 while the cut fades in and
        // rises to -22, the reverse of the layout DoFade sets up.
        StartCoroutine(DoFadeTextOut(potTotalText));
        LeanTween.moveLocalY(potTotalText.gameObject, -44f, 0.8f).setEase(LeanTweenType.easeSpring);

        LeanTween.moveLocalY(yourCutText.gameObject, -22f, 0.8f).setEase(LeanTweenType.easeSpring);
        StartCoroutine(DoFadeTextIn(yourCutText));

        yield return new WaitForSeconds(1.54f);

        // Pays the net amount, cut minus what the player put in. Above that is 4.95 - 4 = 0.95,
        // and it is negative whenever the player's pot is more than a third of the total.
        Tramp.theTramp.giveCash(potTotal * 0.33f - youPot);

        yield return new WaitForSeconds(2.54f);

        Respond(!paidTooLittleIn);

        Hide();
    }

    /// <summary>
    /// Adjusts reputation and the over/underpaid counters first, so the history checks below
    /// already include this payment.
    /// </summary>
    void Respond(bool positive)
    {
        if (positive)
        {
            Tramp.theTramp.changeReputation(2f);
            GameManager.theGameManager.syndicateOverpaidCount++;
        }
        else
        {
            Tramp.theTramp.changeReputation(-3f);
            GameManager.theGameManager.syndicateUnderpaidCount++;
        }

        // Int Random.Range excludes the max, so ran is 0 to 4; a 4 falls to the default case and
        // shares its opener.
        int ran = UnityEngine.Random.Range(0, 5);

        string theFinalResponse = string.Empty;

        if (positive)
        {
            switch (ran)
            {
                case 0:
                default:
                    theFinalResponse = "Thanks! ";
                    break;
                case 1:
                    theFinalResponse = "Ah nice! ";
                    break;
                case 2:
                    theFinalResponse = "Nice contribution! ";
                    break;
                case 3:
                    theFinalResponse = "That'll help alot tonight. ";
                    break;
            }
        }
        else
        {
            switch (ran)
            {
                case 0:
                default:
                    theFinalResponse = "Oh... ";
                    break;
                case 1:
                    theFinalResponse = "Hmm. ";
                    break;
                case 2:
                    theFinalResponse = "Is that all? ";
                    break;
                case 3:
                    theFinalResponse = "This is it? ";
                    break;
            }
        }

        // Gives 0 to 3, which matches the four cases in each follow-up switch.
        int ran2 = UnityEngine.Random.Range(0, 4);

        // Overpaid history must be strictly greater to take the friendly branch; a tie goes to the
        // second branch.
        if (GameManager.theGameManager.syndicateOverpaidCount > 0 || GameManager.theGameManager.syndicateUnderpaidCount > 0)
        {
            if (GameManager.theGameManager.syndicateOverpaidCount > GameManager.theGameManager.syndicateUnderpaidCount)
            {
                if (positive)
                {
                    switch (ran2)
                    {
                        case 0:
                        default:
                            theFinalResponse += "Well, thanks for helping the group!";
                            break;
                        case 1:
                            theFinalResponse += "I'm glad you've had our back.";
                            break;
                        case 2:
                            theFinalResponse += "You usually contribute so much...";
                            break;
                        case 3:
                            theFinalResponse += "But... you've already given alot.";
                            break;
                    }
                }
                else
                {
                    switch (ran2)
                    {
                        case 0:
                        default:
                            theFinalResponse += "At least you usually pay in enough...";
                            break;
                        case 1:
                            theFinalResponse += "You usually put in more than that...";
                            break;
                        case 2:
                            theFinalResponse += "You usually contribute so much...";
                            break;
                        case 3:
                            theFinalResponse += "But... you've already given alot.";
                            break;
                    }
                }

                // Standing only rises on a good payment with good history, and only falls on a bad
                // payment with bad history; mixed cases change nothing here.
                if (positive)
                {
                    StoryManager.instance.maggieStanding++;

                    if (UnityEngine.Random.value > 0.5f)
                    {
                        StoryManager.instance.joeStanding++;
                    }
                }
            }
            else
            {
                if (positive)
                {
                    switch (ran2)
                    {
                        case 0:
                        default:
                            theFinalResponse += "If only you gave this much more often!";
                            break;
                        case 1:
                            theFinalResponse += "We ain't doin' this to\nfeed just you, y'know...";
                            break;
                        case 2:
                            theFinalResponse += "Well, this makes a nice change!";
                            break;
                        case 3:
                            theFinalResponse += "I hope you can keep this up.";
                            break;
                    }
                }
                else
                {
                    switch (ran2)
                    {
                        case 0:
                        default:
                            theFinalResponse += "You should try n' add more, if you can.";
                            break;
                        case 1:
                            theFinalResponse += "We ain't doin' this to\nfeed just you, y'know...";
                            break;
                        case 2:
                            theFinalResponse += "You always seem to come up short...";
                            break;
                        case 3:
                            theFinalResponse += "I hope you ain't holding out on us.";
                            break;
                    }
                }

                if (!positive)
                {
                    StoryManager.instance.maggieStanding--;

                    if (UnityEngine.Random.value > 0.5f)
                    {
                        StoryManager.instance.joeStanding--;
                    }
                }
            }
        }

        // Expulsion needs more than 5 underpayments and more than 1.5 times the overpayments,
        // truncated. With 4 overpaid, (int)6.0 = 6, so a 7th underpayment triggers it. It replaces
        // the message built above, and its standing cuts stack with the decrements already
        // applied.
        if (!positive && GameManager.theGameManager.syndicateUnderpaidCount > 5 && GameManager.theGameManager.syndicateUnderpaidCount > (int)(GameManager.theGameManager.syndicateOverpaidCount * 1.5f))
        {
            GameManager.theGameManager.syndicateAllowed = false;

            StoryManager.instance.ChangeStanding(TRAMP_TYPES.MAGGIE, -12);
            StoryManager.instance.ChangeStanding(TRAMP_TYPES.JOE, -7);

            theFinalResponse = "Ok sorry, but we can't keep supporting just you.\nYou're out.";
        }

        // Maggie speaks every outcome, including Joe-related standing changes and the expulsion.
        HomelessManager.instance.GetCharacter(TRAMP_TYPES.MAGGIE).SaySomething(theFinalResponse);
    }

    /// <summary>
    /// Raises the player's share by 20%, then steps it down in 0.01 steps until it no longer
    /// exceeds Tramp.cashAmount. From 5 with 5.50 cash, 6.00 walks down to about 5.50. A zero pot
    /// stays zero.
    /// </summary>
    public void IncreasePotButton()
    {
        float targetValue = youPot * 1.2f;

        // Empty body; the loop header alone does the clamping, and float steps make the result
        // approximate.
        for (; targetValue > Tramp.cashAmount; targetValue -= 0.01f)
        {

        }

        youPot = targetValue;

        UpdateTexts();
    }

    /// <summary>
    /// Lowers the share by 20%, but steps it back up to at least about 1. From 1.10 the target 0.88
    /// climbs in 0.01 steps to roughly 1.00.
    /// </summary>
    public void DecreasePotButton()
    {
        float targetValue = youPot * 0.8f;

        for (; targetValue < 1f; targetValue += 0.01f)
        {

        }

        youPot = targetValue;

        UpdateTexts();
    }

    /// <summary>
    /// Re-rolls the other shares each time the menu is prepared and discards any share the player
    /// set earlier.
    /// </summary>
    void SetupSyndicateValues()
    {
        maggiePot = UnityEngine.Random.Range(2.5f, 7f);
        // Unity's float Range includes both ends, and the increment shifts Joe's share to 2.25 to
        // 10.
        joePot = UnityEngine.Random.Range(1.25f, 9f);
        joePot++;

        // Starts the player at half their cash, so 10.00 cash gives a 5.00 pot.
        youPot = Tramp.cashAmount * 0.5f;

        UpdateTexts();
    }

    void UpdateTexts()
    {
        youPotText.text = "£" + youPot.ToString("F2") + "\nfor the pot";
        maggiePotText.text = "£" + maggiePot.ToString("F2") + "\nfor the pot";
        joePotText.text = "£???" + "\nfor the pot";

        // The shown total leaves out Joe on purpose and pairs it with "+ £???" until DoFinish
        // reveals him.
        potTotal = maggiePot + youPot;
        potTotalText.text = "TOTAL\n£" + potTotal.ToString("F2") + " + £???";
    }

    /// <summary>
    /// Chooses the portrait from the current class and the visual gender flag; a class not listed
    /// leaves the previous sprite in place.
    /// </summary>
    void SetCharacterSprite()
    {
        switch (ProgressionManager.instance.currentCharacterClass)
        {
            case GameManager.CHARACTER_CLASS.POVERTY:

                if (ProgressionManager.instance.isFemaleVisual)
                {
                    trampCharacterImage.sprite = povertySpriteF;
                }
                else
                {
                    trampCharacterImage.sprite = povertySprite;
                }

                break;
            case GameManager.CHARACTER_CLASS.ABANDONED:

                if (ProgressionManager.instance.isFemaleVisual)
                {
                    trampCharacterImage.sprite = abandonedSpriteF;
                }
                else
                {
                    trampCharacterImage.sprite = abandonedSprite;
                }

                break;
            case GameManager.CHARACTER_CLASS.ADDICT:

                if (ProgressionManager.instance.isFemaleVisual)
                {
                    trampCharacterImage.sprite = addictSpriteF;
                }
                else
                {
                    trampCharacterImage.sprite = addictSprite;
                }

                break;
            case GameManager.CHARACTER_CLASS.MENTAL_ILLNESS:

                if (ProgressionManager.instance.isFemaleVisual)
                {
                    trampCharacterImage.sprite = mentalSpriteF;
                }
                else
                {
                    trampCharacterImage.sprite = mentalSprite;
                }
                break;
            case GameManager.CHARACTER_CLASS.VETERAN:

                if (ProgressionManager.instance.isFemaleVisual)
                {
                    trampCharacterImage.sprite = veteranSpriteF;
                }
                else
                {
                    trampCharacterImage.sprite = veteranSprite;
                }

                break;
        }
    }

    /// <summary>
    /// Stopping all coroutines also cancels any text fade still running before the menu fades out,
    /// and movement is handed back to the player.
    /// </summary>
    public void Hide()
    {
        StopAllCoroutines();

        StartCoroutine("FadeMenuOut");

        Tramp.theTramp.canMove = true;

        isShowing = false;
    }

    /// <summary>
    /// Resets the screen for a fresh round: new values and portrait, cut label hidden at -44, total
    /// label visible at -22, and the controls re-enabled, undoing DoFinish's swap.
    /// </summary>
    public void DoFade()
    {
        StopAllCoroutines();

        StartCoroutine("FadeMenu");

        SetCharacterSprite();

        SetupSyndicateValues();

        yourCutText.color = new Color(yourCutText.color.r, yourCutText.color.g, yourCutText.color.b, 0f);
        potTotalText.color = new Color(potTotalText.color.r, potTotalText.color.g, potTotalText.color.b, 1f);

        yourCutText.transform.localPosition = new Vector3(yourCutText.transform.localPosition.x, -44f, 0f);
        potTotalText.transform.localPosition = new Vector3(potTotalText.transform.localPosition.x, -22f, 0f);

        for (int i = 0; i < buttonsToDisable.Length; i++)
        {
            buttonsToDisable[i].SetActive(true);
        }

        isShowing = true;

        iTween.PunchScale(this.gameObject, new Vector3(0.8f, 0.8f, 0.8f), 0.8f);
    }

    /// <summary>
    /// Blocks input for the whole fade and enables it only after alpha snaps to 1.
    /// </summary>
    IEnumerator FadeMenu()
    {
        theGroup.interactable = theGroup.blocksRaycasts = false;

        theGroup.alpha = 0.02f;

        // At 4 times frame time the fade takes about a quarter second; breaking past 0.97 lets the
        // line after the loop finish at exactly 1.
        for (float t = 0f; t < 1f; t += Time.deltaTime * 4f)
        {
            theGroup.alpha = Mathf.Lerp(0f, 1f, t);

            if (t > 0.97f)
            {
                break;
            }

            yield return null;
        }

        theGroup.alpha = 1f;
        theGroup.interactable = theGroup.blocksRaycasts = true;
    }

    IEnumerator FadeMenuOut()
    {
        theGroup.interactable = theGroup.blocksRaycasts = false;

        for (float t = 0f; t < 1f; t += Time.deltaTime * 4f)
        {
            // Lerps from the current alpha instead of a fixed start, so it eases out fast and then
            // slows, and the final line forces 0.
            theGroup.alpha = Mathf.Lerp(theGroup.alpha, 0f, t);

            if (t > 0.97f)
            {
                break;
            }

            yield return null;
        }

        theGroup.alpha = 0f;
    }

    /// <summary>
    /// Fades toward full alpha over about 1.2 seconds (1 / 0.85). Each frame blends from the
    /// current colour, and there is no snap at the end.
    /// </summary>
    IEnumerator DoFadeTextIn(Text theText)
    {
        Color targetColour = new Color(theText.color.r, theText.color.g, theText.color.b, 1f);

        // DoFadeTextOut below uses the same rate and blending toward zero alpha.
        for (float t = 0f; t < 1f; t += Time.deltaTime * 0.85f)
        {
            theText.color = Color.Lerp(theText.color, targetColour, t);

            yield return null;
        }
    }

    IEnumerator DoFadeTextOut(Text theText)
    {
        Color targetColour = new Color(theText.color.r, theText.color.g, theText.color.b, 0f);

        for (float t = 0f; t < 1f; t += Time.deltaTime * 0.85f)
        {
            theText.color = Color.Lerp(theText.color, targetColour, t);

            yield return null;
        }
    }
}
