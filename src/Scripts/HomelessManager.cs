/*
 * Owns the pool of non-player characters. It instantiates one OtherTramp per prefab, places them
 * around the player, picks each one's state from the time of day and whether it is on screen, and
 * answers phone calls for them. Start calls CreateTramps, which ends with SpawnTramps. SpawnTramps
 * places each character from the player's x unless a 10% roll or the stranger's rules keep it
 * hidden, and ActivateTramp then sets its state. DoTimeCheckOnTramps re-runs the state choice for
 * the whole pool. Calls work in two steps: an availability value is turned into a line of
 * dialogue.
 */
using UnityEngine;

public class HomelessManager : MonoBehaviour {
	public static HomelessManager instance;
	
	/// <summary>
	/// Reputation thresholds exposed for other scripts; nothing in this class reads them.
	/// </summary>
	public static int TradeReputationRequirement = 20;
	public static int RestReputationRequirement = 50;

	public GameObject[] TrampPrefabs;

	/// <summary>
	/// Filled in prefab order. Lookups scan by characterType and return the first match.
	/// </summary>
	private OtherTramp[] otherTrampPool;

	// Use this for initialization
	void Start () {
		instance = this;
		CreateTramps();
	}

    /// <summary>
    /// The order of checks matters. Being near wins over everything, so a hated character still
    /// answers when the player is close. Next comes HUNG_UP for a hated relationship, then the
    /// current state. States not listed, such as WALKING_TOGETHER, give NOT_AVAILABLE, and a
    /// stranger is never hung up on.
    /// </summary>
    public CALL_RESPONSES GetCharacterCallAvailability(TRAMP_TYPES theCharacter)
    {
		OtherTramp character = GetCharacter(theCharacter);

		if(character.IsTrampNear())
		{
			return CALL_RESPONSES.PLAYER_IS_ALREADY_CLOSE;	
		}

		switch(character.characterType)
		{
			  case TRAMP_TYPES.MAGGIE:
			  	if (StoryManager.instance.maggieRelationshipStatus == RelationshipStatus.HATED)
			  	{
					return CALL_RESPONSES.HUNG_UP;  
			  	}
			  	break;


			  case TRAMP_TYPES.JOE:
			  	if (StoryManager.instance.joeRelationshipStatus == RelationshipStatus.HATED)
			  	{
					return CALL_RESPONSES.HUNG_UP;  
			  	}
			  	break;


			  case TRAMP_TYPES.BILL:
			  	if (StoryManager.instance.billRelationshipStatus == RelationshipStatus.HATED)
			  	{
					return CALL_RESPONSES.HUNG_UP;  
			  	}
				break;
		}

		switch(character.currentState)
		{
			case HOMELESS_STATES.BEGGING:
			case HOMELESS_STATES.WANDERING:
			case HOMELESS_STATES.TALKING:
				return CALL_RESPONSES.ANSWERED_FROM_STREET;

			case HOMELESS_STATES.NOT_IN_STREET:
				return CALL_RESPONSES.ANSWERED_FROM_PARK;

				case HOMELESS_STATES.WAITING_FOR_LABOUR:
				return CALL_RESPONSES.ANSWERED_BUT_BUSY;
		}

		return CALL_RESPONSES.NOT_AVAILABLE;
    }

