/*
 * Runs one scripted exchange in which a person asks the tramp something, the player picks one of
 * two answer bubbles, and the person replies and hands over cash or an item. Start builds four
 * message bubbles and calls createChoice, which rolls the choice type and all texts into fields.
 * choiceWait then places and reveals the bubbles in timed steps. The player's pick arrives through
 * choiceYes or choiceNo. Either one starts finalChoiceWait, which reads the same fields and r to
 * pay out, restores the shared Person and Tramp state and destroys this object. End restores the
 * same shared state and also destroys all four bubbles.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ChoiceBubbles : MonoBehaviour {

	GameObject theTramp;
	/// <summary>
	/// Set by choiceWait to the person being spoken to. finalChoiceWait and End read it, and End
	/// checks it for null because choiceWait may not have reached that step.
	/// </summary>
	public GameObject personTarget;

	public GameObject theMessageBubble, thePersonMessageBubble;
	/// <summary>
	/// The question and response bubbles come from thePersonMessageBubble and sit above the person.
	/// The No and Yes bubbles come from theMessageBubble and sit either side of the tramp.
	/// </summary>
	MessageBubble MessageBubbleNo, MessageBubbleYes, questionBubble, responseBubble;

	public enum choiceTypes {CHOICE_WHY, CHOICE_FOOD, CHOICE_SPECIAL};
	/// <summary>
	/// Rolled once in createChoice and read again in finalChoiceWait to choose the payout.
	/// </summary>
	ChoiceBubbles.choiceTypes theChoiceType;

	/// <summary>
	/// All five texts are filled by createChoice before choiceWait or finalChoiceWait show them.
	/// </summary>
	string personText, yesText, noText, responseYesText, responseNoText;
	/// <summary>
	/// Kept as a field, not a local, because finalChoiceWait reads the same roll (0 to 9) again to
	/// pick its reward branch after the player answers.
	/// </summary>
	int r;
	/// <summary>
	/// Set by choiceYes or choiceNo before finalChoiceWait starts.
	/// </summary>
	bool chooseYes;

	// Use this for initialization
	void Start () {

		// All four bubbles start at the origin, and choiceWait moves them into place later.
		GameObject msgBubbleQ = Instantiate (thePersonMessageBubble, Vector3.zero, Quaternion.identity) as GameObject;
		questionBubble = msgBubbleQ.GetComponent<MessageBubble> ();

		GameObject msgBubbleP = Instantiate (thePersonMessageBubble, Vector3.zero, Quaternion.identity) as GameObject;
		responseBubble = msgBubbleP.GetComponent<MessageBubble> ();

		GameObject msgBubbleN = Instantiate (theMessageBubble, Vector3.zero, Quaternion.identity) as GameObject;
		MessageBubbleNo = msgBubbleN.GetComponent<MessageBubble> ();

		GameObject msgBubbleY = Instantiate (theMessageBubble, Vector3.zero, Quaternion.identity) as GameObject;
		MessageBubbleYes = msgBubbleY.GetComponent<MessageBubble> ();

		// Only the two answer bubbles get enabled colliders and the choice flag, and isYes tells
		// the two apart.
		MessageBubbleNo.isChoiceBubble = true;
		MessageBubbleYes.isChoiceBubble = true;
		MessageBubbleNo.GetComponent<BoxCollider> ().enabled = true;
		MessageBubbleYes.GetComponent<BoxCollider> ().enabled = true;
		MessageBubbleYes.isYes = true;

		// Texts are fixed here, before choiceWait can run, so they exist when the bubbles speak.
		createChoice ();
	}

	/// <summary>
	/// Reveals the exchange in three timed steps (0.1 s, 0.6 s, 2.05 s). After each wait it checks
	/// whether the answer bubbles are gone; Unity's == null is true for destroyed objects. If so,
	/// it ends after setting the person back to walking, undoing any flip and freeing the tramp.
	/// </summary>
	public IEnumerator choiceWait(Person thePerson){
		yield return new WaitForSeconds (0.1f);
		// Player has moved to another area so cancel everything
		if(MessageBubbleNo == null || MessageBubbleYes == null){
			// Clears the shared talk flags so another person can start a conversation.
			Person.someoneIsTalking = false;
			Person.talkInitiated = false;
			thePerson.currentState = Person.PersonStates.STATE_WALKING;
			if (thePerson.didFlip == true) {
				thePerson.flip ();
				thePerson.didFlip = false;
			}
			MessageBubble.isShowing = false;
			Tramp.theTramp.lookTarget = null;
			Tramp.theTramp.canMove = true;
			yield break;
		}
		thePerson.currentState = Person.PersonStates.STATE_TALKING;

		// Turns the person to face the tramp and records it in didFlip, so every exit path can
		// flip them back.
		if (thePerson.transform.position.x > Tramp.theTramp.transform.position.x && thePerson.facingRight == true) {
			thePerson.flip ();
			thePerson.didFlip = true;
		} else if (thePerson.transform.position.x < Tramp.theTramp.transform.position.x && thePerson.facingRight == false) {
			thePerson.flip ();
			thePerson.didFlip = true;
		}

		personTarget = thePerson.gameObject;
		// The question and response share one spot, 1.75 up and 2 lower on z, so the response
		// appears where the question was.
		Vector3 thePos = new Vector3 (personTarget.transform.position.x - 0.2f, personTarget.transform.position.y + 1.75f, personTarget.transform.position.z - 2.0f);
		questionBubble.transform.position = thePos;
		responseBubble.transform.position = thePos;

		// Answer bubbles sit either side of the tramp and are pushed further out as the bubble
		// scale grows. With speechBubbleMaxScale 1 the offset is 1.5 + 3.5 = 5 units.
		Vector3 leftPos = new Vector3 (Tramp.theTramp.transform.position.x - (1.5f + (GameManager.speechBubbleMaxScale * 3.5f)), 
			Tramp.theTramp.transform.position.y + 1.75f, Tramp.theTramp.transform.position.z - 2.0f);
		Vector3 rightPos = new Vector3 (Tramp.theTramp.transform.position.x + (1.5f + (GameManager.speechBubbleMaxScale * 3.5f)), 
			Tramp.theTramp.transform.position.y + 1.75f, Tramp.theTramp.transform.position.z - 2.0f);

		// Integer Random.Range excludes the upper bound, so values 0-4 of 0-9 give a 50% chance
		// that No goes on the left.
		if (Random.Range (0, 10) < 5) {
			MessageBubbleNo.transform.position = leftPos;
			MessageBubbleYes.transform.position = rightPos;
		} else {
			MessageBubbleNo.transform.position = rightPos;
			MessageBubbleYes.transform.position = leftPos;
		}

		MessageBubbleNo.transform.localScale = new Vector3(GameManager.speechBubbleMaxScale, GameManager.speechBubbleMaxScale, 1);
		MessageBubbleYes.transform.localScale = new Vector3(GameManager.speechBubbleMaxScale, GameManager.speechBubbleMaxScale, 1);

		yield return new WaitForSeconds (0.6f);

		// Player has moved to another area so cancel everything
		if(MessageBubbleNo == null || MessageBubbleYes == null){
			Person.someoneIsTalking = false;
			Person.talkInitiated = false;
			thePerson.currentState = Person.PersonStates.STATE_WALKING;
			if (thePerson.didFlip == true) {
				thePerson.flip ();
				thePerson.didFlip = false;
			}
			Tramp.theTramp.canMove = true;
			Tramp.theTramp.lookTarget = null;
			yield break;
		}

		// The question shows only after the person has turned and the bubbles are placed.
		questionBubble.saySomething (personText, false, false, null);

		yield return new WaitForSeconds (2.05f);

		// Player has moved to another area so cancel everything
		if(MessageBubbleNo == null || MessageBubbleYes == null){
			Person.someoneIsTalking = false;
			Person.talkInitiated = false;
			thePerson.currentState = Person.PersonStates.STATE_WALKING;
			if (thePerson.didFlip == true) {
				thePerson.flip ();
				thePerson.didFlip = false;
			}
			Tramp.theTramp.lookTarget = null;
			Tramp.theTramp.canMove = true;
			yield break;
		}

		// The answers appear only after the 2.05 s pause that follows the question.
		GameManager.theGameManager.WarningTextSaySomething ("Choose a response");
		MessageBubbleNo.saySomething (noText, false, false, null);
		MessageBubbleYes.saySomething (yesText, false, false, null);
	}

	void createChoice(){
		
		// r1 picks the type, r2 the Yes text, r3 the No text and r the person's attitude. Each is
		// 0 to 9.
		int r1 = Random.Range (0, 10);
		int r2 = Random.Range (0, 10);
		int r3 = Random.Range (0, 10);
		r = Random.Range (0, 10);

		if (r1 < 8) { // 80% chance of a Why or a How much
			theChoiceType = ChoiceBubbles.choiceTypes.CHOICE_WHY;
		} else { // 20% chance of a food offer
			theChoiceType = ChoiceBubbles.choiceTypes.CHOICE_FOOD;
		}
		// Only why or how much if in Tabloid
		if (GovEvent.instance.GetEventLevel (GovEvent.TYPE.TABLOID_SLUR) > 2) {
			// Runs after the 80/20 roll, so a tabloid slur level above 2 removes the food offer.
			theChoiceType = ChoiceBubbles.choiceTypes.CHOICE_WHY;
		}
		// Special occasions: 1 in 5 if Charmer
		if (r1 < 2 && GameManager.theGameManager.HasPerk(GameManager.thePerks.CHARM)) {
			// Checked last, so it overrides both lines above. r1 of 0 or 1 is 2 rolls in 10, all
			// of which would otherwise have been CHOICE_WHY.
			theChoiceType = ChoiceBubbles.choiceTypes.CHOICE_SPECIAL;
		}

		switch (theChoiceType) {

		// -------------------------------------------------------------- CHOICE_WHY
		case ChoiceBubbles.choiceTypes.CHOICE_WHY:

			personText  = "What do you need it for?";
			responseYesText  = "Ok, here.";
			responseNoText  = "I don't believe you.";

			// The first and last bands cover two values each and the middle ones one value; for
			// example, r2 = 5 gives the place-to-stay line.
			if (r2 < 2) {
				yesText = "I'm Hungry.";
			} else if (r2 < 3) {
				yesText = "I haven't eaten for awhile.";
			} else if (r2 < 4) {
				yesText = "I need to use a payphone.";
			} else if (r2 < 5) {
				yesText = "I need it to get home.";
			} else if (r2 < 6) {
				yesText = "I need it for somewhere to stay tonight.";
			} else if (r2 < 7) {
				yesText = "Please! I really, really need it!";
			} else if (r2 < 8) {
				yesText = "This will get me through the day...";
			} else {
				yesText = "Come on, please?";
			}
				
			if (r3 < 2) {
				noText = "I need new clothes.";
			} else if (r3 < 4) {
				noText = "Please, I need this. Sorry...";
			} else if (r3 < 5) {
				noText = "It's for my kids.";
			} else if (r3 < 7) {
				noText = "I really do, I need to eat.";
			} else if (r3 < 9 && GameManager.theGameManager.hasDog == 1) {
				noText = "I need it for my dog.";
			} else {
				noText = "I need it for my family.";
			}

			// r below 3 and r of 3-5 set matching person lines and replies, while 6-9 keep the
			// defaults above.
			if (r < 3) {
				personText = "You seem ok to me, why?";
				responseYesText = "Oh, sorry. Here, take this.";
				responseNoText = "Sorry, I don't think you really need it.";
			} else if (r < 6) {
				personText = "Er, maybe? Do you really need it?";
				responseYesText = "Ah ok, sure. Here ya go.";
				responseNoText = "Oh, I have a little... here.";
			}

			// Random
			switch (Random.Range (0, 7)) {
			// This roll (0 to 6) runs after the r block and replaces personText for rolls 0-5. It
			// leaves responseYesText and responseNoText as the r block set them, and a roll of 6
			// keeps the earlier question.
			case 0:  
				personText = "Why should I?";
				break;
			case 1:  
				personText = "Why would I do that?";
				break;
			case 2:  
				personText = "Do you even really need this?";
				break;
			case 3:  
				personText = "I dunno... why?";
				break;
			case 4:  
				personText = "You seem ok to me, why?";
				break;
			case 5:  
				personText = "Er, maybe? Do you really need it?";
				break;
			default: 
				break;
			}
			break;
			
		// -------------------------------------------------------- CHOICE_FOOD
		// Random FOOD choice
		case ChoiceBubbles.choiceTypes.CHOICE_FOOD:
		
			// r 0-3 swaps in fruit, 4-7 crisps, and 8-9 keeps the sandwich. finalChoiceWait reads
			// r again to pick the item given.
			personText = "I have a sandwich here, you want it?";
			
			if (r2 < 2) {
				yesText = "Wow, thank you so much!";
			} else if (r2 < 4) {
				yesText = "Yes, thank you!";
			} else if (r2 < 6) {
				yesText = "That's a big help, thanks.";
			} else if (r2 < 8) {
				yesText = "Really? Thanks!";
			} else {
				yesText = "Oh wow, thank you!";
			}
			if (r3 < 2) {
				noText = "Actually, some cash would be better.";
			} else if (r3 < 4) {
				noText = "Could I get change instead?";
			} else if (r3 < 6) {
				noText = "Nah, I really need change.";
			} else if (r3 < 8) {
				noText = "I could really use money...";
			} else {
				noText = "Would some money be ok?";
			}
			
			responseYesText = "You're welcome, buddy.";
			responseNoText = "You're not really desperate are you? No.";
			
			if (r < 4) {	// Sometimes you get fruit or crisps instead of a sandwich
				personText = "I have some fruit here, you want it?";
				responseYesText = "Have a nice day!";
				responseNoText = "Oh... er, ok.";
			}  else if (r < 8) {
				personText = "I have these crisps... you can have them.";
				responseYesText = "That's alright.";
				responseNoText = "You need money? Ok, here.";
			}
			break;
		
		// -------------------------------------------------------- SPECIAL
		// Special exchanges
		case ChoiceBubbles.choiceTypes.CHOICE_SPECIAL:
			
			// Uses the same Yes and No text tables as the food offer, with different items and
			// replies: r 0-3 wet wipes, 4-7 a drink, 8-9 the burger.
			personText = "I have a burger here, you want it?";
			
			if (r2 < 2) {
				yesText = "Wow, thank you so much!";
			} else if (r2 < 4) {
				yesText = "Yes, thank you!";
			} else if (r2 < 6) {
				yesText = "That's a big help, thanks.";
			} else if (r2 < 8) {
				yesText = "Really? Thanks!";
			} else {
				yesText = "Oh wow, thank you!";
			}
			if (r3 < 2) {
				noText = "Actually, some cash would be better.";
			} else if (r3 < 4) {
				noText = "Could I get change instead?";
			} else if (r3 < 6) {
				noText = "Nah, I really need change.";
			} else if (r3 < 8) {
				noText = "I could really use money...";
			} else {
				noText = "Would some money be ok?";
			}

			responseYesText = "You're welcome, buddy.";
			responseNoText = "You're not really desperate are you? No.";

			if (r < 4) {	// Sometimes you get wet wipes or a drink instead of food
				personText = "I have some wet wipes here, you want them?";
				responseYesText = "Have a nice day!";
				responseNoText = "Oh... er, ok.";
			}  else if (r < 8) {
				personText = "Oh... You can have my drink if you like...?";
				responseYesText = "That's alright.";
				responseNoText = "You need money? Ok, here.";
			}
			break;
		default:
			break;
		}
	}

	/// <summary>
	/// Starts choiceWait on each answer bubble's own MonoBehaviour, so those coroutines belong to
	/// the bubbles. It then starts the payout here with the Yes reply.
	/// </summary>
	public void choiceYes(){
		chooseYes = true;
		MessageBubbleYes.StartCoroutine (MessageBubbleYes.choiceWait());
		MessageBubbleNo.StartCoroutine (MessageBubbleNo.choiceWait());
		StartCoroutine (finalChoiceWait(responseYesText));
	}
	/// <summary>
	/// Same as choiceYes, but with the No flag and the No reply.
	/// </summary>
	public void choiceNo(){
		chooseYes = false;
		MessageBubbleNo.StartCoroutine (MessageBubbleNo.choiceWait());
		MessageBubbleYes.StartCoroutine (MessageBubbleYes.choiceWait());
		StartCoroutine (finalChoiceWait(responseNoText));
	}

	/// <summary>
	/// Waits 1.1 s, shows the reply, waits 1.6 s, then pays out by choice type, r and chooseYes.
	/// Finally it restores the shared talk and tramp state and destroys this object.
	/// </summary>
	IEnumerator finalChoiceWait(string theText){

		yield return new WaitForSeconds (1.1f);

		// Float Random.Range is inclusive, so the share is 0.3 to 0.6 of the person's money, or
		// 0.45 to 0.75 with Beguiler. For example, money 10 at 0.5 gives £5.00, shown with two
		// decimals.
		float cashRewardAmount = Random.Range (0.3f, 0.6f);
		// Beguiler perk
		if (GameManager.theGameManager.HasPerk (GameManager.thePerks.BEGUILER)) {
			cashRewardAmount += 0.15f;
		}

		float theMoney = personTarget.GetComponent<Person> ().money * cashRewardAmount;

		// Free food also gets a bit of cash
		if (theChoiceType == ChoiceBubbles.choiceTypes.CHOICE_FOOD && chooseYes && GameManager.theGameManager.HasPerk(GameManager.thePerks.DEPRIVED) && Random.value < 0.5f) {

			// With Deprived, accepting food has a 50% chance of cash as well. That cash is paid
			// before the reply and replaces the reply text, and the food item below is still
			// given.
			FloatingTextManager.instance.CreateFloatingText ("+ £" + theMoney.ToString ("F2"),
				Tramp.theTramp.transform.position, 0f);
			Tramp.theTramp.giveCash (theMoney);
			theText = "Actually, you could probably use this too...";
		}

		responseBubble.saySomething (theText, false, false, null);

		yield return new WaitForSeconds (1.6f);

		// Every paying branch plays the person's cash sound at pitch 0.6 and raises happiness by
		// 1. For CHOICE_WHY, r 3-5 pays cash whatever the answer, while r 0-2 and 6-9 pay only on
		// Yes.
		switch (theChoiceType) {

		case ChoiceBubbles.choiceTypes.CHOICE_WHY:
			if (r < 3){  // Love it
				if (chooseYes == true) {
					personTarget.GetComponent<AudioSource> ().pitch = 0.6f;
					personTarget.GetComponent<AudioSource> ().PlayOneShot (personTarget.GetComponent<Person> ().cashSound, 0.2f);
					Tramp.theTramp.changeHappiness(1, false,0);
					FloatingTextManager.instance.CreateFloatingText("+ £" + theMoney.ToString("F2"),
						Tramp.theTramp.transform.position, 0f);
					Tramp.theTramp.giveCash (theMoney);
				}
			} else if (r < 6){	// Gives either way
				personTarget.GetComponent<AudioSource> ().pitch = 0.6f;
				personTarget.GetComponent<AudioSource> ().PlayOneShot (personTarget.GetComponent<Person> ().cashSound, 0.2f);
				Tramp.theTramp.changeHappiness(1, false,0);
				FloatingTextManager.instance.CreateFloatingText("+ £" + theMoney.ToString("F2"),
					Tramp.theTramp.transform.position, 0f);
				Tramp.theTramp.giveCash (theMoney);
			} else { // Hate it
				if (chooseYes == true) {
					personTarget.GetComponent<AudioSource> ().pitch = 0.6f;
					personTarget.GetComponent<AudioSource> ().PlayOneShot (personTarget.GetComponent<Person> ().cashSound, 0.2f);
					Tramp.theTramp.changeHappiness(1, false,0);
					FloatingTextManager.instance.CreateFloatingText("+ £" + theMoney.ToString("F2"),
						Tramp.theTramp.transform.position, 0f);
					Tramp.theTramp.giveCash (theMoney);
				}
			}
			break;
		
		// Yes gives an item by r (0-2 fruit, 3-7 crisps, 8-9 sandwich). No gives cash for r 0-7
		// and nothing for 8-9.
		case ChoiceBubbles.choiceTypes.CHOICE_FOOD:
			if (r < 3){	 // Love it
				if (chooseYes == true) {
					personTarget.GetComponent<AudioSource> ().pitch = 0.6f;
					personTarget.GetComponent<AudioSource> ().PlayOneShot (personTarget.GetComponent<Person> ().cashSound, 0.2f);
					Tramp.theTramp.changeHappiness(1, false,0);
					InventoryManager.instance.AddItemToInventory(ITEM_TYPES.FRUIT, 1);
				} else {
					personTarget.GetComponent<AudioSource> ().pitch = 0.6f;
					personTarget.GetComponent<AudioSource> ().PlayOneShot (personTarget.GetComponent<Person> ().cashSound, 0.2f);
					Tramp.theTramp.changeHappiness(1, false,0);
					FloatingTextManager.instance.CreateFloatingText("+ £" + theMoney.ToString("F2"),
						Tramp.theTramp.transform.position, 0f);
					Tramp.theTramp.giveCash (theMoney);
				}
			} else if (r < 8){	// Mild
				if (chooseYes == true) {
					personTarget.GetComponent<AudioSource> ().pitch = 0.6f;
					personTarget.GetComponent<AudioSource> ().PlayOneShot (personTarget.GetComponent<Person> ().cashSound, 0.2f);
					Tramp.theTramp.changeHappiness(1, false,0);
					InventoryManager.instance.AddItemToInventory(ITEM_TYPES.CRISPS, 1);
				} else {
					personTarget.GetComponent<AudioSource> ().pitch = 0.6f;
					personTarget.GetComponent<AudioSource> ().PlayOneShot (personTarget.GetComponent<Person> ().cashSound, 0.2f);
					Tramp.theTramp.changeHappiness(1, false,0);
					FloatingTextManager.instance.CreateFloatingText("+ £" + theMoney.ToString("F2"),
						Tramp.theTramp.transform.position, 0f);
					Tramp.theTramp.giveCash (theMoney);
				}
			} else {	// Hate it
				if (chooseYes == true) {
					personTarget.GetComponent<AudioSource> ().pitch = 0.6f;
					personTarget.GetComponent<AudioSource> ().PlayOneShot (personTarget.GetComponent<Person> ().cashSound, 0.2f);
					Tramp.theTramp.changeHappiness(1, false,0);
					InventoryManager.instance.AddItemToInventory(ITEM_TYPES.SANDWICH, 1);
				}
			}
			break;
		// Yes gives wet wipes for r 0-2, a drink for 3-7 and a burger for 8-9. No gives cash for r
		// 0-7 and nothing otherwise.
		case ChoiceBubbles.choiceTypes.CHOICE_SPECIAL:
			if (r < 3){  // Love it
				if (chooseYes == true) {
					personTarget.GetComponent<AudioSource> ().pitch = 0.6f;
					personTarget.GetComponent<AudioSource> ().PlayOneShot (personTarget.GetComponent<Person> ().cashSound, 0.2f);
					Tramp.theTramp.changeHappiness(1, false,0);
					InventoryManager.instance.AddItemToInventory(ITEM_TYPES.WET_WIPES, 1);
				} else {
					personTarget.GetComponent<AudioSource> ().pitch = 0.6f;
					personTarget.GetComponent<AudioSource> ().PlayOneShot (personTarget.GetComponent<Person> ().cashSound, 0.2f);
					Tramp.theTramp.changeHappiness(1, false,0);
					FloatingTextManager.instance.CreateFloatingText("+ £" + theMoney.ToString("F2"),
						Tramp.theTramp.transform.position, 0f);
					Tramp.theTramp.giveCash (theMoney);
				}
			} else if (r < 8){	// Mild
				if (chooseYes == true) {
					personTarget.GetComponent<AudioSource> ().pitch = 0.6f;
					personTarget.GetComponent<AudioSource> ().PlayOneShot (personTarget.GetComponent<Person> ().cashSound, 0.2f);
					Tramp.theTramp.changeHappiness(1, false,0);
					// r4 0-3 gives coffee (40%), 4-6 hot chocolate (30%) and 7-9 beer (30%).
					int r4 = Random.Range(0,10);
					if(r4 < 4){
						InventoryManager.instance.AddItemToInventory(ITEM_TYPES.COFFEE, 1);
					} else if (r4 < 7){
						InventoryManager.instance.AddItemToInventory(ITEM_TYPES.HOT_CHOC, 1);
					} else {
						InventoryManager.instance.AddItemToInventory(ITEM_TYPES.BEER, 1);
					}
				} else {
					personTarget.GetComponent<AudioSource> ().pitch = 0.6f;
					personTarget.GetComponent<AudioSource> ().PlayOneShot (personTarget.GetComponent<Person> ().cashSound, 0.2f);
					Tramp.theTramp.changeHappiness(1, false,0);
					FloatingTextManager.instance.CreateFloatingText("+ £" + theMoney.ToString("F2"),
						Tramp.theTramp.transform.position, 0f);
					Tramp.theTramp.giveCash (theMoney);
				}
			} else {	// Hate it
				if (chooseYes == true) {
					personTarget.GetComponent<AudioSource> ().pitch = 0.6f;
					personTarget.GetComponent<AudioSource> ().PlayOneShot (personTarget.GetComponent<Person> ().cashSound, 0.2f);
					Tramp.theTramp.changeHappiness(1, false,0);
					InventoryManager.instance.AddItemToInventory(ITEM_TYPES.BURGER, 1);
				}
			}
			break;
		default:
			break;
		}

		// Releases the talk lock and the tramp whatever the outcome, with the same steps as the
		// cancel paths in choiceWait.
		Person.someoneIsTalking = false;

		Person thePerson = personTarget.GetComponent<Person> ();

		Person.talkInitiated = false;
		thePerson.currentState = Person.PersonStates.STATE_WALKING;
		if (thePerson.didFlip == true) {
			thePerson.flip ();
			thePerson.didFlip = false;
		}

		Tramp.theTramp.lookTarget = null;
		Tramp.theTramp.canMove = true;
		// This also stops this coroutine, since it runs on this object.
		Destroy (gameObject);
		
	}

	/// <summary>
	/// Tears down an exchange at any point and, unlike finalChoiceWait, also destroys the four
	/// bubbles. Unity's bool check on each bubble skips any already destroyed.
	/// </summary>
	public void End(){
		Person.someoneIsTalking = false;
		Person.talkInitiated = false;
		// personTarget is only set once choiceWait gets past its first wait.
		if (personTarget != null) {
			Person thePerson = personTarget.GetComponent<Person> ();
			thePerson.currentState = Person.PersonStates.STATE_WALKING;
			if (thePerson.didFlip == true) {
				thePerson.flip ();
				thePerson.didFlip = false;
			}
		}
		Tramp.theTramp.lookTarget = null;
		Tramp.theTramp.canMove = true;
		if (MessageBubbleNo) {
			Destroy (MessageBubbleNo.gameObject);
		}
		if (MessageBubbleYes) {
			Destroy (MessageBubbleYes.gameObject);
		}
		if (questionBubble) {
			Destroy (questionBubble.gameObject);
		}
		if (responseBubble) {
			Destroy (responseBubble.gameObject);
		}
		Destroy (gameObject);
	}
}
