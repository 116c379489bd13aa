/*
 * Drives one non-player homeless character in the street: a small state machine (begging,
 * wandering, walking as a pair, waiting at a job billboard, talking, off the street) that moves
 * the sprite each frame and reacts to clicks, gifts and conversation. SetState is the single entry
 * for state changes; it applies guard rules, undoes the previous state's side effects, then runs
 * the new state's setup. Begging runs on a self-restarting timer coroutine whose handle is kept so
 * SetState, Scold and GiveCash can stop it. Talking replies go to world speech bubbles or to the
 * open talk screen, and a delayed ReturnToPreviousState call restores the state held before
 * talking.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;

public class OtherTramp : MonoBehaviour {

	/// <summary>
	/// Read by Update every frame and by other tramps (a follower checks its leader's state);
	/// change it only through SetState so the guards and cleanup run.
	/// </summary>
	public HOMELESS_STATES currentState = HOMELESS_STATES.BEGGING;
	/// <summary>
	/// The state to restore after talking. SetState never overwrites it while the current state is
	/// TALKING, so it keeps the state held before the conversation began.
	/// </summary>
	HOMELESS_STATES previousState = HOMELESS_STATES.BEGGING;
	public TRAMP_TYPES characterType;

	public MessageBubble theMessageBubble;

	/// <summary>
	/// Walking direction for WANDERING and WALKING_TOGETHER; SetState picks it and Update moves
	/// along it.
	/// </summary>
	bool travellingRight = true;
	public Texture2D cursorTexture;
	/// <summary>
	/// Handle of the running DoBegTimer coroutine. Each timer run replaces it with the next run's
	/// handle, so stopping this handle ends the begging loop.
	/// </summary>
	Coroutine beggingCoroutine;

	public Animator theAnimator;
	public SpriteRenderer theRenderer;
	/// <summary>
	/// Counts gifts from the player since the object was last enabled; Thanks uses it to pick
	/// grateful, puzzled or uneasy replies.
	/// </summary>
	int timesGivenMoney = 0;

	/// <summary>
	/// Billboard this tramp is queued at while WAITING_FOR_LABOUR; SetState removes the tramp from
	/// its queue on leaving that state for anything but TALKING.
	/// </summary>
	DayLabourBillboard currentBillboard = null;

	/// <summary>
	/// Leader to trail in WALKING_TOGETHER; only the non-Maggie partner's code sets it, in
	/// SetState.
	/// </summary>
	OtherTramp followTarget;

	/// <summary>
	/// Once a forced SetState sets this, every unforced SetState call returns early; nothing in
	/// this class sets it back to false.
	/// </summary>
	public bool stateForcedToday = false;

	void Awake()
	{
		theRenderer = GetComponent<SpriteRenderer>();
		// Pins the sprite to the street line at y = -0.88 and gives it a slightly random depth
		// between 3.9 and 4.1, so tramps standing together do not share one z value.
		transform.position = new Vector3(transform.position.x, -0.88f, Random.Range(3.9f, 4.1f));
		if (!theAnimator) {
			theAnimator = GetComponent<Animator>();
		}
	}

	void OnEnable()
	{
		// The gift counter restarts each time the tramp is enabled, so Thanks opens with the
		// grateful replies again.
		timesGivenMoney = 0;
		// The MAN_IN_PARK character is turned straight back off when enabled before day 3.
		if (characterType == TRAMP_TYPES.MAN_IN_PARK && GameManager.theGameManager.dayCount < 3) {
			HomelessManager.instance.DeactivateTramp (this);

		}
		if (currentState != HOMELESS_STATES.WANDERING && currentState != HOMELESS_STATES.WALKING_TOGETHER) {
			theAnimator.SetBool("idle", true);
		}
	}
	/// <summary>
	/// True when starting TALKING flipped the sprite to face the player; SetState flips it back
	/// once and clears this when the tramp leaves TALKING.
	/// </summary>
	bool didFlip;

	/// <summary>
	/// Counts as visible when any camera renders the sprite or the player is within IsTrampNear's
	/// range. SetState and DeactivateWait use this to avoid teleporting or removing a tramp the
	/// player could see.
	/// </summary>
	public bool IsVisible(){
		if(!theRenderer)
			theRenderer = GetComponent<SpriteRenderer>();
		return theRenderer.isVisible || IsTrampNear();
	}

	void Update()
	{
		// Walks 0.43 units per second along the x axis. For example, at 60 frames per second each
		// frame moves about 0.0072 units, and y is held at -0.88 on every frame.
		if (currentState == HOMELESS_STATES.WANDERING) {
			theAnimator.SetBool ("idle", false);
			if (travellingRight) {
				transform.position = new Vector3 (transform.position.x + Time.deltaTime * 0.43f, -0.88f, transform.position.z);
			} else {
				transform.position = new Vector3 (transform.position.x - Time.deltaTime * 0.43f, -0.88f, transform.position.z);
			}
		}
		else if (currentState == HOMELESS_STATES.WALKING_TOGETHER) {
			if (followTarget) {
				if (followTarget.currentState == HOMELESS_STATES.WANDERING) {
					if (followTarget.transform.position.x > transform.position.x)
						travellingRight = true;
					else
						travellingRight = false;
					if (Vector3.Distance (transform.position, followTarget.transform.position) > 1.7f) {
						if (theAnimator)
							theAnimator.SetBool ("idle", false);
						if (travellingRight) {
							theRenderer.flipX = false;
							transform.position = new Vector3 (transform.position.x + Time.deltaTime * 0.43f, -0.88f, transform.position.z);
						} else {
							theRenderer.flipX = true;
							transform.position = new Vector3 (transform.position.x - Time.deltaTime * 0.43f, -0.88f, transform.position.z);
						}
					} else {
						if (theAnimator)
							theAnimator.SetBool ("idle", true);
					}
				} else {
					if (theAnimator)
						theAnimator.SetBool ("idle", true);
				}
			}
		} else {
			
			if (theAnimator) {
				theAnimator.SetBool ("idle", true);
			}
		}
	}

	/// <summary>
	/// Guards run in order and any of them can drop the request: a TALKING tramp keeps that state
	/// while the talk screen is open, and once a forced change has happened only forced calls pass.
	/// A repeat of the current state is ignored unless it is BEGGING, which restarts the begging
	/// timer. A waiting tramp cannot leave the billboard while the labour screen is open or it is
	/// visible, and a visible tramp cannot start waiting unless it was talking before.
	/// </summary>
	public void SetState(HOMELESS_STATES newState, bool forceState = false)
	{
		if (currentState == HOMELESS_STATES.TALKING && TalkManager.isShowing && !forceState) {
			return;
		}
		if (stateForcedToday && !forceState) {
			return;
		}
		if (forceState) {
			stateForcedToday = true;
		}

		// A tramp lifted to billboard height by WaitForDayLabour is dropped back to street level
		// on any call made while it is not waiting. This runs before the duplicate-state check, so
		// even an ignored request snaps it down.
		if (currentState != HOMELESS_STATES.WAITING_FOR_LABOUR && transform.position.y > -0.88f)
			transform.position = new Vector3 (transform.position.x, -0.88f, Random.Range (3.9f, 4.1f));

		if (newState == currentState && newState != HOMELESS_STATES.BEGGING) {
			return;
		}
		if (currentState == HOMELESS_STATES.WAITING_FOR_LABOUR && (DayLabourManager.isShowing ||IsVisible() ) ) {
			return;
		}
		if (newState == HOMELESS_STATES.WAITING_FOR_LABOUR && previousState != HOMELESS_STATES.TALKING && IsVisible ()) {
			return;
		}

		if (theAnimator) {
			theAnimator.SetBool ("idle", true);
		}
		// Undoes the facing flip made when talking began, so the tramp returns to its earlier
		// facing.
		if (currentState == HOMELESS_STATES.TALKING) {
			if (didFlip) {
				didFlip = false;
				theRenderer.flipX = !theRenderer.flipX;
			}
		}
		// Every accepted change ends the current begging timer; only the BEGGING case below starts
		// a new one.
		if (beggingCoroutine != null) {
			StopCoroutine (beggingCoroutine);
		}
		// An inactive tramp is switched on for any on-street state, but only when the player is
		// out of IsTrampNear's range, so it never appears right beside the player.
		if (newState != HOMELESS_STATES.NOT_IN_STREET && !gameObject.activeInHierarchy && !IsTrampNear()) {
			gameObject.SetActive (true);
		}
		if (currentState == HOMELESS_STATES.WAITING_FOR_LABOUR && newState != HOMELESS_STATES.WAITING_FOR_LABOUR && newState != HOMELESS_STATES.TALKING) {
			if (currentBillboard) {
				currentBillboard.RemoveWaitingTramp (this);
			}
			currentBillboard = null;
		}

		// A tramp cannot join a billboard queue while the labour screen is open; it wanders
		// instead.
		if (currentState != HOMELESS_STATES.WAITING_FOR_LABOUR && newState == HOMELESS_STATES.WAITING_FOR_LABOUR) {
			if (DayLabourManager.isShowing) {
				newState = HOMELESS_STATES.WANDERING;
			}
		}
		// If the object is still inactive here, for example because the player was too close to
		// reactivate it, the request becomes NOT_IN_STREET whatever was asked.
		if (!gameObject.activeInHierarchy) {
			newState = HOMELESS_STATES.NOT_IN_STREET;
		}


		switch (newState) {
		case HOMELESS_STATES.TALKING:
			if (theAnimator) {
				theAnimator.SetBool ("idle", true);
			}
			// Turns the sprite to face the player and records in didFlip whether it had to flip.
			// When the x values are equal nothing changes.
			if (Tramp.theTramp.transform.position.x < transform.position.x) {
				if (!theRenderer.flipX) {
					didFlip = true;
					theRenderer.flipX = true;
				}

			} else if (Tramp.theTramp.transform.position.x > transform.position.x) {
				if (theRenderer.flipX) {
					didFlip = true;
					theRenderer.flipX = false;
				}
			}
			break;
		case HOMELESS_STATES.BEGGING:
			ActivateBegging ();
			if (theAnimator) {
				theAnimator.SetBool ("idle", true);
			}
			break;
		case HOMELESS_STATES.WAITING_FOR_LABOUR:
			
			WaitForDayLabour ();
			if (theAnimator) {
				theAnimator.SetBool ("idle", true);
			}
			break;
		case HOMELESS_STATES.WANDERING:
			if (theAnimator) {
				theAnimator.SetBool ("idle", false);
			}
			// Direction is kept when returning from TALKING. Otherwise, if Joe is trailing in
			// WALKING_TOGETHER, this tramp heads away from Joe's side so Joe follows behind; when
			// nobody is trailing it picks left or right with even odds.
			if (currentState != HOMELESS_STATES.TALKING) {
				
				if (HomelessManager.instance.GetCharacter (TRAMP_TYPES.JOE).currentState == HOMELESS_STATES.WALKING_TOGETHER) {
					if (HomelessManager.instance.GetCharacter (TRAMP_TYPES.JOE).transform.position.x < transform.position.x) {
						travellingRight = true;
						theRenderer.flipX = false;
					} else {
						travellingRight = false;
						theRenderer.flipX = true;
					}
				} else {
					if (Random.value < 0.5f) {
						travellingRight = false;
						theRenderer.flipX = true;
					} else {
						theRenderer.flipX = false;
						travellingRight = true;
					}
				}
			}
			break;
		case HOMELESS_STATES.NOT_IN_STREET:
			gameObject.SetActive (false);
			if (theAnimator) {
				theAnimator.SetBool ("idle", false);
			}
			break;
		case HOMELESS_STATES.WALKING_TOGETHER:
			if (theAnimator) {
				theAnimator.SetBool ("idle", false);
			}
			// Maggie leads and Joe follows. Maggie makes Joe follow her, moves him 2 units to her
			// right if he is off-screen, and puts him in WALKING_TOGETHER. She then continues as
			// WANDERING herself, so her stored state is WANDERING, not WALKING_TOGETHER.
			if (characterType == TRAMP_TYPES.MAGGIE) {
				OtherTramp otherMan = HomelessManager.instance.GetCharacter (TRAMP_TYPES.JOE);
				otherMan.followTarget = this;
				if (!otherMan.IsVisible ()) {
					otherMan.transform.position = new Vector3 (transform.position.x + 2, otherMan.transform.position.y, otherMan.transform.position.z);
				}
				// This nested call runs Joe's own branch below, which calls SetState(WANDERING)
				// back on Maggie before her outer call finishes and sets her final state.
				otherMan.SetState (HOMELESS_STATES.WALKING_TOGETHER);
				newState = HOMELESS_STATES.WANDERING;
				goto case HOMELESS_STATES.WANDERING;
			} else {
				// Any other type started directly in this state takes the follower role behind
				// Maggie. If it is off-screen it first jumps 2 units to a random side of her, then
				// sets her wandering.
				OtherTramp otherWoman = HomelessManager.instance.GetCharacter (TRAMP_TYPES.MAGGIE);
				if (!IsVisible ()) {
					if (Random.value > 0.5f) {
						transform.position = new Vector3 (otherWoman.transform.position.x + 2, transform.position.y, transform.position.z);
					} else {
						transform.position = new Vector3 (otherWoman.transform.position.x - 2, transform.position.y, transform.position.z);
					}
				}
				followTarget = otherWoman;
				if (followTarget.transform.position.x < transform.position.x) {
					theRenderer.flipX = false;
				} else if (followTarget.transform.position.x > transform.position.x) {
					theRenderer.flipX = true;
				}
				otherWoman.SetState (HOMELESS_STATES.WANDERING);
			}
			break;
		}

		// While TALKING, previousState is frozen, so a change out of a conversation does not make
		// TALKING the state that ReturnToPreviousState later restores.
		if (currentState != HOMELESS_STATES.TALKING) {
			previousState = currentState;
		}
		currentState = newState;

		// Every state except the two walking ones shows the idle animation.
		if (currentState != HOMELESS_STATES.WANDERING && currentState != HOMELESS_STATES.WALKING_TOGETHER) {
			if (theAnimator) {
				theAnimator.SetBool ("idle", true);
			}
		}
	}

	/// <summary>
	/// Chooses a random billboard from the game manager's list and stands left of it, one unit
	/// further left per tramp already queued. For example, a billboard at x = 10 with 2 tramps
	/// waiting gives x = 7 and y 0.6 above the billboard. A tramp already holding a billboard keeps
	/// its spot.
	/// </summary>
	void WaitForDayLabour()
	{
		if (!currentBillboard) {
			DayLabourBillboard billboard = GameManager.theGameManager.billboards [Random.Range (0, GameManager.theGameManager.billboards.Count)];
			Vector3 positionHere = new Vector3 (billboard.transform.position.x - 1 - billboard.waitingTramps.Count, billboard.transform.position.y + 0.6f, billboard.transform.position.z);
			transform.position = positionHere;
			currentBillboard = billboard;
			billboard.AddWaitingTramp (this);
		}
	}

	void OnMouseDown() {
		// Clicks that land on UI elements are ignored.
		if (EventSystem.current && EventSystem.current.IsPointerOverGameObject()){
			return;
		}
		if (!GameManager.theGameManager.IsInBuilding () && !Popup.isShowing && !PauseMenu.isShowing && Tramp.theTramp.canMove) {
			// Also stops the begging timer and any pending disappearance wait, since
			// StopAllCoroutines ends every coroutine on this object.
			StopAllCoroutines ();
			StartCoroutine ("wait");
		}
	}

	/// <summary>
	/// Checks every frame or so until the player stands within 1 unit on either side. It then stops
	/// the player, puts this tramp in TALKING and opens the popup, which is the dealer popup for
	/// MAN_IN_PARK and the tramp popup otherwise. Until then it keeps restarting itself, and only
	/// another click's StopAllCoroutines or disabling the object ends the wait.
	/// </summary>
	IEnumerator wait() {
		yield return new WaitForSeconds (0.01f);
		if (transform.position.x - Tramp.theTramp.transform.position.x < 1) {
			if (transform.position.x - Tramp.theTramp.transform.position.x > -1) {
				Tramp.theTramp.StopMoving ();
				SetState(HOMELESS_STATES.TALKING);

				MusicManager.theMusicManager.BigClick ();
				Popup.currentOtherTramp = this;
				if (characterType == TRAMP_TYPES.MAN_IN_PARK) {
					Popup.thePopup.ShowPopup (Popup.POPUP_TYPES.DRUG_DEALER, string.Empty, null, PERK_TYPES.BEGGING);
				} else {
					Popup.thePopup.ShowPopup (Popup.POPUP_TYPES.OTHER_TRAMP, string.Empty, null, PERK_TYPES.BEGGING);
				}
				yield break;
			}
		}
		StartCoroutine ("wait");
	}

	void OnMouseEnter() {
		// Linux players use the automatic cursor mode; every other platform forces a software
		// cursor.
		if (!GameManager.theGameManager.IsInBuilding () && !Popup.isShowing && !PauseMenu.isShowing && Tramp.theTramp.canMove) {
			if (Application.platform == RuntimePlatform.LinuxPlayer) {
				Cursor.SetCursor (cursorTexture, Vector2.zero, CursorMode.Auto);
			} else {
				Cursor.SetCursor (cursorTexture, Vector2.zero, CursorMode.ForceSoftware);
			}
		}
	}

	void OnMouseExit() {
		// Unlike OnMouseEnter, this does not check for an open popup, so leaving the sprite
		// restores the default cursor even while a popup is showing.
		if (!GameManager.theGameManager.IsInBuilding () && !PauseMenu.isShowing && Tramp.theTramp.canMove) {
			if (Application.platform == RuntimePlatform.LinuxPlayer) {
				Cursor.SetCursor (null, Vector2.zero, CursorMode.Auto);
			} else {
				Cursor.SetCursor (null, Vector2.zero, CursorMode.ForceSoftware);
			}
		}
	}

	/// <summary>
	/// Needs at least 1 unit of the player's cash. It takes 1, stops begging and says thanks 0.73
	/// seconds later through Thanks. With less cash, or inside a building or paused, nothing
	/// happens.
	/// </summary>
	public void GiveCash() {
		if (Tramp.cashAmount >= 1 && !GameManager.theGameManager.IsInBuilding () && !PauseMenu.isShowing) {
			Tramp.theTramp.giveCash (-1);
			StopCoroutine (beggingCoroutine);
			Invoke ("Thanks", 0.73f);
		}
	}

	/// <summary>
	/// Runs 2.1 seconds after a first-meeting line so the speech bubble shows first; skips opening
	/// if a talk screen is already up by then.
	/// </summary>
	void DelayedOpenTalk()
	{
		if (!TalkManager.isShowing) {
			TalkManager.instance.InitiateTalk (TalkZoomTypes.NO_ZOOM, characterType, CONVERSATION_TYPES.REGULAR);
		}
	}

	/// <summary>
	/// Picks a reply from Maggie's relationship status and a roll of 0 to 8. Rolls that match no
	/// case use the default line, so in STRANGER rolls 0, 7 and 8 all give the default, and in
	/// AQUAINTANCE every roll except 4 and 6 gives a tip.
	/// </summary>
	public void CharacterTalkMaggie()
	{
		string message = "Um, hi?";
		int rand = Random.Range (0, 9);
		switch (StoryManager.instance.maggieRelationshipStatus) {
		case RelationshipStatus.HATED:
			switch (rand) {
			default:
				message = "Stay away from me!";
				break;
			case 1:
				message = "Why are you talking to me, after what you've done?";
				break;
			case 2:
				message = "Fuck off.";
				break;
			case 3:
				message = "I don't want to talk to you.";
				break;
			case 4:
				message = "...";
				break;
			case 5:
				message = "Please leave me alone.";
				break;
			case 6:
				message = "Back off!";
				break;
			case 7:
				message = "You could have helped me that night. Go away.";
				break;
			case 8:
				message = "Dude, just go away.";
				break;
			}
			break;
		case RelationshipStatus.STRANGER:
			switch (rand) {
			default:
				message = "Um, hi?";
				break;
			case 1:
				message = "Er, who are you?";
				break;
			case 2:
				message = "Sorry, I don't know you.";
				break;
			case 3:
				message = "Have I seen you before...?";
				break;
			case 4:
				message = "Sorry I'm busy right now.";
				break;
			case 5:
				message = "Um, I don't really know you...";
				break;
			case 6:
				message = "Sorry I don't really want to talk.";
				break;
			}
			break;
		case RelationshipStatus.AQUAINTANCE:
			switch (rand) {
			default:
				message = GetTipString ();
				break;
			case 4:
				message = "Oh hey, what's up?";
				break;
			case 6:
				message = "How's it going?";
				break;
			}
			break;
		case RelationshipStatus.LIKED:
		case RelationshipStatus.TRUSTED:
			switch (rand) {
			default:
				message = "Hi! How's it going?";
				break;
			case 1:
				message = "Thanks a bunch for helping me the other night.";
				break;
			case 2:
				message = "Me and Joe are very grateful for what you've done.";
				break;
			case 3:
				message = "Hey dude! Nice to see ya!";
				break;
			case 4:
				message = "...You're a good person.";
				break;
			case 5:
				message = "You should come see me and Joe in the park sometime!";
				break;
			case 6:
				message = "Me and Joe live in the park, come visit!";
				break;
			}
			break;
		}

		// First meeting: once Maggie's standing is above 6 and she does not hate the player, the
		// reply becomes an introduction. The meeting is recorded, the player is frozen, and the
		// full talk screen opens 2.1 seconds later.
		if(!StoryManager.instance.metMaggie && StoryManager.instance.maggieRelationshipStatus != RelationshipStatus.HATED && StoryManager.instance.maggieStanding > 6){
			Tramp.theTramp.canMove = false;
			StoryManager.instance.metMaggie = true;
			message = "Hey it's you from before!\nMy name's Maggie, nice to meet ya!";
			if (!TalkManager.isShowing) {
				Invoke ("DelayedOpenTalk", 2.1f);
			}
		}
		// With no talk screen the bubble floats 2.35 units above the tramp. The depth offset of
		// -12 is shared by every bubble this class places.
		Vector3 speechLocationMaggie = new Vector3 (transform.position.x, transform.position.y + 2.35f, transform.position.z - 12f);
		if (TalkManager.isShowing) {
			// During a park conversation the line goes to the text box of whichever character the
			// talk screen is showing, which can differ from this tramp. The method then returns
			// without scheduling ReturnToPreviousState.
			if (TalkManager.instance.currentConversationType == CONVERSATION_TYPES.PARK) {
				if (TalkManager.instance.currentTrampType == TRAMP_TYPES.BILL) {
					BridgeMenu.instance.billBuildingText.SaySomething (message);
				}
				if (TalkManager.instance.currentTrampType == TRAMP_TYPES.MAGGIE) {
					CampMenu.instance.maggieBuildingText.SaySomething (message);
				}
				if (TalkManager.instance.currentTrampType == TRAMP_TYPES.JOE) {
					CampMenu.instance.joeBuildingText.SaySomething (message);
				}
				return;
			} else {
				// In other conversations the bubble is pushed right and up by the bubble scale.
				// For example, with speechBubbleMaxScale = 1 it sits at x + 3.0 and y + 2.35.
				speechLocationMaggie = new Vector3 (transform.position.x + 1.45f + GameManager.speechBubbleMaxScale * 1.55f, transform.position.y + 1.35f + GameManager.speechBubbleMaxScale, transform.position.z - 12f);
				MessageBubbleManager.instance.SayLeftPointedResponse (message, speechLocationMaggie, false);
			}

		} else {
			MessageBubbleManager.instance.SaySomething (message, speechLocationMaggie, false, false, false, gameObject);
		}
		// Resumes the pre-talk state 1.8 seconds after speaking.
		Invoke ("ReturnToPreviousState", 1.8f);
	}

	/// <summary>
	/// Same selection and placement as CharacterTalkMaggie, with Joe's lines and a first-meeting
	/// threshold of standing above 7.
	/// </summary>
	public void CharacterTalkJoe()
	{
		string message = "...";
		int rand = Random.Range (0, 9);
		switch (StoryManager.instance.joeRelationshipStatus) {
		case RelationshipStatus.HATED:
			switch (rand) {
			default:
				message = "I don't wanna talk with you.";
				break;
			case 1:
				message = "You could have helped me before...";
				break;
			case 2:
				message = "No, I'm not talking to you.";
				break;
			case 3:
				message = "I don't want to talk to you.";
				break;
			case 4:
				message = "...";
				break;
			case 5:
				message = "";
				break;
			case 6:
				message = "Man, you're annoying.";
				break;
			case 7:
				message = "You could have helped me that night. Go away.";
				break;
			case 8:
				message = "Dude, just go away.";
				break;
			}
			break;
		case RelationshipStatus.STRANGER:
			switch (rand) {
			default:
				message = "Um, hi?";
				break;
			case 1:
				message = "...";
				break;
			case 2:
				message = "Sorry, I don't know you.";
				break;
			case 3:
				message = "Oh hey, Have I seen you before...?";
				break;
			case 4:
				message = "Sorry I'm busy right now.";
				break;
			case 5:
				message = "Um, I don't really know you...";
				break;
			case 6:
				message = "Sorry I don't really want to talk.";
				break;
			}
			break;
		case RelationshipStatus.AQUAINTANCE:
			switch (rand) {
			default:
				message = GetTipString ();
				break;
			case 4:
				message = "Oh hey, what's up?";
				break;
			case 6:
				message = "How's it going?";
				break;
			}
			break;
		case RelationshipStatus.LIKED:
		case RelationshipStatus.TRUSTED:
			switch (rand) {
			default:
				message = "Hi! How's it going?";
				break;
			case 1:
				message = "Thanks a bunch for helping me the other night.";
				break;
			case 2:
				message = "Maggie and me are very grateful for what you've done.";
				break;
			case 3:
				message = "Hey dude! Nice to see ya!";
				break;
			case 4:
				message = "...You're a good person.";
				break;
			case 5:
				message = "You should come see me and Maggie in the park sometime!";
				break;
			case 6:
				message = "Me and Maggie live in the park, come visit!";
				break;
			}
			break;
		}

		if(!StoryManager.instance.metJoe && StoryManager.instance.joeRelationshipStatus != RelationshipStatus.HATED && StoryManager.instance.joeStanding > 7){
			StoryManager.instance.metJoe = true;
			message = "Hey, thanks for helping before.\nI'm Joe by the way.";
			Tramp.theTramp.canMove = false;
			if (!TalkManager.isShowing) {
				Invoke ("DelayedOpenTalk", 2.1f);
			}
		}
		Vector3 speechLocationJoe = new Vector3 (transform.position.x, transform.position.y + 2.35f, transform.position.z - 12f);
		// Unlike the other two talk methods, this path neither returns nor schedules
		// ReturnToPreviousState while a talk screen is open; only the plain-bubble branch resumes
		// the earlier state.
		if (TalkManager.isShowing) {
			if (TalkManager.instance.currentConversationType == CONVERSATION_TYPES.PARK) {
				if (TalkManager.instance.currentTrampType == TRAMP_TYPES.BILL) {
					BridgeMenu.instance.billBuildingText.SaySomething (message);
				}
				if (TalkManager.instance.currentTrampType == TRAMP_TYPES.MAGGIE) {
					CampMenu.instance.maggieBuildingText.SaySomething (message);
				}
				if (TalkManager.instance.currentTrampType == TRAMP_TYPES.JOE) {
					CampMenu.instance.joeBuildingText.SaySomething (message);
				}
			} else {
				speechLocationJoe = new Vector3 (transform.position.x + 1.45f + GameManager.speechBubbleMaxScale * 1.55f, transform.position.y + 1.35f + GameManager.speechBubbleMaxScale, transform.position.z - 12f);
				MessageBubbleManager.instance.SayLeftPointedResponse (message, speechLocationJoe, false);
			}

		} else {
			MessageBubbleManager.instance.SaySomething (message, speechLocationJoe, false, false, false, gameObject);
			Invoke ("ReturnToPreviousState", 1.8f);
		}
	}

	/// <summary>
	/// Same selection and placement as CharacterTalkMaggie, with Bill's lines and a first-meeting
	/// threshold of standing above 7.
	/// </summary>
	public void CharacterTalkBill()
	{
		string message = "...";
		int rand = Random.Range (0, 9);
		switch (StoryManager.instance.billRelationshipStatus) {
		case RelationshipStatus.HATED:
			switch (rand) {
			default:
				message = "Bugger off.";
				break;
			case 1:
				message = "You're no good...";
				break;
			case 2:
				message = "You're just like the others. Scum.";
				break;
			case 3:
				message = "You pissed me off! I don't want to talk.";
				break;
			case 4:
				message = "...";
				break;
			case 5:
				message = "Just... leave me alone.";
				break;
			case 6:
				message = "We coulda been friends... oh well.";
				break;
			case 7:
				message = "You could have helped me that night. Go away.";
				break;
			case 8:
				message = "Fuck off!";
				break;
			}
			break;
		case RelationshipStatus.STRANGER:
			switch (rand) {
			default:
				message = "Um, hi?";
				break;
			case 1:
				message = "...";
				break;
			case 2:
				message = "Sorry, I don't know you.";
				break;
			case 3:
				message = "Oh hey, Have I seen you before...?";
				break;
			case 4:
				message = "Sorry I'm busy right now.";
				break;
			case 5:
				message = "Um, I don't really know you...";
				break;
			case 6:
				message = "Sorry I don't really want to talk.";
				break;
			}
			break;
		case RelationshipStatus.AQUAINTANCE:
			switch (rand) {
			default:
				message = GetTipString ();
				break;
			case 4:
				message = "Ah, it's you again.";
				break;
			case 6:
				message = "Hey, nice to see you";
				break;
			}
			break;
		case RelationshipStatus.LIKED:
		case RelationshipStatus.TRUSTED:
			switch (rand) {
			default:
				message = "Hey, how're you doing?";
				break;
			case 1:
				message = "Thanks for the help the other night.";
				break;
			case 2:
				message = "You saved me once. I hope I can repay you.";
				break;
			case 3:
				message = "Thanks for taking care of that guy in the shelter for me.";
				break;
			case 4:
				message = "...You're a good person.";
				break;
			case 5:
				message = "You can come by my place, under the bridge in the park.";
				break;
			case 6:
				message = "I usually stay in the park, but I use shelters in winter.";
				break;
			}
			break;
		}

		if(!StoryManager.instance.metBill && StoryManager.instance.billRelationshipStatus != RelationshipStatus.HATED && StoryManager.instance.billStanding > 7 ){
			StoryManager.instance.metBill = true;
			Tramp.theTramp.canMove = false;
			message = "Oh it's you... thanks for the other night.\nName's Bill, what's yours?";
			if (!TalkManager.isShowing) {
				Invoke ("DelayedOpenTalk", 2.1f);
			}
		}
		Vector3 speechLocation = new Vector3 (transform.position.x, transform.position.y + 2.35f, transform.position.z - 12f);
		if (TalkManager.isShowing) {
			if (TalkManager.instance.currentConversationType == CONVERSATION_TYPES.PARK) {
				if (TalkManager.instance.currentTrampType == TRAMP_TYPES.BILL) {
						BridgeMenu.instance.billBuildingText.SaySomething (message);
				}
				if (TalkManager.instance.currentTrampType == TRAMP_TYPES.MAGGIE) {
						CampMenu.instance.maggieBuildingText.SaySomething (message);
				}
				if (TalkManager.instance.currentTrampType == TRAMP_TYPES.JOE) {
						CampMenu.instance.joeBuildingText.SaySomething (message);
				}
				return;
			} else {
				speechLocation = new Vector3 (transform.position.x + 1.45f + GameManager.speechBubbleMaxScale * 1.55f, transform.position.y + 1.35f + GameManager.speechBubbleMaxScale, transform.position.z - 12f);
				MessageBubbleManager.instance.SayLeftPointedResponse (message, speechLocation, false);
			}
		} else {
			MessageBubbleManager.instance.SaySomething (message, speechLocation, false, false, false, gameObject);
		}
		Invoke ("ReturnToPreviousState", 1.8f);
	}

	/// <summary>
	/// Enters TALKING first so the reply methods' delayed ReturnToPreviousState has a state to
	/// leave. Bill, Maggie and Joe get relationship-based replies; every other type gives a random
	/// hint.
	/// </summary>
	public void Talk(bool usingTalkManager = false)
	{
		SetState (HOMELESS_STATES.TALKING);
		if (characterType == TRAMP_TYPES.BILL) {
			CharacterTalkBill ();
		} else if (characterType == TRAMP_TYPES.MAGGIE) {
			CharacterTalkMaggie ();
		} else if (characterType == TRAMP_TYPES.JOE) {
			CharacterTalkJoe ();
		} else {
			HintTalk ();
		}
	}

	/// <summary>
	/// Rolls 0 to 14; rolls 0 and 9 match no case and give the default library tip. The same table
	/// appears in HintTalk.
	/// </summary>
	string GetTipString()
	{
		string message = "It's a lot easier to beg during rush hour.";
		switch (Random.Range (0, 15)) {
		default:
			message = "If you're caught in the rain,\nstay in a library for while.";
			break;
		case 1:
			message = "Careful searching trash,\nit'll make you stink.";
			break;
		case 2:
			message = "The more you do something,\nthe easier it gets.";
			break;
		case 3:
			message = "Have you met the others in the park?";
			break;
		case 4:
			message = "I hear they let regulars stay at\nthe shelter after curfew.";
			break;
		case 5:
			message = "Check your hygiene is good before applying for jobs.";
			break;
		case 6:
			message = "There's items in the shop that\nmake sleeping rough easier.";
			break;
		case 7:
			message = "I barely get sick from 'dumpster diving'\nanymore, somehow.";
			break;
		case 8:
			message = "If ya steal from shops,\nyou might get a ban.";
			break;
		case 10:
			message = "Always check the shelter during charity events.";
			break;
		case 11:
			message = "I always seem to be hungrier when I walk a lot.";
			break;
		case 12:
			message = "Thought it'd be better to spend a night\nin jail once. It wasn't.";
			break;
		case 13:
			message = "I keep seeing a dog around here,\nI think it's a stray.";
			break;
		case 14:
			message = "Most out here who fall into drink,\nthey never make it out.";
			break;
		}
		return message;
	}

	/// <summary>
	/// Speaks one tip from the same 15-roll table as GetTipString. It uses a plain bubble 2 units
	/// up without a talk screen, or the shifted left-pointed bubble with one, and resumes the
	/// earlier state after 2.1 seconds.
	/// </summary>
	public void HintTalk()
	{
		string message = "It's a lot easier to beg during rush hour.";
		switch (Random.Range (0, 15)) {
		default:
			message = "If you're caught in the rain,\nstay in a library for while.";
			break;
		case 1:
			message = "Careful searching trash,\nit'll make you stink.";
			break;
		case 2:
			message = "The more you do something,\nthe easier it gets.";
			break;
		case 3:
			message = "Have you met the others in the park?";
			break;
		case 4:
			message = "I hear they let regulars stay at\nthe shelter after curfew.";
			break;
		case 5:
			message = "Check your hygiene is good before applying for jobs.";
			break;
		case 6:
			message = "There's items in the shop that\nmake sleeping rough easier.";
			break;
		case 7:
			message = "I barely get sick from 'dumpster diving'\nanymore, somehow.";
			break;
		case 8:
			message = "If ya steal from shops,\nyou might get a ban.";
			break;
		case 10:
			message = "Always check the shelter during charity events.";
			break;
		case 11:
			message = "I always seem to be hungrier when I walk a lot.";
			break;
		case 12:
			message = "Thought it'd be better to spend a night\nin jail once. It wasn't.";
			break;
		case 13:
			message = "I keep seeing a dog around here,\nI think it's a stray.";
			break;
		case 14:
			message = "Most out here who fall into drink,\nthey never make it out.";
			break;
		}
		Vector3 speechLocation = new Vector3 (transform.position.x, transform.position.y + 2.0f, transform.position.z - 12f);
		if (!TalkManager.isShowing) {
			MessageBubbleManager.instance.SaySomething (message, speechLocation, false, false, false, gameObject);
		} else {
			speechLocation = new Vector3 (transform.position.x + 1.45f + GameManager.speechBubbleMaxScale*1.55f, transform.position.y+1.35f+ GameManager.speechBubbleMaxScale, transform.position.z - 12f);
			MessageBubbleManager.instance.SayLeftPointedResponse (message, speechLocation, false);
		}
		Invoke ("ReturnToPreviousState", 2.1f);
	}

	/// <summary>
	/// Places an arbitrary line with the same routing as the talk methods, but never changes state
	/// or schedules a return.
	/// </summary>
	public void SaySomething(string s)
	{
		Vector3 speechLocation = new Vector3 (transform.position.x, transform.position.y + 2.0f, transform.position.z - 12f);
		if (TalkManager.isShowing) {
			if (TalkManager.instance.currentConversationType == CONVERSATION_TYPES.PARK) {
				if (TalkManager.instance.currentTrampType == TRAMP_TYPES.BILL) {
					BridgeMenu.instance.billBuildingText.SaySomething (s);
				}
				if (TalkManager.instance.currentTrampType == TRAMP_TYPES.MAGGIE) {
					CampMenu.instance.maggieBuildingText.SaySomething (s);
				}
				if (TalkManager.instance.currentTrampType == TRAMP_TYPES.JOE) {
					CampMenu.instance.joeBuildingText.SaySomething (s);
				}
			} else {
				speechLocation = new Vector3 (transform.position.x + 1.45f + GameManager.speechBubbleMaxScale*1.55f, transform.position.y+1.35f+ GameManager.speechBubbleMaxScale, transform.position.z - 12f);
				MessageBubbleManager.instance.SayLeftPointedResponse (s, speechLocation, false);
			}
		} else {
			MessageBubbleManager.instance.SaySomething (s, speechLocation, false, false, false, gameObject);
		}
	}

	/// <summary>
	/// Stops any running timer before starting one, so only one begging loop is ever tracked by
	/// beggingCoroutine.
	/// </summary>
	void ActivateBegging()
	{
		if (beggingCoroutine != null) {
			StopCoroutine (beggingCoroutine);
		}
		if (theAnimator) {
			theAnimator.SetBool ("idle", true);
		}

		beggingCoroutine = StartCoroutine (DoBegTimer ());
	}

	/// <summary>
	/// Waits 5 or 6 whole seconds, since Random.Range with ints excludes the maximum. It begs only
	/// when the player is near and no talk, popup, police, building, pause menu or bubble is
	/// active, then starts the next run and stores its handle.
	/// </summary>
	IEnumerator DoBegTimer() {
		if (theAnimator) {
			theAnimator.SetBool ("idle", true);
		}
		WaitForSeconds waiter = new WaitForSeconds (Random.Range (5, 7));
		yield return waiter;
		if (!Person.someoneIsTalking && IsTrampNear () && !Popup.isShowing && !Tramp.theTramp.isPoliceNear && Tramp.theTramp.canMove && !GameManager.theGameManager.IsInBuilding () && !PauseMenu.isShowing && !MessageBubble.isShowing) {
			RandomBeg ();
		}
		beggingCoroutine = StartCoroutine (DoBegTimer ());
	}

	/// <summary>
	/// Only acts while still TALKING, so a state change made during the delay is kept. It never
	/// restores NOT_IN_STREET, which would hide the tramp.
	/// </summary>
	public void ReturnToPreviousState()
	{
		if (currentState == HOMELESS_STATES.TALKING) {
			if (previousState != HOMELESS_STATES.NOT_IN_STREET) {
				SetState (previousState);
			}
		}
	}

	/// <summary>
	/// Does nothing unless the player is within range. MAN_IN_PARK rolls 0 to 4 from its own lines,
	/// where roll 4 gives the default; other tramps roll 0 to 7, where roll 7 gives the default.
	/// </summary>
	public void RandomBeg(){
		if (!IsTrampNear ()) {
			return;
		}
		string randomText = "Any spare change?";
		if (characterType != TRAMP_TYPES.MAN_IN_PARK) {
			switch (Random.Range (0, 8)) {
			default:
				randomText = "Any spare change?";
				break;
			case 1:
				randomText = "Could I have a little help, please?";
				break;
			case 2:
				randomText = "Any spare change for the homeless?";
				break;
			case 3:
				randomText = "Hungry and homeless, any change?";
				break;
			case 4:
				randomText = "Just a little change for some food?";
				break;
			case 5:
				randomText = "Hey, can you spare anything?";
				break;
			case 6:
				randomText = "I need a little change to sleep inside tonight...";
				break;
			}
		} else {
			switch (Random.Range (0, 5)) {
			default:
				randomText = "Hey, you looking to buy?";
				break;
			case 1:
				randomText = "You look like you could use a pick-me-up...";
				break;
			case 2:
				randomText = "Yo, I got what you need.";
				break;
			case 3:
				randomText = "I got somethin' that can keep you going...";
				break;
			}
		}
		Vector3 speechLocation = new Vector3 (transform.position.x, transform.position.y + 2.5f, transform.position.z - 12f);
		MessageBubbleManager.instance.SaySomething (randomText, speechLocation, false, false, false, gameObject);
	}

	/// <summary>
	/// The first gift gets a warm reply, 1 to 4 reputation and plus 1 standing with Bill, Maggie or
	/// Joe if they don't hate the player. The second and third gifts give 1 reputation and puzzled
	/// lines, and later gifts give no reward.
	/// </summary>
	public void Thanks(){
		timesGivenMoney++;
		string randomText = "Thanks!";
		if (timesGivenMoney < 2) {
			switch (Random.Range (0, 8)) {
			default:
				randomText = "Thanks!";
				break;
			case 1:
				randomText = "Cheers buddy!";
				break;
			case 2:
				randomText = "Bless you.";
				break;
			case 3:
				randomText = "Wow, thanks!";
				break;
			case 4:
				randomText = "Cheers for the help!";
				break;
			case 5:
				randomText = "Thank you, so much.";
				break;
			case 6:
				randomText = "Cheers!";
				break;
			}
			Tramp.theTramp.changeReputation (Random.Range (1, 5));
			switch (characterType) {
			case TRAMP_TYPES.BILL:
				if (StoryManager.instance.billRelationshipStatus != RelationshipStatus.HATED) {
					StoryManager.instance.billStanding++;
				}
				break;
			case TRAMP_TYPES.MAGGIE:
				if (StoryManager.instance.maggieRelationshipStatus != RelationshipStatus.HATED) {
					StoryManager.instance.maggieStanding++;
				}
				break;
			case TRAMP_TYPES.JOE:
				if (StoryManager.instance.joeRelationshipStatus != RelationshipStatus.HATED) {
					StoryManager.instance.joeStanding++;
				}
				break;
			}
		} else if (timesGivenMoney < 4) {
			switch (Random.Range (0, 8)) {
			default:
				randomText = "Er, Thanks!";
				break;
			case 1:
				randomText = "Oh, alrighty.";
				break;
			case 2:
				randomText = "More? Ok...";
				break;
			case 3:
				randomText = "How generous!";
				break;
			case 4:
				randomText = "Aren't you homeless too?";
				break;
			case 5:
				randomText = "Don't you need this money?";
				break;
			case 6:
				randomText = "You're strange, but ok.";
				break;
			}
			Tramp.theTramp.changeReputation (1f);
		} else {
			switch (Random.Range (0, 8)) {
			default:
				randomText = "Ok, this is weird.";
				break;
			case 1:
				randomText = "Are you even homeless?";
				break;
			case 2:
				randomText = "Even more?!";
				break;
			case 3:
				randomText = "You've given me alot...";
				break;
			case 4:
				randomText = "Why are you giving me all this?";
				break;
			case 5:
				randomText = "...";
				break;
			case 6:
				randomText = "...";
				break;
			}
		}
		// A character who hates the player always answers a gift with this line, whichever tier
		// was rolled.
		switch (characterType) {
		case TRAMP_TYPES.BILL:
			if (StoryManager.instance.billRelationshipStatus == RelationshipStatus.HATED) {
				randomText = "You think that's gonna make up for what you've done?";
			}
			break;
		case TRAMP_TYPES.JOE:
			if (StoryManager.instance.joeRelationshipStatus == RelationshipStatus.HATED) {
				randomText = "You think that's gonna make up for what you've done?";
			}
			break;
		case TRAMP_TYPES.MAGGIE:
			if (StoryManager.instance.maggieRelationshipStatus == RelationshipStatus.HATED) {
				randomText = "You think that's gonna make up for what you've done?";
			}
			break;
		}
		Vector3 speechLocation = new Vector3 (transform.position.x, transform.position.y + 2.5f, transform.position.z - 12f);
		MessageBubbleManager.instance.SaySomething (randomText, speechLocation, false, false, false, gameObject);
		Invoke ("ReturnToPreviousState", 1.8f);
	}

	/// <summary>
	/// Interrupts begging to tell the player off for begging nearby. Three of the eight lines are
	/// shouted. It costs 1 reputation and, unlike Thanks, lowers Bill's, Joe's or Maggie's standing
	/// even when hated, then restarts the begging timer.
	/// </summary>
	public void Scold() {
		if (beggingCoroutine != null) {
			StopCoroutine (beggingCoroutine);
		}
		string randomText = "Hey, this is my spot.";
		bool shouting = false;
		switch (Random.Range (0, 8)) {
		default:
			randomText = "Hey, this is my spot!";
			shouting = true;
			break;
		case 1:
			randomText = "Hey man, don't crowd my corner!";
			shouting = true;
			break;
		case 2:
			randomText = "Yo, I don't share my area. Push off.";
			break;
		case 3:
			randomText = "Why are you moving in on my spot? Go away.";
			break;
		case 4:
			randomText = "Go somewhere else dude, you're taking my dinner away.";
			break;
		case 5:
			randomText = "Stop that, I've gotta eat too, y'know?";
			break;
		case 6:
			randomText = "Hey, we don't share spots out here. Move on.";
			break;
		case 7:
			randomText = "Hoi Mate, fuck off will ya?!";
			shouting = true;
			break;
		}
		Vector3 speechLocation = new Vector3 (transform.position.x, transform.position.y + 2.5f, transform.position.z - 12f);
		MessageBubbleManager.instance.SaySomething (randomText, speechLocation, shouting, false, false, gameObject);
		Tramp.theTramp.changeReputation (-1f);
		switch (characterType) {
		case TRAMP_TYPES.BILL:
			StoryManager.instance.billStanding--;
			break;
		case TRAMP_TYPES.JOE:
			StoryManager.instance.joeStanding--;
			break;
		case TRAMP_TYPES.MAGGIE:
			StoryManager.instance.maggieStanding--;
			break;
		}
		beggingCoroutine = StartCoroutine (DoBegTimer ());
	}


	/// <summary>
	/// Near means within 7.7 units horizontally on either side, bounds excluded. For example, tramp
	/// x = 10 and player x = 3 gives a difference of 7, which counts as near; vertical distance is
	/// ignored.
	/// </summary>
	public bool IsTrampNear()
	{
		if (transform.position.x - Tramp.theTramp.transform.position.x < 7.7f) {
			if (transform.position.x - Tramp.theTramp.transform.position.x > -7.7f) {
				return true;
			}
		}
		return false;
	}

	public void WaitToDisappear()
	{
		StopCoroutine (DeactivateWait ());
		StartCoroutine (DeactivateWait ());
	}

	/// <summary>
	/// Checks every half second and hands the tramp to the manager for deactivation only once it is
	/// off-screen and the player is out of range. Until then it keeps restarting itself.
	/// </summary>
	IEnumerator DeactivateWait()
	{
		yield return new WaitForSeconds (0.5f);
		if (!IsVisible ()) {
			HomelessManager.instance.DeactivateTramp (this);
		} else {
			StartCoroutine (DeactivateWait ());
		}
	}

}
