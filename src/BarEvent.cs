/*
 * Runs the bar-visit panel. Each time the object is enabled, it rolls a random bar event, writes
 * that event's story text and applies happiness, cash or reputation changes to Tramp.theTramp. It
 * then fades the panel and its text in. After the fade it asks TimeManager to advance one hour and
 * waits until the clock reaches that hour and minute before showing the continue button. The
 * resume button plays a sound and, when no choice is pending, starts hide, which fades the panel
 * out and deactivates it so OnDisable clears the static isShowing flag.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;

public class BarEvent : MonoBehaviour {


	/// <summary>
	/// Static flag set while the panel is enabled and cleared in OnDisable, so other code can check
	/// for an open bar panel without holding a reference.
	/// </summary>
	public static bool isShowing;

	/// <summary>
	/// Recent rolled event numbers. setEvent rerolls any number found here and keeps at most three
	/// entries, so an event number does not come back within three visits.
	/// </summary>
	List<int> previousEvents = new List<int>();

	bool readyToLeave;

	public Text titleText;
	public Text bodyText;
	/// <summary>
	/// Its alpha, interactable and blocksRaycasts together show the panel and gate its input.
	/// </summary>
	CanvasGroup theGroup;

	/// <summary>
	/// While true, resumeButton leaves the panel open.
	/// </summary>
	public bool choiceActive;
	bool requirementsMet = true;

	public Button posButton;
	public Button conButton; 
	public Button negButton;

	public Image rewardIconImage;
	public Sprite happySprite;
	public Sprite sadSprite;
	bool hasExtraChoice;

	string[] extraStories;

	AudioSource theAudio;

	enum eventType {EVENT_NOTHING, EVENT_FIGHT, EVENT_DRUNK, EVENT_SEEDY_OFFER, EVENT_ASKED_TO_LEAVE, EVENT_CHARITY, EVENT_WATCHFUL_EYES}
	/// <summary>
	/// Set by setEvent from the rolled number; case 3 and case 4 both record EVENT_CHARITY.
	/// </summary>
	eventType currentEvent;

	// Use this for initialization
	void Start () {
	
		theGroup = GetComponent<CanvasGroup>();
		theAudio = GetComponent<AudioSource>();

	}
	/// <summary>
	/// OnEnable can run before Start on the first activation, so the components are fetched here
	/// too when still missing. The event is set before fadeColour starts because fadeColour(true)
	/// then clears the new text's colour and hides the buttons, so the story only appears as it
	/// fades in.
	/// </summary>
	void OnEnable (){

		if (!theGroup) {
			theGroup = GetComponent<CanvasGroup>();
		}

		if (!theAudio) {
			theAudio = GetComponent<AudioSource>();
		}

		choiceActive = false;
		requirementsMet = true;
		setEvent();
		StartCoroutine(fadeColour(true));
		isShowing = true;
		theGroup.interactable = true;
		theGroup.blocksRaycasts = true;

	}

	/// <summary>
	/// Snaps the group invisible and inert whenever the object is deactivated, including by the
	/// SetActive(false) at the end of a fade-out, so the next enable starts from alpha 0.
	/// </summary>
	void OnDisable (){
		isShowing = false;
		theGroup.alpha = 0;
		theGroup.interactable = false;
		theGroup.blocksRaycasts = false;
	}

	void setEvent(){
		readyToLeave = false;
		titleText.text = "You spend time at the bar...";
		choiceActive = false;
		rewardIconImage.enabled = false;

		// Random.Range with ints excludes the maximum, so currentRand is 0 to 6 and variationRand
		// is 0 to 9; variationRand selects the text variant inside an event.
		int currentRand = Random.Range (0, 7);
		int variationRand = Random.Range(0, 10);

		// Rerolls until the number is not in previousEvents. The reroll draws from 0 to 9, and any
		// number without its own case (0, 5, 6, 7 to 9) falls to the default event. For example,
		// with previousEvents holding 1, 3 and 4, rolling 3 repeats the draw until a number other
		// than 1, 3 or 4 comes up.
		bool checkForDouble = true;
		while(checkForDouble){
			bool hasFoundPrevious = false;
			for(var i = 0; i < previousEvents.Count; i++){
				if(currentRand == previousEvents[i]){
					hasFoundPrevious = true;
				}
			}
			checkForDouble = hasFoundPrevious;
			if(checkForDouble){
				currentRand = Random.Range(0, 10);
			}
		}

		// Drops the oldest entry before adding when three are stored, so the list never exceeds
		// three.
		if(previousEvents.Count > 2){
			previousEvents.RemoveAt(0);
		}

		previousEvents.Add(currentRand);

		switch(currentRand){

		// Plain drinking event, used for every number without a case and for case 4 when
		// reputation is too low. variationRand below 3 gives the first text (3 in 10), below 6 the
		// second (3 in 10), otherwise the third (4 in 10).
		default: 
			currentEvent = eventType.EVENT_NOTHING;

			if(variationRand < 3){
				bodyText.text = "This is one of the few things that still remind you that you're a human being, even if it's just being asked what you'd like to drink. It's sad to think like that, but it's the truth.\n\nYou stay for a few drinks, it warms your body and numbs you from the reality you're living, if only for a few hours.";
			} else if(variationRand < 6){
				bodyText.text = "It's nice and warm in here. If only there was an actual fireplace... that always makes a nice touch in these places.\n\nStill, you enjoy the warmth that the drink brings you and spend a few hours watching the people around you living their lives.";
			} else {
				bodyText.text = "You sit down with your drink at a table in the corner.\n\nSometimes it's nice to relax and people-watch, you don't really know anyone here and so can't enjoy a night out with mates anymore.\n\nBut there's something about watching other people being happy that lifts your spirits, even as it fills you with bitter nostalgia of better days. ";
			}

			// Only this event shows the happy reward icon; setEvent disabled the icon at its
			// start.
			rewardIconImage.sprite = happySprite; 
			rewardIconImage.enabled = true;

			// The integer maximum is excluded, so happiness rises by 15 to 21.
			Tramp.theTramp.changeHappiness(Random.Range(15,22));

			break;
		case 1:
			currentEvent = eventType.EVENT_WATCHFUL_EYES;

			if(variationRand < 5){
				bodyText.text = "You sit with your drink and enjoy the warmth for as long as you can, making each drink last. But your temporary reprieve is marred by whispers.\n\n'Heh, I knew that tramp was just begging to have a drink.'\n\n'Hey look, it's that homeless person, see I told you they're not as bad off as they seem, it's all a lie!'\n\nYou decide to hurry through your drink and leave instead. At least anger feels better than sadness.";
			} else {
				bodyText.text = "Another day in the streets is coming to a close.. but at least you have little treats like this to look forward to. If only you didn't have to deal with being stared at every now and then by almost everyone else here.\n\nIt's strange how... one day you just cross the line to looking like a homeless person.";
			}

			Tramp.theTramp.changeHappiness(Random.Range(7,12));


			break;
		case 2:
			currentEvent = eventType.EVENT_ASKED_TO_LEAVE;
			// hunger below 50 picks the empty-stomach text; in either case happiness rises by a
			// fixed 5.
			if(Tramp.theTramp.hunger < 50f){
				bodyText.text = "It's not a good idea to go drinking on an empty stomach.\n\nYou find yourself getting a bit more tipsy than you expected, and when you slip and knock over a bar stool you are asked to leave.\n\nSeems like they were waiting for an excuse to get you out of there, but at least you had a temporary reprieve from the cold.";
			} else {
				bodyText.text = "From the moment you enter the bar, you can tell that the barman is keeping an eye on you. But he gives you a drink and says little.\n\nA little while later, as you're about to get another drink, you accidentally trip into someone and they drop their glass. The barman reacts instantly.\n\n'Right, you, OUT!'\n\nIt seems he was just waiting for a reason to kick you out. At least you you had a little time.";
			}
			Tramp.theTramp.changeHappiness(5);

			break;
		case 3:
			currentEvent = eventType.EVENT_CHARITY;
			bodyText.text = "You let out a long, happy and relieved sigh as you sit down and take the first sip.\n\nWhen you live in a state of misery, even the smallest of life's rewards can have a big impact in contrast. Some time later, you're just about to leave when someone grabs your attention with a wave.\n\n'Heeeeey man, I think it's time I gave back a little, take this...'\n\nHe shoves a load of cash in your hand. You're not really sure how to react, as he simply gives you a wink with a smile and staggers out the door.";
			Tramp.theTramp.changeHappiness(Random.Range(12,20));
			// Cash gift of 3 to 6, since the maximum is excluded.
			Tramp.theTramp.giveCash(Random.Range(3,7));
			break;
		case 4:
			currentEvent = eventType.EVENT_CHARITY;

			// Needs homelessReputation above 70. Otherwise goto default runs the plain drinking
			// event, and its break ends the switch, so the reputation, happiness and cash changes
			// below are skipped.
			if(Tramp.theTramp.homelessReputation > 70f){
				bodyText.text = "You're about to buy your drinks at the bar, when you're told by a voice behind you to\n\n'Hey put your money away, I'll get this round!'\n\nYou turn and see one of the homeless guys you helped the other night with a smile on his face.\n\n'Come on, let's find a table...'\n\nYou spend the hours talking shop about the streets, and afterwards you feel happier with a sense of being welcomed.";
			} else {
				goto default;
			}

			Tramp.theTramp.changeReputation(4f);
			Tramp.theTramp.changeHappiness(Random.Range(15,25));
			Tramp.theTramp.giveCash(Random.Range(3,5));
			break;
		}
	}
	
	/// <summary>
	/// Resume button handler; the click sound plays even when a pending choice keeps the panel
	/// open.
	/// </summary>
	public void resumeButton(){

		theAudio.Play();
	
		if(!choiceActive){
			StartCoroutine("hide");
		}
	}

	/// <summary>
	/// With hasExtraChoice set, only swaps the buttons and clears the flag. Otherwise one of the
	/// first two extraStories, with even odds, fades in as the body text. Either way the positive
	/// and negative buttons hide and the continue button shows, because choiceActive was just set
	/// to false.
	/// </summary>
	public void yesButton(){
		theAudio.Play();
		choiceActive = false;

		if(hasExtraChoice){
			posButton.gameObject.SetActive(choiceActive);
			negButton.gameObject.SetActive(choiceActive);
			conButton.gameObject.SetActive(!choiceActive);
			hasExtraChoice = false;
		} else {
			if(Random.Range (0, 10) < 5){
				StartCoroutine(fadeText(extraStories[0]));
			} else {
				StartCoroutine(fadeText(extraStories[1]));
			}
			
			posButton.gameObject.SetActive(choiceActive);
			negButton.gameObject.SetActive(choiceActive);
			conButton.gameObject.SetActive(!choiceActive);
		}
	}

	/// <summary>
	/// Same flow as yesButton, but the follow-up text comes from the third or fourth entry of
	/// extraStories.
	/// </summary>
	public void noButton(){

		theAudio.Play();
		choiceActive = false;

		if(hasExtraChoice){
			posButton.gameObject.SetActive(choiceActive);
			negButton.gameObject.SetActive(choiceActive);
			conButton.gameObject.SetActive(!choiceActive);
			hasExtraChoice = false;
		} else {
			if(Random.Range (0, 10) < 5){
				StartCoroutine(fadeText(extraStories[2]));
			} else {
				StartCoroutine(fadeText(extraStories[3]));
			}
			
			posButton.gameObject.SetActive(choiceActive);
			negButton.gameObject.SetActive(choiceActive);
			conButton.gameObject.SetActive(!choiceActive);
		}
	}

	/// <summary>
	/// Marks the tramp as out of the bar and triggers SaturationController's drunk effect before
	/// the fade-out, which ends by deactivating this object.
	/// </summary>
	IEnumerator hide(){
		Tramp.theTramp.isInBar = false;
		SaturationController.instance.DoDrunk();
		yield return new WaitForSeconds(0.1f);
		StartCoroutine(fadeColour(false));
	}

	/// <summary>
	/// Fades the whole panel toward alpha 1 or 0. Fading in first hides the buttons and clears text
	/// colours, then fades the title and body text in, advances the clock one hour and waits for it
	/// before enabling the continue button. Fading out ends by deactivating the object.
	/// </summary>
	public IEnumerator fadeColour(bool fadeIn){

		float target = 1;
		if(fadeIn == false){
			target = 0;
		}
		
		float timeToWaitTo = 0f;
		float minuteToWaitTo = 0f;

		if(target == 1){
			bodyText.color = Color.clear;
			titleText.color = Color.clear;
			posButton.gameObject.SetActive(false);
			negButton.gameObject.SetActive(false);
			conButton.gameObject.SetActive(false);
			rewardIconImage.color = Color.clear;
		}

		float t = 0.0f;
		while (t < 1.0f) { 

			// Lerp restarts from the current alpha each frame, so the approach is faster than
			// linear: at t = 0.5 the alpha moves halfway from wherever it is. t grows by half the
			// frame time, so the loop reaches t > 0.9 after about 1.8 seconds and then snaps to
			// the exact target.
			float newAlpha = Mathf.Lerp(theGroup.alpha, target, t); 
			theGroup.alpha = newAlpha;
	
			if(t > 0.9f){
				// exit value reached
				if(target == 1){
					// is high so show
					theGroup.alpha = 1f;
					theGroup.interactable = true;
					theGroup.blocksRaycasts = true;
				} else {
					// hides the panel and stops all input
					theGroup.interactable = false;
					theGroup.blocksRaycasts = false;
					theGroup.alpha = 0f;
				}
				break;
			}

			yield return null; 
			t += Time.deltaTime / 2f; 
		}

		if(target == 1){
			// fading in so show text
			
			t = 0.0f;
			// Title, then body, fade to white one after the other, each in about 1.5 seconds
			// because t grows by two thirds of the frame time; the reward icon follows the body
			// colour.
			while (t < 1.0f) {
				Color newColour = Color.Lerp(titleText.color, Color.white, t);
				titleText.color = newColour;
				yield return null;
				t += (Time.deltaTime / 1.5f);
			}
			
			t = 0.0f;
			while (t < 1.0f) {
				Color newColour = Color.Lerp(bodyText.color, Color.white, t);
				bodyText.color = newColour;
				rewardIconImage.color = newColour;
				yield return null;
				t += (Time.deltaTime / 1.5f);
			}

			// Captures the target before WaitToHour advances the clock. With hours at 14 and
			// minutes at 30, the coroutine waits until hours reads 15 and then until minutes read
			// 30 again.
			timeToWaitTo = TimeManager.hours + 1;
			minuteToWaitTo = TimeManager.minutes;

			TimeManager.theTimeManager.WaitToHour((int)TimeManager.hours + 1);
		}
		
		if(target == 0){
			// fading out so get rid
			this.gameObject.SetActive(false);
		} else {
			// is fading in so wait for a while
		 	while(TimeManager.hours != timeToWaitTo){
				yield return null;
			}
			while(TimeManager.minutes != minuteToWaitTo){
				yield return null;
			}

			// Clears isInBar once the hour has passed and shows only the continue button, which
			// leads to resumeButton.
			Tramp.theTramp.isInBar = false;
			conButton.gameObject.SetActive(true);
		}
	}

	/// <summary>
	/// Fades the body text and reward icon to clear over about one second, swaps in newText, then
	/// fades only the body text back to white over about one second, so the icon stays clear.
	/// </summary>
	public IEnumerator fadeText(string newText){
		// fade text out
		float t = 0.0f;
		while (t < 1.0f) {
			Color newColour = Color.Lerp(bodyText.color, Color.clear, t);
			bodyText.color = newColour;
			rewardIconImage.color = newColour;
			yield return null;
			t += (Time.deltaTime);
		}

		bodyText.text = newText;

		// fade text in
		t = 0.0f;
		while (t < 1.0f) {
			Color newColour = Color.Lerp(bodyText.color, Color.white, t);
			bodyText.color = newColour;
			yield return null;
			t += (Time.deltaTime);
		}
	}

}