	/// <summary>
	/// For Joe, Maggie and Bill, HUNG_UP and NOT_AVAILABLE leave the result as an empty string. The
	/// stranger gets the same line whatever the availability.
	/// </summary>
	public string GetCharacterPhoneResponse(TRAMP_TYPES theType)
	{
		string response = string.Empty;
		CALL_RESPONSES theResponse = GetCharacterCallAvailability(theType);

		switch(theType)
		{
			case TRAMP_TYPES.JOE:
				switch(theResponse)
				{
					case CALL_RESPONSES.ANSWERED_BUT_BUSY:
						response = "Hey, sorry but I'm busy right now. I'll see you later.";
						break;
					case CALL_RESPONSES.ANSWERED_FROM_STREET:
					case CALL_RESPONSES.ANSWERED_FROM_PARK:
						response = "Hello, this is Joe... Oh, hey, what do you need?";
						break;

					case CALL_RESPONSES.PLAYER_IS_ALREADY_CLOSE:
						response = "Hello? Why are you calling me when you're right there?";
						break;

				}
				break;
			case TRAMP_TYPES.MAGGIE:
				switch(theResponse)
				{
					case CALL_RESPONSES.ANSWERED_BUT_BUSY:
						response = "Yo, I'm doing somethin' at the mo, call me later.";
						break;
					case CALL_RESPONSES.ANSWERED_FROM_STREET:
					case CALL_RESPONSES.ANSWERED_FROM_PARK:
						response = "Maggie here. Hey! What's up?";
						break;
					case CALL_RESPONSES.PLAYER_IS_ALREADY_CLOSE:
						response = "Um... hi? You're standing right by me, you know.";
						break;
				}
				break;
			case TRAMP_TYPES.BILL:
				switch(theResponse)
				{
					case CALL_RESPONSES.ANSWERED_BUT_BUSY:
						response = "Hey, sorry I'm looking to catch some day labour, call me another time.";
						break;
					case CALL_RESPONSES.ANSWERED_FROM_STREET:
					case CALL_RESPONSES.ANSWERED_FROM_PARK:
						response = "Bill speaking. Oh, hi.";
						break;
					case CALL_RESPONSES.PLAYER_IS_ALREADY_CLOSE:
						response = "Er, just come talk to me if you're already here... Can you see me?";
						break;
				}
				break;
			case TRAMP_TYPES.STRANGER:
				response = "Hey, you lookin' to pick up?";
				break;
		}
		return response;
	}

	/// <summary>
	/// Linear search that returns null when no pooled character has the type. Callers in this class
	/// use the result directly.
	/// </summary>
	public OtherTramp GetCharacter(TRAMP_TYPES theType)
	{
		for(int i = 0; i < otherTrampPool.Length; i++)
		{
			if(otherTrampPool[i].characterType == theType)
			{
				return otherTrampPool[i];
			}
		}
		return null;
	}

