/*
 * Runs the night-in-jail screen. Enabling the object picks a story text, applies the stay's stat
 * changes and fades the panel in; the continue button then fades it out and moves the game to the
 * next morning. While the panel is enabled, isShowing is true and the player cannot move. The
 * static isTurnedIn picks a milder text and a smaller happiness loss and skips the item-loss roll.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class PrisonEvent : MonoBehaviour
{
	// Use this for initialization
	void Start ()
	{
		theGroup = GetComponent<CanvasGroup>();
		theAudio = GetComponent<AudioSource>();
	}

	private void OnEnable()
	{
		// Fetched again here because OnEnable runs before Start, so the fields would still be
		// empty on the first enable.
		theGroup = GetComponent<CanvasGroup>();
		theAudio = GetComponent<AudioSource>();
		choiceActive = false;
		requirementsMet = true;
		setEvent();
		StartCoroutine(fadeColour(true));
		PrisonEvent.isShowing = true;
		theGroup.interactable = true;
		theGroup.blocksRaycasts = true;
		Tramp.theTramp.canMove = false;
	}

	private void OnDisable()
	{
		PrisonEvent.isShowing = false;
		// Resets the panel to invisible and non-interactive, so the next enable starts its fade
		// from alpha 0.
		theGroup.alpha = 0f;
		theGroup.interactable = false;
		theGroup.blocksRaycasts = false;
		Tramp.theTramp.canMove = true;
	}

	private void setEvent()
	{
		readyToLeave = false;
		titleText.text = "A NIGHT IN JAIL";
		choiceActive = false;
		rewardIconImage.enabled = false;
		// currentRand starts in 0–6 and is rerolled in 0–9 until it matches no entry in
		// previousEvents; since at most three of the ten values are excluded, a free value soon
		// comes up.
		int currentRand = UnityEngine.Random.Range(0, 7);
		int variationRand = UnityEngine.Random.Range(0, 10);
		bool checkForDouble = true;
		while (checkForDouble)
		{
			bool hasFoundPrevious = false;
			for (int i = 0; i < this.previousEvents.Count; i++)
			{
				if (currentRand == this.previousEvents[i])
				{
					hasFoundPrevious = true;
				}
			}
			checkForDouble = hasFoundPrevious;
			if (checkForDouble)
			{
				currentRand = UnityEngine.Random.Range(0, 10);
			}
		}
		// Keeps the history at three entries at most. For example, [1,4,6] plus a new 2 drops the
		// 1 and becomes [4,6,2].
		if (this.previousEvents.Count > 2)
		{
			this.previousEvents.RemoveAt(0);
		}
		this.previousEvents.Add(currentRand);
		currentEvent = PrisonEvent.eventType.EVENT_NOTHING;
		// variationRand of 0–2 (3 in 10) picks the first text and 3–9 the second; a turned-in stay
		// overrides both below.
		if (variationRand < 3)
		{
			bodyText.text = "How did it come to this? Desperation can really change a person until they no longer recognise themselves.\n\nYou're escorted to your cell, and luckily you're alone this time. When the door slides and bars slam into the hard concrete, there's a real finality to it; you have this paranoid feeling that they'll never let you out.\n\nWhen the morning comes, you're released, but you feel as if you've left something of you behind.";
		}
		else
		{
			bodyText.text = "Never again.\n\nThis wasn't worth it... it's difficult to appreciate your freedom until it's actually taken away, then reality sinks in with a feeling like you just missed a step on a flight of stairs. There may be free food here, but it's awful, and you feel your spirit drained from the whole experience.\n\nIn the morning, you leave the police station a lesser person.";
		}
		if (isTurnedIn)
		{
			bodyText.text = "What a relief.\n\nBeing in a cage for a time doesn't seem so bad, when you think of all the winter nights that could have been spent shivering in doorways. Free food, shelter, even the bed isn't much of a downgrade from the shelters.\n\nBut still... there are few worse places to be trapped inside your own head.";
		}
		rewardIconImage.sprite = sadSprite;
		rewardIconImage.enabled = true;
		// An arrest costs more happiness than turning oneself in. In both cases hunger and hygiene
		// rise by 100 and crime falls by 100.
		if (!isTurnedIn)
		{
			Tramp.theTramp.changeHappiness(UnityEngine.Random.Range(-14, -19), false, 0f);
		}
		else
		{
			Tramp.theTramp.changeHappiness(UnityEngine.Random.Range(-5, -10), false, 0f);
		}
		Tramp.theTramp.changeHunger(100);
		Tramp.theTramp.changeHygiene(100);
		Tramp.theTramp.changeCrime(-100f);
	}

	public void resumeButton()
	{
		// The base chance of losing one permanent item is 92 in 100 (Range(0,100) < 92 holds for
		// 92 of its values), or 62 with the CONCEALMENT perk.
		int loseItemChance = 92;
		if (GameManager.theGameManager.HasPerk(GameManager.thePerks.CONCEALMENT))
		{
			loseItemChance -= 30;
		}
		if (UnityEngine.Random.Range(0, 100) < loseItemChance && !PrisonEvent.isTurnedIn)
		{
			InventoryManager.instance.RemoveRandomPerm(1);
		}
		// Cleared only after the roll above has read it, so a turned-in stay skips the loss.
		PrisonEvent.isTurnedIn = false;
		MusicManager.theMusicManager.Click();
		Tramp.theTramp.canMove = true;
		// The panel stays up while a choice is open; yesButton and noButton clear choiceActive, so
		// a later press can leave.
		if (!choiceActive)
		{
			StartCoroutine("hide");
		}
	}

	public void yesButton()
	{
		theAudio.Play();
		choiceActive = false;
		// If an extra choice is pending, the press only dismisses it. Otherwise one of the first
		// two extraStories fades in at even odds, since Range(0,10) < 5 covers 0–4.
		if (hasExtraChoice)
		{
			posButton.gameObject.SetActive(choiceActive);
			negButton.gameObject.SetActive(choiceActive);
			conButton.gameObject.SetActive(!choiceActive);
			hasExtraChoice = false;
		}
		else
		{
			if (UnityEngine.Random.Range(0, 10) < 5)
			{
				StartCoroutine(fadeText(extraStories[0]));
			}
			else
			{
				StartCoroutine(fadeText(extraStories[1]));
			}
			// choiceActive is now false, so this hides the yes/no buttons and shows only continue.
			posButton.gameObject.SetActive(choiceActive);
			negButton.gameObject.SetActive(choiceActive);
			conButton.gameObject.SetActive(!choiceActive);
		}
	}

	public void noButton()
	{
		theAudio.Play();
		choiceActive = false;
		if (hasExtraChoice)
		{
			posButton.gameObject.SetActive(choiceActive);
			negButton.gameObject.SetActive(choiceActive);
			conButton.gameObject.SetActive(!choiceActive);
			hasExtraChoice = false;
		}
		else
		{
			if (UnityEngine.Random.Range(0, 10) < 5)
			{
				// Same as yesButton, but draws from the third and fourth extraStories.
				StartCoroutine(fadeText(extraStories[2]));
			}
			else
			{
				StartCoroutine(fadeText(extraStories[3]));
			}
			posButton.gameObject.SetActive(choiceActive);
			negButton.gameObject.SetActive(choiceActive);
			conButton.gameObject.SetActive(!choiceActive);
		}
	}

	private IEnumerator hide()
	{
		if (GameManager.theGameManager.isWinter)
		{
			GameManager.theGameManager.currentWinterDays = 10;
			GameManager.theGameManager.CheckWinter();
		}

		if (BusManager.instance)
		{
			// Moves the player to the x position of the police destination, keeping y and z.
			var busEndX = BusManager.instance.GetTargetBuildingPosition(BusManager.destinations.POLICE).x;
			Tramp.theTramp.transform.position = new Vector3(busEndX, Tramp.theTramp.transform.position.y, Tramp.theTramp.transform.position.z);
		}

		if (PoliceMenu.instance)
		{
			PoliceMenu.instance.SetCanUse();
		}
		TimeManager.theTimeManager.DoDawn();

		yield return new WaitForSeconds(0.1f);

		Tramp.theTramp.canMove = true;
		GameManager.theGameManager.hasStolenToday = false;
		StartCoroutine(fadeColour(false));
		yield break;
	}

	public IEnumerator fadeColour(bool fadeIn)
	{
		float target = 1f;
		if (!fadeIn)
		{
			target = 0f;
		}
		float timeToWaitTo = 0f;
		float minuteToWaitTo = 0f;
		if (target == 1f)
		{
			bodyText.color = Color.clear;
			titleText.color = Color.clear;
			posButton.gameObject.SetActive(false);
			negButton.gameObject.SetActive(false);
			conButton.gameObject.SetActive(false);
			rewardIconImage.color = Color.clear;
		}
		// A step of deltaTime/2 would take about two seconds, but the check below snaps to the
		// target once i passes 0.9, so the group fade ends after roughly 1.8 seconds.
		for (float i = 0f; i < 1f; i += Time.deltaTime / 2f)
		{
			float newAlpha = Mathf.Lerp(this.theGroup.alpha, target, i);
			this.theGroup.alpha = newAlpha;
			if (i > 0.9f)
			{
				if (target == 1f)
				{
					this.theGroup.alpha = 1f;
					this.theGroup.interactable = true;
					this.theGroup.blocksRaycasts = true;
				}
				else
				{
					theGroup.interactable = false;
					theGroup.blocksRaycasts = false;
					this.theGroup.alpha = 0f;
				}
				break;
			}
			yield return null;
		}
		// On fade-in only, the title brightens to white over about 1.5 seconds, then the body text
		// and icon together over another 1.5.
		if (target == 1f)
		{
			for (float i2 = 0f; i2 < 1f; i2 += Time.deltaTime / 1.5f)
			{
				Color newColour2 = Color.Lerp(titleText.color, Color.white, i2);
				this.titleText.color = newColour2;
				yield return null;
			}
			for (float i3 = 0f; i3 < 1f; i3 += Time.deltaTime / 1.5f)
			{
				Color newColour3 = Color.Lerp(bodyText.color, Color.white, i3);
				this.bodyText.color = newColour3;
				rewardIconImage.color = newColour3;
				yield return null;
			}
		}
		// Continue is re-enabled on both paths. On fade-out, deactivating the object runs
		// OnDisable, which clears isShowing and lets the player move again.
		conButton.gameObject.SetActive(true);
		if (target == 0f)
		{
			gameObject.SetActive(false);
			Tramp.theTramp.canMove = true;
		}
		yield break;
	}

	public IEnumerator fadeText(string newText)
	{
		// Fades the body and icon to clear over about a second, swaps the text, then brings back
		// only the body; the icon stays transparent.
		for (float i = 0f; i < 1f; i += Time.deltaTime)
		{
			Color newColour = Color.Lerp(this.bodyText.color, Color.clear, i);
			this.bodyText.color = newColour;
			rewardIconImage.color = newColour;
			yield return null;
		}
		bodyText.text = newText;
		for (float i2 = 0f; i2 < 1f; i2 += Time.deltaTime)
		{
			Color newColour2 = Color.Lerp(this.bodyText.color, Color.white, i2);
			this.bodyText.color = newColour2;
			yield return null;
		}
		yield break;
	}

	public static bool isShowing = false;

	/// <summary>
	/// The last three values of currentRand, oldest first, used to avoid repeats.
	/// </summary>
	private List<int> previousEvents = new List<int>();

	private bool requirementsMet = true;

	private PrisonEvent.eventType currentEvent;

	private CanvasGroup theGroup;

	private bool hasExtraChoice = false;

	/// <summary>
	/// Read by setEvent and resumeButton and reset to false by resumeButton.
	/// </summary>
	public static bool isTurnedIn = false;

	private string[] extraStories;

	public Text titleText;

	public Text bodyText;

	public Image rewardIconImage;

	public Sprite happySprite;

	public Sprite sadSprite;

	/// <summary>
	/// True while a yes/no choice waits for an answer; resumeButton does not hide the panel until
	/// it is false.
	/// </summary>
	public bool choiceActive;

	public Button posButton;

	public Button conButton;

	public Button negButton;

	private AudioSource theAudio;

	private bool readyToLeave;

	private enum eventType
	{

		EVENT_NOTHING,

		EVENT_FIGHT,

		EVENT_DRUNK,

		EVENT_SEEDY_OFFER,

		EVENT_ASKED_TO_LEAVE,

		EVENT_CHARITY,

		EVENT_WATCHFUL_EYES
	}
}
