/*
 * Runs the subway begging minigame. SetupAndBegin saves the tramp's street position, shows the
 * subway UI, fills each train car with people and places the tramp at the first car with anger at
 * zero. The beg and move actions each set actionInProgress and run a coroutine that hides the
 * buttons until the action ends, so only one action runs at a time. Begging raises an anger level
 * shown on a bar, and at 100 a passenger ejects the tramp. Finish then restores the street
 * position, weather and ambience.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class SubwayManager : MonoBehaviour
{
	public static SubwayManager instance;
	public Text moveOnText;
	public GameObject exitButton;
	public GameObject moveButton;
	public GameObject begButton;
	public MessageBubble messageBubble;
	public CanvasGroup subwayUICanvasGroup;
	public Vector3 startPosition;
	public GameObject[] trainCarObjects;
	public Image theAmgerBarImage;
	/// <summary>
	/// Read on a 0–100 scale by the bar; SetupAndBegin resets it to 0.
	/// </summary>
	int angerLevel = 5;
	int angerLevelMax = 10;
	public TrainCar[] theTrainCars;
	TrainCar theCurrentTrainCar;
	int trainNumber;
	bool actionInProgress;
	public GameObject[] childObjects;
	public BoxCollider tooltipCollider;

	// Use this for initialization
	void Start ()
	{
		instance = this;
	}

	public void SetupAndBegin ()
	{
		StartText.instance.FadeQuickInOut ();
		GameManager.theGameManager.trampReturnPosition = Tramp.theTramp.transform.position;
		subwayUICanvasGroup.alpha = 1;
		subwayUICanvasGroup.interactable = true;
		subwayUICanvasGroup.blocksRaycasts = true;
		tooltipCollider.enabled = true;
		GameManager.theGameManager.ToggleWinterParticles (false);
		Tramp.theTramp.theColdBreath.Stop ();
		TimeManager.theTimeManager.StopRain ();
		foreach (GameObject g in childObjects) {
			g.SetActive (true);
		}
		foreach (TrainCar t in theTrainCars) {
			t.GeneratePeople ();
		}
		exitButton.SetActive (true);
		moveButton.SetActive (true);
		begButton.SetActive (true);
		// theTrainCars must hold at least one car.
		theCurrentTrainCar = theTrainCars [0];
		trainNumber = 0;
		// Only x comes from the car's stand point; y and z keep startPosition's values.
		startPosition = new Vector3 (theCurrentTrainCar.PositionXStandPoint + 0.7f, startPosition.y, startPosition.z);
		Tramp.theTramp.transform.position = startPosition;
		// Matching moveTarget keeps the tramp from walking back toward an old street target.
		Tramp.theTramp.moveTarget = startPosition;
		angerLevel = 0;
		UpdateAngerBar ();
		actionInProgress = false;
		MusicManager.theMusicManager.SwitchAmbience (AMBIENCE_TYPES.SUBWAY);
	}

	public void DoBeg ()
	{
		if (actionInProgress) {
			return;
		}
		MusicManager.theMusicManager.BigClick ();
		actionInProgress = true;
		// The rise scales with the car's people. With 6 people, rush hour multiplies by 2–4 for
		// 12–24, and other listed times multiply by 1–2 for 6–12. Any unlisted state adds nothing.
		switch (TimeManager.theTimeManager.currentTimeState) {
		case TimeManager.TIME_STATES.AM_RUSHHOUR:
		case TimeManager.TIME_STATES.PM_RUSHHOUR:
			angerLevel += theCurrentTrainCar.peopleCount * Random.Range (2, 5);
			break;
		case TimeManager.TIME_STATES.DAWN:
		case TimeManager.TIME_STATES.MIDDAY:
		case TimeManager.TIME_STATES.EVENING:
		case TimeManager.TIME_STATES.NIGHT:
			angerLevel += theCurrentTrainCar.peopleCount * Random.Range (1, 3);
			break;
		}
		StartCoroutine ("BegAction");
		// The bar shows the rise at once, while BegAction decides the outcome two seconds later.
		UpdateAngerBar ();
	}

	public void MoveToNextCar ()
	{
		if (actionInProgress) {
			return;
		}
		MusicManager.theMusicManager.BigClick ();
		actionInProgress = true;
		Tramp.theTramp.moveTarget = new Vector3 (theCurrentTrainCar.NextPositionXStandPoint + 0.8f, Tramp.theTramp.transform.position.y, Tramp.theTramp.transform.position.z);
		Tramp.theTramp.isMoving = true;
		// Clamped at the last index, so moving from the last car keeps it current.
		trainNumber++;
		if (trainNumber > theTrainCars.Length - 1) {
			trainNumber = theTrainCars.Length - 1;
		}
		// Moving calms the passengers by 8–11. There is no lower bound, so anger can go negative,
		// and the bar then shows empty.
		angerLevel -= Random.Range (8, 12);
		theCurrentTrainCar = theTrainCars [trainNumber];
		UpdateAngerBar ();
		// Restarted, so only one MoveWait waits on the walk.
		StopCoroutine ("MoveWait");
		StartCoroutine ("MoveWait");
	}

	/// <summary>
	/// Called by the exit button and by BegAction when the tramp is thrown off.
	/// </summary>
	public void Finish ()
	{
		MusicManager.theMusicManager.BigClick ();
		subwayUICanvasGroup.alpha = 0;
		subwayUICanvasGroup.interactable = false;
		subwayUICanvasGroup.blocksRaycasts = false;
		tooltipCollider.enabled = false;
		foreach (GameObject g in childObjects) {
			g.SetActive (false);
		}
		Tramp.theTramp.isInTrain = false;
		Tramp.theTramp.transform.position = GameManager.theGameManager.trampReturnPosition;
		Dog.theDog.transform.position = new Vector3 (Tramp.theTramp.transform.position.x, Dog.theDog.transform.position.y, Dog.theDog.transform.position.z);
		GameManager.theGameManager.TogglePauseOn ();
		StartText.instance.FadeQuickInOut ();
		Tramp.theTramp.updateScale ();
		if (GameManager.theGameManager.isWinter) {
			GameManager.theGameManager.ToggleWinterParticles (true);
			Tramp.theTramp.theColdBreath.Activate ();
			Tramp.theTramp.SetWarmed ();
		}
		MusicManager.theMusicManager.SwitchAmbience (AMBIENCE_TYPES.STREET);
	}

	public void UpdateAngerBar ()
	{
		// For example, an anger level of 40 gives a fill of 0.4.
		theAmgerBarImage.fillAmount = (float)angerLevel / 100.0f;
	}

	IEnumerator BegAction ()
	{
		EnableButtons (false);
		Tramp.theTramp.saySomething (GetBegText ());
		WaitForSeconds waiter = new WaitForSeconds (2);
		yield return waiter;
		// Checked after the wait, with this beg's rise included. At 100 or more the tramp gets
		// crime +10 and a further 2 s wait, then the trip ends.
		if (angerLevel >= 100) {
			DoPersonResponse (GetTerribleResponseText ());
			Tramp.theTramp.changeCrime (10);
			yield return waiter;
			Finish ();
			yield break;
		}
		// Needs a 40% roll and a draw from 0–114 that is above anger. At anger 30, 84 of 115
		// values pass, so the chance is about 29%.
		if (Random.Range (0, 10) < 4 && Random.Range (0, (115)) > angerLevel) {
			DoPersonResponse (GetGoodResponseText ());
			// Cash is people times 0.25–0.65; for example, 6 people give £1.50–£3.90.
			float foundCash = theCurrentTrainCar.peopleCount * Random.Range (0.25f, 0.65f);
			Tramp.theTramp.giveCash (foundCash);
			FloatingTextManager.instance.CreateFloatingText ("£" + foundCash.ToString ("F2"), Tramp.theTramp.transform.position, 0.0f);
		} else {
			DoPersonResponse (GetBadResponseText ());
			// A refusal adds 4–8 anger, and 3 times in 10 it also costs 1 happiness.
			angerLevel += Random.Range (4, 9);
			if (Random.Range (0, 10) < 3) {
				Tramp.theTramp.changeHappiness (-1, false, 0.0f);
			}
		}
		waiter = new WaitForSeconds (1.6f);
		yield return waiter;
		EnableButtons (true);
		actionInProgress = false;
	}

	string GetBegText ()
	{
		// Value 5 has no case and keeps the default line; the other text pickers below use the
		// same pattern.
		int act = Random.Range (0, 6);
		string theText = "Any spare change...?";
		switch (act) {
		case 0:
			theText = "Hungry and homeless, spare change?";
			break;
		case 1:
			theText = "Can you guys give anything?";
			break;
		case 2:
			theText = "Please, anyone, just a little cash?";
			break;
		case 3:
			theText = "Spare change please?";
			break;
		case 4:
			theText = "Can anyone spare anything?";
			break;
		}
		return theText;
	}

	string GetBadResponseText ()
	{
		int act = Random.Range (0, 7);
		string theText = "Fuck sake...";
		switch (act) {
		case 0:
			theText = "Goddamn, another one...";
			break;
		case 1:
			theText = "Sigh";
			break;
		case 2:
			theText = "Seriously?";
			break;
		case 3:
			theText = "...";
			break;
		case 4:
			theText = "Nope.";
			break;
		}
		if (TimeManager.theTimeManager.currentTimeState == TimeManager.TIME_STATES.PM_RUSHHOUR || TimeManager.theTimeManager.currentTimeState == TimeManager.TIME_STATES.PM_RUSHHOUR && act >= 5) {
			theText = "Really? During rush hour?!";
		}
		return theText;
	}

	string GetTerribleResponseText ()
	{
		int act = Random.Range (0, 3);
		string theText = "Get this guy off the bloody train!";
		switch (act) {
		case 0:
			theText = "I'm gonna call security!";
			break;
		case 1:
			theText = "Hoi, get off the train!";
			break;
		}
		return theText;
	}

	string GetGoodResponseText ()
	{
		int act = Random.Range (0, 6);
		string theText = "Sure...";
		switch (act) {
		case 0:
			theText = "Ok, buddy.";
			break;
		case 1:
			theText = "Here, mate!";
			break;
		case 2:
			theText = "I've got some.";
			break;
		case 3:
			theText = "Yeah, have this...";
			break;
		case 4:
			theText = "Oh, yeah.";
			break;
		}
		return theText;
	}

	void DoPersonResponse (string s)
	{
		GameObject g;
		// The current car needs at least one active person, or indexing the list throws.
		int listChoice = Random.Range (0, (theCurrentTrainCar.activePeople.Count));
		g = theCurrentTrainCar.activePeople [listChoice];
		Vector3 speakPosition = g.transform.position;
		speakPosition = new Vector3 (speakPosition.x, speakPosition.y + 2.5f, speakPosition.z - 12);
		MessageBubbleManager.instance.SaySomething (s, speakPosition, false, false, false, g);
	}

	IEnumerator MoveWait ()
	{
		EnableButtons (false);
		while (Tramp.theTramp.isMoving) {
			yield return null;
		}
		actionInProgress = false;
		EnableButtons (true);
	}

	/// <summary>
	/// The move button stays hidden on the last car, even when the other buttons are shown.
	/// </summary>
	void EnableButtons (bool shouldEnable)
	{
		moveButton.SetActive (shouldEnable);
		begButton.SetActive (shouldEnable);
		exitButton.SetActive (shouldEnable);
		if (theCurrentTrainCar.isLastTrain) {
			moveButton.SetActive (false);
		}
	}
}
