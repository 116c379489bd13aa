/*
 * Drives the companion dog that follows Tramp whenever hasDog is nonzero. After a short delay,
 * init either hides the dog far off-screen or places it beside Tramp and starts stayCloseTimer.
 * Every 0.25 s that loop sets a walking target at Tramp's x when the dog has drifted more than 4
 * units away or Tramp is moving away from it. Update then walks the dog toward the target at a
 * speed built from Tramp's move speed, happiness and the perk, item, weather and malady modifiers,
 * and sits it down once it is close and Tramp has stopped. Clicking the dog starts a greeting and
 * a timed bark.
 */
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.EventSystems;

public class Dog : MonoBehaviour
{
    public enum states
    {
        WALKING,
        SITTING
    }

    /// <summary>
    /// Public static flag that is raised for 0.2 s after each bark sound in interact and then
    /// cleared.
    /// </summary>
    public static bool bark;
    public states currentState = states.SITTING;
    private Animator anim;
    private GameObject theTramp;
    /// <summary>
    /// Seconds to sit before wandering; wander overwrites it with a random 4 or 5.
    /// </summary>
    private float sitTime = 2f;
    /// <summary>
    /// flip keeps this in step with the sign changes it makes to localScale.x.
    /// </summary>
    private bool facingRight = true;
    public AudioClip[] woofs;
    private AudioSource theAudio;
    public Texture2D cursoritem;
    private bool isTalking;
    /// <summary>
    /// True while a catch-up walk started by stayCloseTimer is running; switchAnim refuses WALKING
    /// unless it is set, and Update clears it when the dog sits.
    /// </summary>
    private bool movingCloser;
    private Vector3 target;
    public static Dog theDog;
    /// <summary>
    /// Becomes true only when init finds a dog; until then clicks are ignored and the cursor is not
    /// changed.
    /// </summary>
    private bool isReady;

    private void Start()
    {
        this.theAudio = base.GetComponent<AudioSource>();
        theDog = this;
        this.anim = base.GetComponent<Animator>();
        // currentState already starts as SITTING, so this changes nothing unless the field was set
        // to another value.
        this.switchAnim(states.SITTING);
        StartCoroutine("init");
    }

    /// <summary>
    /// Runs init again, reading hasDog anew to show and place the dog or hide it.
    /// </summary>
    public void begin()
    {
        StartCoroutine("init");
    }

    private IEnumerator init()
    {
        // Waits 0.15 s before reading Tramp.theTramp and hasDog.
        yield return new WaitForSeconds(0.15f);
        this.theTramp = Tramp.theTramp.gameObject;
        if (GameManager.theGameManager.hasDog == 0)
        {
            this.isReady = false;
            this.setVisibility(false);
            // Without a dog it is moved to x 9999 as well as hidden.
            base.transform.position = new Vector3(9999f, base.transform.position.y, base.transform.position.z);
        }
        else
        {
            this.isReady = true;
            base.StartCoroutine("stayCloseTimer");
            this.setVisibility(true);
            // Placed at Tramp's x and 0.25 below Tramp on z.
            base.transform.position = new Vector3(this.theTramp.transform.position.x, base.transform.position.y, Tramp.theTramp.transform.position.z - 0.25f);
        }
    }

