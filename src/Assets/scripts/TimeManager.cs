/*
 * Runs the in-game clock and weather for the scene. The timerWait coroutine restarts itself each
 * tick and advances the static minutes and hours by one minute per 0.201 scaled seconds, unless a
 * blocking menu is open. Each tick it also redraws the clock text, turns and recolours the sun
 * light, switches the lamps, raises the work-lateness warning and changes the day state. At 21:00
 * it holds the clock and starts the night event. A separate self-restarting rainWait coroutine
 * schedules and ramps rain showers. MinuteWaiter and HourWaiter fast-forward through
 * Time.timeScale, and DoDawn does the daily bookkeeping and resets the clock to just before dawn.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class TimeManager : MonoBehaviour
{
    /// <summary>
    /// Shows the formatted clock, rewritten on every tick of timerWait, for example "7:05AM" or
    /// "1:45PM".
    /// </summary>
    public Text timeText;
    /// <summary>
    /// Holds the evening warning message, which warningTextWait fades in and out.
    /// </summary>
    public Text warningText;

    /// <summary>
    /// Day phases that ChangeTime sets and UpdateDayTime turns into the label text.
    /// </summary>
    public enum TIME_STATES
    {
        DAWN,
        AM_RUSHHOUR,
        MIDDAY,
        PM_RUSHHOUR,
        EVENING,
        NIGHT,
        /// <summary>
        /// AM and PM_EOD_COUNDOWN share DAWN's value 0, so at runtime they compare equal to DAWN
        /// and cannot be told apart from it.
        /// </summary>
        AM = DAWN,
        PM_EOD_COUNDOWN = DAWN
    }

    public GameObject theDayTimeObject;
    public GameObject timeAndStatsBarObject;
    public Text theDayTimeText;
    public bool drugsPopupShown;
    /// <summary>
    /// Static so other classes can read the clock without a reference. Always a whole number from 0
    /// to 59, because timerWait only adds one at a time and wraps at 60.
    /// </summary>
    public static float minutes;
    /// <summary>
    /// 24-hour value held at whole numbers. timerWait never lets it go past 21, which is the
    /// end-of-day hold.
    /// </summary>
    public static float hours = 7f;
    public GameObject pauseButton;
    public GameObject theSunLight;
    public ParticleSystem rainParticles1;
    public ParticleSystem rainParticles2;
    public Light lightning;
    AudioSource theAudio;
    public AudioClip thunderClip;
    /// <summary>
    /// Number of counted, unpaused seconds rainWait waits before the next shower can begin.
    /// </summary>
    float rainTimer;
    /// <summary>
    /// Set to true only once a shower reaches its heavy stage, about 11 scaled seconds after the
    /// drizzle starts. startedRaining is already true from the first drizzle.
    /// </summary>
    public static bool isRaining;
    public static bool startedRaining;
    Light theLight;
    public Color dawnColour;
    public Color dawnColour2;
    public Color noonColour;
    public Color duskColour;
    public Color duskColour2;
    public Color nightColour;
    public GameObject nightEvent;
    bool skyFadeBegan;
    public PauseMenu thePauseMenu;
    /// <summary>
    /// Singleton reference assigned in Start. A second TimeManager destroys its own GameObject.
    /// </summary>
    public static TimeManager theTimeManager;
    public Trash[] theTrashCans;
    public SpriteRenderer[] theSkies;
    public SpriteRenderer[] theNightSkies;
    bool flip = true;
    /// <summary>
    /// Written only through ChangeTime and DoDawn, and read by UpdateDayTime to choose the label.
    /// </summary>
    public TIME_STATES currentTimeState;
    public GameObject theDaytimeUI;
    /// <summary>
    /// Objects tagged "lampLight", collected once in Start and toggled by lampSwitch.
    /// </summary>
    private GameObject[] theLights;
    /// <summary>
    /// Filled lazily, both in Start and in lampSwitch, so lampSwitch still works if it runs before
    /// Start has filled it.
    /// </summary>
    private LampSprite[] theLampSwitches;
    /// <summary>
    /// The hour the clock resets to after the night: 5 with a wrist watch, otherwise 6 (set in
    /// DoDawn). timerWait saves at dawnHour:58 and runs the sunrise at dawnHour+1:00.
    /// </summary>
    public int dawnHour = 6;
    /// <summary>
    /// True while HourWaiter is fast-forwarding toward a target hour.
    /// </summary>
    public bool isWaitingToHour;

    void Start()
    {
        // A second instance removes itself, so only the first instance drives the static clock.
        if (theTimeManager)
        {
            Destroy(this.gameObject);
        }
        else
        {
            // Every new session starts at 7:00, whatever value the statics held before.
            hours = 7f;
            minutes = 0f;
            theTimeManager = this;
            theLight = theSunLight.GetComponent<Light>();
            // Started by name so that StopCoroutine with the same string can stop the running
            // chain.
            StartCoroutine("timerWait");
            // Integer overload, so the first shower waits between 100 and 249 counted seconds.
            rainTimer = Random.Range(100, 250);
            StartCoroutine("rainWait");
            // Unity returns only active objects here, so a lamp light must be active at this
            // moment to be toggled later.
            theLights = GameObject.FindGameObjectsWithTag("lampLight");

            if (theLampSwitches == null)
            {
                theLampSwitches = FindObjectsOfType<LampSprite>();
            }
        }
    }

    void Update()
    {
        if (Input.GetKeyDown(KeyCode.P) || Input.GetKeyDown(KeyCode.Escape) || Input.GetKeyDown(KeyCode.I))
        {
            if (!GameManager.theGameManager.IsInBuilding() == true && !Tramp.theTramp.isOnBench && TalkManager.isShowing == false && !PayphoneMenu.isShowing)
            {
                activatePauseMenu();
            }
        }
    }

    public void TurnDayTime(bool b)
    {
        // The null check lets scenes without a stats bar call this method safely.
        if(timeAndStatsBarObject != null)
        {
            timeAndStatsBarObject.SetActive(b);
        }
    }

    public void activatePauseMenu()
    {
        // Refuses to pause inside a building unless the park map is open, at or after 21:00 (hours
        // is clamped to 21, so hours > 20 means 21), or while PauseMenu blocks pausing.
        if((GameManager.theGameManager.IsInBuilding() == true && !ParkMapManager.isShowing) || hours > 20 || !PauseMenu.canPause)
        {
            return;
        }
        Tooltip.theTooltip.Hide();
        if (Tramp.isBusking)
        {
            Tramp.theTramp.stopBusking();
        }
        if (Tramp.theTramp.isSellingPapers)
        {
            Tramp.theTramp.stopSellingPapers();
        }
        // Setting the move target to the current position stops the tramp where it stands.
        Tramp.theTramp.moveTarget = Tramp.theTramp.transform.position;
        // The first press activates the menu object. When the menu is already showing, shopFade is
        // run again instead.
        if (!PauseMenu.isShowing)
        {
            thePauseMenu.gameObject.SetActive(true);
        }
        else
        {
            thePauseMenu.StopCoroutine(thePauseMenu.shopFade());
            thePauseMenu.StartCoroutine(thePauseMenu.shopFade());
        }
    }

    public void DoDayTime()
    {
        // Stopping the running UpdateDayTime by name first means only one label update runs at a
        // time.
        StopCoroutine("UpdateDayTime");
        StartCoroutine("UpdateDayTime");
    }

    IEnumerator UpdateDayTime()
    {
        // Shakes the label, then waits 0.1 scaled seconds before the text changes.
        iTween.PunchPosition(theDayTimeObject, new Vector3(0, 1, 0), 2f);
        yield return new WaitForSeconds(0.1f);
        switch (currentTimeState)
        {
            case TIME_STATES.DAWN:
                theDayTimeText.text = ("Dawn");
                break;
            case TIME_STATES.AM_RUSHHOUR:
                theDayTimeText.text = ("RUSH HOUR");
                break;
            case TIME_STATES.MIDDAY:
                theDayTimeText.text = ("Midday");
                break;
            case TIME_STATES.PM_RUSHHOUR:
                theDayTimeText.text = ("RUSH HOUR");
                break;
            case TIME_STATES.EVENING:
                theDayTimeText.text = ("Evening");
                break;
            // Entering night also drops any fast-forward back to normal speed.
            case TIME_STATES.NIGHT:
                theDayTimeText.text = ("Night");
                Time.timeScale = 1;
                break;
        }
        // Tramp time checks run for every state except DAWN.
        if(currentTimeState != TIME_STATES.DAWN)
        {
            HomelessManager.instance.DoTimeCheckOnTramps();
        }
    }

    /// <summary>
    /// Maps whole hours straight to a state and never picks DAWN or NIGHT. For example, 17 gives
    /// PM_RUSHHOUR and 9 gives AM_RUSHHOUR. The thresholds are whole hours 10, 16 and 18, while
    /// timerWait switches at 8:30, 10:30, 16:30 and 18:00. So at 10:15 this gives MIDDAY, but
    /// timerWait would not reach MIDDAY until 10:30.
    /// </summary>
    public void CheckDaytime()
    {
        if (hours >= 18)
        {
            ChangeTime(TIME_STATES.EVENING);
        }
        else if (hours >= 16)
        {
            ChangeTime(TIME_STATES.PM_RUSHHOUR);
        }
        else if (hours >= 10)
        {
            ChangeTime(TIME_STATES.MIDDAY);
        }
        else
        {
            ChangeTime(TIME_STATES.AM_RUSHHOUR);
        }
    }

    public void StopRain()
    {
        isRaining = false;
        startedRaining = false;
        lightning.enabled = false;
        // Restarts the countdown to the next shower using the current rainTimer, which also ends
        // any shower still ramping inside rainWait.
        StartRain();
        // Stops every iTween on this object, including volume tweens still running, before the
        // fade-out starts its own.
        iTween.Stop(this.gameObject);
        StopCoroutine("DoRainStop");
        StartCoroutine("DoRainStop");
    }

    /// <summary>
    /// Fades the rain sound to 0 over 2 seconds. Because each frame lerps from the current rate
    /// with a growing t, the particle rates shrink toward zero within the 2 scaled seconds.
    /// </summary>
    IEnumerator DoRainStop()
    {
        iTween.AudioTo(this.gameObject, 0, 1, 2);
        float t = 0;
        while (t < 1)
        {
            rainParticles1.emissionRate = Mathf.Lerp(rainParticles1.emissionRate, 0, t);
            rainParticles2.emissionRate = Mathf.Lerp(rainParticles2.emissionRate, 0, t);
            yield return null;
            t += Time.deltaTime / 2;
        }
    }

    /// <summary>
    /// Only restarts the countdown. The shower itself begins later, when rainWait's timer runs out.
    /// </summary>
    public void StartRain()
    {
        StopCoroutine("rainWait");
        StartCoroutine("rainWait");
    }

    /// <summary>
    /// Counts whole seconds until it has done rainTimer + 1 of them. For example, a rainTimer of
    /// 150 gives 151 one-second waits. The count stalls while the tramp cannot move, the pause menu
    /// is open or the tramp is on a train.
    /// </summary>
    IEnumerator rainWait()
    {
        WaitForSeconds waiter = new WaitForSeconds(1);
        int i = 0;
        while(i < rainTimer + 1f)
        {
            // The null check lets the countdown run before the tramp exists, with no pausing.
            if (Tramp.theTramp)
            {
                while (Tramp.theTramp.canMove == false || PauseMenu.isShowing == true || Tramp.theTramp.isInTrain == true)
                {
                    yield return null;
                }
            }
            yield return waiter;
            i++;
        }
        // Integer overload, giving the next gap between 125 and 264 seconds.
        rainTimer = Random.Range(125, 265);
        // No rain when hours > 19 (that is, from 20:00), before 7:00 or in winter. In those cases
        // it retries after 50 to 69 seconds, overwriting the value set just above.
        if (hours > 19 || hours < 7 || GameManager.theGameManager.isWinter)
        {
            rainTimer = Random.Range(50, 70);
            StartCoroutine("rainWait");
        }
        else
        {
            // Drizzle stage. Every volume target is scaled by the global SFX volume, and all waits
            // use scaled time, so fast-forwarding shortens a shower in real time.
            rainParticles1.emissionRate = 30;
            iTween.AudioTo(this.gameObject, 0.05f * GameManager.SFXVolume, 1, 2f);
            startedRaining = true;
            waiter = new WaitForSeconds(4);
            yield return waiter;
            rainParticles1.emissionRate = 50;
            iTween.AudioTo(this.gameObject, 0.15f * GameManager.SFXVolume, 1, 4f);
            waiter = new WaitForSeconds(7);
            yield return waiter;
            // The shower becomes "raining" only after the 4 + 7 second build-up.
            isRaining = true;
            // A tramp on a bench holding a begging sign but no umbrella has the sign ruined.
            if (Tramp.theTramp.isOnBench && InventoryManager.instance.GetItemCount(ITEM_TYPES.UMBRELLA) < 1 && InventoryManager.instance.GetItemCount(ITEM_TYPES.BEGGING_SIGN) > 0)
            {
                Tramp.theTramp.beggingSignDestroyed = true;
            }

            rainParticles1.emissionRate = 70;
            rainParticles2.emissionRate = 12;
            iTween.AudioTo(this.gameObject, 0.3f * GameManager.SFXVolume, 1, 4f);
            if (Tramp.theTramp)
            {
                while (PauseMenu.isShowing == true || Tramp.theTramp.isInTrain == true)
                {
                    yield return null;
                }
            }
            waiter = new WaitForSeconds(8);
            yield return waiter;
            if (Tramp.theTramp)
            {
                while (PauseMenu.isShowing == true || Tramp.theTramp.isInTrain == true)
                {
                    yield return null;
                }
            }
            rainParticles1.emissionRate = 110;
            rainParticles2.emissionRate = 30;
            iTween.AudioTo(this.gameObject, 0.55f * GameManager.SFXVolume, 1, 4f);
            waiter = new WaitForSeconds(8);
            yield return waiter;
            rainParticles1.emissionRate = 200;
            rainParticles2.emissionRate = 80;

            iTween.AudioTo(this.gameObject, 0.65f * GameManager.SFXVolume, 1, 4f);

            // The 48-second waiter is created here but only starts once the pause and train wait
            // has cleared.
            waiter = new WaitForSeconds(48);
            if (Tramp.theTramp)
            {
                while (PauseMenu.isShowing == true || Tramp.theTramp.isInTrain == true)
                {
                    yield return null;
                }
            }
            yield return waiter;

            // Integer range 1 to 4, so x > 2 happens for 3 or 4, a 50% chance of thunder.
            int x = Random.Range(1, 5);
            if (x > 2)
            {
                MusicManager.theMusicManager.DoSFX(thunderClip, 1 * GameManager.SFXVolume);
                // Two 0.07-second lightning flashes with a 0.05-second gap, then a peak stage that
                // holds for another 30 seconds.
                lightning.enabled = true;
                yield return new WaitForSeconds(0.07f);
                lightning.enabled = false;
                yield return new WaitForSeconds(0.05f);
                lightning.enabled = true;
                yield return new WaitForSeconds(0.07f);
                lightning.enabled = false;

                rainParticles1.emissionRate = 300;
                rainParticles2.emissionRate = 100;
                iTween.AudioTo(this.gameObject, 0.75f * GameManager.SFXVolume, 1, 4f);
                waiter = new WaitForSeconds(30);
                yield return waiter;
            }
            // Wind-down stage. Without thunder, the whole shower takes 4+7+8+8+48+20+7+4+3+3 = 112
            // scaled seconds plus any paused time. Thunder adds about 30 more.
            waiter = new WaitForSeconds(20);
            yield return waiter;

            rainParticles1.emissionRate = 180;
            rainParticles2.emissionRate = 30;
            iTween.AudioTo(this.gameObject, 0.35f * GameManager.SFXVolume, 1, 2f);
            waiter = new WaitForSeconds(7);
            yield return waiter;
            rainParticles1.emissionRate = 120;
            rainParticles2.emissionRate = 12;
            iTween.AudioTo(this.gameObject, 0, 1, 9f);
            waiter = new WaitForSeconds(4);
            yield return waiter;
            rainParticles1.emissionRate = 60;
            rainParticles2.emissionRate = 0f;
            waiter = new WaitForSeconds(3);
            yield return waiter;
            rainParticles1.emissionRate = 20;
            // Both flags clear while light drizzle is still falling, 3 seconds before emission
            // reaches 0.
            isRaining = false;
            startedRaining = false;
            waiter = new WaitForSeconds(3);
            yield return waiter;
            rainParticles1.emissionRate = 0;
            // Restarts itself by name, so StopCoroutine("rainWait") also reaches the new run.
            StartCoroutine("rainWait");
        }
    }

    void ChangeTime(TIME_STATES theState)
    {
        currentTimeState = theState;
        // Unlike DoDayTime, this does not stop an UpdateDayTime that is already running.
        StartCoroutine("UpdateDayTime");
    }

    public void StopTime()
    {
        // Halts the clock, the rain, the waiters and the lamp flicker together. Nothing in this
        // class restarts timerWait afterwards.
        StopAllCoroutines();
    }

    /// <summary>
    /// One clock tick per run, and the run restarts itself at the end. The wait is in scaled time,
    /// so at timeScale 1 an in-game hour takes 60 × 0.201 ≈ 12 real seconds. At higher time scales
    /// the tick rate is limited by the frame rate, because a coroutine resumes at most once per
    /// frame.
    /// </summary>
    IEnumerator timerWait()
    {
        WaitForSeconds waiter = new WaitForSeconds(0.201f);
        yield return waiter;

        bool pauseTimePopup = false;

        // Any popup pauses the clock except the washing, premium washing, job and study popups.
        if (Popup.isShowing == true && (Popup.thePopup.theType != Popup.POPUP_TYPES.WASHING_CLOTHES && Popup.thePopup.theType != Popup.POPUP_TYPES.WASHING_CLOTHES_PREMIUM && Popup.thePopup.theType != Popup.POPUP_TYPES.JOB && Popup.thePopup.theType != Popup.POPUP_TYPES.STUDY))
        {
            pauseTimePopup = true;
        }
        // The clock advances in two cases. The first is when no blocking menu is open, where the
        // laundrette, job menu and day labour screens count as open only at normal speed. The
        // second is when day labour is fast-forwarding, or when the tramp is in a bar, toilet,
        // library or shelter, or moving on the park map. The second case advances the clock even
        // while other menus are showing.
        if (pauseTimePopup == false && BuildingMenu.isShowing == false && BusManager.isShowing == false && ParkMenu.isShowing == false && PoliceMenu.isShowing == false && SubwayMenu.isShowing == false && BarMenu.isShowing == false && ToiletMenu.isShowing == false && TrashMenu.isShowing == false && LibraryMenu.isShowing == false && TalkManager.isShowing == false && VendorMenu.isShowing == false && PayphoneMenu.isShowing == false && SyndicateManager.isShowing == false && ClinicMenu.isShowing == false && ShelterMenu.isShowing == false && BankMenu.isShowing == false && Popup.thePopup.interrupted == false && ((LaundretteMenu.isShowing == false || (Popup.isShowing == true && (Popup.thePopup.theType == Popup.POPUP_TYPES.WASHING_CLOTHES || Popup.thePopup.theType == Popup.POPUP_TYPES.WASHING_CLOTHES_PREMIUM) && Time.timeScale != 1)) && (DayLabourManager.isShowing == false && BusManager.instance.busMoving == false && StartText.startFinished == true && ((JobsMenu.isShowing == false || (Popup.isShowing == true && Popup.thePopup.theType == Popup.POPUP_TYPES.JOB && Time.timeScale != 1)) && (NightEvent.isShowing == false && PauseMenu.isShowing == false && HouseMenu.isShowing == false)))) || ((DayLabourManager.isShowing == true && Time.timeScale != 1) || (Tramp.theTramp.isInBar == true || Tramp.theTramp.isInToilet == true || Tramp.theTramp.isInLibrary == true || Tramp.theTramp.isInShelter == true || (Tramp.theTramp.isInPark == true && ParkMapManager.instance.isMoving == true))))
        {
            minutes++;
        }

        // Minute 60 rolls over, for example 14:59 to 15:00, and each hour spent on the bench is
        // counted.
        if (minutes > 59)
        {
            minutes = 0f;
            hours++;
            if (Tramp.theTramp.isOnBench)
            {
                Tramp.theTramp.benchHours++;
            }
        }

        // Clamps the clock at 21:00, so during the night phase it stays at that time every tick.
        if(hours > 20)
        {
            hours = 21;
            minutes = 0;
        }
        if (hours > 23)
        {
            hours = 0;
        }
        // Before noon the hour prints as is, with a zero pad on minutes below 10, for example 7:05
        // gives "7:05AM".
        if (hours < 12)
        {
            if (minutes < 10)
            {
                timeText.text = (hours + ":0" + minutes + "AM");
            }
            else
            {
                timeText.text = (hours + ":" + minutes + "AM");
            }
        }
        else
        {
            // Afternoon hours drop 12, except 12 itself. For example, 13:45 gives "1:45PM" and
            // 12:00 gives "12:00PM".
            int theHour = (int)(hours - 12);
            if(hours == 12)
            {
                theHour = 12;
            }
            if (minutes < 10)
            {
                timeText.text = ("" + theHour +":0" + minutes + "PM");
            }
            else
            {
                timeText.text = ("" + theHour + ":" + minutes + "PM");
            }
        }
        // Before 5:00 the sun turns 4° every half hour. The else-if chain below gives dawnHour:58,
        // dawnHour+1:00 and 22:00 their own actions, and all other half hours turn it 6°. Each
        // turn is tweened over 8 seconds.
        if (hours < 5f)
        {
            if (minutes == 0 || minutes == 30)
            {
                LeanTween.rotateY(theSunLight, theSunLight.transform.localEulerAngles.y + 4f, 8f);
            }
        }
        else if (hours == dawnHour && minutes == 58)
        {
            // Saves just before sunrise, but only when time runs at normal speed.
            if(Time.timeScale == 1)
            {
                GameManager.theGameManager.saveGame();
            }
        }
        else if (hours == dawnHour+1 && minutes == 0)
        {
            // Sunrise at dawnHour+1:00 (6:00 or 7:00). The sun jumps to a fixed angle,
            // fast-forward ends unless the tramp is in a building, and the light fades to the dawn
            // colour, or the dusk colour in winter.
            LeanTween.rotateY(theSunLight, 290f, 8f);
            if (!GameManager.theGameManager.IsInBuilding())
            {
                Time.timeScale = 1;
            }
            iTween.Stop(theLight.gameObject);
            if(GameManager.theGameManager.isWinter)
            {
                iTween.ColorTo(theLight.gameObject, duskColour, 8f);
            }
            else
            {
                iTween.ColorTo(theLight.gameObject, dawnColour, 8f);
            }
            // From day 2 onward, schizophrenia can start one delusion, guarded by the tramp's
            // delusionSet flag.
            if(MaladyManager.instance.HasMalady(MaladyTypes.SCHIZOPHRENIA) && GameManager.theGameManager.dayCount > 1 && !Tramp.theTramp.delusionSet)
            {
                Tramp.theTramp.DelusionEvent();
            }
        }
        else if(hours == 22 && minutes == 0)
        {
            LeanTween.rotateY(theSunLight, 100f, 8f);
        }
        else if (minutes == 0 || minutes == 30)
        {
            LeanTween.rotateY(theSunLight, theSunLight.transform.localEulerAngles.y + 6f, 8f);
        }
        int extraTime = 0;
        // The EMPLOYEE perk gives an extra hour of grace before the lateness warning.
        if (GameManager.theGameManager.HasPerk(GameManager.thePerks.EMPLOYEE))
        {
            extraTime = 1;
        }
        if (Tramp.hasJob == true && Tramp.hasWorkedToday == false && JobsMenu.isFired == false)
        {
            // Jobs not listed below keep 99, so they never reach the threshold. For example,
            // construction with the perk warns at hours ≥ 9 + 1 = 10.
            int warningTime = 99;
            switch(JobsMenu.currentJob)
            {
                case JobsMenu.jobTypes.CAFE:
                    warningTime = 10;
                    break;
                case JobsMenu.jobTypes.CONSTRUCTION:
                    warningTime = 9;
                    break;
                case JobsMenu.jobTypes.FAST_FOOD:
                    warningTime = 11;
                    break;
                case JobsMenu.jobTypes.SHOP_ASSISTANT:
                    warningTime = 10;
                    break;
                case JobsMenu.jobTypes.STREET_CLEANER:
                    warningTime = 9;
                    break;
            }
            if (hours >= (warningTime + extraTime) && JobsMenu.currentJob != JobsMenu.jobTypes.NONE && !GameManager.theGameManager.workLateWarningDone)
            {
                GameManager.theGameManager.workLateWarningDone = true;
                JobsMenu.theJobsMenu.CheckJobWarningsLateness();
            }
        }

        // Scheduled events on exact times: 7:30 lamps off, 8:30 AM rush hour, 10:30 midday, 16:30
        // PM rush hour plus animated decor, 17:30 lamps on, 18:00 the evening warning, 19:00 dusk
        // colour and 21:00 end of day. Only one branch runs per tick.
        if (hours == 7 && minutes == 30)
        {
            StartCoroutine("lampSwitch", false);
        }
        else if (hours == 8 && minutes == 30)
        {
            ChangeTime(TIME_STATES.AM_RUSHHOUR);
            iTween.Stop(theLight.gameObject);
            if (!GameManager.theGameManager.isWinter)
            {
                iTween.ColorTo(theLight.gameObject, dawnColour2, 10f);
            }
            else
            {
                iTween.ColorTo(theLight.gameObject, duskColour, 10f);
            }
        }
        else if (hours == 10 && minutes == 30)
        {
            ChangeTime(TIME_STATES.MIDDAY);
            if (!GameManager.theGameManager.isWinter)
            {
                iTween.ColorTo(theLight.gameObject, noonColour, 10f);
            }
            else
            {
                iTween.ColorTo(theLight.gameObject, duskColour, 10f);
            }
        }
        else if (hours == 16 && minutes == 30)
        {
            ChangeTime(TIME_STATES.PM_RUSHHOUR);
            GameManager.theGameManager.ActivateAnimatedDecor();
            if (!GameManager.theGameManager.isWinter)
            {
                iTween.ColorTo(theLight.gameObject, duskColour, 10f);
            }
            else
            {
                iTween.ColorTo(theLight.gameObject, duskColour2, 10);
            }
        }
        else if(hours == 17 && minutes == 30)
        {
            StartCoroutine("lampSwitch", true);
        }
        else if (hours == 18 && minutes == 0 && !GameManager.theGameManager.IsInBuilding() == true && Tramp.theTramp.theAnimator.currentState != TheAnimator.animStates.STATE_SLEEP)
        {
            ChangeTime(TIME_STATES.EVENING);
            TimerTextColourPulse.instance.DoPulse();
            string theString = "You're feeling tired...";
            // Integer range 0 to 5, so one of the six messages below replaces the default.
            int r = Random.Range(0, 6);
            switch (r)
            {
                case 0:
                    theString = "It's getting dark...";
                    break;
                case 1:
                    theString = "You're exhausted...";
                    break;
                case 2:
                    theString = "You need to find shelter...";
                    break;
                case 3:
                    theString = "It's getting late...";
                    break;
                case 4:
                    theString = "You need to find somewhere to rest.";
                    break;
                case 5:
                    theString = "The day will end at 9:00PM";
                    break;
            }
            // While dayCount is below 2, the message always states when the day ends.
            if (GameManager.theGameManager.dayCount < 2)
            {
                theString = "The day will end at 9:00PM...";
            }
            StartCoroutine(warningTextWait(theString));
        }
        else if (hours == 19 && minutes == 0)
        {
            if (!GameManager.theGameManager.isWinter)
            {
                iTween.ColorTo(theLight.gameObject, duskColour2, 7f);
            }
            else
            {
                iTween.ColorTo(theLight.gameObject, nightColour, 7f);
            }
        }
        else if (hours == 21f && minutes == 0)
        {
            // Because the clock is clamped at 21:00, this branch runs again each tick until the
            // night event shows. It yields, so the restart at the end of timerWait waits until
            // this branch finishes.
            ChangeTime(TIME_STATES.NIGHT);

            while (Popup.isShowing)
            {
                yield return null;
            }

            // During a prison event the rest of the end-of-day sequence is skipped.
            if (!PrisonEvent.isShowing)
            {
                ChoiceBubbles theBubbles = FindObjectOfType<ChoiceBubbles>();
                if (theBubbles)
                {
                    theBubbles.End();
                }

                Time.timeScale = 1;
                iTween.ColorTo(theLight.gameObject, nightColour, 10f);
                if (Tramp.theTramp.isInToilet)
                {
                    ToiletMenu.instance.leaveButton();
                }
                // A subway trip is finished and given 0.45 seconds before the tramp's state is
                // checked.
                if (Tramp.theTramp.isInTrain)
                {
                    SubwayManager.instance.Finish();
                    yield return new WaitForSeconds(0.45f);
                }
                // A tramp in a shelter, on a bench or in the park skips the end-of-day speech.
                // Otherwise the tramp is stopped and the speech gets 5.2 seconds.
                if (!Tramp.theTramp.isInShelter && !Tramp.theTramp.isOnBench && !Tramp.theTramp.isInPark)
                {
                    if (!NightEvent.isShowing)
                    {
                        Tramp.theTramp.isMoving = false;
                        Tramp.theTramp.canMove = false;
                        Tramp.theTramp.DoEndDaySpeech();
                        yield return new WaitForSeconds(5.2f);
                    }
                }

                while (Popup.isShowing)
                {
                    yield return null;
                }

                if (ParkMapManager.isShowing)
                {
                    ParkMapManager.instance.CloseMap();
                }

                if (isRaining)
                {
                    StopRain();
                }
                // The end-of-day sequence ends by activating the night event object.
                nightEvent.SetActive(true);
            }
        }
        if (hours > 20)
        {
            hours = 21;
            minutes = 0;
            // Once the night event shows, the clock moves to dawnHour:55, for example 6:55. It
            // stays there while the event shows, because the night event pauses ticking.
            if(NightEvent.isShowing)
            {
                hours = dawnHour;
                minutes = 55;
            }
        }
        // The chain continues only through this call, so a StopTime or StopAllCoroutines ends it
        // for good.
        StartCoroutine("timerWait");
    }

    /// <summary>
    /// Daily rollover. Order matters: the checks that read dayCount before the increment use the
    /// previous day's count.
    /// </summary>
    public void DoDawn()
    {
        if(InventoryManager.instance.GetItemCount(ITEM_TYPES.WRIST_WATCH) > 0)
        {
            dawnHour = 5;
        }
        else
        {
            dawnHour = 6;
        }
        if (GovEvent.instance.GetEventLevel(GovEvent.TYPE.ANTI_SLEEP_BENCHES) > 1)
        {
            GameManager.theGameManager.SetBuildingsTurnAwayHomeless();
        }
        if(BuildingMenu.instance)
        {
            BuildingMenu.instance.RefreshShops();
        }
        // Setting the clock to dawnHour:58 means two ticks later the clock reaches dawnHour+1:00,
        // which triggers the sunrise branch in timerWait.
        hours = dawnHour;
        minutes = 58;
        if (HomelessManager.instance)
        {
            HomelessManager.instance.GetCharacter(TRAMP_TYPES.BILL).stateForcedToday = false;
            HomelessManager.instance.GetCharacter(TRAMP_TYPES.MAGGIE).stateForcedToday = false;
            HomelessManager.instance.GetCharacter(TRAMP_TYPES.JOE).stateForcedToday = false;
        }
        // The period check uses the count before the increment. For example, a dayCount of 10
        // shows the popup and then becomes 11. The periodNeedsHandling flag stops a second popup
        // while one is pending.
        if (ProgressionManager.instance.currentGender == GENDERS.FEMALE
            && GameManager.theGameManager.dayCount % 5 == 0 && GameManager.theGameManager.dayCount > 1 && !GameManager.theGameManager.periodNeedsHandling)
        {
            GameManager.theGameManager.periodNeedsHandling = true;
            Popup.thePopup.ShowPopup(Popup.POPUP_TYPES.PERIOD, "", null);
        }

        if (CampMenu.instance)
        {
            CampMenu.instance.isDone = false;
        }

        if(GameManager.theGameManager.pepDrinkDays > 0)
        {
            GameManager.theGameManager.pepDrinkDays--;
        }
        GameManager.theGameManager.dayCount ++;
        GameManager.theGameManager.daysSinceLastWinterChange++;
        ProgressionManager.instance.daysSurvivedPreviously = GameManager.theGameManager.dayCount;
        // Checked after the increment, so day 11 is the first to award SURVIVAL10DAYS. The call
        // repeats on every later dawn.
        if(GameManager.theGameManager.dayCount > 10)
        {
            SteamContoller.instance.AddAchievement(SteamContoller.ACHIEVEMENTS.SURVIVAL10DAYS);
        }
        if (GameManager.theGameManager.dayCount > 25)
        {
            SteamContoller.instance.AddAchievement(SteamContoller.ACHIEVEMENTS.SURVIVAL25DAYS);
        }
        if (GameManager.theGameManager.dayCount > 50)
        {
            SteamContoller.instance.AddAchievement(SteamContoller.ACHIEVEMENTS.SURVIVAL50DAYS);
        }
        GameManager.theGameManager.SpawnParkedCars();

        SaturationController.instance.StopDrunk();
        LeanTween.rotateY(theSunLight, 290f, 8f);
        ChangeTime(TIME_STATES.DAWN);
        // hasDog is an int flag that counts as set at 1. After 10 dog days the LOVE perk is
        // awarded again on every later dawn.
        if (GameManager.theGameManager.hasDog == 1)
        {
            GameManager.theGameManager.dogDayCount++;
            if(GameManager.theGameManager.dogDayCount > 9)
            {
                GameManager.theGameManager.AwardPerk(GameManager.thePerks.LOVE);
            }
        }
        // deoDays goes 1, 2, 3 on successive dawns, and deodorant is lost on the dawn it reaches
        // 3.
        if (Tramp.hasDeoderant == true)
        {
            Tramp.deoDays ++;
        }
        if(Tramp.hasDeoderant && Tramp.deoDays > 2)
        {
            Tramp.hasDeoderant = false;
        }

        // Only fast-forward is reset. Scales below 1 are left alone.
        if(Time.timeScale > 1)
        {
            Time.timeScale = 1;
        }

        if (MaladyManager.instance.HasMalady(MaladyTypes.BI_POLAR))
        {
            // Random.value greater than 0.7 gives about a 30% chance of a manic day.
            if (Random.value > 0.7f)
            {
                Tramp.theTramp.isManic = true;
            }
            else
            {
                Tramp.theTramp.isManic = false;
            }
        }
        for (int i = 0; i < GameManager.theGameManager.allTrashCans.Count; i++)
        {
            GameManager.theGameManager.allTrashCans[i].Reset();
        }
        // A sick tramp is cured on the dawn that sickDays goes past mod: the third dawn normally,
        // or the second with IRON_STOMACH.
        if (Tramp.theTramp.isSick)
        {
            Tramp.theTramp.sickDays ++;
            int mod = 2;
            if (GameManager.theGameManager.HasPerk(GameManager.thePerks.IRON_STOMACH))
            {
                mod = 1;
            }
            if (Tramp.theTramp.sickDays > mod)
            {
                Popup.thePopup.ShowPopup(Popup.POPUP_TYPES.CURED, "", null);
                Tramp.theTramp.isSick = false;
                Tramp.theTramp.sickDays = 0;
            }
        }
        if (GameManager.theGameManager.hasResidency)
        {
            // Residency is lost after more than two days away from the shelter, and the library
            // and residency cards are removed with it.
            if (GameManager.theGameManager.daysWithResidencyNotAtShelter > 2)
            {
                GameManager.theGameManager.residencyDayCount = 0;
                GameManager.theGameManager.daysWithResidencyNotAtShelter = 0;
                GameManager.theGameManager.hasResidency = false;
                GameManager.theGameManager.residentialShelterID = -99;
                Popup.thePopup.ShowPopup(Popup.POPUP_TYPES.RESIDENCY_LOST, "", null);
                InventoryManager.instance.RemoveItemFromInventory(ITEM_TYPES.LIBRARY_CARD, 1);
                InventoryManager.instance.RemoveItemFromInventory(ITEM_TYPES.RESIDENCY_CARD, 1);
            }
        }
        else
        {
            if (GameManager.theGameManager.hasBankAccount)
            {
                // Without residency, a bank account is blocked on the dawn the counter reaches 4.
                GameManager.theGameManager.daysWithoutResidencyWithAccount ++;
                if (GameManager.theGameManager.daysWithoutResidencyWithAccount > 3)
                {
                    GameManager.theGameManager.hasBankAccount = false;
                    Popup.thePopup.ShowPopup(Popup.POPUP_TYPES.ACCOUNT_BLOCKED, "", null);
                }
            }
        }
        // The save comes last so that every change above is stored.
        GameManager.theGameManager.saveGame();
    }

    public void WaitToHour(int hour)
    {
        // Stops any pending slowWait and any earlier hour wait, so only one HourWaiter runs.
        StopCoroutine("slowWait");
        StopCoroutine("HourWaiter");
        StartCoroutine("HourWaiter", hour);
    }

    public void FastForwardTime()
    {
        // From 20:51 to 20:59 the call has no effect.
        if(hours == 20 && minutes > 50)
        {

        }
        else
        {
            Time.timeScale = 20;
            // Speed returns to 1 at or after 21:00, and before 7:15 off the bench when the minute
            // is below 15. For example, 6:10 stays at normal speed while 6:20 runs at 20x.
            if (hours >= 21 || (hours < 7 && minutes < 15 && !Tramp.theTramp.isOnBench))
            {
                Time.timeScale = 1;
            }
        }
    }

    public void SlowTime()
    {
        Time.timeScale = 1;
    }

    public void WaitForMinutes(int minsToWait)
    {
        // Restarts by name, so a new request replaces the previous minute wait.
        StopCoroutine("MinuteWaiter");
        StartCoroutine("MinuteWaiter", minsToWait);
    }

    /// <summary>
    /// Cancels both waiters, returns to normal speed and refreshes an open popup's text.
    /// </summary>
    public void StopWaitingAndSpeedUp()
    {
        StopCoroutine("MinuteWaiter");
        StopCoroutine("HourWaiter");
        Time.timeScale = 1;
        if (Popup.isShowing == true)
        {
            Popup.thePopup.SetupText();
        }
    }

    /// <summary>
    /// Runs at 5x speed until the target minute. Within the same hour it waits for an exact match,
    /// for example 14:20 plus 15 stops at 14:35. Otherwise it targets the next hour, for example
    /// 14:50 plus 20 stops at 15:10. A target minute above 58 is cut to 58, so 50 plus 70 stops at
    /// hour+1:58.
    /// </summary>
    IEnumerator MinuteWaiter(int minsToWait)
    {
        Time.timeScale = 5;
        float theMinute = minutes;
        if(minsToWait + theMinute < 60)
        {
            while(minutes != theMinute + minsToWait)
            {
                yield return null;
            }
        }
        else
        {
            bool b = true;
            float theHour = hours + 1;
            float theTrueMinute = (theMinute + minsToWait - 60);
            if(theTrueMinute > 58)
            {
                theTrueMinute = 58;
            }
            while(b)
            {
                if(hours >= theHour && minutes >= theTrueMinute)
                {
                    b = false;
                }
                yield return null;
            }
        }
        Time.timeScale = 1;
    }

    /// <summary>
    /// Runs at 30x speed until hours equals the target, then until the starting minute comes round
    /// again. For example, WaitToHour(17) called at 14:20 stops at 17:20.
    /// </summary>
    IEnumerator HourWaiter(int hour)
    {
        Time.timeScale = 30;
        isWaitingToHour = true;
        float theMinute = minutes;
        while (hours != hour)
        {
            yield return null;
        }
        while (theMinute != minutes)
        {
            yield return null;
        }
        isWaitingToHour = false;
        Time.timeScale = 1;
        // Waiting ends any shower and restarts the rain countdown.
        StopRain();
        if (Popup.isShowing == true)
        {
            Popup.thePopup.SetupText();
        }
        // After the wait, a tramp resting in the library, bar or toilet is warmed, released from
        // that place, and the place's buttons are made usable again.
        if (Tramp.theTramp.isInLibrary == true)
        {
            LibraryMenu.instance.SetCanUse();
            LibraryMenu.instance.theRestButton.SetActive(true);
            LibraryMenu.instance.theLeaveButton.SetActive(true);
            Tramp.theTramp.isInLibrary = false;
            Tramp.theTramp.SetWarmed();
        }
        if (Tramp.theTramp.isInBar == true)
        {
            Tramp.theTramp.SetWarmed();
            BarMenu.instance.SetCanUse();
            Tramp.theTramp.isInBar = false;
        }
        if (Tramp.theTramp.isInToilet == true)
        {
            Tramp.theTramp.SetWarmed();
            ToiletMenu.instance.SetCanUse();
            ToiletMenu.instance.theLeaveButton.SetActive(true);
            ToiletMenu.instance.theWaitButton.SetActive(true);
            ToiletMenu.instance.theWashButton.SetActive(true);
            Tramp.theTramp.isInToilet = false;
        }
        if(LaundretteMenu.isShowing)
        {
            Tramp.theTramp.SetWarmed();
        }
    }

    /// <summary>
    /// After 1.5 scaled seconds, time nearly freezes at a scale of 0.0001 rather than stopping
    /// completely.
    /// </summary>
    IEnumerator slowWait()
    {
        yield return new WaitForSeconds(1.5f);
        Time.timeScale = 0.0001f;
    }

    IEnumerator lampSwitch(bool switchOn)
    {
        // The lazy fill covers a lamp switch that runs before Start has set the array.
        if(theLampSwitches == null)
        {
            theLampSwitches = FindObjectsOfType<LampSprite>();
        }
        yield return new WaitForSeconds(0.13f);
        // When time is fast-forwarded, every lamp is set straight to its final state without
        // flicker.
        if(Time.timeScale != 1)
        {
            if (switchOn)
            {
                for (int i = 0; i < theLights.Length; i++)
                {
                    theLights[i].SetActive(true);
                }
                for (int i = 0; i < theLampSwitches.Length; i++)
                {
                    theLampSwitches[i].ForceSwitch(true);
                }
            }
            else
            {
                for (int i = 0; i < theLights.Length; i++)
                {
                    theLights[i].SetActive(false);
                }
                for (int i = 0; i < theLampSwitches.Length; i++)
                {
                    theLampSwitches[i].ForceSwitch(false);
                }
            }
        }
        else
        {
            // At normal speed, the lamp sound plays once if any lamp sprite is on screen, and only
            // when the lamps are switching on.
            if (switchOn)
            {
                for (int i = 0; i < theLampSwitches.Length; i++)
                {
                    if (theLampSwitches[i].theRenderer.isVisible)
                    {
                        MusicManager.theMusicManager.DoSFX(MusicManager.theMusicManager.lampOnClip, 0.75f, true);
                        break;
                    }
                }
            }
            // The flicker runs the same way in both directions: lights on, then off, then on, then
            // off, then on. Each step changes the sprites and waits a short scaled delay.
            for (int i = 0; i < theLights.Length; i++)
            {
                theLights[i].SetActive(true);
            }
            for (int i = 0; i < theLampSwitches.Length; i++)
            {
                theLampSwitches[i].changeSprite();
            }
            yield return new WaitForSeconds(0.05f);
            for (int i = 0; i < theLights.Length; i++)
            {
                theLights[i].SetActive(false);
            }
            for (int i = 0; i < theLampSwitches.Length; i++)
            {
                theLampSwitches[i].changeSprite();
            }
            yield return new WaitForSeconds(0.03f);
            // Before each further flicker step, the time scale is checked again. If a fast-forward
            // has started, the lamps jump to their final state.
            if (Time.timeScale != 1)
            {
                if (switchOn)
                {
                    for (int i = 0; i < theLights.Length; i++)
                    {
                        theLights[i].SetActive(true);
                    }
                    for (int i = 0; i < theLampSwitches.Length; i++)
                    {
                        theLampSwitches[i].ForceSwitch(true);
                    }
                }
                else
                {
                    for (int i = 0; i < theLights.Length; i++)
                    {
                        theLights[i].SetActive(false);
                    }
                    for (int i = 0; i < theLampSwitches.Length; i++)
                    {
                        theLampSwitches[i].ForceSwitch(false);
                    }
                }
            }
            else
            {
                for (int i = 0; i < theLights.Length; i++)
                {
                    theLights[i].SetActive(true);
                }
                for (int i = 0; i < theLampSwitches.Length; i++)
                {
                    theLampSwitches[i].changeSprite();
                }
                yield return new WaitForSeconds(0.03f);
                if (Time.timeScale != 1)
                {
                    if (switchOn)
                    {
                        for (int i = 0; i < theLights.Length; i++)
                        {
                            theLights[i].SetActive(true);
                        }
                        for (int i = 0; i < theLampSwitches.Length; i++)
                        {
                            theLampSwitches[i].ForceSwitch(true);
                        }
                    }
                    else
                    {
                        for (int i = 0; i < theLights.Length; i++)
                        {
                            theLights[i].SetActive(false);
                        }
                        for (int i = 0; i < theLampSwitches.Length; i++)
                        {
                            theLampSwitches[i].ForceSwitch(false);
                        }
                    }
                }
                else
                {
                    for (int i = 0; i < theLights.Length; i++)
                    {
                        theLights[i].SetActive(false);
                    }
                    for (int i = 0; i < theLampSwitches.Length; i++)
                    {
                        theLampSwitches[i].changeSprite();
                    }
                    yield return new WaitForSeconds(0.1f);
                    if(Time.timeScale != 1)
                    {
                        if (switchOn)
                        {
                            for (int i = 0; i < theLights.Length; i++)
                            {
                                theLights[i].SetActive(true);
                            }
                            for (int i = 0; i < theLampSwitches.Length; i++)
                            {
                                theLampSwitches[i].ForceSwitch(true);
                            }
                        }
                        else
                        {
                            for (int i = 0; i < theLights.Length; i++)
                            {
                                theLights[i].SetActive(false);
                            }
                            for (int i = 0; i < theLampSwitches.Length; i++)
                            {
                                theLampSwitches[i].ForceSwitch(false);
                            }
                        }
                    }
                    else
                    {
                        for (int i = 0; i < theLights.Length; i++)
                        {
                            theLights[i].SetActive(true);
                        }
                        for (int i = 0; i < theLampSwitches.Length; i++)
                        {
                            theLampSwitches[i].changeSprite();
                        }
                        // After the last 0.13-second pause, ForceSwitch leaves every lamp and
                        // light in the requested state.
                        yield return new WaitForSeconds(0.13f);
                        if (switchOn)
                        {
                            for (int i = 0; i < theLights.Length; i++)
                            {
                                theLights[i].SetActive(true);
                            }
                            for (int i = 0; i < theLampSwitches.Length; i++)
                            {
                                theLampSwitches[i].ForceSwitch(true);
                            }
                        }
                        else
                        {
                            for (int i = 0; i < theLights.Length; i++)
                            {
                                theLights[i].SetActive(false);
                            }
                            for (int i = 0; i < theLampSwitches.Length; i++)
                            {
                                theLampSwitches[i].ForceSwitch(false);
                            }
                        }
                    }
                }
            }
        }
    }

    IEnumerator warningTextWait(string s)
    {
        // Waits until no message bubble is showing, so the warning never overlaps one.
        while (MessageBubble.isShowing == true)
        {
            yield return null;
        }
        warningText.text = s;
        // The text is set at any hour, but the fade runs only after 14:00. The 18:00 caller always
        // qualifies.
        if(hours > 14)
        {
            float t = 0;
            while (t < 1)
            {
                // Each frame lerps from the current colour with a growing t, so the text reaches
                // white within about 4 scaled seconds. It then holds for 2 seconds and fades to
                // clear the same way.
                Color newColor = Color.Lerp(warningText.color, Color.white, t);
                warningText.color = newColor;
                yield return null;
                t += Time.deltaTime / 4;
            }
            WaitForSeconds waiter = new WaitForSeconds(2);
            yield return waiter;
            t = 0;
            while (t < 1)
            {
                Color newColor = Color.Lerp(warningText.color, Color.clear, t);
                warningText.color = newColor;
                yield return null;
                t += Time.deltaTime / 4;
            }
        }
    }
}