	public void CreateTramps()
	{
		// The pool has four slots, filled one per prefab in order.
		otherTrampPool = new OtherTramp[4];
		for(int i = 0; i < TrampPrefabs.Length; i++)
		{
			otherTrampPool[i] = (Instantiate(TrampPrefabs[i]) as GameObject).GetComponent<OtherTramp>();
			// Deactivation right after creation succeeds because Time.timeSinceLevelLoad is under
			// 1 early in a level, which overrides the visibility check.
			DeactivateTramp(otherTrampPool[i]);
		}
		SpawnTramps();
	}
	public void ActivateTramp(OtherTramp theTramp, Vector3 thePosition)
	{
		// Before day 3 the stranger is not placed or given a state by this call.
		if (theTramp.characterType == TRAMP_TYPES.STRANGER && GameManager.theGameManager.dayCount < 3)
		{
			return;	
		}

		// About 40% of the time Joe is placed two units right of an active Maggie. If that spot
		// falls inside (-14, 14) it is pushed out: Maggie at x 5 gives 7, which becomes (7 + 3) *
		// 3 = 30.
		if (theTramp.characterType == TRAMP_TYPES.JOE && UnityEngine.Random.value > 0.6f)
		{
			for(int i = 0; i < otherTrampPool.Length; i++)
			{
				if(otherTrampPool[i].characterType == TRAMP_TYPES.MAGGIE)
				{
					if (otherTrampPool[i].isActiveAndEnabled)
					{
						thePosition = new Vector3(otherTrampPool[i].transform.position.x + 2, thePosition.y, 4);
						if (thePosition.x < 14 && thePosition.x > -14)
						{
							thePosition = new Vector3((thePosition.x + 3) * 3, -0.6f, 4);	
						}
					}
				}
			}
		}
		theTramp.transform.position = thePosition;
		theTramp.gameObject.SetActive(true);
		SetTrampState(theTramp);
	}
	public void TeleportCharacterNearPlayer(TRAMP_TYPES theTrampType)
	{
		float distance = 1.5f;
		if (UnityEngine.Random.value > 0.5f)
		{
			distance = - distance;
		}
		OtherTramp theTramp = GetCharacter(theTrampType);
		Vector3 thePosition = new Vector3(Tramp.theTramp.transform.position.x + distance, theTramp.transform.position.y, theTramp.transform.position.z);
		theTramp.transform.position = thePosition;

	}
	public void DeactivateTramp(OtherTramp theTramp)
	{
		// On-screen characters stay active so they do not vanish in view, except during the first
		// second after the level loads.
		if (!theTramp.IsVisible() || Time.timeSinceLevelLoad < 1f)
		{
			theTramp.gameObject.SetActive(false);
		}
		
	}
	public void SpawnTramps()
	{
		Vector3 previousCharacterLocation =  Vector3.zero;
		for(int i = 0; i < otherTrampPool.Length; i++)
		{
			// Each character has a 10% chance to stay off the street for this spawn.
			if (UnityEngine.Random.value < 0.1f)
			{
				DeactivateTramp(otherTrampPool[i]);
			}
			else
			{
				if (otherTrampPool[i].characterType == TRAMP_TYPES.STRANGER && Tramp.theTramp)
				{
					// && binds tighter than ||, so the stranger is hidden either when happiness is
					// above 80 without the drug malady, or at any time before day 3.
					if(Tramp.theTramp.happiness > 80 && !MaladyManager.instance.HasMalady(MaladyTypes.DRUGS_ADDICT) || GameManager.theGameManager.dayCount < 3)
					{
						DeactivateTramp(otherTrampPool[i]);
						continue;
					}
				}
				int offset = 55;
				if (UnityEngine.Random.value > 0.5f)
				{
					offset = 55;
				}
				// Draws x between 0.7 and 1.3 times the player's x, then adds 55. A player at x
				// 100 gives 125 to 185. A result inside (-14, 14) is pushed out, so 2 becomes (2 +
				// 4) * 3 = 18.
				Vector3 newPosition = new Vector3(UnityEngine.Random.Range(Tramp.theTramp.transform.position.x * (0.7f), Tramp.theTramp.transform.position.x * (1.3f)) + offset, -0.6f, 4);
				if (newPosition.x < 14 && newPosition.x > -14)
				{
					newPosition = new Vector3((newPosition.x + 4) * 3, -0.6f, 4);	
				}
				// Vector3.zero stands for "no previous character". A spot within 2 units of the
				// last placement moves to (x + 2) * 1.3, so 60 becomes 80.6.
				if (previousCharacterLocation != Vector3.zero &&  Vector3.Distance(previousCharacterLocation, newPosition) < 2)
				{
					newPosition = new Vector3((newPosition.x + 2) * 1.3f, -0.6f, 4);		
				}

				previousCharacterLocation = newPosition;
				ActivateTramp(otherTrampPool[i], newPosition);
			}
		}
	}
	private void SetTrampState(OtherTramp tramp)
	{
		// One roll from 0 to 9 serves every branch below, so "< 6" means a 60% chance.
		int stateChance = UnityEngine.Random.Range(0,10);
        if (tramp.characterType == TRAMP_TYPES.STRANGER)
        {
			tramp.SetState(HOMELESS_STATES.BEGGING);	
        }
		else if (TimeManager.theTimeManager == null)
		{
			tramp.SetState(HOMELESS_STATES.BEGGING);
		}
        else if (tramp.characterType == TRAMP_TYPES.JOE)
        {
			switch(TimeManager.theTimeManager.currentTimeState)
			{
				case TimeManager.TIME_STATES.DAWN:
				case TimeManager.TIME_STATES.AM_RUSHHOUR:
				case TimeManager.TIME_STATES.MIDDAY:
					// Joe only starts waiting for labour while off screen, so the player does not
					// see him switch. Off screen, rolls 0 to 5 wait, 6 and 7 wander, and 8 and 9
					// beg. On screen, 0 to 7 wander.
					if (!tramp.IsVisible() && stateChance < 6)
					{
						tramp.SetState(HOMELESS_STATES.WAITING_FOR_LABOUR);	
					}
					else if(stateChance < 8)
					{
						tramp.SetState(HOMELESS_STATES.WANDERING);		
					}
					else
					{
						tramp.SetState(HOMELESS_STATES.BEGGING);		
					}
					break;
				default:
					if (!tramp.IsVisible() && stateChance < 7)
					{
						tramp.SetState(HOMELESS_STATES.NOT_IN_STREET);
					}
					else if ( !tramp.IsVisible() && !(GetCharacter(TRAMP_TYPES.MAGGIE).IsVisible()) && GetCharacter(TRAMP_TYPES.MAGGIE).currentState != HOMELESS_STATES.NOT_IN_STREET)
					{
						tramp.SetState(HOMELESS_STATES.WALKING_TOGETHER);	
					}
					else
					{
						tramp.SetState(HOMELESS_STATES.BEGGING);		
					}
					break;
			}
        }  
        else if (tramp.characterType == TRAMP_TYPES.MAGGIE)
        {
			switch(TimeManager.theTimeManager.currentTimeState)
			{
				case TimeManager.TIME_STATES.DAWN:
				case TimeManager.TIME_STATES.AM_RUSHHOUR:
					// At dawn and morning rush hour, Maggie leaves the street whenever she is off
					// screen.
					if (!tramp.IsVisible())
					{
						tramp.SetState(HOMELESS_STATES.NOT_IN_STREET);
					}
					else if(stateChance < 8)
					{
						tramp.SetState(HOMELESS_STATES.WANDERING);
					}
					else
					{
						tramp.SetState(HOMELESS_STATES.BEGGING);
					}
					break;
				case TimeManager.TIME_STATES.EVENING:
					if (!tramp.IsVisible() && stateChance < 2)
					{
						tramp.SetState(HOMELESS_STATES.NOT_IN_STREET);
					}
					else if ( !tramp.IsVisible() && !(GetCharacter(TRAMP_TYPES.JOE).IsVisible()) && GetCharacter(TRAMP_TYPES.JOE).currentState != HOMELESS_STATES.NOT_IN_STREET)
					{
						tramp.SetState(HOMELESS_STATES.WALKING_TOGETHER);
					}
					else
					{
						tramp.SetState(HOMELESS_STATES.WANDERING);
					}
					break;
				default:
					// Maggie walks with Joe only if both are off screen, Joe is still on the
					// street, and the roll is under 6.
					if ( !tramp.IsVisible() && !(GetCharacter(TRAMP_TYPES.JOE).IsVisible()) && GetCharacter(TRAMP_TYPES.JOE).currentState != HOMELESS_STATES.NOT_IN_STREET && stateChance < 6)
					{
						tramp.SetState(HOMELESS_STATES.WALKING_TOGETHER);
					}
					else
					{
						tramp.SetState(HOMELESS_STATES.BEGGING);
					}
					break;
			}
        }
        else if(tramp.characterType == TRAMP_TYPES.BILL)
        {
        	switch(TimeManager.theTimeManager.currentTimeState)
        	{
        		case TimeManager.TIME_STATES.DAWN:
				case TimeManager.TIME_STATES.AM_RUSHHOUR:
					if (!tramp.IsVisible() && stateChance < 5)
					{
						tramp.SetState(HOMELESS_STATES.WAITING_FOR_LABOUR);	
					}
					else if(stateChance < 8)
					{
						tramp.SetState(HOMELESS_STATES.WANDERING);		
					}
					else
					{
						tramp.SetState(HOMELESS_STATES.BEGGING);		
					}
        			break;
        		case TimeManager.TIME_STATES.MIDDAY:
        			if (!tramp.IsVisible())
					{
						tramp.SetState(HOMELESS_STATES.NOT_IN_STREET);		
					}
					else
					{
						tramp.SetState(HOMELESS_STATES.WANDERING);	
					}
        			break;
        		case TimeManager.TIME_STATES.EVENING:
        			// Off screen, rolls 0 to 5 take Bill off the street and 6 to 9 fall through to
        			// wandering. On screen, 0 to 3 beg and 4 to 9 wander.
        			if (!tramp.IsVisible() && stateChance < 6)
					{
						tramp.SetState(HOMELESS_STATES.NOT_IN_STREET);		
					}
					else if (stateChance < 4)
					{
						tramp.SetState(HOMELESS_STATES.BEGGING);	
					}
					else
					{
						tramp.SetState(HOMELESS_STATES.WANDERING);		
					}
        			break;
        		default:
        			if (!tramp.IsVisible())
					{
						tramp.SetState(HOMELESS_STATES.NOT_IN_STREET);		
					}
					else
					{
						tramp.SetState(HOMELESS_STATES.BEGGING);		
					}
        			break;
        	}
        }   
		
	}

	public void DoTimeCheckOnTramps()
	{
		// Runs over the whole pool, including characters that are inactive.
		for(int i = 0; i < otherTrampPool.Length; i++)
		{
			SetTrampState(otherTrampPool[i]);
		}
	}

	public void CheckScold()
	{
		for(int i = 0; i < otherTrampPool.Length; i++)
		{
			// Strangers never scold. A regular character must be active, on screen, near the
			// player and begging.
			if (otherTrampPool[i].isActiveAndEnabled && otherTrampPool[i].characterType != TRAMP_TYPES.STRANGER)
			{
				if (otherTrampPool[i].IsVisible() && otherTrampPool[i].IsTrampNear() && otherTrampPool[i].currentState == HOMELESS_STATES.BEGGING)
				{
					otherTrampPool[i].Scold();
				}
			}
		}
	}
}