    private void Update()
    {
        if (GameManager.theGameManager.hasDog == 0)
        {
            return;
        }

        // speedBuff is added to Tramp.moveSpeed below. For example, TRAVELLER in winter without
        // STRONG_LEGS gives 0.25 - 0.6 = -0.35.
        float speedBuff = 0f;
        if (GameManager.theGameManager.HasPerk(GameManager.thePerks.EXPLORER) && (Tramp.theTramp.hunger > 80f))
        {
            speedBuff += 0.45f;
        }
        if (GameManager.theGameManager.HasPerk(GameManager.thePerks.TRAVELLER))
        {
            speedBuff += 0.25f;
        }
        if (InventoryManager.instance.GetItemCount(ITEM_TYPES.NEWSHOES) > 0)
        {
            speedBuff += 0.35f;
        }
        if (MaladyManager.instance.HasMalady(MaladyTypes.BI_POLAR) && Tramp.theTramp.isManic)
        {
            speedBuff += 0.15f;
        }
        if (GameManager.theGameManager.isWinter)
        {
            float strongBuff = 0f;
            if (GameManager.theGameManager.HasPerk(GameManager.thePerks.STRONG_LEGS))
            {
                strongBuff = 0.25f;
            }
            // Winter costs 0.6, or 0.35 with STRONG_LEGS, because the perk's 0.25 is taken off the
            // penalty.
            speedBuff -= 0.6f - strongBuff;
        }
        // Rain costs 0.35, reduced to 0.15 with STRONG_LEGS.
        if (TimeManager.isRaining && !GameManager.theGameManager.HasPerk(GameManager.thePerks.STRONG_LEGS))
        {
            speedBuff -= 0.35f;
        }
        else if (TimeManager.isRaining)
        {
            speedBuff -= 0.15f;
        }
        // Waterproof trousers give back 0.2 when it is raining or winter, applied once even if
        // both are true.
        if ((TimeManager.isRaining || GameManager.theGameManager.isWinter) && (InventoryManager.instance.GetItemCount(ITEM_TYPES.WATERPROOF_TROUSERS) > 0))
        {
            speedBuff += 0.2f;
        }
        if (MaladyManager.instance.HasMalady(MaladyTypes.ALC_LIVER_DAMAGE))
        {
            speedBuff -= 0.25f;
        }
        if (this.currentState == states.WALKING)
        {
            // target shares the dog's own y and z, so this distance is just the x gap. Beyond 1.35
            // units the speed is moveSpeed + speedBuff - 0.001 + happiness/100, so moveSpeed 2, no
            // buff and happiness 50 give about 2.5 units per second.
            if (Vector3.Distance(base.gameObject.transform.position, this.target) > 1.35f)
            {
                if (base.transform.position.x < this.target.x)
                {
                    base.transform.position = new Vector3(base.transform.position.x + (Time.deltaTime * (Tramp.theTramp.moveSpeed + speedBuff - 0.001f + (Tramp.theTramp.happiness / 100f))), base.transform.position.y, base.transform.position.z);
                    return;
                }
                base.transform.position = new Vector3(base.transform.position.x - (Time.deltaTime * (Tramp.theTramp.moveSpeed + speedBuff - 0.001f + (Tramp.theTramp.happiness / 100f))), base.transform.position.y, base.transform.position.z);
            }
            else if (Vector3.Distance(base.gameObject.transform.position, this.target) > 0.26f)
            {
                if (base.transform.position.x < this.target.x)
                {
                    base.transform.position = new Vector3(base.transform.position.x + (Time.deltaTime * (Tramp.theTramp.moveSpeed + speedBuff - 0.3f + (Tramp.theTramp.happiness / 100f))), base.transform.position.y, base.transform.position.z);
                    return;
                }
                base.transform.position = new Vector3(base.transform.position.x - (Time.deltaTime * (Tramp.theTramp.moveSpeed + speedBuff - 0.3f + (Tramp.theTramp.happiness / 100f))), base.transform.position.y, base.transform.position.z);
            }
            else if (!Tramp.theTramp.isMoving || !Tramp.theTramp.canMove)
            {
                this.switchAnim(states.SITTING);
                this.movingCloser = false;
            }
        }
    }

    private void OnMouseDown()
    {
        // Clicks that land on a UI element are ignored.
        if (UnityEngine.EventSystems.EventSystem.current && UnityEngine.EventSystems.EventSystem.current.IsPointerOverGameObject())
        {
            return;
        }
        // No greeting while any listed menu or popup is open, during a police chase, inside a
        // building, before init has found a dog, or while a greeting is already running.
        if (GameManager.theGameManager.hasDog == 0 || this.isTalking || !this.isReady || ParkMenu.isShowing || LaundretteMenu.isShowing || Person.policeChasing || BankMenu.isShowing || PauseMenu.isShowing || PoliceMenu.isShowing || ToiletMenu.isShowing || BusManager.isShowing || TrashMenu.isShowing || ShelterMenu.isShowing || Popup.isShowing || BuildingMenu.isShowing || JobsMenu.isShowing || PayphoneMenu.isShowing || SyndicateManager.isShowing || VendorMenu.isShowing || SubwayMenu.isShowing || ClinicMenu.isShowing || LibraryMenu.isShowing || BarMenu.isShowing || NightEvent.isShowing || GameManager.theGameManager.IsInBuilding())
        {
            return;
        }
        // isTalking stays true until interact clears it 2.3 s later, so repeated clicks cannot
        // stack greetings.
        this.isTalking = true;
        // Tramp's greeting runs as a coroutine on Tramp's own component, alongside the dog's
        // interact.
        Tramp.theTramp.StartCoroutine(Tramp.theTramp.helloDog());
        base.StartCoroutine("interact");
    }

    private void OnMouseEnter()
    {
        if (UnityEngine.EventSystems.EventSystem.current && UnityEngine.EventSystems.EventSystem.current.IsPointerOverGameObject())
        {
            return;
        }
        if (GameManager.theGameManager.hasDog != 0)
        {
            // The dog cursor is shown under nearly the same conditions as a click, but this list
            // does not check isTalking.
            if (!(!this.isReady || Person.policeChasing || LaundretteMenu.isShowing || SubwayMenu.isShowing || PauseMenu.isShowing || ParkMenu.isShowing || PoliceMenu.isShowing || BankMenu.isShowing || TrashMenu.isShowing || ToiletMenu.isShowing || BusManager.isShowing || ClinicMenu.isShowing || ShelterMenu.isShowing || Popup.isShowing || BuildingMenu.isShowing || JobsMenu.isShowing || PayphoneMenu.isShowing || SyndicateManager.isShowing || VendorMenu.isShowing || LibraryMenu.isShowing || BarMenu.isShowing || NightEvent.isShowing || GameManager.theGameManager.IsInBuilding()))
            {
                Building.cursorSet = false;
                if (Application.platform == RuntimePlatform.LinuxPlayer)
                {
                    Cursor.SetCursor(this.cursoritem, Vector2.zero, CursorMode.Auto);
                }
                else
                {
                    Cursor.SetCursor(this.cursoritem, Vector2.zero, CursorMode.Auto);
                }
            }
        }
    }

