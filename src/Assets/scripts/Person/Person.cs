/*
 * Drives one street pedestrian, police officer or dog. On each enable it rerolls generosity,
 * pocket money, spawn side and walk speed from perks, maladies, weather, time of day and events.
 * LateUpdate then walks it across the street until it is 16 units from the tramp, where it
 * deactivates itself for reuse. A click in OnMouseDown sends the tramp toward the person; once the
 * tramp is within 2.6 units, LateUpdate starts beggingWait or paperWait, which turn generosity
 * into a money amount and a speech line, and talkingTimer or talkingTimerPapers later pay out and
 * release the person. An officer can instead be sent chasing through DoChase, which leads via
 * STATE_CHASING and DoPoliceWarning to PoliceWait, where the stop ends in a warning, a final
 * warning, a kind release or an arrest. Static flags such as someoneIsTalking, policeChasing and
 * talkInitiated are shared by every instance and act as one street-wide conversation lock, so each
 * path that sets them clears them again when it ends.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// Expects an Interactable, a TheAnimator and a BoxCollider on the same object, which Awake
/// fetches. It also needs an AudioSource for the sounds played in DoChase and the talking timers.
/// </summary>
public class Person : MonoBehaviour
{
    /// <summary>
    /// WALKING moves along x, WATCHING and TALKING stand still in idle, and CHASING moves toward
    /// the tramp. CHASING is only entered through DoChase.
    /// </summary>
    public enum PersonStates
    {
        STATE_WALKING,
        STATE_TALKING,
        STATE_WATCHING,
        STATE_CHASING
    }

    /// <summary>
    /// LateUpdate and the response methods toggle its used flag. LateUpdate clears the flag again
    /// only while nobody is talking and talkCount is below 3.
    /// </summary>
    private Interactable theInteractable;

    private TheAnimator anim;

    /// <summary>
    /// Disabled once the person is finished with the tramp. Unity's OnMouse callbacks below rely on
    /// this collider.
    /// </summary>
    private BoxCollider theCollider;

    /// <summary>
    /// Prefab instantiated in LateUpdate when a choice event fires; its ChoiceBubbles coroutine is
    /// handed this Person.
    /// </summary>
    public GameObject theChoiceBubbles;

    /// <summary>
    /// Shared by all people. It counts non-paper begs since the last choice bubble, and a new
    /// bubble can only appear once it exceeds 5.
    /// </summary>
    public static int ChoiceCount;

    /// <summary>
    /// Units per second along x. The inspector value is saved once into origWalkSpeed, then
    /// overwritten on each enable, by DoChase (2.1) and after a police stop (0.65).
    /// </summary>
    public float walkSpeed;

    /// <summary>
    /// Street-wide lock: while it is true, every person marks itself used in LateUpdate, and
    /// OnMouseDown and OnMouseOver return early.
    /// </summary>
    public static bool someoneIsTalking;

    public AudioClip clickSound;

    /// <summary>
    /// Played at low volume for an arriving officer, at the start of a chase and with every payout.
    /// </summary>
    public AudioClip cashSound;

    /// <summary>
    /// Played alongside each happiness loss from a hostile response in talkingTimer.
    /// </summary>
    public AudioClip badNewsClip;

    /// <summary>
    /// The cursor OnMouseOver sets in every branch, whether the tramp is begging or selling papers.
    /// </summary>
    public Texture2D mouseTextureBeg;

    public Texture2D mouseTextureSell;

    public Texture2D mouseTextureNeutral;

    /// <summary>
    /// Must stay in step with the sign of localScale.x. flip toggles both together, and OnEnable
    /// reassigns it after flipping.
    /// </summary>
    public bool facingRight = true;

    /// <summary>
    /// Rolled in OnEnable, adjusted in beggingWait and zeroed by NoticeCrime. Its bracket decides
    /// the response: below 1 hostile, up to 40 silent, up to 75 no money, then rising shares of
    /// money.
    /// </summary>
    private float generosity;

    /// <summary>
    /// Cash this person carries: 1.25 to 4.0 before the event and suit adjustments. beggingWait
    /// pays out a fraction of it.
    /// </summary>
    public float money;

    /// <summary>
    /// Result of the last beg: -1 means a hostile refusal, 0 a polite refusal, and anything above 0
    /// is paid by talkingTimer.
    /// </summary>
    public float givingMoney;

    /// <summary>
    /// Direction of travel, where true walks toward +x. NoticeCrimeTimer reverses it.
    /// </summary>
    private bool startsFromLeft;

    /// <summary>
    /// Set by generateTerribleResponse and cleared by the friendly and paper responses.
    /// talkingTimer applies the happiness penalty while it is true.
    /// </summary>
    private bool isbad;

    /// <summary>
    /// Police cannot be begged from, are counted in PedestrianManager.currentPolice, walk 26%
    /// faster and drive the tramp's isPoliceNear flag.
    /// </summary>
    public bool isPolice;

    public bool isSuit;

    /// <summary>
    /// OnEnable only ever sets this to true, on a 5-in-10 roll for people who are neither police
    /// nor dogs.
    /// </summary>
    private bool willWatchBusking = false;
    /// <summary>
    /// Shared count of people in STATE_WATCHING. It goes up when someone stops to watch and down
    /// when a watcher consumes buskingComplete.
    /// </summary>
    public static int buskingWatchers;
    /// <summary>
    /// Shared one-shot flag: the first watcher whose LateUpdate sees it clears it, so one
    /// completion lowers buskingWatchers once.
    /// </summary>
    public static bool buskingComplete;

    /// <summary>
    /// Decided once per enable. It lets OnMouseOver and OnMouseExit fade the size-up hint only for
    /// people rolled as highly generous.
    /// </summary>
    private bool sizeUpEnabled = false;

    /// <summary>
    /// Switched by LateUpdate; the coroutines set it back to WALKING when a conversation ends.
    /// </summary>
    public PersonStates currentState;

    /// <summary>
    /// Toggled on enable and by DoHideSizeUp; theActualSizeUpSprite handles the hover fade-in and
    /// fade-out.
    /// </summary>
    public GameObject sizeUpSprite;
    public SizeUpSprite theActualSizeUpSprite;

    /// <summary>
    /// Shared flag that is true from DoChase until PoliceWait ends. It blocks a second chase and
    /// any beg completing in LateUpdate.
    /// </summary>
    public static bool policeChasing = false;

    /// <summary>
    /// Number of begs completed at this person. It is forced to 3 when an outcome is final, and at
    /// 3 OnMouseDown and OnMouseOver reject the person.
    /// </summary>
    private int talkCount;

    /// <summary>
    /// Set by a click or by a police warning. While it is true, LateUpdate waits for the tramp to
    /// come within 2.6 units to complete the beg.
    /// </summary>
    public bool thisIsTalking;

    /// <summary>
    /// Records that the person turned to face the tramp, so the code that ends a conversation can
    /// turn them back to their walking direction.
    /// </summary>
    public bool didFlip;

    /// <summary>
    /// Prefab that buskingApplause and generatePoliceArrest instantiate directly; the other lines
    /// go through MessageBubbleManager.
    /// </summary>
    public MessageBubble theMessageBubble;

    /// <summary>
    /// Baseline captured once in Awake. OnEnable rebuilds animation speed from it, so reusing the
    /// object does not compound the reduction.
    /// </summary>
    private float origAnimSpeed;

    /// <summary>
    /// Zero until the first OnEnable copies the inspector walkSpeed into it. Later enables vary
    /// around this value rather than the last rolled speed.
    /// </summary>
    private float origWalkSpeed;

    /// <summary>
    /// Unflipped x scale. flip and OnEnable compare localScale.x against it to tell which way the
    /// sprite faces.
    /// </summary>
    private float origXScale;

    /// <summary>
    /// Reason flags for a police stop, together with the two below. PoliceWait reads them to add
    /// crime and pick the warning line, and clears all three on every exit path.
    /// </summary>
    public bool isChasingForTrash;

    public bool isChasingForBreakingIn;

    public bool isChasingForFire;

    /// <summary>
    /// Rolled so that 60% of non-dog people react to break-ins and fires; the STEALTHY perk turns
    /// it off for everyone.
    /// </summary>
    private bool willReactToCrime;

    /// <summary>
    /// Limits the crime reaction to once per enable.
    /// </summary>
    private bool crimeNoticed;

    /// <summary>
    /// Dogs are never clickable, triple their base speed, skip crime reactions and busking, and
    /// clear PedestrianManager.dogExists when they leave.
    /// </summary>
    public bool isDog;
    /// <summary>
    /// Shared flag set 0.2 s after a click by initWait. It is cleared when the beg, paper sale,
    /// timeout or police stop ends.
    /// </summary>
    public static bool talkInitiated;

    /// <summary>
    /// Fetches any components not yet assigned and captures the animation speed and x scale. Awake
    /// runs before the first OnEnable, so these are the unmodified inspector values.
    /// </summary>
    private void Awake()
    {
        if (!theInteractable)
        {
            theInteractable = GetComponent<Interactable>();
        }
        if (!anim)
        {
            anim = GetComponent<TheAnimator>();
        }
        if (!theCollider)
        {
            theCollider = GetComponent<BoxCollider>();
        }
        origAnimSpeed = anim.animationSpeed;
        origXScale = transform.localScale.x;
    }

    /// <summary>
    /// Resets and rerolls every per-visit value, because a person who leaves is deactivated and
    /// later re-enabled rather than destroyed. Example: a base generosity of 50, hygiene of 60 and
    /// no CHARISMA gives 50 + 60 × 0.06 = 53.6, and winter adds 5 more for 58.6.
    /// </summary>
    private void OnEnable()
    {
        // When PedestrianManager reports zero current people, the object switches itself off at
        // once and none of the rolls below run.
        if (PedestrianManager.currentPeople == 0)
        {
            gameObject.SetActive(false);
            return;
        }

        willReactToCrime = false;
        // Random.Range with ints excludes the maximum, so a roll of 0–5 out of 0–9 gives a 60%
        // chance.
        if (Random.Range(0,10) < 6 && !isDog)
        {
            willReactToCrime = true;
        } 

        //Stealthy perk removes the crime reaction
        if (GameManager.theGameManager.HasPerk(GameManager.thePerks.STEALTHY))
        {
            willReactToCrime = false;
        }

        crimeNoticed = false;

        thisIsTalking = false;
        // Police keep their collider and Interactable as they are; everyone else becomes clickable
        // again after an earlier visit disabled them.
        if (!isPolice)
        {
            theCollider.enabled = true;
            theInteractable.used = false;
        }
        talkCount = 0;

        // The integer overload gives -2 to 96 inclusive, stored as a float.
        generosity = Random.Range(-2, 97);

        //Martyr perk increases generosity by number of afflictions		
        if (GameManager.theGameManager.HasPerk(GameManager.thePerks.MARTYR))
        {
            // Two points per malady, capped at 12: 4 maladies give 8, while 7 would give 14 and
            // are cut to 12.
            int bonusGen = MaladyManager.instance.GetMaladyCount() * 2;
            if (bonusGen > 12)
            {
                bonusGen = 12;
            }

            generosity += bonusGen;
        }

        //Haggard adds some generosity
        if (MaladyManager.instance.HasMalady(MaladyTypes.HAGGARD))
        {
            generosity += 5f;
        }

        // A 3-in-10 CHARISMA roll (7, 8 or 9) replaces the hygiene rule entirely, so it also
        // avoids the -14 penalty for hygiene of 20 or less.
        if (GameManager.theGameManager.HasPerk(GameManager.thePerks.CHARISMA) && Random.Range(0,10) > 6)
        {
            generosity += 5;
        }
        else if (Tramp.theTramp.hygiene > 20f)
        {
            // Scales with hygiene: 21 gives about +1.3 and 100 gives +6.
            generosity += Tramp.theTramp.hygiene * 0.06f;
        }
        else
        {
            generosity -= 14;
        }
        if (GameManager.theGameManager.HasPerk(GameManager.thePerks.DOG))
        {
            generosity += 6;
        }
        if (GameManager.theGameManager.HasPerk(GameManager.thePerks.BEGGAR) == true)
        {
            generosity += 4;
        }
        if (GameManager.theGameManager.HasPerk(GameManager.thePerks.M_BEGGAR) == true)
        {
            if (TimeManager.theTimeManager.currentTimeState == TimeManager.TIME_STATES.AM_RUSHHOUR || TimeManager.theTimeManager.currentTimeState == TimeManager.TIME_STATES.PM_RUSHHOUR)
            {
                generosity += 8;
            }
        }
        if (GameManager.theGameManager.HasPerk(GameManager.thePerks.SMOOTH_TALKER))
        {
            if (Tramp.theTramp.hygiene > 90f)
            {
                generosity += 9;
            }
        }
        if (LibraryMenu.instance && LibraryMenu.instance.currentBookEffect == BOOK_EFFECTS.PEOPLE_SKILLS)
        {
            generosity += 6;
        }

        //More generous in winter
        if (GameManager.theGameManager.isWinter || TimeManager.isRaining)
        {
            if (GameManager.theGameManager.HasPerk(GameManager.thePerks.PLUVIORRO))
            {
                generosity += 6;
            }
            generosity += 5;
        }

        //Bad affliction reduces generosity
        if (MaladyManager.instance.HasMalady(MaladyTypes.SOCIALLY_INEPT))
        {
            generosity -= 9;
        }

        //Tabloid slur event reduces generosity
        int govEventLevel = GovEvent.instance.GetEventLevel(GovEvent.TYPE.TABLOID_SLUR);
        // Tabloid level 1 costs 6 points; level 2 or higher costs 9 and also cuts money by 30%
        // below.
        if (govEventLevel > 0)
        {
            generosity -= 6;
        }

        if (govEventLevel > 1)
        {
            generosity -= 3;
        }

        //Tenacity
        if (GameManager.theGameManager.HasPerk(GameManager.thePerks.TENACITY))
        {
            if (Tramp.theTramp.happiness > 80f)
            {
                generosity += 8;
            }
        }

        //Bit less generous on the first day
        if (GameManager.theGameManager.dayCount < 2)
        {
            generosity -= 3;
        }

        // The float overload, so any value from 1.25 to 4.0.
        money = Random.Range(1.25f, 4.0f);

        if (govEventLevel > 1)
        {
            //Govt is spending less on welfare
            money *= 0.7f;
        }

        // Suits carry more but give a little less: 2.0 becomes (2.0 + 1) × 1.1 = 3.3.
        if (isSuit)
        {
            money += 1;
            money *= 1.1f;
            generosity -= 2;
        }

        currentState = PersonStates.STATE_WALKING;

        // Biases the spawn side toward where the tramp faces. Facing right, the 0–9 roll becomes
        // 3–12, and values of 5 or more (8 of 10) spawn on the right; facing left it becomes -3–6,
        // and only 2 of 10 do.
        float sideFix = Random.Range(0, 10);
        if (Tramp.theTramp.facingRight)
        {
            sideFix += 3;
        }
        else
        {
            sideFix -= 3;
        }
        if (sideFix >= 5)
        {
            startsFromLeft = false;
        }
        else
        {
            startsFromLeft = true;
        }
     
        if (startsFromLeft)
        {
            // Spawns 12 units left of the tramp, and the sprite is flipped back to the unflipped
            // scale if a previous visit left it mirrored.
            transform.position = new Vector3(Tramp.theTramp.transform.position.x - 12, Random.Range(-1.55f, -1.15f), 5.4f + Random.Range(0.1f, 0.2f));
            if (transform.localScale.x != origXScale)
            {
                flip();
            }
            // Assigned after the flip, because flip toggles facingRight, which may be stale from
            // the previous visit.
            facingRight = true;

            if (isPolice)
            {
                if (GameManager.theGameManager.HasPerk(GameManager.thePerks.LOOKOUT))
                {
                    // With LOOKOUT, the side the officer is coming from is signalled through
                    // PoliceLookController.
                    PoliceLookController.instance.ActivateLeft();
                }
            }
        }
        else
        {
            // A right-side spawn mirrors the sprite so it faces its walking direction.
            transform.position = new Vector3(Tramp.theTramp.transform.position.x + 12, Random.Range(-1.55f, -1.15f), 5.4f + Random.Range(0.1f, 0.2f));
            if (transform.localScale.x == origXScale)
            {
                flip();
            }
            facingRight = false;

            if (isPolice)
            {
                if (GameManager.theGameManager.HasPerk(GameManager.thePerks.LOOKOUT))
                {
                    PoliceLookController.instance.ActivateRight();
                }
            }
        }
        //z order
        transform.position = new Vector3(transform.position.x, transform.position.y, transform.position.z + transform.position.y * 1.5f);

        // Only the first enable records the inspector speed, so later rolls never drift from
        // previous results.
        if (origWalkSpeed == 0)
        { 
            origWalkSpeed = walkSpeed; 
        }
        if (!isDog)
        {
            // Pedestrians vary from 0.35 below to 0.45 above the base speed; dogs keep the base
            // exactly.
            walkSpeed = Random.Range(origWalkSpeed - 0.35f, origWalkSpeed + 0.45f);
        }
        else
        {
            walkSpeed = origWalkSpeed;
        }

        if (TimeManager.theTimeManager.currentTimeState == TimeManager.TIME_STATES.AM_RUSHHOUR || TimeManager.theTimeManager.currentTimeState == TimeManager.TIME_STATES.PM_RUSHHOUR)
        {
            walkSpeed += 0.4f;
        }

        // The floor is applied before the police and dog multipliers, so police never go below 0.8
        // × 1.26 ≈ 1.0.
        if (walkSpeed < 0.8f)
        {
            walkSpeed = 0.8f;
        }

        if (isPolice)
        {
            walkSpeed *= 1.26f;
            // Animation speed falls as walk speed rises and is always rebuilt from origAnimSpeed.
            // If origAnimSpeed were 0.2, a walk speed of 1.5 would give 0.2 - 0.1035 = 0.0965; the
            // result is floored at 0.06.
            anim.animationSpeed = origAnimSpeed - (walkSpeed * 0.069f);
        }
        else
        {
            anim.animationSpeed = origAnimSpeed - (walkSpeed * 0.069f);
        }

        if (anim.animationSpeed < 0.06f)
        {
            anim.animationSpeed = 0.06f;
        }
        

        // An arriving officer plays the cash sound at low volume, unless the tramp is indoors or
        // unable to move.
        if (isPolice && !GameManager.theGameManager.IsInBuilding() && Tramp.theTramp.canMove)
        {
            MusicManager.theMusicManager.DoSFX(cashSound, 0.08f * GameManager.SFXVolume);
        }

        if (isDog)
        {
            // Tripled after the animation speed is set, so a dog's animation follows its base
            // speed rather than its running speed. Dogs are also pinned to a fixed lane at y
            // -1.95, z 2.3.
            walkSpeed *= 3.0f;
            transform.position = new Vector3(transform.position.x, -1.95f, 2.3f);
        }

        int watchchance = Random.Range(0,10);
        if (watchchance < 5 && !isPolice && !isDog)
        {
            willWatchBusking = true;
        }

        if (isPolice)
        {
            // Police count themselves in here; the matching decrement happens in LateUpdate when
            // they walk off.
            PedestrianManager.currentPolice++;
        }
        else if (!isDog)
        {
            //Size up sprite
            if (GameManager.theGameManager.HasPerk(GameManager.thePerks.SIZE_UP) && generosity > 70)
            {
                // Judged on the starting generosity, before any beg adjusts it, and only above 70.
                sizeUpEnabled = true;
                sizeUpSprite.SetActive(true);
            }
            else
            {
                sizeUpEnabled = false;
                sizeUpSprite.SetActive(false);
            }
        }
    }

    /// <summary>
    /// Mirrors the sprite by swapping localScale.x between origXScale and its negative, keeping
    /// facingRight in step. Callers that turn toward the tramp set didFlip so the turn can be
    /// undone later.
    /// </summary>
    public void flip()
    {
        if (transform.localScale.x == origXScale)
        {
            transform.localScale = new Vector3(-origXScale, transform.localScale.y, transform.localScale.z);
        }
        else
        {
            transform.localScale = new Vector3(origXScale, transform.localScale.y, transform.localScale.z);
        }
        facingRight = !facingRight;
    }

    /// <summary>
    /// Runs the state machine each frame. Then, separately from the state, it completes a pending
    /// beg once the tramp has walked close enough. Nothing happens while the pause menu is open.
    /// </summary>
    void LateUpdate()
    {
        if (PauseMenu.isShowing)
        {
            return;
        }

        switch (currentState)
        {
            case PersonStates.STATE_WALKING:
                anim.switchAnim(TheAnimator.animStates.STATE_WALK);
                // Movement is frame-rate independent: walkSpeed units per second in the spawn
                // direction.
                if (startsFromLeft)
                {
                    transform.position = new Vector3(transform.position.x + Time.deltaTime * walkSpeed, transform.position.y, transform.position.z);
                }
                else
                {
                    transform.position = new Vector3(transform.position.x - Time.deltaTime * walkSpeed, transform.position.y, transform.position.z);
                }

                //Am I stopped and listening to busking?
                if (Tramp.isBusking && willWatchBusking)
                {
                    // A willing watcher stops only between 1 and 3.8 units from the tramp on
                    // either side, so nobody stands on top of the performer. Stopping adds to the
                    // shared watcher count and turns the person toward the tramp.
                    if (transform.position.x - Tramp.theTramp.transform.position.x < 3.8f && transform.position.x - Tramp.theTramp.transform.position.x > -3.8f)
                    {
                        if (transform.position.x - Tramp.theTramp.transform.position.x > 1f || transform.position.x - Tramp.theTramp.transform.position.x < -1f)
                        {
                            buskingWatchers++;
                            currentState = PersonStates.STATE_WATCHING;
                            if (transform.position.x > Tramp.theTramp.transform.position.x && facingRight)
                            {
                                flip();
                                didFlip = true;
                            }
                            else if (transform.position.x < Tramp.theTramp.transform.position.x && !facingRight)
                            {
                                flip();
                                didFlip = true;
                            }
                        }
                    }
                }

                //Am I near tramp?
                if (isPolice)
                {
                    // Within 8.1 units on either side, an officer sets the tramp's isPoliceNear
                    // flag; outside that band it clears the flag.
                    if (transform.position.x - Tramp.theTramp.transform.position.x < 8.1f && transform.position.x - Tramp.theTramp.transform.position.x > -8.1f)
                    {
                        Tramp.theTramp.isPoliceNear = true;
                    }
                    else
                    {
                        Tramp.theTramp.isPoliceNear = false;
                    }

                    // A break-in in progress near police ends the activity and freezes the tramp.
                    // The chase starts on PedestrianManager's current policeman, which need not be
                    // this object. Returning skips the rest of this frame, including the
                    // off-screen check.
                    if (Tramp.theTramp.isPoliceNear && ParkedCarMenu.instance.isCurrentlyBreakingIn && !policeChasing && PedestrianManager.thePedestrianManager.theCurrentPoliceman != null)
                    {
						ParkedCarMenu.instance.Stop();
						Tramp.theTramp.canMove = false;
						PedestrianManager.thePedestrianManager.theCurrentPoliceman.isChasingForBreakingIn = true;
						PedestrianManager.thePedestrianManager.theCurrentPoliceman.DoChase();
						return;
					}
                    // The same for trash fires, flagging the fire reason so PoliceWait adds fire
                    // crime and uses fire wording.
                    if (Tramp.theTramp.isPoliceNear && TrashFireMenu.instance.isCurrentlySettingFire && !policeChasing && PedestrianManager.thePedestrianManager.theCurrentPoliceman != null)
                    {
						TrashFireMenu.instance.Stop();
						Tramp.theTramp.canMove = false;
						PedestrianManager.thePedestrianManager.theCurrentPoliceman.isChasingForFire = true;
						PedestrianManager.thePedestrianManager.theCurrentPoliceman.DoChase();
						return;
					}

                }
                else
                {
                    // Passers-by rolled to react notice a break-in or fire within 5.8 units, the
                    // same band IsNearTramp uses.
                    if (ParkedCarMenu.instance.isCurrentlyBreakingIn || TrashFireMenu.instance.isCurrentlySettingFire)
                    {
                        if (willReactToCrime)
                        {
                            if (transform.position.x - Tramp.theTramp.transform.position.x < 5.8f && transform.position.x - Tramp.theTramp.transform.position.x > -5.8f)
                            {
                                if (!crimeNoticed)
                                {
                                    NoticeCrime();
                                }
                            }
                        }
                    }
                }

                //Remove self
                if (transform.position.x > Tramp.theTramp.transform.position.x + 16 || transform.position.x < Tramp.theTramp.transform.position.x - 16)
                {
                    // Past 16 units on either side the person leaves: the counter for its kind is
                    // decremented, the object is disabled for reuse and parked at 999.
                    if (!isDog && !isPolice)
                    {
                        PedestrianManager.currentPeople--;
                    }
                    if (isPolice)
                    {
                        PedestrianManager.currentPolice--;
                        Tramp.theTramp.isPoliceNear = false;
                    }
                    if (isDog)
                    {
                        PedestrianManager.dogExists = false;
                    }
                    gameObject.SetActive(false);
                    transform.position = new Vector3(999, 999, 999);
                }

                //Make un-clickable when talking to anyone.
                if (someoneIsTalking)
                {
                    // While anyone is talking, every person marks its Interactable used. People
                    // with three begs are left as they are, so they stay unavailable.
                    theInteractable.used = true;
                }
                else if (talkCount < 3)
                {
                    theInteractable.used = false;
                }
                break;
            case PersonStates.STATE_CHASING:
                anim.currentState = TheAnimator.animStates.STATE_WALK;
                // Inside a building the officer freezes in place, still in CHASING, until the
                // tramp is back outside.
                if (GameManager.theGameManager.IsInBuilding())
                {
                    return;
                }
                // Closes in at walkSpeed until within 1 unit, then switches to TALKING and
                // delivers the warning. Because the state changes, this branch fires only once.
                if (Tramp.theTramp.transform.position.x > transform.position.x + 1)
                {
                    transform.position = new Vector3(transform.position.x + Time.deltaTime * walkSpeed, transform.position.y, transform.position.z);
                }
                else if (Tramp.theTramp.transform.position.x < transform.position.x - 1)
                {
                    transform.position = new Vector3(transform.position.x - Time.deltaTime * walkSpeed, transform.position.y, transform.position.z);
                }
                else
                {
                    currentState = PersonStates.STATE_TALKING;
                    DoPoliceWarning();
                }
                break;
            case PersonStates.STATE_TALKING:
                anim.currentState = TheAnimator.animStates.STATE_IDLE;
                break;
            case PersonStates.STATE_WATCHING:
                anim.currentState = TheAnimator.animStates.STATE_IDLE;
                // buskingComplete is consumed by the first watcher that sees it, so each
                // completion lowers buskingWatchers by one.
                if (buskingComplete)
                {
                    buskingComplete = false;
                    buskingWatchers--;
                }
                // When busking stops, watchers undo their turn and walk on in their original
                // direction.
                if (!Tramp.isBusking)
                {
                    if (didFlip)
                    {
                        flip();
                    }
                    currentState = PersonStates.STATE_WALKING;
                }
                break;
        }

        // Completes a beg started by OnMouseDown once the tramp is within 2.6 units. Police never
        // qualify, and a running chase blocks it.
        if (thisIsTalking && !policeChasing)
        {
            if (transform.position.x - Tramp.theTramp.transform.position.x < 2.6f &&  transform.position.x - Tramp.theTramp.transform.position.x > -2.6f && !isPolice)
            {
                // Pausing at the moment of arrival drops the request instead of completing it.
                if (PauseMenu.isShowing)
                {
                    thisIsTalking = false;
                    return;
                }

                //Interaction Successful
                StopCoroutine("BeggingTimeout");
                // Otherwise the timeout would cancel this conversation 3.6 s after the click.
                thisIsTalking = false;

                Tramp.theTramp.beg();

                // Begging near police turns into a chase. With PRACTICALLY_INVISIBLE the chase
                // starts on a roll below 85 of 0–99, so 15% of begs go ahead; without it, every
                // beg near police is stopped whenever a current policeman exists. Selling papers
                // never draws police here.
                if (Tramp.theTramp.isPoliceNear && !Tramp.theTramp.isSellingPapers)
                {
                    if (GameManager.theGameManager.HasPerk(GameManager.thePerks.PRACTICALLY_INVISIBLE))
                    {
                        if (Random.Range(0, 100) < 85 && PedestrianManager.thePedestrianManager.theCurrentPoliceman != null)
                        {
                            PedestrianManager.thePedestrianManager.theCurrentPoliceman.DoChase();
                            return;
                        }
                    }
                    else if (PedestrianManager.thePedestrianManager.theCurrentPoliceman != null)
                    {
                        PedestrianManager.thePedestrianManager.theCurrentPoliceman.DoChase();
                        return;
                    }
                }

                // Takes the street-wide lock and counts the beg before choosing what happens next.
                someoneIsTalking = true;
                talkCount++;
                if (!Tramp.theTramp.isSellingPapers)
                {
                    //Chance for choice bubble
                    int chanceForChoice = Random.Range(0,100);
                    // ChoiceCount rises on every beg, so a choice bubble needs at least 6 begs
                    // since the last one, plus an 8% roll (0–7 of 0–99).
                    ChoiceCount++;
                    if (chanceForChoice < 8 && ChoiceCount > 5)
                    {
                        ChoiceCount = 0;
                        GameObject newChoice = Instantiate(theChoiceBubbles);
                        // The coroutine runs on the new bubble's own component, so it carries on
                        // independently of this person. The tramp is left unable to move.
                        newChoice.GetComponent<ChoiceBubbles>().StartCoroutine(newChoice.GetComponent<ChoiceBubbles>().choiceWait(this));
                        Tramp.theTramp.canMove = false;
                    }
                    else
                    {
                        // Stopping by name first keeps only one beggingWait running for this
                        // person.
                        StopCoroutine("beggingWait");
                        StartCoroutine("beggingWait");
                    }    
                }
                else
                {
                    // Paper sales have their own wait and payout path.
                    StopCoroutine("paperWait");
                    StartCoroutine("paperWait");
                }
                Tramp.theTramp.lookTarget = gameObject;
            }
        }
    }

    /// <summary>
    /// Called when a chasing officer reaches the tramp. It takes the talking lock, freezes the
    /// tramp and restarts PoliceWait, which clears the talking flags again on each of its exits.
    /// </summary>
    private void DoPoliceWarning()
    {
        Tramp.theTramp.lookTarget = gameObject;
        Tramp.theTramp.canMove = false;
        someoneIsTalking = true;
        thisIsTalking = true;
        StopCoroutine("PoliceWait");
        StartCoroutine("PoliceWait");
    }

    /// <summary>
    /// True when the person is within 5.8 units of the tramp on either side, the same band
    /// LateUpdate uses for noticing crime.
    /// </summary>
    public bool IsNearTramp()
    {
        if (transform.position.x - Tramp.theTramp.transform.position.x < 5.8f && transform.position.x - Tramp.theTramp.transform.position.x > -5.8f)
        {
            return true;
        }
        else
        {
            return false;
        }
    }

    /// <summary>
    /// Resolves a police stop in order. It adds crime for the chase reason, then picks an arrest, a
    /// kind release, a final warning that moves the tramp to another city, or a plain warning. The
    /// arrest test comes first, so a high crime level overrides a successful kind roll.
    /// </summary>
    IEnumerator PoliceWait()
    {
        // Counted through PerkManager before anything else, whatever the outcome.
        PerkManager.instance.IncreaseCrime(7);
        Tramp.theTramp.canMove = false;
        yield return new WaitForSeconds(0.4f);
        // Set again after the pause, so the tramp stays frozen even if movement was re-enabled in
        // the meantime.
        Tramp.theTramp.canMove = false;

        if (isChasingForFire)
        {
            Tramp.theTramp.changeCrime(5f);
        }

        // The break-in increase lands before the threshold test. If changeCrime adds its argument,
        // a single break-in of 55 from a level of 0 already passes the default limit of 54.
        if (isChasingForBreakingIn)
        {
            Tramp.theTramp.changeCrime(55f);
        }

        GameManager.theGameManager.policeCaughtCount++;

        // The tramp is arrested above 54, or above 39 once the police funding event passes level
        // 2.
        int crimeForArrest = 54;
        if (GovEvent.instance.GetEventLevel(GovEvent.TYPE.POLICE_FUNDING) > 2)
        {
            crimeForArrest = 39;
        }

        //Chance for kind response
        bool isKind = false;
        // About a 3% chance of a kind officer; PERMISSIVE_PRONE adds a second roll of about 6%
        // while crime is under 15.
        if (Random.value > 0.97f)
        {
            isKind = true;
        }
        if (GameManager.theGameManager.HasPerk(GameManager.thePerks.PERMISSIVE_PRONE))
        {
            if (Tramp.theTramp.crimeLevel < 15f)
            {
                if (Random.value > 0.94f)
                {
                    isKind = true;
                }
            }
        }

        //Do stuffs, caught?
        if (Tramp.theTramp.crimeLevel > crimeForArrest)
        {

            //You got arrested!
            isChasingForBreakingIn = false;
            isChasingForFire = false;
            isChasingForTrash = false;
            generatePoliceArrest();

            //Wait for popup to disappear
            while (Popup.isShowing)
            {
                yield return null;
            }
            // Once the popup has closed and 2.6 s pass, the shared flags are released before
            // ShowPrisonEvent takes over.
            yield return new WaitForSeconds(2.6f);
            policeChasing = false;
            thisIsTalking = false;
            someoneIsTalking = false;
            talkInitiated = false;
            Tramp.theTramp.ShowPrisonEvent();
            yield return new WaitForSeconds(1.6f);
            // Afterwards the officer resumes walking and undoes any turn it made toward the tramp.
            currentState = PersonStates.STATE_WALKING;
            if (didFlip)
            {
                flip();
            }
            didFlip = false;
            yield break;
        }
        else if (isKind)
        {
            //And you're free...
            GenerateKindResponse();
        }
        else
        {
            // Each plain stop counts toward the warning limit: 3, or 4 while a BANDANA is carried.
            // With no bandana, the fourth stop (4 > 3) becomes the final warning.
            Tramp.theTramp.policeWarningCount++;
            int maxWarnings = 3;
            if (InventoryManager.instance.GetItemCount(ITEM_TYPES.BANDANA) > 0)
            {
                maxWarnings = 4;
            }

            // DESPERATION waives this 5-point increase while hunger is under 25.
            if (GameManager.theGameManager.HasPerk(GameManager.thePerks.DESPERATION))
            {
                if (Tramp.theTramp.hunger < 25f)
                {
                    //Don't increase crime!
                }
                else
                {
                    Tramp.theTramp.changeCrime(5f);
                }
            } 
            else
            {
                Tramp.theTramp.changeCrime(5f);
            }

            if (Tramp.theTramp.policeWarningCount > maxWarnings)
            {
                // With SMALL_FRY the final warning also needs a crime level above 20. Otherwise
                // the count stays above the limit and this stop falls through to an ordinary
                // warning below.
                if (GameManager.theGameManager.HasPerk(GameManager.thePerks.SMALL_FRY))
                {
                    if (Tramp.theTramp.crimeLevel > 20f)
                    {
                        // The counter resets, so the next run of warnings starts from zero.
                        Tramp.theTramp.policeWarningCount = 0;
                        generatePoliceFinalWarning();
                        //Don't release yet!
                        isChasingForBreakingIn = false;
                        isChasingForFire = false;
                        isChasingForTrash = false;

                        // A NECKERCHIEF skips this 5-point increase on a 30% roll.
                        if (InventoryManager.instance.GetItemCount(ITEM_TYPES.NECKERCHIEF) > 0)
                        {
                            if (Random.value < 0.3f)
                            {
                                //ignore
                            }
                            else
                            {
                                Tramp.theTramp.changeCrime(5f);
                            }
                        }
                        else
                        {
                            Tramp.theTramp.changeCrime(5f);
                        }

                        // Records already above 30 take 10 more on top.
                        if (Tramp.theTramp.crimeLevel > 30f)
                        {
                            //Extra!
                            Tramp.theTramp.changeCrime(10f);
                        }
                        PerkManager.instance.IncreaseCrime(9);

                        yield return new WaitForSeconds(2.5f);
                        policeChasing = false;
                        // After a 2.5 s pause for the speech, the tramp is moved to another city
                        // and the shared flags are released. A drunk tramp takes 10 more crime
                        // after the move.
                        GameManager.theGameManager.MoveCity(false);
                        if (Tramp.theTramp.isDrunk)
                        {
                            Tramp.theTramp.changeCrime(10f);
                        }
                        thisIsTalking = false;
                        someoneIsTalking = false;
                        talkInitiated = false;
                        yield break;
                    }
                }
                else
                {
                    // The same final-warning sequence, without the SMALL_FRY crime condition.
                    Tramp.theTramp.policeWarningCount = 0;
                    generatePoliceFinalWarning();
                    //Don't release yet!
                    isChasingForBreakingIn = false;
                    isChasingForFire = false;
                    isChasingForTrash = false;

                    if (InventoryManager.instance.GetItemCount(ITEM_TYPES.NECKERCHIEF) > 0)
                    {
                        if (Random.value < 0.3f)
                        {
                            //ignore
                        }
                        else
                        {
                            Tramp.theTramp.changeCrime(5f);
                        }
                    }
                    else
                    {
                        Tramp.theTramp.changeCrime(5f);
                    }

                    if (Tramp.theTramp.crimeLevel > 30f)
                    {
                        //Extra!
                        Tramp.theTramp.changeCrime(10f);
                    }
                    PerkManager.instance.IncreaseCrime(9);

                    yield return new WaitForSeconds(2.5f);
                    policeChasing = false;
                    GameManager.theGameManager.MoveCity(false);
                    if (Tramp.theTramp.isDrunk)
                    {
                        Tramp.theTramp.changeCrime(10f);
                    }
                    thisIsTalking = false;
                    someoneIsTalking = false;
                    talkInitiated = false;
                    yield break;
                }
            }

            // The line follows the chase reason; break-ins and plain begging both use the begging
            // warning.
            if (isChasingForFire)
            {
                generatePoliceFireWarning();
            }
            else if (isChasingForTrash)
            {
                generatePoliceTrashWarning();
            }
            else
            {
                generatePoliceWarning();
            }

            isChasingForBreakingIn = false;
            isChasingForFire = false;
            isChasingForTrash = false;

            if (!isKind)
            {
                // Costs 3 happiness, or 4 with ANXIETY. DRIFTER rolls an integer from 0 up to one
                // below that, so 3 becomes 0, 1 or 2.
                int loseAmount = 3;
                if (MaladyManager.instance.HasMalady(MaladyTypes.ANXIETY))
                {
                    loseAmount += 1;
                }
                if (GameManager.theGameManager.HasPerk(GameManager.thePerks.DRIFTER))
                {
                    loseAmount = Random.Range(0, loseAmount);
                    Tramp.theTramp.changeHappiness(-loseAmount, true, 3.2f);
                } 
                else
                {
                    Tramp.theTramp.changeHappiness(-loseAmount, true, 3.2f);
                }  
            }
            yield return new WaitForSeconds(0.8f);

            // A second crime increase follows the warning: 10 above a level of 30, otherwise 5. It
            // is again skipped on a 30% roll when a NECKERCHIEF is carried.
            if (InventoryManager.instance.GetItemCount(ITEM_TYPES.NECKERCHIEF) > 0)
            {
                if (Random.value < 0.3f)
                {
                    //ignore
                }
                else
                {
                    if (Tramp.theTramp.crimeLevel > 30f)
                    {
                        Tramp.theTramp.changeCrime(10f);
                    }
                    else
                    {
                        Tramp.theTramp.changeCrime(5f);
                    }
                }
            }
            else
            {
                if (Tramp.theTramp.crimeLevel > 30f)
                {
                    Tramp.theTramp.changeCrime(10f);
                }
                else
                {
                    Tramp.theTramp.changeCrime(5f);
                }
            }
        }

        // Common release path for plain warnings and kind responses.
        yield return new WaitForSeconds(2.1f);

        if (isKind)
        {
            // A kind officer hands over 0.2 to 1.4, shown to two decimals before it is given.
            float kindMon = Random.Range(0.2f, 1.4f);
            FloatingTextManager.instance.CreateFloatingText("+ £" + kindMon.ToString("F2"), Tramp.theTramp.transform.position, 0f);
            Tramp.theTramp.giveCash(kindMon);
            Tramp.theTramp.changeHappiness(1, false, 0f);
        }

        policeChasing = false;
        Tramp.theTramp.lookTarget = null;
        Tramp.theTramp.canMove = true;
        thisIsTalking = false;
        someoneIsTalking = false;
        talkInitiated = false;
        currentState = PersonStates.STATE_WALKING;
        if (didFlip)
        {
            flip();
        }
        didFlip = false;

        // The officer leaves slowly. Animation speed drops from its current value, already lowered
        // by DoChase, by 0.65 × 0.065 ≈ 0.042, floored at 0.06.
        walkSpeed = 0.65f;

        isChasingForBreakingIn = false;
        isChasingForFire = false;
        isChasingForTrash = false;

        anim.animationSpeed -= walkSpeed * 0.065f;
        if (anim.animationSpeed < 0.06f)
        {
            anim.animationSpeed = 0.06f;
        }
    }

    /// <summary>
    /// Starts a chase on this officer. It sets the shared policeChasing flag, turns toward the
    /// tramp and switches to CHASING, which LateUpdate follows until the officer is within 1 unit.
    /// Unlike OnEnable, animation speed is lowered from its current value: a walk speed of 2.1
    /// takes off 0.1365, floored at 0.06.
    /// </summary>
    public void DoChase()
    {
        policeChasing = true;
        if (transform.position.x > Tramp.theTramp.transform.position.x && facingRight)
        {
            flip();
            didFlip = true;
        }
        else if (transform.position.x < Tramp.theTramp.transform.position.x && !facingRight)
        {
            flip();
            didFlip = true;
        }
        // The one-shot volume is the AudioSource's own volume scaled by the game's SFX volume.
        AudioSource theSource = GetComponent<AudioSource>();
        theSource.PlayOneShot(cashSound, theSource.volume * GameManager.SFXVolume);
        walkSpeed = 2.1f;
        anim.animationSpeed -= walkSpeed * 0.065f;
        if (anim.animationSpeed < 0.06f)
        {
            anim.animationSpeed = 0.06f;
        }
        currentState = PersonStates.STATE_CHASING;
    }

    /// <summary>
    /// After 1.8 s, decides whether this person buys a paper: only generosity above 71 buys, and
    /// talkingTimerPapers pays for the sale. Either way talkCount becomes 3 and the collider is
    /// disabled, so each person is offered a paper once.
    /// </summary>
    IEnumerator paperWait()
    {
        yield return new WaitForSeconds(1.8f);
        someoneIsTalking = false;
        talkCount = 3;
        if (generosity <= 71)
        {
            Tramp.theTramp.lookTarget = null;
            talkInitiated = false;
            // A refusal clears the tramp's look target and waits one frame before the shared
            // clean-up below.
            yield return null;
        }
        if (generosity > 71)
        {
            generatePaperResponse();
            StopCoroutine("talkingTimerPapers");
            StartCoroutine("talkingTimerPapers");
            currentState = PersonStates.STATE_TALKING;
            someoneIsTalking = true;

            if (transform.position.x > Tramp.theTramp.transform.position.x && facingRight)
            {
                flip();
                didFlip = true;
            }
            else if (transform.position.x < Tramp.theTramp.transform.position.x && !facingRight)
            {
                flip();
                didFlip = true;
            }
        }

        theInteractable.used = true;
        theCollider.enabled = false;
        talkInitiated = false;
        Tramp.theTramp.lookTarget = null;
    }

    /// <summary>
    /// Turns the current generosity into an outcome 1.75 s after the tramp reaches the person. The
    /// first and second asks adjust generosity first, so repeated begs at the same person get
    /// riskier. The resulting bracket then sets givingMoney and whether talkCount is forced to 3.
    /// </summary>
    IEnumerator beggingWait()
    {
        yield return new WaitForSeconds(1.75f);
        GameManager.theGameManager.begCount++;
        PerkManager.instance.IncreaseBegging(1);
        someoneIsTalking = false;

        if (talkCount == 1)
        {
            // Random.Range(1, 10) gives 1–9. Without MANIPULATOR only 8 or 9 pass (2 in 9); with
            // its +2, any roll of 6 or more does (4 in 9). A miss costs 10 on the first ask and 30
            // on the second.
            int beggingChance = Random.Range(1, 10);
            if (GameManager.theGameManager.HasPerk(GameManager.thePerks.MANIPULATOR))
            {
                beggingChance+=2;
            }
            if (beggingChance > 7)
            {
                generosity += 5;
            }
            else
            {
                generosity -= 10;
            }
        }

        if (talkCount == 2)
        {
            int beggingBChance = Random.Range(1, 10);
            if (GameManager.theGameManager.HasPerk(GameManager.thePerks.MANIPULATOR))
            {
                beggingBChance+=2;
            }
            if (beggingBChance > 7)
            {
                generosity += 5;
            }
            else
            {
                generosity -= 30;
            }
        }

        if (Tramp.theTramp.isDrunk)
        {
            generosity -= 10;
        }

        if (GameManager.theGameManager.HasPerk(GameManager.thePerks.MANIPULATOR))
        {
            // MANIPULATOR can rescue a near-zero generosity with +5 on a 4-in-10 roll (6–9).
            if (generosity < 2 && Random.Range(0,10) > 5)
            {
                generosity += 5;
            }
        }

        //End of beg
        if (generosity < 1)
        {
            // Brackets: below 1 gives a hostile refusal (-1); 1–40 says nothing; above 40 up to 75
            // gives a polite refusal (0); 75 up to 90 gives about 38% of money; 90 up to 97 about
            // 64%; 97 and up all of it.
            givingMoney = -1;
            talkCount = 3;
            PerkManager.instance.IncreaseBegging(1);
        }
        else if (generosity <= 40)
        {
            // For generosity from 2 to 40, the check below starts no response or talking timer, so
            // the person simply walks on.
            Tramp.theTramp.lookTarget = null;
            talkInitiated = false;
            yield return null;
        }
        else if (generosity < 75)
        {
            givingMoney = 0;
            if (Random.value < 0.3f)
            {
                PerkManager.instance.IncreaseBegging(1);
            }
            talkCount = 3;
        }
        else if (generosity < 90)
        {
            // The only paying bracket that leaves talkCount alone, so the person can be asked
            // again. Money of 3.3 gives 1.25, which counts as 2 toward begging.
            givingMoney = money / 2.64f;
            if (givingMoney > 1.05f)
            {
                PerkManager.instance.IncreaseBegging(2);
            }
            else
            {
                PerkManager.instance.IncreaseBegging(1);
            }
        }
        else if (generosity < 97)
        {
            talkCount = 3;
            // A suit carrying 5.5 gives 5.5 / 1.56 ≈ 3.53, enough for the great response.
            givingMoney = money / 1.56f;
            PerkManager.instance.IncreaseBegging(3);
        }
        else
        {
            givingMoney = money;
            talkCount = 3;
            PerkManager.instance.IncreaseBegging(5);
        }

        if (givingMoney > 0)
        {
            // NEEDY raises any gift by 20% while happiness, hunger or hygiene is under 50.
            if (GameManager.theGameManager.HasPerk(GameManager.thePerks.NEEDY))
            {
                if (Tramp.theTramp.happiness < 50f || Tramp.theTramp.hunger < 50f || Tramp.theTramp.hygiene < 50f)
                {
                    givingMoney *= 1.2f;
                }
            }
        }

        // "Below 2" includes the hostile case, and "above 40" covers the polite refusal and every
        // paying bracket. The line is chosen from givingMoney: 0 polite, -1 hostile, under 3 good,
        // 3 or more great. The multipliers applied later in talkingTimer do not change this
        // choice.
        if (generosity > 40 || generosity < 2)
        {
            StopCoroutine("talkingTimer");
            StartCoroutine("talkingTimer");
            currentState = PersonStates.STATE_TALKING;

            if (givingMoney == 0)
            {
                generateBadResponse();
            }
            else if (givingMoney == -1)
            {
                generateTerribleResponse();
            }
            else if (givingMoney < 3)
            {
                generateGoodResponse();
            }
            else
            {
                generateGreatResponse();
            }

            someoneIsTalking = true;

            if (transform.position.x > Tramp.theTramp.transform.position.x && facingRight)
            {
                flip();
                didFlip = true;
            }
            else if (transform.position.x < Tramp.theTramp.transform.position.x && !facingRight)
            {
                flip();
                didFlip = true;
            }
        }

        // After a final outcome the person is made unclickable, except with MANIPULATOR, where the
        // collider and Interactable are left on.
        if (talkCount > 2)
        {
            if (!GameManager.theGameManager.HasPerk(GameManager.thePerks.MANIPULATOR))
            {
                theInteractable.used = true;
                theCollider.enabled = false;
            }
        }
        talkInitiated = false;
        Tramp.theTramp.lookTarget = null;
    }

    /// <summary>
    /// Starts a beg. It sends the tramp toward this person and starts the 3.6 s BeggingTimeout and
    /// the 0.2 s initWait; LateUpdate completes the beg itself.
    /// </summary>
    void OnMouseDown()
    {
		// Clicks that land on UI elements are ignored.
		if (EventSystem.current) {
			if (EventSystem.current.IsPointerOverGameObject ()) {
				return;
			}
		}

        // Any open menu, dialogue or popup, busking, a frozen tramp, a dog, or a finished person
        // (talkCount above 2) rejects the click.
        if (someoneIsTalking == true ||
            TalkManager.isShowing ||
            talkCount > 2 ||
            thisIsTalking ||
            SyndicateManager.isShowing ||
            PayphoneMenu.isShowing ||
            SubwayMenu.isShowing ||
            ParkMenu.isShowing ||
            PoliceMenu.isShowing ||
            VendorMenu.isShowing ||
            LaundretteMenu.isShowing ||
            ToiletMenu.isShowing ||
            TrashMenu.isShowing ||
            StartText.isShowing ||
            Popup.isShowing ||
            BusManager.isShowing ||
            BankMenu.isShowing ||
            isDog ||
            NightEvent.isShowing ||
            BarMenu.isShowing ||
            HouseMenu.isShowing ||
            BuildingMenu.isShowing ||
            ShelterMenu.isShowing ||
            JobsMenu.isShowing ||
            LibraryMenu.isShowing || 
            PauseMenu.isShowing ||
            Tramp.isBusking ||
            PrisonEvent.isShowing ||
            !Tramp.theTramp.canMove ||
            ClinicMenu.isShowing)
        {
            return;
        }

        // Ignores people more than 11 units past the tramp in their walking direction, meaning
        // they have already walked by.
        if (transform.position.x > Tramp.theTramp.transform.position.x + 11 && startsFromLeft ||
            transform.position.x < Tramp.theTramp.transform.position.x - 11 && !startsFromLeft)
        {
            return;
        }

        // Police cannot be begged from.
        if (isPolice)
        {
            return;
        }

        else
        {
            // Clicking starts the countdown that hides the size-up hint.
            if (sizeUpSprite.activeInHierarchy)
            {
                HideSizeUp();
            }
            MusicManager.theMusicManager.BigClick();
            thisIsTalking = true;
            // The target is the click-time position. The person keeps walking, so LateUpdate's
            // 2.6-unit check decides whether the tramp catches up before the timeout.
            Tramp.theTramp.moveTarget = transform.position;
            // Clears the custom cursor, using Auto mode on Linux and ForceSoftware elsewhere.
            if (Application.platform == RuntimePlatform.LinuxPlayer)
            {
                Cursor.SetCursor(null, Vector2.zero, CursorMode.Auto);
            }
            else
            {
                Cursor.SetCursor(null, Vector2.zero, CursorMode.ForceSoftware);
            }
            StartCoroutine("BeggingTimeout");
            StartCoroutine("initWait");
        }
    }

    /// <summary>
    /// Abandons the beg if LateUpdate has not stopped this coroutine within 3.6 s. It asks
    /// HomelessManager to check for a scold and clears the pending flags.
    /// </summary>
    IEnumerator BeggingTimeout()
    {
        yield return new WaitForSeconds(3.6f);
		HomelessManager.instance.CheckScold ();
        talkInitiated = false;
        thisIsTalking = false;
    }

    /// <summary>
    /// Marks the beg as initiated 0.2 s after the click.
    /// </summary>
    IEnumerator initWait()
    {
        yield return new WaitForSeconds(0.2f);
        talkInitiated = true;
    }

    /// <summary>
    /// While hovering, shows the begging cursor and, for size-up people, fades in the generosity
    /// hint. It runs under nearly the same conditions that let OnMouseDown proceed.
    /// </summary>
    void OnMouseOver()
    {
        if (someoneIsTalking == true || TalkManager.isShowing || PrisonEvent.isShowing ||
            SyndicateManager.isShowing || isPolice || SubwayMenu.isShowing || talkCount > 2 || Popup.isShowing || ParkMenu.isShowing || PoliceMenu.isShowing || isDog || ToiletMenu.isShowing || TrashMenu.isShowing || NightEvent.isShowing
            || !Tramp.theTramp.canMove || PayphoneMenu.isShowing || LaundretteMenu.isShowing || thisIsTalking || VendorMenu.isShowing || HouseMenu.isShowing || BusManager.isShowing || BankMenu.isShowing || BarMenu.isShowing
            ||ClinicMenu.isShowing || LibraryMenu.isShowing || BuildingMenu.isShowing || ShelterMenu.isShowing || JobsMenu.isShowing
            || PauseMenu.isShowing || Tramp.isBusking || !Tramp.theTramp.canMove)
        {
            return;
        }
        Building.cursorSet = false;
        if (Tramp.theTramp.isSellingPapers)
        {
            if (Application.platform == RuntimePlatform.LinuxPlayer)
            { 
                Cursor.SetCursor(mouseTextureBeg, Vector2.zero, CursorMode.Auto); 
            }
            else
            {
                Cursor.SetCursor(mouseTextureBeg, Vector2.zero, CursorMode.Auto);
            }
        }
        else
        {
            // The fade-in starts only when the hint is not already active, so hovering every frame
            // does not restart it.
            if (sizeUpEnabled && !isDog && !isPolice && !theActualSizeUpSprite.isActive)
            {
                theActualSizeUpSprite.DoFadeIn();
            }
            if (Application.platform == RuntimePlatform.LinuxPlayer)
            {
                Cursor.SetCursor(mouseTextureBeg, Vector2.zero, CursorMode.Auto);
            }
            else
            {
                Cursor.SetCursor(mouseTextureBeg, Vector2.zero, CursorMode.Auto);
            }
        }
    }

    /// <summary>
    /// Fades the hint out if it is showing, and restores the default cursor in software mode on
    /// every platform.
    /// </summary>
    void OnMouseExit()
    {
        if (!isDog && !isPolice && theActualSizeUpSprite.isActive && sizeUpEnabled)
        {
            if (theActualSizeUpSprite.isActive)
            {
                theActualSizeUpSprite.DoFadeOut();
            }
        }
        Cursor.SetCursor(null, Vector2.zero, CursorMode.ForceSoftware);
    }

    /// <summary>
    /// Shows an applause line from its own MessageBubble instance. It then holds the talking lock
    /// for 1 s through applauseTimer and pauses every MusicNote in the scene meanwhile.
    /// </summary>
    private void buskingApplause()
    {
        // Bubble position: 1.75 plus the maximum bubble scale above the person, and 12 units lower
        // on z than the person. The response methods below use the same offset.
        Vector3 pos = new Vector3(transform.position.x, transform.position.y + 1.75f + GameManager.speechBubbleMaxScale, transform.position.z - 12f);
        MessageBubble speech_bubble = Instantiate<MessageBubble>(theMessageBubble, pos, Quaternion.identity);

        // An integer range of 1–5, where 5 falls to the default line.
        int chosenDialog = Random.Range(1, 6);

        switch (chosenDialog)
        {
            case 1:
                speech_bubble.saySomething("Nice!");
                break;
            case 2:
                speech_bubble.saySomething("This is pretty good.");
                break;
            case 3:
                speech_bubble.saySomething("Wow...");
                break;
            case 4:
                speech_bubble.saySomething("Cool.");
                break;
            default:
                speech_bubble.saySomething("Awesome!");
                break;
        }
        someoneIsTalking = true;
        StartCoroutine("applauseTimer");

        MusicNote[] notes = FindObjectsOfType<MusicNote>();
        foreach (MusicNote aNote in notes)
        {
            aNote.Pause();
        }
    }

    /// <summary>
    /// After 1 s, releases the talking lock and resumes every MusicNote found at that moment.
    /// </summary>
    IEnumerator applauseTimer()
    {
        yield return new WaitForSeconds(1.0f);
        someoneIsTalking = false;

        MusicNote[] notes = FindObjectsOfType<MusicNote>();
        foreach (MusicNote aNote in notes)
        {
            aNote.Resume();
        }
    }

    /// <summary>
    /// Picks one of eight buyer lines. A roll of 0 hits the default case, so the initial text is
    /// always replaced. Also clears isbad.
    /// </summary>
    private void generatePaperResponse()
    {
        Vector3 pos = new Vector3(transform.position.x, transform.position.y + 1.75f + GameManager.speechBubbleMaxScale, transform.position.z - 12f);

        int chosenDialog = Random.Range(0, 8);
        //Put all dialogue options here
        string saidThis = "Ok, Sure";
        switch (chosenDialog)
        {
            default:
                saidThis = "Sure, I'll take one.";
                break;
            case 1:
                saidThis = "Ok, sure.";
                break;
            case 2:
                saidThis = "Ah ok, here you go.";
                break;
            case 3:
                saidThis = "Alright.";
                break;
            case 4:
                saidThis = "I'll take one.";
                break;
            case 5:
                saidThis = "Ok.";
                break;
            case 6:
                saidThis = "Sure, have a nice day!";
                break;
            case 7:
                saidThis = "Yeah, I'll buy one.";
                break;
        }
        MessageBubbleManager.instance.SaySomething(saidThis, pos, false, true, true, gameObject);
        isbad = false;
    }

    /// <summary>
    /// Ends the interaction at once by disabling the collider, then says one hostile line. A sober
    /// tramp gets one of sixteen lines (rolls 1–16); a drunk tramp gets a drunk-specific line from
    /// a separate 0–5 roll, where 0 and 3 use the default. Sets isbad so talkingTimer takes
    /// happiness.
    /// </summary>
    private void generateTerribleResponse()
    {
        theInteractable.used = true;
        theCollider.enabled = false;
        Vector3 pos = new Vector3(transform.position.x, transform.position.y + 1.75f + GameManager.speechBubbleMaxScale, transform.position.z - 12f);
        int chosenDialog = Random.Range(1, 17);

        if (!Tramp.theTramp.isDrunk)
        {
            //Put all dialogue options here
            switch (chosenDialog)
            {
                default:
                    MessageBubbleManager.instance.SaySomething("Get a job!", pos, true, false, false, gameObject);
                    break;
                case 1:
                    MessageBubbleManager.instance.SaySomething("Leave  me  alone!", pos, true, false, false, gameObject);
                    break;
                case 2:
                    MessageBubbleManager.instance.SaySomething("Get away from me!", pos, true, false, false, gameObject);
                    break;
                case 3:
                    MessageBubbleManager.instance.SaySomething("Ugh.", pos, false, false, false, gameObject);
                    break;
                case 4:
                    MessageBubbleManager.instance.SaySomething("You got yourself in this mess.", pos, false, false, false, gameObject);
                    break;
                case 5:
                    MessageBubbleManager.instance.SaySomething("Get a job!", pos, true, false, false, gameObject);
                    break;
                case 6:
                    MessageBubbleManager.instance.SaySomething("Pathetic...", pos, false, false, false, gameObject);
                    break;
                case 7:
                    MessageBubbleManager.instance.SaySomething("No, you'll just buy drugs.", pos, false, false, false, gameObject);
                    break;
                case 8:
                    MessageBubbleManager.instance.SaySomething("Pff, no way.", pos, false, false, false, gameObject);
                    break;
                case 9:
                    MessageBubbleManager.instance.SaySomething("Stop pestering me!", pos, true, false, false, gameObject);
                    break;
                case 10:
                    MessageBubbleManager.instance.SaySomething("Stop bothering me!", pos, true, false, false, gameObject);
                    break;
                case 11:
                    MessageBubbleManager.instance.SaySomething("Go bother someone else!", pos, true, false, false, gameObject);
                    break;
                case 12:
                    MessageBubbleManager.instance.SaySomething("Why should I give you anything?", pos, false, false, false, gameObject);
                    break;
                case 13:
                    if (Tramp.theTramp.hygiene < 40f)
                    {
                        MessageBubbleManager.instance.SaySomething("Ugh, you stink", pos, false, false, false, gameObject);
                    }
                    else
                    {
                        MessageBubbleManager.instance.SaySomething("Seriously, don't be so pushy...", pos, false, false, false, gameObject);
                    }
                    break;
                case 14:
                    MessageBubbleManager.instance.SaySomething("Ha, you must be joking.", pos, false, false, false, gameObject);
                    break;
                case 15:
                    MessageBubbleManager.instance.SaySomething("No way am I giving you anything.", pos, false, false, false, gameObject);
                    break;
                case 16:
                    MessageBubbleManager.instance.SaySomething("You people never give up...", pos, false, false, false, gameObject);
                    break;
            }
        }

        chosenDialog = Random.Range(0, 6);
        if (Tramp.theTramp.isDrunk)
        {
            switch (chosenDialog)
            {
                default:
                    MessageBubbleManager.instance.SaySomething("Jeez, go sleep it off...", pos, false, false, false, gameObject);
                    break;
                case 1:
                    MessageBubbleManager.instance.SaySomething("You stink of booze...", pos, false, false, false, gameObject);
                    break;
                case 2:
                    MessageBubbleManager.instance.SaySomething("No way, drunkie!", pos, false, false, false, gameObject);
                    break;
                case 4:
                    MessageBubbleManager.instance.SaySomething("Pff, you're fucking drunk.", pos, false, false, false, gameObject);
                    break;
                case 5:
                    MessageBubbleManager.instance.SaySomething("I can't give anything to an alcoholic.", pos, false, false, false, gameObject);
                    break;
            }
        }
        
        isbad = true;           
    }

    /// <summary>
    /// Polite refusal that disables interaction. A sober tramp gets a line from a 0–24 roll, where
    /// 0 and 18–24 all give the "..." default. A drunk tramp gets a 0–9 roll: 1–5 pick a line,
    /// while 0 and 6–9 say nothing.
    /// </summary>
    private void generateBadResponse()
    {
        theInteractable.used = true;
        theCollider.enabled = false;
        Vector3 pos = new Vector3(transform.position.x, transform.position.y + 1.75f + GameManager.speechBubbleMaxScale, transform.position.z - 12f);
        int chosenDialog = Random.Range(0, 25);

        if (!Tramp.theTramp.isDrunk)
        {

            //Put all dialogue options here
            switch (chosenDialog)
            {
                default:
                    MessageBubbleManager.instance.SaySomething("...", pos, false, false, false, gameObject);
                    break;
                case 1:
                    MessageBubbleManager.instance.SaySomething("Sorry, I don't have anything.", pos, false, false, false, gameObject);
                    break;
                case 2:
                    MessageBubbleManager.instance.SaySomething("Sorry, no change.", pos, false, false, false, gameObject);
                    break;
                case 3:
                    MessageBubbleManager.instance.SaySomething("I don't carry change, sorry.", pos, false, false, false, gameObject);
                    break;
                case 4:
                    MessageBubbleManager.instance.SaySomething("No, sorry.", pos, false, false, false, gameObject);
                    break;
                case 5:
                    MessageBubbleManager.instance.SaySomething("Sorry, I'm a bit short myself!", pos, false, false, false, gameObject);
                    break;
                case 6:
                    MessageBubbleManager.instance.SaySomething("I got nothin'", pos, false, false, false, gameObject);
                    break;
                case 7:
                    MessageBubbleManager.instance.SaySomething("Can't, I'm in a rush.", pos, false, false, false, gameObject);
                    break;
                case 8:
                    MessageBubbleManager.instance.SaySomething("Nope, no cash I'm afraid.", pos, false, false, false, gameObject);
                    break;
                case 9:
                    MessageBubbleManager.instance.SaySomething("I don't have any change.", pos, false, false, false, gameObject);
                    break;
                case 10:
                    MessageBubbleManager.instance.SaySomething("Not now, I'm in a hurry.", pos, false, false, false, gameObject);
                    break;
                case 11:
                    MessageBubbleManager.instance.SaySomething("Ugh.", pos, false, false, false, gameObject);
                    break;
                case 12:
                    MessageBubbleManager.instance.SaySomething("...", pos, false, false, false, gameObject);
                    break;
                case 13:
                    MessageBubbleManager.instance.SaySomething("Nothing on me right now, sorry.", pos, false, false, false, gameObject);
                    break;
                case 14:
                    MessageBubbleManager.instance.SaySomething("I've got no change for ya.", pos, false, false, false, gameObject);
                    break;
                case 15:
                    MessageBubbleManager.instance.SaySomething("No, sorry buddy.", pos, false, false, false, gameObject);
                    break;
                case 16:
                    MessageBubbleManager.instance.SaySomething("Sorry, can't stop, I'm late for work!", pos, false, false, false, gameObject);
                    break;
                case 17:
                    MessageBubbleManager.instance.SaySomething("I've only got card, sorry.", pos, false, false, false, gameObject);
                    break;
            }
        }

        chosenDialog = Random.Range(0, 10);
        if (Tramp.theTramp.isDrunk)
        {
            switch (chosenDialog)
            {
                case 1:
                    MessageBubbleManager.instance.SaySomething("Ugh, you stink of booze.", pos, false, false, false, gameObject);
                    break;
                case 2:
                    MessageBubbleManager.instance.SaySomething("I don't think I should give anything to you...", pos, false, false, false, gameObject);
                    break;
                case 3:
                    MessageBubbleManager.instance.SaySomething("Back off, you're drunk!", pos, true, false, false, gameObject);
                    break;
                case 4:
                    MessageBubbleManager.instance.SaySomething("Pff, you're fukcing drunk.", pos, false, false, false, gameObject);
                    break;
                case 5:
                    MessageBubbleManager.instance.SaySomething("I can't give anything to an alcoholic.", pos, false, false, false, gameObject);
                    break;
                default:
                    break;
            }
        }
    }

    /// <summary>
    /// Friendly line for a gift under 3. It rolls 0–17, and 0 or 17 use the default, which mentions
    /// a dog first, then bad weather, then neither.
    /// </summary>
    private void generateGoodResponse()
    {
        Vector3 pos = new Vector3(transform.position.x, transform.position.y + 1.75f + GameManager.speechBubbleMaxScale, transform.position.z - 12f);
        int chosenDialog = Random.Range(0, 18);

        switch (chosenDialog)
        {
            default:
                if (GameManager.theGameManager.hasDog == 1)
                {
                    MessageBubbleManager.instance.SaySomething("Oh, what a cute dog! Yeah here.", pos, false, false, false, gameObject);
                }
                else if (TimeManager.isRaining || GameManager.theGameManager.isWinter)
                {
                    MessageBubbleManager.instance.SaySomething("Sure, get some time inside out of this weather!", pos, false, false, false, gameObject);
                }
                else
                {
                    MessageBubbleManager.instance.SaySomething("Yeah here, have some change.", pos, false, false, false, gameObject);
                }
                break;
            case 1:
                MessageBubbleManager.instance.SaySomething("Oh sure, I have something...", pos, false, false, false, gameObject);
                break;
            case 2:
                MessageBubbleManager.instance.SaySomething("Ok, here...", pos, false, false, false, gameObject);
                break;
            case 3:
                MessageBubbleManager.instance.SaySomething("You seem like you need this.", pos, false, false, false, gameObject);
                break;
            case 4:
                MessageBubbleManager.instance.SaySomething("Hm? Yeah I have a little...", pos, false, false, false, gameObject);
                break;
            case 5:
                MessageBubbleManager.instance.SaySomething("Get something to eat ok?", pos, false, false, false, gameObject);
                break;
            case 6:
                MessageBubbleManager.instance.SaySomething("Oh, Er... yeah, here.", pos, false, false, false, gameObject);
                break;
            case 7:
                MessageBubbleManager.instance.SaySomething("Sure, here.", pos, false, false, false, gameObject);
                break;
            case 8:
                MessageBubbleManager.instance.SaySomething("This is all I have.", pos, false, false, false, gameObject);
                break;
            case 9:
                MessageBubbleManager.instance.SaySomething("Let me check... ok.", pos, false, false, false, gameObject);
                break;
            case 10:
                MessageBubbleManager.instance.SaySomething("Oh, alright, yeah.", pos, false, false, false, gameObject);
                break;
            case 11:
                MessageBubbleManager.instance.SaySomething("Here you go buddy.", pos, false, false, false, gameObject);
                break;
            case 12:
                MessageBubbleManager.instance.SaySomething("Oh right, here.", pos, false, false, false, gameObject);
                break;
            case 13:
                MessageBubbleManager.instance.SaySomething("Yeah I have some change...", pos, false, false, false, gameObject);
                break;
            case 14:
                MessageBubbleManager.instance.SaySomething("Ah yeah, sure thing.", pos, false, false, false, gameObject);
                break;
            case 15:
                MessageBubbleManager.instance.SaySomething("Put this to good use!", pos, false, false, false, gameObject);
                break;
            case 16:
                MessageBubbleManager.instance.SaySomething("Hm? Ah ok.", pos, false, false, false, gameObject);
                break;
            
        }
        isbad = false;
        
    }

    /// <summary>
    /// Line for a gift of 3 or more; it rolls 0–6, with 0 on the default line.
    /// </summary>
    private void generateGreatResponse()
    {
        Vector3 pos = new Vector3(transform.position.x, transform.position.y + 1.75f + GameManager.speechBubbleMaxScale, transform.position.z - 12f);
        int chosenDialog = Random.Range(0, 7);

        switch (chosenDialog)
        {
            default:
                MessageBubbleManager.instance.SaySomething("Yeah, here, have this.", pos, false, false, false, gameObject);
                break;
            case 1:
                MessageBubbleManager.instance.SaySomething("Stay somewhere warm tonight!", pos, false, false, false, gameObject);
                break;
            case 2:
                MessageBubbleManager.instance.SaySomething("Here, get some new clothes.", pos, false, false, false, gameObject);
                break;
            case 3:
                MessageBubbleManager.instance.SaySomething("Here, it's all I have.", pos, false, false, false, gameObject);
                break;
            case 4:
                MessageBubbleManager.instance.SaySomething("Of course! Have a nice day.", pos, false, false, false, gameObject);
                break;
            case 5:
                MessageBubbleManager.instance.SaySomething("Yeah, I really hope this helps.", pos, false, false, false, gameObject);
                break;
            case 6:
                MessageBubbleManager.instance.SaySomething("Sure, have a nice day!", pos, false, false, false, gameObject);
                break;
        }
        isbad = false;
    }

    /// <summary>
    /// Begging warning; it rolls 0–4, so 0 and 4 share the default line.
    /// </summary>
    private void generatePoliceWarning()
    {

        Vector3 pos = new Vector3(transform.position.x, transform.position.y + 1.75f + GameManager.speechBubbleMaxScale, transform.position.z - 12f);

        int chosenDialog = Random.Range(0, 5);

        switch (chosenDialog)
        {
            default:
                MessageBubbleManager.instance.SaySomething("I'm giving you a warning, no begging.", pos, false, false, false, gameObject);
                break;
            case 1:
                MessageBubbleManager.instance.SaySomething("Hey, you can't do that here, move on please.", pos, false, false, false, gameObject);
                break;
            case 2:
                MessageBubbleManager.instance.SaySomething("Hoi, no begging allowed!", pos, true, false, false, gameObject);
                break;
            case 3:
                MessageBubbleManager.instance.SaySomething("I'm gonna have to ask that you stop begging.", pos, false, false, false, gameObject);
                break;
        }
    }

    /// <summary>
    /// Said when an officer releases the tramp kindly, before the cash that PoliceWait pays after
    /// its 2.1 s pause. It rolls 0–4, with 0 and 4 on the default line.
    /// </summary>
    void GenerateKindResponse()
    {
        Vector3 pos = new Vector3(transform.position.x, transform.position.y + 1.75f + GameManager.speechBubbleMaxScale, transform.position.z - 12f);
        int chosenDialog = Random.Range(0, 5);

        switch (chosenDialog)
        {
            default:
                MessageBubbleManager.instance.SaySomething("I'm gonna pretend I didn't see that this time. Here...", pos, false, false, false, gameObject);
                break;
            case 1:
                MessageBubbleManager.instance.SaySomething("You need to find another way to earn... But take this for now.", pos, false, false, false, gameObject);
                break;
            case 2:
                MessageBubbleManager.instance.SaySomething("Please don't beg... Here, get something to eat.", pos, false, false, false, gameObject);
                break;
            case 3:
                MessageBubbleManager.instance.SaySomething("Please do that... Take this and look after yourself.", pos, false, false, false, gameObject);
                break;
        };
    }

    /// <summary>
    /// Fire warning; it rolls 0–3, with 0 on the default line.
    /// </summary>
    private void generatePoliceFireWarning()
    {

        Vector3 pos = new Vector3(transform.position.x, transform.position.y + 1.75f + GameManager.speechBubbleMaxScale, transform.position.z - 12f);

        int chosenDialog = Random.Range(0, 4);

        switch (chosenDialog)
        {
            default:
                MessageBubbleManager.instance.SaySomething("Hoi, you can't do that here!", pos, true, false, false, gameObject);
                break;
            case 1:
                MessageBubbleManager.instance.SaySomething("Hey, you can't do that here. Move on please.", pos, false, false, false, gameObject);
                break;
            case 2:
                MessageBubbleManager.instance.SaySomething("Look, I know it's cold, but you can't just do that.", pos, false, false, false, gameObject);
                break;
            case 3:
                MessageBubbleManager.instance.SaySomething("I'm warning you, no more trash fires!", pos, true, false, false, gameObject);
                break;
        }
    }

    /// <summary>
    /// Trash warning, using the same 0–3 scheme.
    /// </summary>
    private void generatePoliceTrashWarning()
    {

        Vector3 pos = new Vector3(transform.position.x, transform.position.y + 1.75f + GameManager.speechBubbleMaxScale, transform.position.z - 12f);

        int chosenDialog = Random.Range(0, 4);

        switch (chosenDialog)
        {
            default:
                MessageBubbleManager.instance.SaySomething("Hey, you can't just go through people's trash!", pos, true, false, false, gameObject);
                break;
            case 1:
                MessageBubbleManager.instance.SaySomething("Hey, you can't do that here, move on please.", pos, false, false, false, gameObject);
                break;
            case 2:
                MessageBubbleManager.instance.SaySomething("Hey, you can't just go through people's trash!", pos, true, false, false, gameObject);
                break;
            case 3:
                MessageBubbleManager.instance.SaySomething("I'm warning you, stop that now.", pos, false, false, false, gameObject);
                break;
        }
    }

    /// <summary>
    /// Final warning, said before the move to another city. It rolls 0–5, with 0 and 5 on the
    /// default line.
    /// </summary>
    private void generatePoliceFinalWarning()
    {

        Vector3 pos = new Vector3(transform.position.x, transform.position.y + 1.75f + GameManager.speechBubbleMaxScale, transform.position.z - 12f);

        int chosenDialog = Random.Range(0, 6);

        switch (chosenDialog)
        {
            default:
                MessageBubbleManager.instance.SaySomething("That's it, you're done.", pos, false, false, false, gameObject);
                break;
            case 1:
                MessageBubbleManager.instance.SaySomething("I warned you! Let's go.", pos, true, false, false, gameObject);
                break;
            case 2:
                MessageBubbleManager.instance.SaySomething("That's enough! Time to move on.", pos, false, false, false, gameObject);
                break;
            case 3:
                MessageBubbleManager.instance.SaySomething("Sorry... I'm just doing my job. Let's go.", pos, false, false, false, gameObject);
                break;
            case 4:
                MessageBubbleManager.instance.SaySomething("Right! I told you before, now come with me.", pos, false, false, false, gameObject);
                break;
        }
    }

    /// <summary>
    /// Arrest line; it rolls 0–4, with 0 and 4 on the default line.
    /// </summary>
    private void generatePoliceArrest()
    {
        Vector3 pos = new Vector3(transform.position.x, transform.position.y + 1.75f + GameManager.speechBubbleMaxScale, transform.position.z - 12f);
        MessageBubble speech_bubble = Instantiate<MessageBubble>(theMessageBubble, pos, Quaternion.identity);

        int chosenDialog = Random.Range(0, 5);

        switch (chosenDialog)
        {
            default:
                MessageBubbleManager.instance.SaySomething("Hey I know you... you're not getting away!", pos, true, false, false, gameObject);
                break;
            case 1:
                MessageBubbleManager.instance.SaySomething("Hey, I know you... you're not getting away!", pos, true, false, false, gameObject);
                break;
            case 2:
                MessageBubbleManager.instance.SaySomething("That's it, you're under arrest.", pos, false, false, false, gameObject);
                break;
            case 3:
                MessageBubbleManager.instance.SaySomething("No more chances, you're under arrest.", pos, false, false, false, gameObject);
                break;
        }
    }

    /// <summary>
    /// Makes a reacting passer-by stop, comment and turn back. Generosity drops to 0, so a later
    /// beg at them starts from the hostile bracket, and the tramp gains 2 crime. The spoken line is
    /// skipped while another MessageBubble is showing, but the stop and the crime still apply.
    /// </summary>
    public void NoticeCrime()
    {
        if (!willReactToCrime || crimeNoticed)
        {
            return;
        }

        int stealthyThoughts = Random.Range(0, 4);
        generosity = 0;
        crimeNoticed = true;
        if (!MessageBubble.isShowing)
        {
            Vector3 pos = new Vector3(transform.position.x, transform.position.y + 1.75f + GameManager.speechBubbleMaxScale, transform.position.z - 12f);

            switch (stealthyThoughts)
            {
                default:
                    MessageBubbleManager.instance.SaySomething("Jeez, we need more police...", pos, false, false, false, gameObject);
                    break;
                case 1:
                    MessageBubbleManager.instance.SaySomething("What the hell? Is no one going to stop them?", pos, false, false, false, gameObject);
                    break;
                case 2:
                    MessageBubbleManager.instance.SaySomething("Whoa, they're actually doing that?", pos, false, false, false, gameObject);
                    break;
                case 3:
                    MessageBubbleManager.instance.SaySomething("Wow...maybe I shouldn't walk this way...", pos, false, false, false, gameObject);
                    break;
            }
        }

        currentState = PersonStates.STATE_TALKING;
        Tramp.theTramp.changeCrime(2f);
        StartCoroutine("NoticeCrimeTimer");
    }

    /// <summary>
    /// After 1.7 s the person walks again, with both the sprite flipped and the direction reversed.
    /// The two must change together, or the person would walk the way the sprite is not facing.
    /// </summary>
    IEnumerator NoticeCrimeTimer()
    {
        yield return new WaitForSeconds(1.7f);
        currentState = PersonStates.STATE_WALKING;
        flip();
        startsFromLeft = !startsFromLeft;
    }

    /// <summary>
    /// Pays out and releases the person 2.2 s after a beg response. It settles a paper sale if one
    /// is in progress, then the abuse penalty for hostile lines, then the gift with its late
    /// multipliers. Finally it turns the person back and checks for a scold.
    /// </summary>
    IEnumerator talkingTimer()
    {
        yield return new WaitForSeconds(2.2f);
        someoneIsTalking = false;

        // If the tramp has switched to selling papers and has stock, this beg is settled as a
        // paper sale instead, paying 1.50, or 1.75 with WORKETHICS.
        if (Tramp.theTramp.isSellingPapers && InventoryManager.instance.GetItemCount(ITEM_TYPES.PAPERS) > 0)
        {
            GetComponent<AudioSource>().pitch = 0.6f;
            GetComponent<AudioSource>().PlayOneShot(cashSound, 0.2F);

            if (GameManager.theGameManager.HasPerk(GameManager.thePerks.WORKETHICS) == false)
            {
                FloatingTextManager.instance.CreateFloatingText("+ £1.50", Tramp.theTramp.transform.position, 0f);
                Tramp.theTramp.giveCash(1.5f);
            }
            else
            {
                FloatingTextManager.instance.CreateFloatingText("+ £1.75", Tramp.theTramp.transform.position, 0f);
                Tramp.theTramp.giveCash(1.75f);
            }
            Tramp.dailyIssueCount--;
            InventoryManager.instance.RemoveItemFromInventory(ITEM_TYPES.PAPERS);
            // Selling stops once either the daily issue count or the paper stock runs out.
            if (Tramp.dailyIssueCount <= 0 || InventoryManager.instance.GetItemCount(ITEM_TYPES.PAPERS) == 0)
            {
                Tramp.theTramp.stopSellingPapers();
            }
            currentState = PersonStates.STATE_WALKING;
            if (didFlip)
            {
                flip();
                didFlip = false;
            }
            Tramp.theTramp.lookTarget = null;
            yield break;
        }

        if (isbad)
        {
            // Every third hostile response adds 1–3 to begging, from Random.Range(1, 4), and
            // resets the count.
            GameManager.theGameManager.abuseCount++;
            if (GameManager.theGameManager.abuseCount > 2)
            {
                int moreBegs = Random.Range(1, 4);
                PerkManager.instance.IncreaseBegging(moreBegs);
                GameManager.theGameManager.abuseCount = 0;
            }
            int happyLost = Random.Range(2, 3);
            if (MaladyManager.instance.HasMalady(MaladyTypes.ANXIETY))
            {
                happyLost++;
            }

            // ANXIETY adds one lost point and EMOTIONAL_WALL removes one. HEART_OF_STONE then
            // applies the loss only on a 5-in-10 roll (5–9).
            if (GameManager.theGameManager.HasPerk(GameManager.thePerks.EMOTIONAL_WALL))
            {
                happyLost--;
            }

            if (GameManager.theGameManager.HasPerk(GameManager.thePerks.HEART_OF_STONE))
            {
                if (Random.Range(0, 10) > 4)
                {
                    Tramp.theTramp.changeHappiness(-happyLost, true);
                    MusicManager.theMusicManager.DoSFX(badNewsClip, 0.21f);
                }
            }
            else
            {
                Tramp.theTramp.changeHappiness(-happyLost, true);
                MusicManager.theMusicManager.DoSFX(badNewsClip, 0.21f);
            }
        }

        if (givingMoney > 0)
        {
            GetComponent<AudioSource>().pitch = 0.6f;
            GetComponent<AudioSource>().PlayOneShot(cashSound, 0.24F);

            // The happiness roll is 0–10, 11 values. Normally it must fall below 2 plus the bonus:
            // 2 in 11, 4 in 11 with GRATEFUL, 1 in 11 with GUARDED. HUMILITY below 50 happiness
            // raises the bar by 2 and gives +2 instead of +1.
            int happyChanceBonus = 0;
            if (MaladyManager.instance.HasMalady(MaladyTypes.GUARDED))
            {
                happyChanceBonus--;
            }
            if (GameManager.theGameManager.HasPerk(GameManager.thePerks.GRATEFUL))
            {
                happyChanceBonus += 2;
            }

            if (GameManager.theGameManager.HasPerk(GameManager.thePerks.HUMILITY) && Tramp.theTramp.happiness < 50f)
            {
                if (Random.Range(0, 11) < 4 + happyChanceBonus)
                {
                    Tramp.theTramp.changeHappiness(2);
                }
            }
            else
            {
                if (Random.Range(0, 11) < 2 + happyChanceBonus)
                {
                    Tramp.theTramp.changeHappiness(1);
                }
            }

            //Rush hour silver tongue?
            if (GameManager.theGameManager.HasPerk(GameManager.thePerks.SILVER_TONGUE))
            {
                if (TimeManager.theTimeManager.currentTimeState == TimeManager.TIME_STATES.AM_RUSHHOUR || TimeManager.theTimeManager.currentTimeState == TimeManager.TIME_STATES.PM_RUSHHOUR)
                {
                    givingMoney *= 1.25f;
                }
            }

            //Does Tramp have shawl and some maladies?
            if (InventoryManager.instance.GetItemCount(ITEM_TYPES.SHAWL) > 0 && MaladyManager.instance.GetMaladyCount() > 0)
            {
                // SHAWL adds 5% per malady. With 3 maladies the boost is 1.15, so a 2.00 gift
                // raised to 2.50 by SILVER_TONGUE becomes 2.875, shown as 2.88.
                float boost = 1f;
                boost += (0.05f * MaladyManager.instance.GetMaladyCount());
                givingMoney *= boost;
            }

            FloatingTextManager.instance.CreateFloatingText("+ £" + givingMoney.ToString("F2"), Tramp.theTramp.transform.position, 0f);

            
            // The amount is shown first. The cash arrives after 0.3 s, or after 1.0 s when the
            // tramp says thanks on a 6-in-10 roll.
            yield return new WaitForSeconds(0.3f);
            if (Random.Range(0, 10) < 6)
            {
                Tramp.theTramp.SayThanks();
                yield return new WaitForSeconds(0.7f);
            }
            Tramp.theTramp.giveCash(givingMoney);
            GameManager.theGameManager.beggingCashEarnedToday += givingMoney;
        }

        currentState = PersonStates.STATE_WALKING;
        if (didFlip)
        {
            flip();
            didFlip = false;
        }
        Tramp.theTramp.lookTarget = null;

        // The scold check runs 0.3 s after the person walks on, whatever the outcome.
        yield return new WaitForSeconds(0.3f);
        HomelessManager.instance.CheckScold();
    }

    /// <summary>
    /// Completes a paper sale 2.5 s after the buyer's line. It pays 1.50, or 1.75 with WORKETHICS,
    /// uses one paper and one daily issue, stops selling when either runs out, and sends the buyer
    /// on.
    /// </summary>
    IEnumerator talkingTimerPapers()
    {
        yield return new WaitForSeconds(2.5f);
        someoneIsTalking = false;

        GetComponent<AudioSource>().pitch = 0.6f;
        GetComponent<AudioSource>().PlayOneShot(cashSound, 0.2F);

        //Perk: Increased payment with papers
        if (GameManager.theGameManager.HasPerk(GameManager.thePerks.WORKETHICS) == false)
        {
            FloatingTextManager.instance.CreateFloatingText("+ £1.50", Tramp.theTramp.transform.position, 0f);
            Tramp.theTramp.giveCash(1.5f);
        }
        else
        {
            FloatingTextManager.instance.CreateFloatingText("+ £1.75", Tramp.theTramp.transform.position, 0f);
            Tramp.theTramp.giveCash(1.75f);
        }

        Tramp.dailyIssueCount--;
        InventoryManager.instance.RemoveItemFromInventory(ITEM_TYPES.PAPERS);

        if (Tramp.dailyIssueCount <= 0 || InventoryManager.instance.GetItemCount(ITEM_TYPES.PAPERS) == 0)
        {
            Tramp.theTramp.stopSellingPapers();
        }

        currentState = PersonStates.STATE_WALKING;
        if (didFlip)
        {
            flip();
            didFlip = false;
        }
        Tramp.theTramp.lookTarget = null;
    }

    /// <summary>
    /// Restarts the hide sequence so repeated clicks never run two at once.
    /// </summary>
    private void HideSizeUp()
    {
        StopCoroutine("DoHideSizeUp");
        StartCoroutine("DoHideSizeUp");
    }

    /// <summary>
    /// Keeps the hint visible for 3.95 s, punches it, then shrinks it to zero over 1 s before
    /// disabling it. Scale is restored to one so the next enable shows it at full size.
    /// </summary>
    private IEnumerator DoHideSizeUp()
    {
        yield return new WaitForSeconds(3.95f);

        iTween.PunchScale(sizeUpSprite, new Vector3(0.15f,0.15f,0.15f), 1.1f);
        yield return new WaitForSeconds(0.6f);
        iTween.Stop(sizeUpSprite);
        iTween.ScaleTo(sizeUpSprite, Vector3.zero, 1f);
        yield return new WaitForSeconds(1f);
        sizeUpSprite.SetActive(false);
        sizeUpSprite.transform.localScale = Vector3.one;
    }
   
}
