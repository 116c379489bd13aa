/*
 * Drives a full-screen overlay of fading text: the opening story and instructions on a fresh save,
 * and short transition messages when moving area, travelling or doing a quick fade. Start picks a
 * character-class story from GetStartString. It then either fades the overlay straight out through
 * StartSoon, or runs fadeOne, fadeTwo and fadeThree as a chain, each page waiting on a mouse click
 * that Update records in playerSkipped. The static isShowing and startFinished flags tell other
 * code whether the overlay is up and whether the opening has ended. Coroutines are started by
 * name, and every public transition method stops all of them first, so a new message cancels
 * whatever fade was running.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class StartText : MonoBehaviour
{
    int textNumber;
    Text theText;

    public AudioClip doorClip;

    public Text clickText;

    bool playerSkipped;

    public static bool isShowing; //for the fade
    /// <summary>
    /// Starts true, so it reads as finished before Start runs. Start clears it, and StartSoon or
    /// fadeThree sets it again.
    /// </summary>
    public static bool startFinished = true; //for the fade

    public CanvasGroup theGroup;

    /// <summary>
    /// Set in Start, so it is null before that runs, and it holds the last StartText to start if
    /// there are several.
    /// </summary>
    public static StartText instance;

    // Use this for initialization
    void Start()
    {
        instance = this;
        theText = GetComponent<Text>();
        textNumber = Random.Range(0, 17);

        // The text and the click prompt begin fully transparent so the fade coroutines can bring
        // them in.
        theText.color = Color.clear;
        clickText.color = Color.clear;

        // GetStartString reads the progression manager's character class and may set the story
        // subclass, so both manager instances must exist before this runs.
        theText.text = GetStartString();

        startFinished = false;

        if (PauseMenu.FastStartOn) //DEBUG SKIP TUTORIAL
        {
            StartCoroutine("StartSoon");
        }
        else
        {
            // Only a fresh save shows the story pages. isShowing is raised here but not on the
            // StartSoon paths.
            if (GameManager.theGameManager.isFreshSave)
            {
                startFinished = false;
                StartCoroutine("fadeOne");
                isShowing = true;
            }
            else //just load the game straight
            {
                StartCoroutine("StartSoon");
            }
        }
    }

    IEnumerator StartSoon()
    {
        // Short hold on the full overlay before the fade. startFinished is raised when the fade
        // begins, not when it ends.
        yield return new WaitForSeconds(0.75f);
        startFinished = true;

        float t = 0;
        while (t < 1f)
        {
            theGroup.alpha = Mathf.Lerp(1f, 0f, t);
            yield return null;
            // At 0.4 per second, t reaches 1 after about 2.5 seconds.
            t += Time.deltaTime * 0.4f;
        }

        isShowing = false;

        // Stops the faded overlay from catching input or blocking raycasts to anything beneath it.
        theGroup.interactable = false;
        theGroup.blocksRaycasts = false;
    }

    public void NewCity()
    {
        // Cancels any running fade, including the click-waiting intro chain, so two coroutines
        // never write the alpha and text at once.
        StopAllCoroutines();
        StartCoroutine("NewCityWait");
    }

    IEnumerator NewCityWait()
    {
        theText.text = "Moving to a new area...";

        // Resets the styling because a previous page may have left the text visible, then sets a
        // fixed 24-point centred layout for the short message.
        theText.color = Color.clear;
        theText.fontSize = 24;
        theText.alignment = TextAnchor.MiddleCenter;

        clickText.color = Color.clear;

        float t = 0;
        while (t < 1f)
        {
            theGroup.alpha = Mathf.Lerp(0f, 1f, t);
            yield return null;
            // At 5.2 per second, the overlay fades in over about 0.19 seconds.
            t += Time.deltaTime * 5.2f;
        }

        // The loop exits while alpha is still just under 1, so it is pinned to full here.
        theGroup.alpha = 1;

        yield return new WaitForSeconds(0.1f);

        t = 0;
        while (t < 1f)
        {
            theText.color = Color.Lerp(Color.clear, Color.white, t);
            yield return null;
            // The text fades in over about 0.45 seconds, holds for 1.2 seconds, then fades out
            // over about 0.24 seconds at 4.2 per second.
            t += Time.deltaTime * 2.2f;
        }

        yield return new WaitForSeconds(1.2f);

        // Only the text fades out; the overlay is left at alpha 1 when this coroutine ends.
        t = 0;
        while (t < 1f)
        {
            theText.color = Color.Lerp(Color.white, Color.clear, t);
            yield return null;
            t += Time.deltaTime * 4.2f;
        }
    }

    public void BusFade()
    {
        StopAllCoroutines();
        StartCoroutine("DoBusFade");
    }

    /// <summary>
    /// Same timing as NewCityWait except for a 2.5-second hold and a final overlay fade-out at 2.2
    /// per second, which takes about 0.45 seconds.
    /// </summary>
    IEnumerator DoBusFade()
    {
        theText.text = "Travelling...";

        theText.color = Color.clear;
        theText.fontSize = 24;
        theText.alignment = TextAnchor.MiddleCenter;

        clickText.color = Color.clear;

        float t = 0;
        while (t < 1f)
        {
            theGroup.alpha = Mathf.Lerp(0f, 1f, t);
            yield return null;
            t += Time.deltaTime * 5.2f;
        }

        theGroup.alpha = 1;

        yield return new WaitForSeconds(0.1f);

        t = 0;
        while (t < 1f)
        {
            theText.color = Color.Lerp(Color.clear, Color.white, t);
            yield return null;
            t += Time.deltaTime * 2.2f;
        }

        yield return new WaitForSeconds(2.5f);

        t = 0;
        while (t < 1f)
        {
            theText.color = Color.Lerp(Color.white, Color.clear, t);
            yield return null;
            t += Time.deltaTime * 4.2f;
        }

        // Unlike NewCityWait, the overlay itself fades out after the text. interactable and
        // blocksRaycasts are left as they were.
        t = 0;
        while (t < 1f)
        {
            theGroup.alpha = Mathf.Lerp(1f, 0f, t);
            yield return null;
            t += Time.deltaTime * 2.2f;
        }
    }

    IEnumerator fadeOne()
    {
        // Brief wait before the story text fades in.
        yield return new WaitForSeconds(0.1f);

        float t = 0;

        while (t < 1f)
        {
            // Lerps from the current colour rather than from clear, so each frame closes part of
            // the remaining gap. The text therefore reaches near-white well before t, growing at
            // 0.2 per second, hits 1 after about 5 seconds.
            Color newColor = Color.Lerp(theText.color, Color.white, t);
            theText.color = newColor;

            yield return null;

            t += Time.deltaTime / 5;
        }

        // The click prompt appears only once the story text is up.
        clickText.color = Color.white;

        // Any left click sets playerSkipped, including one made during the fade, so an early click
        // ends this wait on the first frame after the fade finishes.
        while (!playerSkipped)
        {
            yield return null;
        }

        clickText.color = Color.clear;
        // Cleared so the same click does not also skip the next page.
        playerSkipped = false;
        StartCoroutine("fadeTwo");
    }

    IEnumerator fadeTwo()
    {
        float t = 0;

        while (t < 1f)
        {
            // The same compounding fade, this time toward clear, with t growing at 0.5 per second
            // for about 2 seconds.
            Color newColor = Color.Lerp(theText.color, Color.clear, t);
            theText.color = newColor;

            yield return null;

            t += Time.deltaTime / 2;
        }

        string demoText = "\n\nNOTE: While this game has the intention of portraying the reality of the homeless, various aspects of sleeping rough have been abstracted for the sake of gameplay.";

        // The integer Range gives 0 to 11, and 11 takes the default tip.
        int tipNum = Random.Range(0, 12);
        string theTip = string.Empty;

        switch (tipNum)
        {
            case 0:
                theTip = "TIP: Begging from someone multiple times may anger them.";
                break;
            case 1:
                theTip = "TIP: Shelters won't let you in if it's too late.";
                break;
            case 2:
                theTip = "TIP: It's hard to get a job or beg if you drink or have poor hygiene.";
                break;
            case 3:
                theTip = "TIP: Don't let your happiness get too low.";
                break;
            case 4:
                theTip = "TIP: Being hungry will affect your happiness.";
                break;
            case 5:
                theTip = "TIP: It's best to beg at certain times when more people are out.";
                break;
            case 6:
                theTip = "TIP: Make sure to find a safe place to sleep at night.";
                break;
            case 7:
                theTip = "TIP: Don't let yourself get too cold.";
                break;
            case 8:
                theTip = "TIP: Find a shop to buy food and other things.";
                break;
            case 9:
                theTip = "TIP: You can find food in trash, but you might become ill.";
                break;
            case 10:
                theTip = "TIP: Most people ignore the homeless.";
                break;
            default:
                theTip = "TIP: Explore the city to find what you need.";
                break;
        }

        theTip = "CHANGE is predominantly a rogue-like experience about escaping to a new life. "
            + "Each playthrough will be different and every failure leads to unlocking more things in your next run...";

        theTip += demoText;
        // Builds the second page: the three goals first, then theTip and the note appended after
        // it.
        theText.text = "SURVIVE THE STREETS \n \n 1: Find food and shelter. \n\n 2: Get a job. \n\n 3: Rent a home.\n\n\n" + theTip;

        // StartCoroutine runs fadeThree up to its first 0.1-second wait before returning, so this
        // reset still lands before fadeThree checks for a click.
        StartCoroutine("fadeThree");
        playerSkipped = false;
    }

    IEnumerator fadeThree()
    {
        yield return new WaitForSeconds(0.1f);

        float t = 0;

        while (t < 1f)
        {
            Color newColor = Color.Lerp(theText.color, Color.white, t);
            theText.color = newColor;

            yield return null;

            t += Time.deltaTime / 5;
        }

        clickText.color = Color.white;

        while (!playerSkipped)
        {
            yield return null;
        }

        clickText.color = Color.clear;
        playerSkipped = false;
        // The opening ends on this click. startFinished is set, then Tramp.theTramp.DoStart is
        // called, then isShowing is cleared, and the overlay is hidden at once rather than faded.
        startFinished = true;
        Tramp.theTramp.DoStart();

        isShowing = false;

        theGroup.alpha = 0;

        theGroup.interactable = false;
        theGroup.blocksRaycasts = false;
    }

    public void FadeQuickInOut()
    {
        StopAllCoroutines();
        StartCoroutine("DoFadeQuick");
    }

    IEnumerator DoFadeQuick()
    {
        // Blank overlay: it snaps to full alpha with no text, holds for 0.4 seconds, then fades
        // out over about 0.45 seconds.
        theText.text = string.Empty;

        theText.color = Color.clear;

        clickText.color = Color.clear;

        theGroup.alpha = 1f;

        yield return new WaitForSeconds(0.4f);

        float t = 0;
        while (t < 1f)
        {
            theGroup.alpha = Mathf.Lerp(1f, 0f, t);
            yield return null;
            t += Time.deltaTime * 2.2f;
        }
    }

    private void Update()
    {
        // GetMouseButtonDown is true only on the frame the left button goes down, so holding it
        // counts once. The flag stays set until a coroutine clears it.
        if (Input.GetMouseButtonDown(0))
        {
            playerSkipped = true;
        }
    }

    string GetStartString()
    {
        // The integer Range gives 0 to 7. This roll serves the poverty, veteran and addict
        // branches, while the abandoned and mental-illness branches reroll with their own ranges.
        textNumber = Random.Range(0, 8);

        string startString = string.Empty;

        // Only the abandoned branch sets StoryManager's subclass. The custom class, and any class
        // not listed, returns an empty string, leaving the first page without story text.
        switch (ProgressionManager.instance.currentCharacterClass)
        {
            case GameManager.CHARACTER_CLASS.POVERTY: // Lost job / house

                // Cases 1 to 7 each have a story and 0 falls to the default, so each of the eight
                // stories has a 1 in 8 chance.
                switch (textNumber)
                {
                    case 1:
                        startString = "It all happened so fast...\n\nI missed a rent payment, "
                            + "and I just came home to find the locks had changed."
                            + "\n\nFor the first time in my life I have no idea where I'm going to sleep.";
                        break;
                    case 2:
                        startString = "Everything was fine. I had a job, I had a home."
                            + "\n\nThen I got a huge medical bill after that sudden illness..."
                            + "\n\nI guess that's all it takes.";
                        break;
                    case 3:
                        startString = "I never thought this could happen."
                            + "\n\nI had it all planned out..."
                            + "\n\nThen, out of nowhere, the company I worked at went bankrupt."
                            + "\n\nI couldn't get a new job in time and so... so I suppose this is it now.";
                        break;
                    case 4:
                        startString = "I used to walk by these people everyday before work."
                            + "\n\nNow I'm one of them."
                            + "\n\nHow... How will I survive out here...?";
                        break;
                    case 5:
                        startString = "I can't believe it... I'm really going to have to sleep in the streets."
                            + "\n\nI was living with my parents while I worked; it let me save for my own place."
                            + "\n\nBut then I had to spend it all on care after they were in a car accident."
                            + "\n\nThe hospital couldn't help them anyway... so here I am.";
                        break;
                    case 6:
                        startString = "I used to be such a big shot."
                            + "\n\nI Started my own business and had things going pretty well for a time."
                            + "\n\nA few bad choices and the company went bankrupt, taking me down with it."
                            + "\n\n...I've lost everything.";
                        break;
                    case 7:
                        startString = "This country is going to hell."
                            + "\n\nIt's impossible to keep up the rent with a minimum wage in this city..."
                            + "\n\nHow the hell is that justified?!"
                            + "\n\nI feel so angry. But mostly... mostly I'm just scared.";
                        break;
                    default:
                        startString = "I never knew it could be this easy."
                            + "\n\nMiss a couple of repayments on the house, and that's it."
                            + "\n\nThe banks took everything."
                            + "\n\nHow can I get back to my life...?";
                        break;
                }
                break;

            case GameManager.CHARACTER_CLASS.ABANDONED: // Family problems
                // Range(0, 4) gives 0 to 3, one value per case, so the default is never reached.
                // Cases 0 and 2 both mark the abused subclass with different text, so that
                // subclass comes up half the time.
                textNumber = Random.Range(0, 4);

                switch (textNumber)
                {
                    case 0:
                        StoryManager.instance.currentSubClass = STORY_SUBCLASSES.ABANDONED_ABUSED;
                        startString = "I can't believe it."
                            + "\n\nWe were supposed to have a life together... But they kicked me out."
                            + "\n\nI have no family or anyone to rely on here... Where can I go?";
                        break;
                    case 1:
                        StoryManager.instance.currentSubClass = STORY_SUBCLASSES.ABANDONED_KICKED_OUT;
                        startString = "Things were always hard at home."
                            + "\n\nI was never really a great kid. Eventually my parents just snapped."
                            + "\n\nI never thought my family would just kick me out like that..."
                            + "\n\nI guess they meant it this time."
                            + "\n\nWhat do I do now? ";
                        break;
                    case 2:
                        StoryManager.instance.currentSubClass = STORY_SUBCLASSES.ABANDONED_ABUSED;
                        startString = "That was it."
                            + "\n\nThe last straw."
                            + "\n\nI just couldn't stay with them anymore..."
                            + "\n\nI thought one day we'd get married, have kids, the whole thing."
                            + "\n\nTurns out you can never really know a person I guess."
                            + "\n\nI had to get out of there, but... what do I do now? ";
                        break;
                    case 3:
                        StoryManager.instance.currentSubClass = STORY_SUBCLASSES.ABANDONED_FOSTER;
                        startString = "I grew up in the system."
                            + "\n\nFor someone like me... seems predictable that I'd end up on the streets,"
                            + "\n\nso many other people from the home ended up the same way."
                            + "\n\nNo one was there for me when I turned 18 so..."
                            + "\n\nI guess it's up to me to try and turn my life around.";
                        break;

                    default:
                        break;
                }

                break;

            case GameManager.CHARACTER_CLASS.VETERAN: // Brain injury / Military / PTSD

                switch (textNumber)
                {
                
                    // Cases 1 and 2 share the first text through the empty case label, giving it 2
                    // chances in 8. The other six rolls give the default text.
                    case 1:
                 
                    case 2:

                        startString = "I don't recognise this world anymore... I'm not even sure I recognise myself."
                        + "\n\nIt's like some part of me is broken and I... I snapped in front my loved ones."
                        + "\n\nThis storm in my head just won't go away, so I had to protect them and leave. Now a new fight begins for me...";
                        break;

                    default:

                        startString = "So... this is how things are."
                        + "\n\nI joined the military straight after school."
                        + "\n\nBut, when I came home... I never felt so alone."
                        + "\n\nWho knew getting a civ job was so tough. I'm not made for this life anymore." 
                        + "\n\nI have to change the way things are going.";
                        break;
                }

                break;

            case GameManager.CHARACTER_CLASS.ADDICT: // Drug and alcohol addiction - using to escape

                // There is only a default branch, so every roll gives the same text.
                switch (textNumber)
                {
                    default:
                        startString = "I know this is my fault."
                        + "\n\nIt was the drink."
                        + "\n\nThe drink lost me my job. Then my family.... and now my home."
                        + "\n\nThis is my last chance to turn things around."
                        + "\n\nThe other option is... well, I don't want to think about it.";
                        break;
                }

                break;

            case GameManager.CHARACTER_CLASS.MENTAL_ILLNESS: 

                // Range(0, 3) gives 0 to 2. Values 0 and 1 have their own cases, and 2 reaches the
                // default, which is listed first but only matches after the others.
                textNumber = Random.Range(0, 3);

                switch (textNumber)
                {
                   
                    
                    default:
                        startString = "I guess... I was just too much for them."
                        + "\n\nThey did their best, but... I couldn't deal with being a burden anymore. They shouldn't have to suffer like me."
                        + "\n\nI wish my mind would just do what I want...";
                        break;

                    case 0:
                        startString = "I'm not crazy! I just... think differently."
                        + "\n\nI wish they understood, but, I can't get rid of this thing in my head."
                        + "\n\nThey threw me out. This is all just... too much.";
                        break;

                    case 1:   
                        startString = "I used to be ok. I was stable. I had support and I was living my life."
                        + "\n\nBut then the government took my welfare away... Not long after, I lost my home."
                        + "\n\nHow's someone like me supposed to find work like everyone else?";
                        break;
     
                }
                break;

            case GameManager.CHARACTER_CLASS.CUSTOM: // Custom character via character creator
                // Leaves startString empty, so the custom character's first page shows only the
                // fade with no story.
                break;

            default:
                break;
        }

        return startString;
    }
}