    private void OnMouseExit()
    {
        // Restores the default cursor, using software cursor mode except on the Linux player.
        if (this.isReady)
        {
            if (Application.platform == RuntimePlatform.LinuxPlayer)
            {
                Cursor.SetCursor(null, Vector2.zero, CursorMode.Auto);
            }
            else
            {
                Cursor.SetCursor(null, Vector2.zero, CursorMode.ForceSoftware);
            }
        }
    }

    private IEnumerator interact()
    {
        // Timeline: woof at 2 s, flag raised and isTalking cleared at 2.3 s, flag cleared at 2.5
        // s.
        yield return new WaitForSeconds(2f);
        // woofs needs at least one clip for this index to be valid.
        MusicManager.theMusicManager.DoSFX(this.woofs[UnityEngine.Random.Range(0, this.woofs.Length)]);
        yield return new WaitForSeconds(0.3f);
        Dog.bark = true;
        this.isTalking = false;
        yield return new WaitForSeconds(0.2f);
        Dog.bark = false;
    }

    public void setVisibility(bool isVisible)
    {
        base.GetComponent<SpriteRenderer>().enabled = isVisible;
    }

    private void switchAnim(states theState)
    {
        // Requests for the current state are ignored, so the Animator bool is set only on a
        // change.
        if (this.currentState != theState)
        {
            // WALKING is refused unless a catch-up walk is in progress and Tramp is both moving
            // and able to move.
            if ((theState == states.WALKING) && (!this.movingCloser || !Tramp.theTramp.isMoving || !Tramp.theTramp.canMove))
            {
                return;
            }
            this.currentState = theState;
            switch (this.currentState)
            {
                case states.WALKING:
                    this.anim.SetBool("IsSitting", false);
                    break;

                case states.SITTING:
                    this.anim.SetBool("IsSitting", true);
                    break;
            }
        }
    }

    private IEnumerator wander()
    {
        if (!this.movingCloser)
        {
            this.sitTime = UnityEngine.Random.Range(4, 6);
            yield return new WaitForSeconds(this.sitTime);
            // The integer Random.Range excludes its upper bound, so the target ranges from 6 units
            // left to 5 units right of Tramp.
            int num = UnityEngine.Random.Range(-6, 6);
            this.target = new Vector3(this.theTramp.transform.position.x + num, base.transform.position.y, base.transform.position.z);
            this.switchAnim(states.WALKING);
            yield return new WaitForSeconds(2.95f);
            this.switchAnim(states.SITTING);
        }
        base.StartCoroutine("wander");
    }

    private IEnumerator stayCloseTimer()
    {
        // Polls every 0.25 s by restarting itself after each check.
        yield return new WaitForSeconds(0.25f);
        if (GameManager.theGameManager.hasDog == 0)
        {
            // Stops all coroutines on this dog once hasDog is 0.
            base.StopAllCoroutines();
        }
        // Turns back when the dog is more than 4 units ahead of Tramp, or any distance ahead while
        // Tramp moves. With Tramp standing at x 10, a dog at 14.5 turns back and a dog at 13 does
        // not.
        if ((base.transform.position.x > (this.theTramp.transform.position.x + 4f)) || ((base.transform.position.x > this.theTramp.transform.position.x) && Tramp.theTramp.isMoving))
        {
            this.target = new Vector3(this.theTramp.transform.position.x, base.transform.position.y, base.transform.position.z);
            // Flips to face left only if the dog currently faces right.
            if (this.facingRight)
            {
                this.flip();
            }
            this.switchAnim(states.WALKING);
            this.movingCloser = true;
        }
        // Mirror of the check above for a dog behind Tramp, flipping it to face right.
        if ((base.transform.position.x < (this.theTramp.transform.position.x - 4f)) || ((base.transform.position.x < this.theTramp.transform.position.x) && Tramp.theTramp.isMoving))
        {
            this.target = new Vector3(this.theTramp.transform.position.x, base.transform.position.y, base.transform.position.z);
            if (!this.facingRight)
            {
                this.flip();
            }
            this.switchAnim(states.WALKING);
            this.movingCloser = true;
        }
        base.StartCoroutine("stayCloseTimer");
    }

    public void flip()
    {
        // Negating x scale mirrors the sprite, and facingRight is toggled to match.
        base.transform.localScale = new Vector3(-base.transform.localScale.x, base.transform.localScale.y, base.transform.localScale.z);
        this.facingRight = !this.facingRight;
    }
}
