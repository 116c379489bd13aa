/*
 * Shows a modal prompt for a trash can, a bench or the city exit. Start stops Tramp from moving,
 * pops the panel in and fills its texts according to currentEvent. After one second it slows game
 * time almost to a stop. The yes and no handlers restore normal time, apply the outcome and start
 * hide. hide shrinks and fades the panel, lets Tramp move again unless Tramp is on a bench, gives
 * the food-poisoning reaction for trash and destroys the popup.
 */
using System;
using System.Collections;
using UnityEngine;

public class PopUpMessage : MonoBehaviour
{
    public TextMesh titleText;
    public TextMesh bodyText;
    public bool confirmButton;
    public eventType currentEvent;
    /// <summary>
    /// Trash roll from 0 to 99, made in trashMessage and read again in yesButton, so the text shown
    /// and the outcome agree.
    /// </summary>
    private int x;
    /// <summary>
    /// Set in yesButton when eaten trash makes Tramp ill, and acted on in hide.
    /// </summary>
    private bool trampMadeIll;
    public GameObject yesButtonObject;
    public GameObject noButtonObject;
    public GameObject thePositionObject;

    public enum eventType
    {
        TRASH,
        BENCH,
        EXIT
    }

    private void Start()
    {
        Tramp.theTramp.canMove = false;
        iTween.PunchScale(base.gameObject, new Vector3(0.7f, 0.7f, 0.7f), 0.9f);
        switch (currentEvent)
        {
            case eventType.TRASH:
                trashMessage();
                break;
            case eventType.BENCH:
                benchMessage();
                break;
            case eventType.EXIT:
                exitMessage();
                break;
        }
        // currentEvent must already be set when Start runs, because the text is chosen here.
        base.StartCoroutine("TimeWait");
    }

    private IEnumerator TimeWait()
    {
        yield return new WaitForSeconds(1f);
        // A scale of 0.0001 slows the game almost to a stop while the prompt waits; it starts
        // after the 0.9 s punch animation has finished.
        Time.timeScale = 0.0001f;
    }

    private void trashMessage()
    {
        // Rolls below 60 (60 in 100) find nothing, and rolls from 60 to 99 (40 in 100) find food.
        x = UnityEngine.Random.Range(0, 100);
        // Values 0-2, 3-5 and 6-9 pick among three texts, so the last text is slightly more
        // likely.
        int variationRand = UnityEngine.Random.Range(0, 10);
        this.titleText.text = "TRASH";
        if (this.x < 60)
        {
            if (variationRand < 3)
            {
                this.bodyText.text = "Nothing here. Just trash.";
            }
            else if (variationRand < 6)
            {
                this.bodyText.text = "No food in here this time.\nGuess I'll check tomorrow.";
            }
            else
            {
                this.bodyText.text = "Ugh, there's nothing in here.";
            }
            // With nothing found, the yes button is hidden and the no button is centred and
            // relabelled Ok.
            this.noButtonObject.GetComponentInChildren<TextMesh>().text = "Ok";
            this.yesButtonObject.SetActive(false);
            this.noButtonObject.transform.localPosition = new Vector3(0f, this.noButtonObject.transform.localPosition.y, this.noButtonObject.transform.localPosition.z);
        }
        else
        {
            if (variationRand < 3)
            {
                this.bodyText.text = "Hm, found half a sandwich,\nshould I really eat this...?";
            }
            else if (variationRand < 6)
            {
                this.bodyText.text = "Some Pizza crusts. They're a bit stale...\nI don't know about eating this.";
            }
            else
            {
                this.bodyText.text = "It's an apple with a bite out of it.\nI'm really not sure about eating it though.";
            }
            this.yesButtonObject.SetActive(true);
            // With food found, both buttons show and the no button moves 0.2 to the left.
            this.noButtonObject.transform.localPosition = new Vector3(-0.2f, this.noButtonObject.transform.localPosition.y, this.noButtonObject.transform.localPosition.z);
            this.noButtonObject.GetComponentInChildren<TextMesh>().text = "Leave it";
            this.yesButtonObject.GetComponentInChildren<TextMesh>().text = "Eat it";
        }
    }

    private void benchMessage()
    {
        this.titleText.text = "BENCH";
        this.bodyText.text = "It may not be great shelter, but I could\nsleep here until tomorrow morning...";
    }

