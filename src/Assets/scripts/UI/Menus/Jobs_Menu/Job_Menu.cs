/*
 * Runs the jobs panel. It picks or restores a job offer, computes the study requirement and
 * success chance shown to the player, and resolves applications on a later day. It also lets an
 * employed player start a shift, which advances the clock. Most state is held in static fields
 * (currentJob, applicationInProgress, applicationDay, jobQuit, isFired, jobSuccessChance) so it
 * outlives the panel being disabled, while the job type and five work-buff slots are saved in
 * PlayerPrefs. OnEnable is the entry point on each opening: it clears state after quitting or
 * firing, refreshes text through updateText, starts apply once the application day has passed, and
 * slides the panel in; leaveButton reverses this through movePanelsBack and shopFade.
 * CreateJobEvent, SetNonInterruptEventReward and JobEventResponse pick a random event for the
 * current job, fill currentJobEventReward and resolve yes/no choices, raising warnings through
 * CheckJobWarnings.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Audio;
using UnityEngine.UI;

/// <summary>
/// Start sets theJobsMenu to this instance, and OnEnable sets it when it is still empty. The
/// coroutines are started and stopped by string name, so renaming movePanels, movePanelsBack,
/// shopFade, apply or initWait needs the matching string calls changed too.
/// </summary>
public class JobsMenu : MonoBehaviour
{
    /// <summary>
    /// Start hours on the same scale as TimeManager.hours. applyButtonPressed accepts a first shift
    /// only when the hour lies between start hour minus one and start hour minus one plus the
    /// EMPLOYEE perk's extra hour. For the cafe (10) that is hour 9 without the perk and hours 9 to
    /// 10 with it. apply also uses these hours: a player hired at or after the start hour is marked
    /// as already worked for that day.
    /// </summary>
    public const int CAFE_STARTHOUR = 10;
    public const int CONSTRUCTION_STARTHOURS = 9;
    public const int SHOP_STARTHOUR = 10;
    public const int FAST_FOOD_STARTHOUR = 11;
    public const int STREET_CLEANER_STARTHOUR = 9;

    /// <summary>
    /// Shift lengths in hours. Starting a shift waits the clock forward by this much; for example,
    /// a cafe shift begun at 9 waits to 15. updateText also checks that the current hour plus this
    /// length does not pass 19.
    /// </summary>
    public const int CAFE_HOURS = 6;
    public const int CONSTRUCTION_HOURS = 5;
    public const int SHOP_HOURS = 5;
    public const int FAST_FOOD_HOURS = 4;
    public const int STREET_CLEANER_HOURS = 6;

    /// <summary>
    /// Hourly wages used here only for display. When employed, updateText multiplies them by a pay
    /// factor: 1.15 with PAY_RISE, plus 0.1 with WORKETHICS. For example, the cafe shows 3 × 1.25 =
    /// £3.75.
    /// </summary>
    public const float CAFE_CASHPERHOUR = 3f;
    public const float CONSTRUCT_CASHPERHOUR = 4.25f;
    public const float SHOP_CASHPERHOUR = 3.25f;
    public const float FAST_FOOD_CASHPERHOUR = 2.75f;
    public const float STREET_CLEANER_CASHPERHOUR = 2.25f;


    /// <summary>
    /// Study thresholds picked by updateText into currentRequiredStudy. BLAGGER cuts the threshold
    /// by 10% and truncates it, so the shop's 75 becomes (int)67.5 = 67. DAILYISSUE_STUDY_REQ and
    /// CONSTRUCTION_STUDY_REQ also serve as exclusive upper bounds for random study gains: 15–19
    /// after a shift and 70–89 on being hired.
    /// </summary>
    public const int DAILYISSUE_STUDY_REQ = 20;
    public const int CAFE_STUDY_REQ = 60;
    public const int CONSTRUCTION_STUDY_REQ = 90;
    public const int SHOP_STUDY_REQ = 75;
    public const int FAST_FOOD_STUDY_REQ = 50;
    public const int STREET_CLEANER_STUDY_REQ = 40;

    /// <summary>
    /// Set to true in OnEnable once past its early return, and cleared by OnDisable and shopFade.
    /// OnDisable re-pauses only while this is still true.
    /// </summary>
    public static bool isShowing;
    public GameObject applyButton;
    public GameObject quitButton;
    public RectTransform thePanel;
    public Text jobTitleText;
    public Text theDescriptionText;
    public Text successText;
    public Text studyText;
    /// <summary>
    /// Set when an unemployed player presses apply. The next OnEnable on a later day starts the
    /// apply coroutine, and apply clears this flag first thing.
    /// </summary>
    public static bool applicationInProgress;
    /// <summary>
    /// Set by quitting, or by OnEnable when isFired is found. The following block in OnEnable
    /// resets warnings and days worked and rolls a fresh offer.
    /// </summary>
    public static bool jobQuit;
    public static bool applicationSuccess;
    /// <summary>
    /// The first OnEnable, and any OnEnable within 3 seconds of level load, only sets this flag and
    /// returns, so the panel's set-up runs on later openings. Reset clears the flag again.
    /// </summary>
    public static bool firstShown;
    /// <summary>
    /// The GameManager dayCount at the moment of applying. The result is resolved only once
    /// dayCount is strictly greater, so an application made on day 5 resolves on day 6 or later.
    /// </summary>
    public static int applicationDay;
    /// <summary>
    /// Percentage compared against Random.Range(0, 100) in apply, so a value of 80 succeeds on 80
    /// of the 100 possible rolls. setupJob and updateText overwrite it before any roll.
    /// </summary>
    static public int jobSuccessChance = 80;
    public StudyBar theStudyBar;
    public Text quitButtonText;
    public Image theBackgroundRenderer;
    public AudioClip buttonClip, badClip;
    /// <summary>
    /// Study threshold for the current job after the BLAGGER cut. apply requires Tramp.study to be
    /// at least this, and updateText forces the chance to 0 below it.
    /// </summary>
    public static int currentRequiredStudy;
    AudioSource theAudio;
    public Camera theTreeCam;
    public static JobsMenu theJobsMenu;
    /// <summary>
    /// Set by CheckJobWarningsLateness when the player is fired. OnEnable consumes it by clearing
    /// the job, warnings and days worked.
    /// </summary>
    public static bool isFired;

    /// <summary>
    /// Five buff slots, where WORK_BUFFS.NOTHING marks an empty one. Start and CheckWorkBuffs index
    /// slots 0 to 4 directly, so the list must already hold at least five entries before Start
    /// runs.
    /// </summary>
    public List<WORK_BUFFS> currentWorkBuffs;
    /// <summary>
    /// The order matches the integers saved under "jobType". Start and setupJob map 0 to 5 in this
    /// order, and apply saves (int)currentJob. NONE has no saved mapping.
    /// </summary>
    public enum jobTypes { BIG_ISSUE, CONSTRUCTION, SHOP_ASSISTANT, CAFE, FAST_FOOD, STREET_CLEANER, NONE };
    public static jobTypes currentJob;
    /// <summary>
    /// Set by JobEventResponse for the SHOP_OVERTIME event: true on yes, false on no.
    /// </summary>
    public bool willWorkOvertime;
    public JOB_EVENT_TYPES currentJobEvent = JOB_EVENT_TYPES.SHOP_OVERTIME;
    /// <summary>
    /// Event text produced by SetEventText when CreateJobEvent runs.
    /// </summary>
    public string currentEventText = string.Empty;
    /// <summary>
    /// Counts presses of the quit button. QuitButtonPressed quits only on a press made while this
    /// is already above zero. leaveButton and applyButtonPressed reset it.
    /// </summary>
    int quitButtonCount = 0;
    bool flip = true;
    /// <summary>
    /// One reward object shared by all events. SetEventText and SetNonInterruptEventReward write
    /// only the fields each event needs, so any field an event leaves alone keeps the value from an
    /// earlier event.
    /// </summary>
    public JobEventReward currentJobEventReward = new JobEventReward();

    // Start is called before the first frame update
    void Start()
    {
        // Makes this the static instance other methods in this class rely on for the applyButton
        // and quitButton references.
        theJobsMenu = this;
        theAudio = GetComponent<AudioSource>();
        // Delays setupJob and updateText by half a second, which gives other components time to
        // initialise before they are read.
        StartCoroutine("initWait");
        // -1 means no saved job. The default branch then leaves currentJob and Tramp.hasJob as
        // they are, and setupJob later rolls an offer.
        int thisJob = PlayerPrefs.GetInt("jobType", -1);
        switch (thisJob)
        {
            case 0:
                currentJob = jobTypes.BIG_ISSUE;
                Tramp.hasJob = true;
                break;
            case 1:
                currentJob = jobTypes.CONSTRUCTION;
                Tramp.hasJob = true;
                break;
            case 2:
                currentJob = jobTypes.SHOP_ASSISTANT;
                Tramp.hasJob = true;
                break;
            case 3:
                currentJob = jobTypes.CAFE;
                Tramp.hasJob = true;
                break;
            case 4:
                currentJob = jobTypes.FAST_FOOD;
                Tramp.hasJob = true;
                break;
            case 5:
                currentJob = jobTypes.STREET_CLEANER;
                Tramp.hasJob = true;
                break;
            default:
                break;
        }
        // Restores the buff slots. A missing key reads as 0 and is cast to whichever WORK_BUFFS
        // value has that number.
        currentWorkBuffs[0] = (WORK_BUFFS)PlayerPrefs.GetInt("WORKBUFF1");
        currentWorkBuffs[1] = (WORK_BUFFS)PlayerPrefs.GetInt("WORKBUFF2");
        currentWorkBuffs[2] = (WORK_BUFFS)PlayerPrefs.GetInt("WORKBUFF3");
        currentWorkBuffs[3] = (WORK_BUFFS)PlayerPrefs.GetInt("WORKBUFF4");
        currentWorkBuffs[4] = (WORK_BUFFS)PlayerPrefs.GetInt("WORKBUFF5");
    }
    /// <summary>
    /// Clears the static application and firing state. jobSuccessChance drops to 0 rather than its
    /// initial 80 until the next setupJob or updateText recomputes it. currentJob is not touched.
    /// </summary>
    public static void Reset()
    {
        firstShown = false;
        applicationDay = 0;
        jobSuccessChance = 0;
        applicationSuccess = false;
        applicationInProgress = false;
        jobQuit = false;
        isFired = false;
    }
    IEnumerator initWait()
    {
        yield return new WaitForSeconds(0.5f);
        setupJob();
        updateText();
    }
    /// <summary>
    /// Runs on each opening of the panel. The order matters: the isFired handling sets jobQuit, and
    /// the jobQuit block that follows then rolls a new offer.
    /// </summary>
    private void OnEnable()
    {
        // Keeps the static instance usable if the panel is enabled before Start has run.
        if (!theJobsMenu)
        {
            theJobsMenu = this;
        }
        // Skips all set-up for the activation that happens during scene load, so the panel does
        // not unpause the game or slide in at startup.
        if (Time.timeSinceLevelLoad < 3f || !firstShown)
        {
            firstShown = true;
            return;
        }
        // TogglePauseOff here is balanced by TogglePauseOn in leaveButton or OnDisable when the
        // panel closes.
        GameManager.theGameManager.TogglePauseOff();
        MusicManager.theMusicManager.FadeAmbienceOut();

        // A firing from CheckJobWarningsLateness takes effect on the next opening. Setting jobQuit
        // hands over to the block below, which picks a new offer.
        if (isFired)
        {
            GameManager.theGameManager.workWarningsRecieved = 0;
            applicationDay = 0;
            applicationInProgress = false;
            jobQuit = true;
            Tramp.hasJob = false;
            isFired = false;
            GameManager.theGameManager.daysWorked = 0;
        }
        theStudyBar.SetScale();

        isShowing = true;
        // Cancels any movePanelsBack, shopFade, initWait or earlier movePanels still running from
        // a previous open or close, so they do not fight the slide-in started at the end of this
        // method.
        StopAllCoroutines();

        if (jobQuit)
        {
            jobQuit = false;
            GameManager.theGameManager.workWarningsRecieved = 0;
            GameManager.theGameManager.daysWorked = 0;
            // Tramp.hasJob is false on this path, so setupJob ignores the saved job and rolls a
            // random new offer.
            setupJob();
        }

        // Clears the buffs in memory only. The saved WORKBUFF keys change the next time
        // CheckWorkBuffs saves them.
        if (!Tramp.hasJob)
        {
            for (int i = 0; i < currentWorkBuffs.Count; i++)
            {
                currentWorkBuffs[i] = WORK_BUFFS.NOTHING;
            }
        }

        // Refreshes the text before apply can start, so the description shows the current state
        // until apply replaces it.
        updateText();
        // Strictly greater, so an application is never resolved on the day it was made.
        if (applicationInProgress && GameManager.theGameManager.dayCount > applicationDay)
        {
            StartCoroutine("apply");
        }

        // Opening the jobs panel ends any paper selling in progress.
        if (Tramp.theTramp.isSellingPapers)
        {
            Tramp.theTramp.stopSellingPapers();
        }
        StartCoroutine("movePanels");
    }

    /// <summary>
    /// Rolls at most one new buff into the first empty slot, then saves all five slots. Candidates
    /// depend on the Tramp's hygiene, happiness and crime level and on days worked. Buffs already
    /// held are excluded, and DISLIKED and TRUSTED each block the other.
    /// </summary>
    public void CheckWorkBuffs()
    {
        // 0–99, raised to 25–124 with HARD_WORKER. It must beat 50, or 44 with BLAGGER (50 − 0.12
        // × 50). That gives 49 winning rolls in 100 without perks, 74 with HARD_WORKER and 55 with
        // BLAGGER.
        int theRand = Random.Range(0, 100);
        if (GameManager.theGameManager.HasPerk(GameManager.thePerks.HARD_WORKER))
        {
            theRand += 25;
        }
        List<WORK_BUFFS> theChoices = new List<WORK_BUFFS>();
        float bonus = 0f;
        if (GameManager.theGameManager.HasPerk(GameManager.thePerks.BLAGGER))
        {
            bonus = 0.12f;
        }
        // BLAGGER also adds a 12% chance per check to offer DISLIKED or SORE_BACK even when the
        // stats do not call for it.
        if ((Tramp.theTramp.hygiene < 28f && Tramp.theTramp.happiness < 58f) || Random.value < bonus)
        {
            if (!currentWorkBuffs.Contains(WORK_BUFFS.DISLIKED) && !currentWorkBuffs.Contains(WORK_BUFFS.TRUSTED))
            {
                theChoices.Add(WORK_BUFFS.DISLIKED);
            }
        }

        if (Tramp.theTramp.happiness < 58f || Random.value < bonus)
        {
            if (!currentWorkBuffs.Contains(WORK_BUFFS.SORE_BACK))
            {
                theChoices.Add(WORK_BUFFS.SORE_BACK);
            }
        }
        if (Tramp.theTramp.crimeLevel > 20f)
        {
            if (!currentWorkBuffs.Contains(WORK_BUFFS.BEING_WATCHED))
            {
                theChoices.Add(WORK_BUFFS.BEING_WATCHED);
            }
        }
        // The positive buffs need good stats and more than one day worked, and they are withheld
        // while BEING_WATCHED is held.
        if (Tramp.theTramp.happiness > 60f && Tramp.theTramp.hygiene > 30f && GameManager.theGameManager.daysWorked > 1)
        {
            if (!currentWorkBuffs.Contains(WORK_BUFFS.BEING_WATCHED))
            {
                if (!currentWorkBuffs.Contains(WORK_BUFFS.PAY_RISE))
                {
                    theChoices.Add(WORK_BUFFS.PAY_RISE);
                }
                if (!currentWorkBuffs.Contains(WORK_BUFFS.TRUSTED) && !currentWorkBuffs.Contains(WORK_BUFFS.DISLIKED))
                {
                    theChoices.Add(WORK_BUFFS.TRUSTED);
                }
                if (!currentWorkBuffs.Contains(WORK_BUFFS.PUNCTUAL))
                {
                    theChoices.Add(WORK_BUFFS.PUNCTUAL);
                }
            }
        }

        // Drops any candidate the player already holds before the pick.
        foreach (WORK_BUFFS wb in currentWorkBuffs)
        {
            if (theChoices.Contains(wb))
            {
                theChoices.Remove(wb);
            }
        }

        // With no empty slot, or no candidates, nothing changes, but the slots are still saved
        // below.
        if (theRand > 50f - (bonus * 50f) && theChoices.Count > 0)
        {
            for (int i = 0; i < currentWorkBuffs.Count; i++)
            {
                if (currentWorkBuffs[i] == WORK_BUFFS.NOTHING)
                {
                    // Picks one candidate with equal odds, puts it in the first empty slot and
                    // announces it. The break stops the loop after that slot, so one call adds at
                    // most one buff.
                    int theChoice = Random.Range(0, theChoices.Count);
                    currentWorkBuffs[i] = theChoices[theChoice];
                    switch (theChoices[theChoice])
                    {
                        case WORK_BUFFS.BEING_WATCHED:
                            Popup.thePopup.ShowPopup(Popup.POPUP_TYPES.WORKBUFF_BEING_WATCHED, string.Empty);
                            break;
                        case WORK_BUFFS.DISLIKED:
                            Popup.thePopup.ShowPopup(Popup.POPUP_TYPES.WORKBUFF_DISLIKED, string.Empty);
                            break;
                        case WORK_BUFFS.PAY_RISE:
                            Popup.thePopup.ShowPopup(Popup.POPUP_TYPES.WORKBUFF_PAYRISE, string.Empty);
                            break;
                        case WORK_BUFFS.PUNCTUAL:
                            Popup.thePopup.ShowPopup(Popup.POPUP_TYPES.WORKBUFF_PUNCTUAL, string.Empty);
                            break;
                        case WORK_BUFFS.SORE_BACK:
                            Popup.thePopup.ShowPopup(Popup.POPUP_TYPES.WORKBUFF_SORE_BACK, string.Empty);
                            break;
                        case WORK_BUFFS.TRUSTED:
                            Popup.thePopup.ShowPopup(Popup.POPUP_TYPES.WORKBUFF_TRUSTED, string.Empty);
                            break;
                        default:
                            break;
                    }
                    PauseMenu.instance.ShowJobNewIcon();
                    break;
                }
            }
        }
        // Saves every slot on each call, including slots OnEnable cleared when the player had no
        // job.
        PlayerPrefs.SetInt("WORKBUFF1", (int)currentWorkBuffs[0]);
        PlayerPrefs.SetInt("WORKBUFF2", (int)currentWorkBuffs[1]);
        PlayerPrefs.SetInt("WORKBUFF3", (int)currentWorkBuffs[2]);
        PlayerPrefs.SetInt("WORKBUFF4", (int)currentWorkBuffs[3]);
        PlayerPrefs.SetInt("WORKBUFF5", (int)currentWorkBuffs[4]);
        PlayerPrefs.Save();
    }
    /// <summary>
    /// Pauses the game again when the panel is disabled while showing. shopFade clears isShowing
    /// before it deactivates the parent, so closing through leaveButton does not pause twice.
    /// </summary>
    private void OnDisable()
    {
        if (!isShowing)
        {
            return;
        }
        GameManager.theGameManager.TogglePauseOn();
        isShowing = false;
    }
    /// <summary>
    /// Two-press confirmation. The counter is incremented only after the check, so the first press
    /// just relabels the button and the second press quits.
    /// </summary>
    public void QuitButtonPressed()
    {
        if (Popup.isShowing)
        {
            return;
        }
        MusicManager.theMusicManager.Click();

        quitButtonText.text = "REALLY QUIT?";

        if (quitButtonCount > 0)
        {
            quitButtonCount = 0;
            GameManager.theGameManager.TogglePauseOn();
            // Removing the key makes the next Start and setupJob read -1 and treat the player as
            // having no saved job.
            PlayerPrefs.DeleteKey("jobType");
            applicationInProgress = false;
            jobQuit = true;
            Tramp.hasJob = false;
            // Saves before leaving, with hasJob already false, so the quit is recorded.
            GameManager.theGameManager.saveGame();
            leaveButton();
        }
        quitButtonCount++;

    }
    /// <summary>
    /// Closes the panel: it pauses the game, restores the quit label, then starts the slide-out and
    /// fade together. shopFade finally deactivates the parent object.
    /// </summary>
    public void leaveButton()
    {
        if (Popup.isShowing)
        {
            return;
        }
        MusicManager.theMusicManager.Click();
        MusicManager.theMusicManager.FadeAmbienceIn();

        GameManager.theGameManager.TogglePauseOn();
        quitButtonCount = 0;
        quitButtonText.text = "QUIT";
        // This also ends apply if it is still waiting between its steps, so a result it has not
        // yet reached is not applied.
        StopAllCoroutines();
        Tramp.theTramp.DoZoom(false);
        StartCoroutine("movePanelsBack");
        StartCoroutine("shopFade");
    }
    /// <summary>
    /// Applies for the offered job when unemployed. When employed, it starts a shift if none was
    /// worked today, or a second one with the PUNCTUAL buff. theExtra widens the late side of each
    /// first-shift window by an hour with the EMPLOYEE perk.
    /// </summary>
    public void applyButtonPressed()
    {
        if (Popup.isShowing)
        {
            return;
        }
        quitButtonCount = 0;
        MusicManager.theMusicManager.Click();
        int theExtra = 0;

        if (GameManager.theGameManager.HasPerk(GameManager.thePerks.EMPLOYEE))
        {
            theExtra++;
        }
        if (!Tramp.hasJob)
        {
            // Only records the application. The result is rolled by apply on a later day, when
            // OnEnable finds dayCount above applicationDay.
            applicationInProgress = true;
            applicationDay = GameManager.theGameManager.dayCount;
            updateText();
            MusicManager.theMusicManager.Click();
        }
        else if (!Tramp.hasWorkedToday || currentWorkBuffs.Contains(WORK_BUFFS.PUNCTUAL))
        {
            switch (currentJob)
            {
                // The paper job buys one paper per press for £0.50 and does not set
                // hasWorkedToday, so papers can be bought repeatedly while cash lasts.
                case (jobTypes.BIG_ISSUE):

                    if (Tramp.cashAmount < 0.5f)
                    {
                        MusicManager.theMusicManager.DoSFX(badClip);
                    }
                    else
                    {
                        MusicManager.theMusicManager.Click();
                        Tramp.theTramp.giveCash(-0.5f);
                        Tramp.dailyIssueCount++;
                        InventoryManager.instance.AddItemToInventory(ITEM_TYPES.PAPERS, 1);
                    }
                    break;
                case (jobTypes.SHOP_ASSISTANT):
                    // Drunk players are refused unless they have MASKING_MASTER. This same check
                    // guards every shift job.
                    if (!Tramp.theTramp.isDrunk || MaladyManager.instance.HasMalady(MaladyTypes.MASKING_MASTER))
                    {

                        // A second PUNCTUAL shift is allowed until a cutoff hour. For every job
                        // the cutoff plus the shift length is 20, so a shop shift started at 14
                        // ends at 19.
                        if (currentWorkBuffs.Contains(WORK_BUFFS.PUNCTUAL) && Tramp.hasWorkedToday)
                        {

                            if (TimeManager.hours >= 15)
                            {
                                return;
                            }
                        }
                        else
                        {
                            // First-shift window. Hours above start minus one plus theExtra return
                            // silently, and hours below start minus one show the too-early
                            // message. For the shop (10) that means hour 9, or 9 to 10 with
                            // EMPLOYEE.
                            if (TimeManager.hours > SHOP_STARTHOUR - 1 + theExtra)
                            {
                                return;
                            }
                            else if (TimeManager.hours < SHOP_STARTHOUR - 1)
                            {
                                theDescriptionText.text = "It's too early for your shift, you can only be up to an hour early...";
                                return;
                            }
                        }
                        GameManager.theGameManager.daysWorked++;
                        MusicManager.theMusicManager.Click();
                        Tramp.hasWorkedToday = true;
                        // The target hour is the sum cast to int, so any fraction of the current
                        // hour is truncated.
                        TimeManager.theTimeManager.WaitToHour((int)(TimeManager.hours + SHOP_HOURS));
                        Tramp.theTramp.SetWarmed();
                        Popup.thePopup.ShowPopup(Popup.POPUP_TYPES.JOB, string.Empty);
                    }
                    else
                    {
                        theDescriptionText.text = "What? You can't work if you're drunk...";
                    }
                    break;
                case (jobTypes.CAFE):
                    if (!Tramp.theTramp.isDrunk || MaladyManager.instance.HasMalady(MaladyTypes.MASKING_MASTER))
                    {
                        if (currentWorkBuffs.Contains(WORK_BUFFS.PUNCTUAL) && Tramp.hasWorkedToday)
                        {

                            if (TimeManager.hours >= 14)
                            {
                                return;
                            }
                        }
                        else
                        {
                            if (TimeManager.hours > CAFE_STARTHOUR - 1 + theExtra)
                            {
                                return;
                            }
                            else if (TimeManager.hours < CAFE_STARTHOUR - 1)
                            {
                                theDescriptionText.text = "It's too early for your shift, you can only be up to an hour early...";
                                return;
                            }
                        }
                        GameManager.theGameManager.daysWorked++;
                        Tramp.theTramp.SetWarmed();
                        MusicManager.theMusicManager.Click();
                        Tramp.hasWorkedToday = true;
                        TimeManager.theTimeManager.WaitToHour((int)(TimeManager.hours + CAFE_HOURS));
                        Popup.thePopup.ShowPopup(Popup.POPUP_TYPES.JOB, string.Empty);
                    }
                    else
                    {
                        theDescriptionText.text = "What? You can't work if you're drunk...";
                    }

                    break;
                case (jobTypes.FAST_FOOD):
                    if (!Tramp.theTramp.isDrunk || MaladyManager.instance.HasMalady(MaladyTypes.MASKING_MASTER))
                    {
                        if (currentWorkBuffs.Contains(WORK_BUFFS.PUNCTUAL) && Tramp.hasWorkedToday)
                        {

                            if (TimeManager.hours >= 16)
                            {
                                return;
                            }
                        }
                        else
                        {
                            if (TimeManager.hours > FAST_FOOD_STARTHOUR - 1 + theExtra)
                            {
                                return;
                            }
                            else if (TimeManager.hours < FAST_FOOD_STARTHOUR - 1)
                            {
                                theDescriptionText.text = "It's too early for your shift, you can only be up to an hour early...";
                                return;
                            }
                        }
                        GameManager.theGameManager.daysWorked++;
                        Tramp.theTramp.SetWarmed();
                        MusicManager.theMusicManager.Click();
                        Tramp.hasWorkedToday = true;
                        TimeManager.theTimeManager.WaitToHour((int)(TimeManager.hours + FAST_FOOD_HOURS));
                        Popup.thePopup.ShowPopup(Popup.POPUP_TYPES.JOB, string.Empty);
                    }
                    else
                    {
                        theDescriptionText.text = "What? You can't work if you're drunk...";
                    }
                    break;
                case (jobTypes.STREET_CLEANER):
                    if (!Tramp.theTramp.isDrunk || MaladyManager.instance.HasMalady(MaladyTypes.MASKING_MASTER))
                    {
                        if (currentWorkBuffs.Contains(WORK_BUFFS.PUNCTUAL) && Tramp.hasWorkedToday)
                        {

                            if (TimeManager.hours >= 14)
                            {
                                return;
                            }
                        }
                        else
                        {
                            if (TimeManager.hours > STREET_CLEANER_STARTHOUR - 1 + theExtra)
                            {
                                return;
                            }
                            else if (TimeManager.hours < STREET_CLEANER_STARTHOUR - 1)
                            {
                                theDescriptionText.text = "It's too early for your shift, you can only be up to an hour early...";
                                return;
                            }
                        }
                        GameManager.theGameManager.daysWorked++;
                        MusicManager.theMusicManager.Click();
                        Tramp.hasWorkedToday = true;
                        TimeManager.theTimeManager.WaitToHour((int)(TimeManager.hours + STREET_CLEANER_HOURS));
                        Popup.thePopup.ShowPopup(Popup.POPUP_TYPES.JOB, string.Empty);
                    }
                    else
                    {
                        theDescriptionText.text = "What? You can't work if you're drunk...";
                    }

                    break;
                case (jobTypes.CONSTRUCTION):
                    if (!Tramp.theTramp.isDrunk || MaladyManager.instance.HasMalady(MaladyTypes.MASKING_MASTER))
                    {
                        if (currentWorkBuffs.Contains(WORK_BUFFS.PUNCTUAL) && Tramp.hasWorkedToday)
                        {

                            if (TimeManager.hours >= 15)
                            {
                                return;
                            }
                        }
                        else
                        {
                            if (TimeManager.hours > CONSTRUCTION_STARTHOURS - 1 + theExtra)
                            {
                                return;
                            }
                            else if (TimeManager.hours < CONSTRUCTION_STARTHOURS - 1)
                            {
                                theDescriptionText.text = "It's too early for your shift, you can only be up to an hour early...";
                                return;
                            }
                        }
                        // The construction and street cleaner branches do not call SetWarmed,
                        // unlike the shop, cafe and fast food branches.
                        GameManager.theGameManager.daysWorked++;

                        MusicManager.theMusicManager.Click();
                        TimeManager.theTimeManager.WaitToHour((int)(TimeManager.hours + CONSTRUCTION_HOURS));
                        Popup.thePopup.ShowPopup(Popup.POPUP_TYPES.JOB, string.Empty);
                        Tramp.hasWorkedToday = true;
                    }
                    else
                    {
                        theDescriptionText.text = "What? You can't work if you're drunk...";
                    }
                    break;
            }
            // Reached whenever the switch ends in break, including the drunk and not-enough-cash
            // branches. The time-window branches return before this point. The paper job gives 0
            // or 1 study; the others give 15–19.
            if (currentJob == jobTypes.BIG_ISSUE)
            {
                PerkManager.instance.IncreaseWorkStudy(Random.Range(0, 2));
            }
            else
            {
                PerkManager.instance.IncreaseWorkStudy(Random.Range(15, DAILYISSUE_STUDY_REQ));
            }

        }
    }
    /// <summary>
    /// Resolves an application over timed steps. The roll needs both a random win against
    /// jobSuccessChance and enough study. A success marks the job as held and saves it; a decline
    /// rolls a new offer.
    /// </summary>
    IEnumerator apply()
    {
        // Cleared at once, so reopening the panel during the waits does not start a second
        // resolution.
        applicationInProgress = false;
        theDescriptionText.text = "Your application was...";
        applyButton.gameObject.SetActive(false);
        successText.enabled = false;
        studyText.enabled = false;
        // The boost is used up here. Its +10 is already part of the jobSuccessChance that
        // updateText last computed, which is the value rolled against below.
        if (GameManager.theGameManager.usingJobSuccessBoost)
        {
            GameManager.theGameManager.usingJobSuccessBoost = false;
        }
        yield return new WaitForSeconds(2f);
        if (Random.Range(0, 100) < jobSuccessChance && Tramp.theTramp.study >= currentRequiredStudy)
        {
            PauseMenu.instance.ShowJobNewIcon();
            theDescriptionText.text = "Your application was... Successful!";
            jobQuit = false;
            // 9999 stays for BIG_ISSUE. Since no hour reaches it, a player hired for the paper job
            // can still use it that day.
            int jobHours = 9999;
            switch (currentJob)
            {
                case jobTypes.CAFE:
                    jobHours = CAFE_STARTHOUR;
                    break;
                case jobTypes.CONSTRUCTION:
                    jobHours = CONSTRUCTION_STARTHOURS;
                    break;
                case jobTypes.FAST_FOOD:
                    jobHours = FAST_FOOD_STARTHOUR;
                    break;
                case jobTypes.SHOP_ASSISTANT:
                    jobHours = SHOP_STARTHOUR;
                    break;
                case jobTypes.STREET_CLEANER:
                    jobHours = STREET_CLEANER_STARTHOUR;
                    break;
                default:
                    break;
            }
            // Hired at or after the job's start hour, for example at 11 for the cafe (10), the
            // player cannot start a shift until the next day.
            if (TimeManager.hours >= jobHours)
            {
                Tramp.hasWorkedToday = true;
            }
            Tramp.theTramp.changeHappiness(8);
            GameManager.theGameManager.applicationsMade++;

            // The hiring bonus is 70–89 study, since the int overload excludes the upper bound of
            // 90.
            PerkManager.instance.IncreaseWorkStudy(Random.Range(70, CONSTRUCTION_STUDY_REQ));
            SteamContoller.instance.AddAchievement(SteamContoller.ACHIEVEMENTS.GETAJOB);
            yield return new WaitForSeconds(2f);
            // The job is granted only after the second wait, then saved as its enum number, and
            // updateText switches to the employed view.
            Tramp.hasJob = true;
            PlayerPrefs.SetInt("jobType", (int)currentJob);
            PlayerPrefs.Save();
            updateText();
        }
        else
        {
            theDescriptionText.text = "Your application was... Declined. Better luck next time";
            Tramp.theTramp.changeHappiness(-1);
            yield return new WaitForSeconds(2f);
            GameManager.theGameManager.applicationsMade++;

            // applicationsMade is also raised on success. Once a decline brings it above 1, the
            // player gets 7–11 study and both counters reset.
            if (GameManager.theGameManager.applicationsMade > 1)
            {
                PerkManager.instance.IncreaseWorkStudy(Random.Range(7, 12));
                GameManager.theGameManager.totalStudyCount = 0;
                GameManager.theGameManager.applicationsMade = 0;
            }
            // hasJob is still false here, so setupJob rolls a different random offer for the next
            // application.
            setupJob();
        }
    }
    /// <summary>
    /// Recomputes currentRequiredStudy and jobSuccessChance, then fills the title, description and
    /// buttons for exactly one state, checked in this order: application pending, depression, able
    /// to work, too late, or unemployed. The drunk override and the study and success labels are
    /// applied after that.
    /// </summary>
    public void updateText()
    {
        switch (currentJob)
        {
            case jobTypes.BIG_ISSUE:
                currentRequiredStudy = DAILYISSUE_STUDY_REQ;
                break;
            case jobTypes.SHOP_ASSISTANT:
                currentRequiredStudy = SHOP_STUDY_REQ;
                break;
            case jobTypes.CAFE:
                currentRequiredStudy = CAFE_STUDY_REQ;
                break;
            case jobTypes.CONSTRUCTION:
                currentRequiredStudy = CONSTRUCTION_STUDY_REQ;
                break;
            case jobTypes.FAST_FOOD:
                currentRequiredStudy = FAST_FOOD_STUDY_REQ;
                break;
            case jobTypes.STREET_CLEANER:
                currentRequiredStudy = STREET_CLEANER_STUDY_REQ;
                break;
        }
        if (GameManager.theGameManager.HasPerk(GameManager.thePerks.BLAGGER))
        {
            currentRequiredStudy = (int)(currentRequiredStudy * 0.9f);
        }

        // Worked example: hygiene 50, happiness 50 and crime 20 give 12 − 3 = 9. Study 45 adds 5
        // for 14, and a tie in the inventory adds 8 for 22.
        jobSuccessChance = (int)((Tramp.theTramp.hygiene + Tramp.theTramp.happiness) * 0.12f);
        jobSuccessChance -= (int)((Tramp.theTramp.crimeLevel) * 0.15f);

        if (GameManager.theGameManager.HasPerk(GameManager.thePerks.CONFIDENCE))
        {
            if (Tramp.theTramp.happiness < 70f)
            {
                jobSuccessChance += 5;
            }
        }
        // This floor of 5 is applied before the perk, study and item bonuses and the malady
        // penalties. The floor of 0 below applies to the final sum.
        if (jobSuccessChance < 5)
        {
            jobSuccessChance = 5;
        }
        if (GameManager.theGameManager.HasPerk(GameManager.thePerks.EXPERIENCED))
        {
            jobSuccessChance += 5;
        }
        if (GameManager.theGameManager.HasPerk(GameManager.thePerks.PRO))
        {
            if (GameManager.theGameManager.hasStudiedToday)
            {
                jobSuccessChance += 7;
            }
        }
        jobSuccessChance += (int)(Tramp.theTramp.study / 9f);

        int invcount = InventoryManager.instance.GetItemCount(ITEM_TYPES.TIE);
        if (invcount > 0)
        {
            jobSuccessChance += 8;
        }
        if (GameManager.theGameManager.hasResidency)
        {
            jobSuccessChance += 6;
        }
        if (GameManager.theGameManager.usingJobSuccessBoost)
        {
            jobSuccessChance += 10;
        }
        if (Tramp.hasNewClothes)
        {
            jobSuccessChance += 6;
        }
        if (MaladyManager.instance.HasMalady(MaladyTypes.INSTITUTIONALISED))
        {
            jobSuccessChance -= 10;
        }
        if (MaladyManager.instance.HasMalady(MaladyTypes.AUTISM))
        {
            jobSuccessChance -= 10;
        }
        if (jobSuccessChance < 0)
        {
            jobSuccessChance = 0;
        }
        // Short on study means zero chance, matching the study check in apply.
        if (Tramp.theTramp.study < currentRequiredStudy)
        {
            jobSuccessChance = 0;
        }
        // Hidden first. Only the branches that allow an action turn the button back on.
        applyButton.SetActive(false);
        float pay = 1f;

        if(currentWorkBuffs.Contains(WORK_BUFFS.PAY_RISE))
        {
            pay = 1.15f;
        }
        if (GameManager.theGameManager.HasPerk(GameManager.thePerks.WORKETHICS))
        {
            pay += 0.1f;
        }

        // BIG_ISSUE keeps this default, so the paper job counts as 4 hours in the hasTime check.
        int jobTime = FAST_FOOD_HOURS;
        switch (currentJob)
        {
            case jobTypes.CAFE:
                jobTime = CAFE_HOURS;
                break;
            case jobTypes.CONSTRUCTION:
                jobTime = CONSTRUCTION_HOURS;
                break;
            case jobTypes.FAST_FOOD:
                jobTime = FAST_FOOD_HOURS;
                break;
            case jobTypes.SHOP_ASSISTANT:
                jobTime = SHOP_HOURS;
                break;
            case jobTypes.STREET_CLEANER:
                jobTime = STREET_CLEANER_HOURS;
                break;
        }

        bool hasTime = true;

        // The shift must end by 19. A cafe shift checked at 14 gives 20, so hasTime is false.
        if (TimeManager.hours + jobTime > 19f)
        {
            hasTime = false;
        }

        // && binds tighter than ||, so hasTime only limits the PUNCTUAL second shift. A first
        // shift is offered whenever hasWorkedToday is false.
        if (applicationInProgress)
        {
            theDescriptionText.text = "Your last application is in progress\n\nCome back tomorrow";
        }
        else if (MaladyManager.instance.HasMalady(MaladyTypes.DEPRESSION) && Tramp.theTramp.happiness <= 40f)
        {
            theDescriptionText.text = "DEPRESSION: You don't have the will for jobs today";
            applyButton.SetActive(false);
        }
        else if (Tramp.hasJob && (!Tramp.hasWorkedToday || currentWorkBuffs.Contains(WORK_BUFFS.PUNCTUAL) && hasTime))
        {
            int theExtra = 0;
            if (GameManager.theGameManager.HasPerk(GameManager.thePerks.EMPLOYEE))
            {
                theExtra++;
            }
            // PM is chosen from 12 on and the hour is not converted. The latest arrival hour here
            // is fast food with EMPLOYEE, 11 + 1, which shows as 12PM.
            string meridiem = "AM";
            applyButton.SetActive(true);
            switch (currentJob)
            {

                case jobTypes.BIG_ISSUE:
                    jobTitleText.text = "THE DAILY ISSUE";
                    // WORKETHICS changes the stated sale price to £1.75.
                    if (GameManager.theGameManager.HasPerk(GameManager.thePerks.WORKETHICS))
                    {
                        theDescriptionText.text = "Buy and sell papers to people\n\nSpend £0.50 for each paper, then sell them for £1.75. You must sell all copies by the end of the day";
                    }
                    else
                    {
                        theDescriptionText.text = "Buy and sell papers to people\n\nSpend £0.50 for each paper, then sell them for £1.50. You must sell all copies by the end of the day";
                    }
                    applyButton.GetComponentInChildren<Text>().text = "BUY PAPER £0.50";
                    break;
                case jobTypes.CAFE:
                    if (CAFE_STARTHOUR + theExtra >= 12)
                    {
                        meridiem = "PM";
                    }
                    jobTitleText.text = "CAFE ASSISTANT";
                    theDescriptionText.text = "Cleaning dishes and washing tables\n\n£" + (CAFE_CASHPERHOUR * pay).ToString("F2") + " per hour\n\nArrive by " + (CAFE_STARTHOUR + theExtra) + meridiem;
                    applyButton.GetComponentInChildren<Text>().text = "GO TO WORK";
                    break;
                case jobTypes.SHOP_ASSISTANT:
                    if (SHOP_STARTHOUR + theExtra >= 12)
                    {
                        meridiem = "PM";
                    }
                    jobTitleText.text = "SHOP ASSISTANT";
                    theDescriptionText.text = "Stacking shelves and serving customers\n\n£" + (SHOP_CASHPERHOUR * pay).ToString("F2") + " per hour\n\nArrive by " + (SHOP_STARTHOUR + theExtra) + meridiem;
                    applyButton.GetComponentInChildren<Text>().text = "GO TO WORK";
                    break;
                case jobTypes.CONSTRUCTION:
                    if (CONSTRUCTION_STARTHOURS + theExtra >= 12)
                    {
                        meridiem = "PM";
                    }
                    jobTitleText.text = "CONSTRUCTION & LABOUR";
                    theDescriptionText.text = "Digging, carrying heavy loads and hard labour\n\n£" + (CONSTRUCT_CASHPERHOUR * pay).ToString("F2") + " per hour\n\nArrive by " + (CONSTRUCTION_STARTHOURS + theExtra) + meridiem;
                    applyButton.GetComponentInChildren<Text>().text = "GO TO WORK";
                    break;
                case jobTypes.FAST_FOOD:
                    if (FAST_FOOD_STARTHOUR + theExtra >= 12)
                    {
                        meridiem = "PM";
                    }
                    jobTitleText.text = "FAST FOOD SERVER";
                    theDescriptionText.text = "Flipping burgers and serving customers\n\n£" + (FAST_FOOD_CASHPERHOUR * pay).ToString("F2") + " per hour\n\nArrive by " + (FAST_FOOD_STARTHOUR + theExtra) + meridiem;
                    applyButton.GetComponentInChildren<Text>().text = "GO TO WORK";
                    break;
                case jobTypes.STREET_CLEANER:
                    if (STREET_CLEANER_STARTHOUR + theExtra >= 12)
                    {
                        meridiem = "PM";
                    }
                    jobTitleText.text = "CLEANER";
                    theDescriptionText.text = "Mop floors, remove trash and scrub toilets\n\n£" + (STREET_CLEANER_CASHPERHOUR * pay).ToString("F2") + " per hour\n\nArrive by " + (STREET_CLEANER_STARTHOUR + theExtra) + meridiem;
                    applyButton.GetComponentInChildren<Text>().text = "GO TO WORK";
                    break;
                default:
                    break;
            }
        }
        else if ((Tramp.hasJob && Tramp.hasWorkedToday) || (!hasTime && Tramp.hasJob))
        {
            theDescriptionText.text = "It's too late to work now.\n\nCome back tomorrow.";
            applyButton.SetActive(false);
        }
        else if (!Tramp.hasJob)
        {
            // With too little study the APPLY label is still set, but the button stays hidden from
            // the earlier SetActive(false).
            if (Tramp.theTramp.study >= currentRequiredStudy)
            {
                applyButton.SetActive(true);
            }
            applyButton.GetComponentInChildren<Text>().text = "APPLY";
            switch (currentJob)
            {
                case jobTypes.BIG_ISSUE:
                    jobTitleText.text = "The Daily Issue";
                    theDescriptionText.text = "Buy and sell papers to people\n\nSpend £0.50 for each paper, then sell them for £1.50";
                    break;
                case jobTypes.SHOP_ASSISTANT:
                    jobTitleText.text = "Shop Assistant";
                    theDescriptionText.text = "Stacking shelves and serving customers\n\n£" + SHOP_CASHPERHOUR.ToString("F2") + " per hour";
                    break;
                case jobTypes.CAFE:
                    jobTitleText.text = "Cafe assistant";
                    theDescriptionText.text = "Cleaning dishes and washing tables\n\n£" + (CAFE_CASHPERHOUR).ToString("F2") + " per hour";
                    break;
                case jobTypes.CONSTRUCTION:
                    jobTitleText.text = "Construction & Labour";
                    theDescriptionText.text = "Digging, carrying heavy loads and hard labour\n\n£" + CONSTRUCT_CASHPERHOUR.ToString("F2") + " per hour";
                    break;
                case jobTypes.FAST_FOOD:
                    jobTitleText.text = "Fast Food Server";
                    theDescriptionText.text = "Flipping burgers and serving customers\n\n£" + FAST_FOOD_CASHPERHOUR.ToString("F2") + " per hour";
                    break;
                case jobTypes.STREET_CLEANER:
                    jobTitleText.text = "Cleaner";
                    theDescriptionText.text = "Mop floors, remove trash and scrub toilets\n\n£" + STREET_CLEANER_CASHPERHOUR.ToString("F2") + " per hour";
                    break;
                default:
                    break;
            }
        }
        // Drunkenness overrides whichever branch ran above: it hides the button and replaces the
        // description unless MASKING_MASTER is held.
        if (Tramp.theTramp.isDrunk && !MaladyManager.instance.HasMalady(MaladyTypes.MASKING_MASTER))
        {
            applyButton.SetActive(false);
            if (Tramp.hasJob)
            {
                theDescriptionText.text = "You can't work if you're drunk...";
            }
            else
            {
                theDescriptionText.text = "You can't apply if you're drunk...";
            }
        }

        // The study and success labels are shown only while unemployed. They turn red when study
        // is below the requirement.
        if (Tramp.hasJob)
        {
            quitButton.SetActive(true);
            studyText.enabled = false;
            successText.enabled = false;
        }
        else
        {
            studyText.enabled = true;
            successText.enabled = true;
            studyText.text = "STUDY REQUIRED: " + currentRequiredStudy;
            successText.text = "SUCCESS CHANCE: " + jobSuccessChance + "%";
            if (Tramp.theTramp.study < currentRequiredStudy)
            {

                studyText.color = Color.red;
            }
            else
            {
                studyText.color = Color.white;
            }
            quitButton.SetActive(false);
        }
    }
    /// <summary>
    /// With justText false, it picks currentJob first: the saved job when employed and a key
    /// exists, otherwise a random offer. It then estimates jobSuccessChance and finishes with
    /// updateText.
    /// </summary>
    public void setupJob(bool justText = false)
    {
        if (!justText)
        {
            int thisJob = PlayerPrefs.GetInt("jobType", -1);
            // Both conditions are needed. An unemployed player with a leftover key still gets a
            // random offer.
            if (Tramp.hasJob && thisJob != -1)
            {
                if (thisJob == 0)
                {
                    currentJob = jobTypes.BIG_ISSUE;
                }
                else if (thisJob == 1)
                {
                    currentJob = jobTypes.CONSTRUCTION;
                }
                else if (thisJob == 2)
                {
                    currentJob = jobTypes.SHOP_ASSISTANT;
                }
                else if (thisJob == 3)
                {
                    currentJob = jobTypes.CAFE;
                }
                else if (thisJob == 4)
                {
                    currentJob = jobTypes.FAST_FOOD;
                }
                else if (thisJob == 5)
                {
                    currentJob = jobTypes.STREET_CLEANER;
                }
            }
            else
            {
                // Roll 0–99: 0–14 paper job, 15–29 construction, 30–44 cafe, 45–59 fast food,
                // 60–74 street cleaner, and 75–99 shop, which gives the shop 25% and each of the
                // others 15%.
                int randomChoice = Random.Range(0, 100);
                if (randomChoice < 15)
                {
                    currentJob = jobTypes.BIG_ISSUE;
                }
                else if (randomChoice < 30)
                {
                    currentJob = jobTypes.CONSTRUCTION;
                }
                else if (randomChoice < 45)
                {
                    currentJob = jobTypes.CAFE;
                }
                else if (randomChoice < 60)
                {
                    currentJob = jobTypes.FAST_FOOD;
                }
                else if (randomChoice < 75)
                {
                    currentJob = jobTypes.STREET_CLEANER;
                }
                else
                {
                    currentJob = jobTypes.SHOP_ASSISTANT;
                }
            }
        }
        jobSuccessChance = (int)((Tramp.theTramp.hygiene + Tramp.theTramp.happiness) * 0.12f);
        if (GameManager.theGameManager.HasPerk(GameManager.thePerks.CONFIDENCE))
        {
            if (Tramp.theTramp.happiness < 60f)
            {
                jobSuccessChance += 5;
            }
        }
        if (jobSuccessChance < 5)
        {
            jobSuccessChance = 5;
        }
        if (GameManager.theGameManager.HasPerk(GameManager.thePerks.EXPERIENCED))
        {
            jobSuccessChance += 5;
        }
        if (GameManager.theGameManager.HasPerk(GameManager.thePerks.PRO))
        {
            if (GameManager.theGameManager.hasStudiedToday)
            {
                jobSuccessChance += 7;
            }
        }
        jobSuccessChance += (int)(Tramp.theTramp.study / 9f);

        int invcount = InventoryManager.instance.GetItemCount(ITEM_TYPES.TIE);
        if (invcount > 0)
        {
            jobSuccessChance += 8;
        }

        if (GameManager.theGameManager.hasResidency)
        {
            jobSuccessChance += 10;
        }
        if (GameManager.theGameManager.usingJobSuccessBoost)
        {
            jobSuccessChance += 10;
        }
        if (Tramp.hasNewClothes)
        {
            jobSuccessChance += 6;
        }
        if (MaladyManager.instance.HasMalady(MaladyTypes.INSTITUTIONALISED))
        {
            jobSuccessChance -= 10;
        }
        if (jobSuccessChance < 0)
        {
            jobSuccessChance = 0;
        }
        // updateText recomputes jobSuccessChance and currentRequiredStudy from the current state,
        // replacing the figure computed above. The value shown and rolled by apply comes from
        // there.
        updateText();
    }
    /// <summary>
    /// Waits 0.65 s, then eases the panel toward x = −220 by lerping from its current position each
    /// frame, with t rising over about 1.5 s. It also stops any slide-out and turns the day display
    /// off.
    /// </summary>
    IEnumerator movePanels()
    {
        yield return new WaitForSeconds(0.65f);
        StopCoroutine("movePanelsBack");
        TimeManager.theTimeManager.TurnDayTime(false);
        float t = 0f;
        while (t < 1f)
        {
            float x = thePanel.localPosition.x;
            x = Mathf.Lerp(x, -220, t);
            thePanel.localPosition = new Vector3(x, thePanel.localPosition.y, thePanel.localPosition.z);
            yield return null;
            t += Time.deltaTime / 1.5f;
        }
    }
    /// <summary>
    /// Eases the panel toward x = −720 over about 1.5 s. Once t passes 0.125, roughly 0.19 s in, it
    /// turns the day display back on each frame.
    /// </summary>
    IEnumerator movePanelsBack()
    {
        StopCoroutine("movePanels");
        float t = 0f;
        while (t < 1f)
        {
            float x = thePanel.localPosition.x;
            x = Mathf.Lerp(x, -720, t);
            if (t > 0.125f)
            {
                TimeManager.theTimeManager.TurnDayTime(true);
            }
            thePanel.localPosition = new Vector3(x, thePanel.localPosition.y, thePanel.localPosition.z);
            yield return null;
            t += Time.deltaTime / 1.5f;
        }
    }
    /// <summary>
    /// Fades the parent's CanvasGroup to 0 over about half a second, snaps it to 0, then waits 0.15
    /// s. It clears isShowing before deactivating the parent, so OnDisable skips the pause that
    /// leaveButton has already applied.
    /// </summary>
    IEnumerator shopFade()
    {
        yield return new WaitForSeconds(0.25f);
        // The parent object must carry a CanvasGroup for the fade.
        CanvasGroup theCanvas = transform.parent.GetComponent<CanvasGroup>();

        float t = 0f;
        while (t < 1f)
        {
            theCanvas.alpha = Mathf.Lerp(theCanvas.alpha, 0f, t);
            yield return null;
            t += Time.deltaTime * 2f;
        }
        theCanvas.alpha = 0f;
        yield return new WaitForSeconds(0.15f);
        Tramp.theTramp.updateScale();
        isShowing = false;
        theCanvas.interactable = false;
        theCanvas.blocksRaycasts = false;
        transform.parent.gameObject.SetActive(false);
    }
    /// <summary>
    /// Callers raise workWarningsRecieved before calling, and this only compares. The limit is 3,
    /// lowered to 2 by DISLIKED or raised to 4 by TRUSTED, so without buffs the third warning ends
    /// the job. This path clears hasJob but does not set isFired.
    /// </summary>
    public void CheckJobWarnings()
    {
        int warningChance = 3;
        if (currentWorkBuffs.Contains(WORK_BUFFS.DISLIKED))
        {
            warningChance--;
        }
        if (currentWorkBuffs.Contains(WORK_BUFFS.TRUSTED))
        {
            warningChance++;
        }

        if (GameManager.theGameManager.workWarningsRecieved >= warningChance)
        {
            Tramp.hasJob = false;
            Popup.thePopup.ShowPopup(Popup.POPUP_TYPES.FIRED_AFTER_WARNING, string.Empty);
        }
        else
        {
            Popup.thePopup.ShowPopup(Popup.POPUP_TYPES.WORK_WARNING, string.Empty);
        }
    }
    /// <summary>
    /// Compares before counting. With the base limit of 2, counts 0 and 1 earn a warning and are
    /// raised, and the call at count 2 fires the player. Firing sets isFired, so OnEnable clears
    /// the job state on the next opening.
    /// </summary>
    public void CheckJobWarningsLateness()
    {
        int warningChance = 2;
        if (currentWorkBuffs.Contains(WORK_BUFFS.DISLIKED))
        {
            warningChance--;
        }
        if (currentWorkBuffs.Contains(WORK_BUFFS.TRUSTED))
        {
            warningChance++;
        }

        if (GameManager.theGameManager.workWarningsRecieved >= warningChance)
        {
            Tramp.hasJob = false;
            isFired = true;
            Popup.thePopup.ShowPopup(Popup.POPUP_TYPES.FIRED, string.Empty);

        }
        else
        {
            GameManager.theGameManager.workWarningsRecieved++;
            Popup.thePopup.ShowPopup(Popup.POPUP_TYPES.WORK_WARNING_LATE, string.Empty);
        }
    }

    /// <summary>
    /// Picks one of three events for the current job with equal odds. With BLAGGER there is also a
    /// 20% chance the choice is forced to 0, the default case of each job. For BIG_ISSUE no case
    /// matches, and newEvent stays SHOP_OVERTIME.
    /// </summary>
    public void CreateJobEvent()
    {
        JOB_EVENT_TYPES newEvent = JOB_EVENT_TYPES.SHOP_OVERTIME;
        int randomChoice = UnityEngine.Random.Range(0, 3);
        if (GameManager.theGameManager.HasPerk(GameManager.thePerks.BLAGGER))
        {
            if (UnityEngine.Random.value > 0.8f)
            {
                randomChoice = 0;
            }
        }
        switch (currentJob)
        {
            case jobTypes.CAFE:
                switch (randomChoice)
                {
                    default:
                        newEvent = JOB_EVENT_TYPES.CAFE_BREAK_PLATE;
                        break;
                    case 1:
                        newEvent = JOB_EVENT_TYPES.CAFE_LEAVE_EARLY;
                        break;
                    case 2:
                        newEvent = JOB_EVENT_TYPES.CAFE_TIP;
                        break;
                }
                break;
            case jobTypes.CONSTRUCTION:
                switch (randomChoice)
                {
                    default:
                        newEvent = JOB_EVENT_TYPES.CONSTRUCT_DROP_TOOLS;
                        break;
                    case 1:
                        newEvent = JOB_EVENT_TYPES.CONSTRUCT_INJURED;
                        break;
                    case 2:
                        newEvent = JOB_EVENT_TYPES.CONSTRUCT_SAVE_SOMEONE;
                        break;
                }
                break;
            case jobTypes.FAST_FOOD:
                switch (randomChoice)
                {
                    default:
                        newEvent = JOB_EVENT_TYPES.FASTFOOD_DISCARDED_FOOD_RAID;
                        break;
                    case 1:
                        newEvent = JOB_EVENT_TYPES.FASTFOOD_CATCH_STEALING;
                        break;
                    case 2:
                        newEvent = JOB_EVENT_TYPES.FASTFOOD_MESSED_UP_ORDER;
                        break;
                }
                break;
            case jobTypes.SHOP_ASSISTANT:
                switch (randomChoice)
                {
                    default:
                        newEvent = JOB_EVENT_TYPES.SHOP_CUSTOMER_STEALING;
                        break;
                    case 1:
                        newEvent = JOB_EVENT_TYPES.SHOP_OVERTIME;
                        break;
                    case 2:
                        newEvent = JOB_EVENT_TYPES.SHOP_KEEP_THE_CHANGE;
                        break;
                }
                break;
            case jobTypes.STREET_CLEANER:
                switch (randomChoice)
                {
                    default:
                        newEvent = JOB_EVENT_TYPES.CLEANER_DIRTY_WASH;
                        break;
                    case 1:
                        newEvent = JOB_EVENT_TYPES.CLEANER_ALREADY_CLEAN;
                        break;
                    case 2:
                        newEvent = JOB_EVENT_TYPES.CLEANER_CAN_STEAL;
                        break;
                }

                break;
            default:
                break;
        }

        // The text is built before currentJobEvent changes. For CAFE_TIP, SetEventText also stores
        // the reward amount.
        currentEventText = SetEventText(newEvent);
        currentJobEvent = newEvent;
    }
    string SetEventText(JOB_EVENT_TYPES theEventType)
    {
        string theEvent = string.Empty;
        // The int overload gives 3 or 4. The tip text shows half of it (£1.50 or £2.00), while the
        // reward amount receives the full 3 or 4.
        float theBonus = Random.Range(3, 5);
        switch (theEventType)
        {
            default:
                break;
            case JOB_EVENT_TYPES.CAFE_BREAK_PLATE:
                theEvent = "You accidentally dropped a plate during your shift. Your wages were docked.";
                break;
            case JOB_EVENT_TYPES.CAFE_LEAVE_EARLY:
                theEvent = "It's a slow day, with barely any customers. Your manager tells you to take the rest of the day off.";
                break;
            case JOB_EVENT_TYPES.CAFE_TIP:
                theEvent = "Someone left you a tip while you worked!\n£" + (theBonus * 0.5f).ToString("F2");
                currentJobEventReward.amount = theBonus;
                break;


            case JOB_EVENT_TYPES.SHOP_CUSTOMER_STEALING:
                theEvent = "On your shift, you notice a customer stuffing things into their pockets.\n\nWill you report them?";
                break;
            case JOB_EVENT_TYPES.SHOP_OVERTIME:
                theEvent = "Because they're short staffed, your manager has told you to work overtime.\n\nWill you do it?";
                break;
            case JOB_EVENT_TYPES.SHOP_KEEP_THE_CHANGE:
                theEvent = "A customer tells you to 'keep the change' after buying something.\n\nWill you keep it or place it in the till?";
                break;


            case JOB_EVENT_TYPES.CONSTRUCT_DROP_TOOLS:
                theEvent = "You dropped some tools and made a crack in the freshly dried concrete.\n\nYour wages have been docked.";
                break;
            case JOB_EVENT_TYPES.CONSTRUCT_INJURED:
                theEvent = "You had an accident and suffered an injury at work...";
                break;
            case JOB_EVENT_TYPES.CONSTRUCT_SAVE_SOMEONE:
                theEvent = "You stopped one of your fellow workers from falling from the scaffolding. You get extra pay today!";
                break;


            case JOB_EVENT_TYPES.CLEANER_ALREADY_CLEAN:
                theEvent = "You turn up to find the place still clean from your last shift. It's an easy day!";
                break;
            case JOB_EVENT_TYPES.CLEANER_CAN_STEAL:
                theEvent = "Cleaning out some drawers, you find a small stash of money!\n\n...Will you take it?";
                break;
            case JOB_EVENT_TYPES.CLEANER_DIRTY_WASH:
                theEvent = "You spent most of today elbow deep in plumbing. You wretched constantly and now you smell awful.";
                break;


            case JOB_EVENT_TYPES.FASTFOOD_CATCH_STEALING:
                theEvent = "You see another worker pocket some change from the till.\n\nWill you report them?";
                break;
            case JOB_EVENT_TYPES.FASTFOOD_DISCARDED_FOOD_RAID:
                theEvent = "As you leave work, you notice the manager throwing away a lot of food.\n\nLook and see if there's something worth taking?";
                break;
            case JOB_EVENT_TYPES.FASTFOOD_MESSED_UP_ORDER:
                theEvent = "You messed up a couple of orders while working today.\n\nYour wages have been docked.";
                break;
        }
        return theEvent;
    }
    /// <summary>
    /// Fills the reward for events that need no player choice. It must run after CreateJobEvent,
    /// because CAFE_TIP keeps the amount that SetEventText stored. Events not listed here, such as
    /// CAFE_LEAVE_EARLY, leave the reward untouched.
    /// </summary>
    public void SetNonInterruptEventReward()
    {
        switch (currentJobEvent)
        {
            default:
                break;
            case JOB_EVENT_TYPES.CAFE_BREAK_PLATE:
                currentJobEventReward.rewardType = JOB_EVENT_REWARDS.CASH;
                // The float overload gives a loss anywhere from 4 to 6.
                currentJobEventReward.amount = -Random.Range(4f, 6f);
                currentJobEventReward.theIcon = Popup.thePopup.cashDownSprite;
                break;
            case JOB_EVENT_TYPES.CAFE_TIP:
                currentJobEventReward.rewardType = JOB_EVENT_REWARDS.CASH;
                currentJobEventReward.theIcon = Popup.thePopup.cashUpSprite;
                break;
            case JOB_EVENT_TYPES.SHOP_OVERTIME:
                currentJobEventReward.rewardType = JOB_EVENT_REWARDS.EXTRA_SHIFT;
                break;
            case JOB_EVENT_TYPES.CONSTRUCT_DROP_TOOLS:
                currentJobEventReward.rewardType = JOB_EVENT_REWARDS.CASH;
                // The int overloads below exclude their upper bound: construction loses 8–13 or
                // gains 5–9, happiness gains 1–2, hygiene loses 1–3 and fast food loses 4–5.
                currentJobEventReward.amount = -Random.Range(8, 14);
                currentJobEventReward.theIcon = Popup.thePopup.cashDownSprite;
                break;
            case JOB_EVENT_TYPES.CONSTRUCT_SAVE_SOMEONE:
                currentJobEventReward.rewardType = JOB_EVENT_REWARDS.CASH;
                currentJobEventReward.amount = Random.Range(5, 10);
                currentJobEventReward.theIcon = Popup.thePopup.cashUpSprite;
                break;
            case JOB_EVENT_TYPES.CONSTRUCT_INJURED:
                currentJobEventReward.rewardType = JOB_EVENT_REWARDS.INJURY;
                currentJobEventReward.theIcon = Popup.thePopup.injuredSprite;
                break;
            case JOB_EVENT_TYPES.CLEANER_ALREADY_CLEAN:
                currentJobEventReward.rewardType = JOB_EVENT_REWARDS.HAPPINESS;
                currentJobEventReward.theIcon = Popup.thePopup.theHappySprite;
                currentJobEventReward.amount = Random.Range(1, 3);
                break;
            case JOB_EVENT_TYPES.CLEANER_DIRTY_WASH:
                currentJobEventReward.rewardType = JOB_EVENT_REWARDS.DISGUSTING;
                currentJobEventReward.amount = -Random.Range(1, 4);
                currentJobEventReward.theIcon = Popup.thePopup.theSadSprite;
                break;
            case JOB_EVENT_TYPES.FASTFOOD_MESSED_UP_ORDER:
                currentJobEventReward.rewardType = JOB_EVENT_REWARDS.CASH;
                currentJobEventReward.amount = -Random.Range(4, 6);
                currentJobEventReward.theIcon = Popup.thePopup.cashDownSprite;
                break;
        }
    }

    /// <summary>
    /// Resolves a yes/no event. A roll of Random.Range(0, 10) &lt; 4 happens 40% of the time and
    /// &lt; 3 happens 30% of the time. Warnings are raised before CheckJobWarnings compares them. A
    /// follow-up popup is shown only when a response text was set.
    /// </summary>
    public void JobEventResponse(bool saidYes)
    {
        string theResponse = string.Empty;
        switch (currentJobEvent)
        {
            default:
                break;


            case JOB_EVENT_TYPES.SHOP_CUSTOMER_STEALING:
                if (saidYes)
                {
                    if (Random.Range(0, 10) < 4)
                    {
                        theResponse = "The customer accused you of lying when you reported them and made a scene. Your manager wasn't pleased...";
                        Tramp.theTramp.changeHappiness(-2);
                        GameManager.theGameManager.workWarningsRecieved += 1;
                        CheckJobWarnings();
                    }
                    else
                    {
                        theResponse = "The thief was reprimanded and your manager gives you a little bonus as thanks!";
                        Tramp.theTramp.giveCash(Random.Range(6, 10));
                    }
                }
                break;
            case JOB_EVENT_TYPES.SHOP_OVERTIME:
                if (saidYes)
                {
                    // SHOP_OVERTIME costs a warning when declined.
                    willWorkOvertime = true;
                }
                else
                {
                    willWorkOvertime = false;
                    GameManager.theGameManager.workWarningsRecieved += 1;
                    CheckJobWarnings();
                }
                break;
            case JOB_EVENT_TYPES.SHOP_KEEP_THE_CHANGE:
                if (saidYes)
                {
                    Tramp.theTramp.giveCash(Random.Range(1, 4));
                    if (Random.Range(0, 10) < 3)
                    {
                        theResponse = "You were seen pocketing petty cash for yourself...";
                        GameManager.theGameManager.workWarningsRecieved += 1;
                        CheckJobWarnings();
                    }
                }
                break;

            case JOB_EVENT_TYPES.CLEANER_CAN_STEAL:
                if (saidYes)
                {
                    if (Random.Range(0, 10) < 4)
                    {
                        theResponse = "After it was discovered that the money was stolen from the drawer, your manager became suspicious of you...";
                        GameManager.theGameManager.workWarningsRecieved += 1;
                        CheckJobWarnings();
                    }
                    // The money is given whether or not the theft was noticed.
                    Tramp.theTramp.giveCash(Random.Range(4, 10));
                }
                else
                {
                    if (Random.Range(0, 10) < 3)
                    {
                        theResponse = "Your manager approaches and tells you they leave that money in the drawer as a test. You passed!";
                        Tramp.theTramp.changeHappiness(1);
                        // Passing the test only rolls for a buff, so CheckWorkBuffs may still add
                        // nothing.
                        CheckWorkBuffs();
                    }
                }
                break;

            case JOB_EVENT_TYPES.FASTFOOD_CATCH_STEALING:
                if (saidYes)
                {
                    if (Random.Range(0, 10) < 4)
                    {
                        theResponse = "Your manager was pleased that you put the restaurant first! Though that other person was fired.";
                        CheckWorkBuffs();
                        Tramp.theTramp.changeHappiness(-1);
                    }
                }
                else
                {
                    if (Random.Range(0, 10) < 3)
                    {
                        theResponse = "After work, you're appproached by that other worker who was stealing:\n\n'Hey, thanks for not throwing me under the bus before, here take this.\n\nHe puts some change into your hand!";
                        Tramp.theTramp.giveCash(Random.Range(2, 4));
                    }
                }
                break;
            case JOB_EVENT_TYPES.FASTFOOD_DISCARDED_FOOD_RAID:
                if (saidYes)
                {
                    // The second roll is independent. It happens only after the first fails (60%),
                    // and values 8 or 9 catch the player, 12% in all.
                    if (Random.Range(0, 10) < 4)
                    {
                        theResponse = "What a prize! You found a burger in good condition!";
                        InventoryManager.instance.AddItemToInventory(ITEM_TYPES.BURGER, 1);
                    }
                    else if (Random.Range(0, 10) > 7)
                    {
                        theResponse = "Just as you open the dumpster lid to look for grub, you're caught by your manager.";
                        GameManager.theGameManager.workWarningsRecieved += 1;
                        CheckJobWarnings();
                    }
                }
                else
                {
                    if (Random.Range(0, 10) < 3)
                    {
                        theResponse = "You decided not to look through the food, but your manager notices you staring.\nHey, you can grab something if you want, before it gets thrown.\n\nYou get a burger!";
                        InventoryManager.instance.AddItemToInventory(ITEM_TYPES.BURGER, 1);
                    }
                }
                break;
        }
        // The choice prompt is hidden before any follow-up popup appears.
        PopupInterrupter.instance.Hide();
        if (theResponse != string.Empty)
        {
            Popup.thePopup.ShowPopup(Popup.POPUP_TYPES.JOB_EVENT, theResponse);
        }
    }
    /// <summary>
    /// Wraps the List.Contains check on the buff slots.
    /// </summary>
    public bool HasWorkBuff(WORK_BUFFS theBuff)
    {
        return currentWorkBuffs.Contains(theBuff);
    }
}