    private void exitMessage()
    {
        this.titleText.text = "Moving on...";
        this.bodyText.text = "You are approaching the outskirts of the city.\nIf you continue you will move to a new area,\nbut you won't be able to return.";
    }

    public void yesButton()
    {
        // Normal time resumes before any outcome is applied.
        Time.timeScale = 1f;
        switch (this.currentEvent)
        {
            case eventType.TRASH:
                // Counted on every yes; the roll check below limits food and illness to rolls that
                // found something.
                GameManager.theGameManager.trashUseCount += 1;
                if (this.x >= 60)
                {
                    if (GameManager.theGameManager.HasPerk(GameManager.thePerks.FORAGER))
                    {
                        // Eating restores 25 hunger with FORAGER, otherwise 15.
                        Tramp.theTramp.changeHunger(25);
                    }
                    else
                    {
                        Tramp.theTramp.changeHunger(15);
                    }
                    // Illness needs a roll below 40; STRONG_STOMACH adds 15 to the roll, which
                    // cuts the chance from 40 in 100 to 25 in 100.
                    int sickChance = UnityEngine.Random.Range(0, 100);
                    if (GameManager.theGameManager.HasPerk(GameManager.thePerks.STRONG_STOMACH))
                    {
                        sickChance += 15;
                    }
                    if (sickChance < 40)
                    {
                        this.trampMadeIll = true;
                    }
                }
                break;

            case eventType.BENCH:
                TimeManager.theTimeManager.FastForwardTime();
                // Tramp's current spot is saved before Tramp is moved to thePositionObject's x,
                // with y -2 and z 1.6.
                Tramp.theTramp.previousBenchPosition = Tramp.theTramp.transform.position;
                Vector3 vector = new Vector3(this.thePositionObject.transform.position.x, -2f, 1.6f);
                Tramp.theTramp.transform.position = vector;
                Tramp.theTramp.theAnimator.currentState = TheAnimator.animStates.STATE_SLEEP;
                if (Tramp.theTramp.isSellingPapers)
                {
                    Tramp.theTramp.stopSellingPapers();
                }
                // isOnBench stops hide from letting Tramp move again.
                Tramp.theTramp.isOnBench = true;
                break;

            case eventType.EXIT:
                GameManager.theGameManager.MoveCity(false);
                break;
        }
        base.StartCoroutine("hide");
    }

    public void noButton()
    {
        Time.timeScale = 1f;
        base.StartCoroutine("hide");
        // Declining the exit sets Tramp.canShowExit to true.
        if (this.currentEvent == eventType.EXIT)
        {
            Tramp.theTramp.canShowExit = true;
        }
    }

    private IEnumerator hide()
    {
        // Stopping TimeWait means a choice made within the first second is not followed by the
        // time slowdown.
        base.StopCoroutine("TimeWait");
        iTween.ScaleTo(base.gameObject, new Vector3(0f, 0f, 0f), 0.3f);
        iTween.ColorTo(base.gameObject, Color.clear, 0.3f);
        // The shrink and fade take 0.3 s, and the wait is 0.7 s.
        yield return new WaitForSeconds(0.7f);
        if (!Tramp.theTramp.isOnBench)
        {
            Tramp.theTramp.canMove = true;
        }
        if ((this.currentEvent == eventType.TRASH) && this.trampMadeIll)
        {
            string text = "I don't feel so good...";
            // Random.Range(0, 4) gives 0 to 3, so one of the four cases always replaces the
            // default line.
            switch (UnityEngine.Random.Range(0, 4))
            {
                case 0:
                    text = "Ugh, I shouldn't have eaten that...";
                    break;

                case 1:
                    text = "Yuck... that was nasty.";
                    break;

                case 2:
                    text = "I think I'm gonna be sick.";
                    break;

                case 3:
                    text = "...That gave me a stomach ache.";
                    break;
            }
            Tramp.theTramp.saySomething(text);
            // The sick popup appears only if Tramp was not already sick, so a repeat illness shows
            // the line but no second popup.
            if (this.trampMadeIll && !Tramp.theTramp.isSick)
            {
                Tramp.theTramp.isSick = true;
                Popup.thePopup.ShowPopup(Popup.POPUP_TYPES.SICK, string.Empty, null, PERK_TYPES.BEGGING, 0f);
            }
        }
        // Destroying the object removes the prompt and ends this coroutine.
        UnityEngine.Object.Destroy(base.gameObject);
    }
}
