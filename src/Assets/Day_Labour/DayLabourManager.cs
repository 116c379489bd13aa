/*
 * Runs the day-labour encounter: time is fast-forwarded until a truck arrives, a random job is
 * offered, and the player can take it, decline it or haggle. StartWaiting launches WaitForWork,
 * which brings in the truck, calls CreateJob (which fills currentJob and then SetupUI) and slides
 * the panel in. The button handlers change currentJob and may start DoBargain, where the first
 * competitor undercuts and waitingForBargainResponse holds that coroutine until the player
 * answers. Taking the job runs DoJob, which hides the tramp, fast-forwards the work hours and ends
 * in JobFinished, which rolls badEventChance to pick a popup.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Random = UnityEngine.Random;

public class DayLabourManager : MonoBehaviour
{
	public enum COMPETITORS
	{
		NO_ONE,
		MAGGIE,
		JOE,
		BILL,
		RANDOM
	}

	public enum JOB_TYPES
	{
		HOUSEKEEPING,
		ODD_JOBS,
		FACTORY_WORK
	}

	public enum LABOUR_EVENTS
	{
		NO_PAY,
		INJURY,
		ABUSE
	}

	/// <summary>
	/// Static so other code can read whether the encounter is up; set by StartWaiting and
	/// movePanels, cleared by StopWaiting, JobFinished, shopFade and OnDisable.
	/// </summary>
	public static bool isShowing;

	public RectTransform thePanel;

	public Text descriptionText;

	public Text jobTypeText;

	public Text wagesText;

	public Text successChanceText;

	public Text riskText;

	public MessageBubble theMessageBubble;

	public GameObject moreButtonObject;

	public GameObject lessButtonObject;

	public GameObject noButtonObject;

	public GameObject yesButtonObject;

	private static bool firstShown;

	/// <summary>
	/// True while DoBargain waits for the player's answer; the More and Less buttons clear it to
	/// release that wait.
	/// </summary>
	private bool waitingForBargainResponse;

	public static int CLOSED_HOUR = 14;

	public static DayLabourManager instance;

	public CanvasGroup theCanvasGroup;

	public DayLabourJob currentJob;

	public List<OtherTramp> currentCompetitors = new List<OtherTramp>();

	public GameObject truck;

	public GameObject stopWaitingButton;

	public DayLabourBillboard currentBillboard;

	private int timesHaggled;

	/// <summary>
	/// Set by DoJob so the truck's return trip in BringInTruck skips the greeting; WaitForWork
	/// clears it before the first arrival.
	/// </summary>
	private bool jobDone;

	/// <summary>
	/// Set by DoBargain just before it calls TakeJobButton, so that call takes the job instead of
	/// rolling another bargain.
	/// </summary>
	private bool bargainDone;

	/// <summary>
	/// Blocks all four button handlers from the moment a job is taken until JobFinished.
	/// </summary>
	private bool isWorking;

	private void Awake()
	{
		instance = this;
	}

	public void CreateJob()
	{
		DayLabourJob dayLabourJob = new DayLabourJob();
		float value = Random.value;
		// One roll split by cumulative thresholds: below 0.3 is housekeeping (30%), 0.3 to 0.65 is
		// odd jobs (35%), and the rest is factory work (35%).
		dayLabourJob.jobType = ((!(value < 0.3f)) ? ((value < 0.65f) ? JOB_TYPES.ODD_JOBS : JOB_TYPES.FACTORY_WORK) : JOB_TYPES.HOUSEKEEPING);
		switch (dayLabourJob.jobType)
		{
		case JOB_TYPES.FACTORY_WORK:
			// Integer Random.Range excludes its upper bound, so factory pays 7 to 10 with base
			// risk 33 to 43, housekeeping 5 to 7 with 22 to 33, and odd jobs 4 to 6 with 23 to 29.
			dayLabourJob.wages = Random.Range(7, 11);
			dayLabourJob.badEventChance = Random.Range(33, 44);
			break;
		case JOB_TYPES.HOUSEKEEPING:
			dayLabourJob.wages = Random.Range(5, 8);
			dayLabourJob.badEventChance = Random.Range(22, 34);
			break;
		case JOB_TYPES.ODD_JOBS:
			dayLabourJob.wages = Random.Range(4, 7);
			dayLabourJob.badEventChance = Random.Range(23, 30);
			break;
		}
		// Better pay means more risk, using the pay before the perk bonus: factory pay 10 with
		// base risk 40 gives 50, and with both perks it becomes pay 11.50 and risk 37.5.
		dayLabourJob.badEventChance += dayLabourJob.wages;
		if (GameManager.theGameManager.HasPerk(GameManager.thePerks.LABOURER))
		{
			dayLabourJob.wages *= 1.15f;
		}
		if (GameManager.theGameManager.HasPerk(GameManager.thePerks.CAUTIOUS_WORKER))
		{
			dayLabourJob.badEventChance *= 0.75f;
		}
		// The hour is read after the wait for the truck, so offers made from 13:00 on are one hour
		// shorter.
		if (TimeManager.hours >= 13f)
		{
			dayLabourJob.workHours = 2f;
		}
		else
		{
			dayLabourJob.workHours = 3f;
		}
		currentJob = dayLabourJob;
		SetupUI();
	}

	public void SetupUI()
	{
		wagesText.text = "PAY: £" + currentJob.wages.ToString("F2");
		riskText.text = "RISK CHANCE: " + currentJob.badEventChance + "%";
		switch (currentJob.jobType)
		{
		case JOB_TYPES.ODD_JOBS:
			jobTypeText.text = "WORK: Odd Jobs";
			descriptionText.text = "I have some things that need doing around the house...";
			break;
		case JOB_TYPES.FACTORY_WORK:
			jobTypeText.text = "WORK: Factory line";
			descriptionText.text = "We need some extra hands at the factory to meet our quota today...";
			break;
		case JOB_TYPES.HOUSEKEEPING:
			jobTypeText.text = "WORK: Housekeeping";
			descriptionText.text = "Are you up for getting on your knees and scrubbing floors...?";
			break;
		}
	}

	public void StopWaiting()
	{
		StopAllCoroutines();
		TimeManager.theTimeManager.StopWaitingAndSpeedUp();
		// x = 10000 parks the truck out of view, as SendTruckAway does, and x = 700 is where
		// movePanelsBack leaves the panel.
		truck.transform.position = new Vector3(10000f, truck.transform.position.y, truck.transform.position.z);
		thePanel.localPosition = new Vector3(700f, thePanel.localPosition.y, thePanel.localPosition.z);
		GameManager.theGameManager.TogglePauseOn();
		theCanvasGroup.interactable = false;
		theCanvasGroup.blocksRaycasts = false;
		theCanvasGroup.alpha = 0f;
		isShowing = false;
		Tramp.theTramp.canMove = true;
	}

	public void StartWaiting()
	{
		isShowing = true;
		theCanvasGroup.interactable = true;
		theCanvasGroup.blocksRaycasts = true;
		theCanvasGroup.alpha = 1f;
		StartCoroutine(WaitForWork());
	}

	private IEnumerator WaitForWork()
	{
		stopWaitingButton.SetActive(value: true);
		GameManager.theGameManager.TogglePauseOff();
		if (Tramp.theTramp.isSellingPapers)
		{
			Tramp.theTramp.stopSellingPapers();
		}
		Tramp.theTramp.canMove = false;
		Tramp.theTramp.StopMoving();
		// The wait is 2 or 3 hours, counted from the truncated current hour: at 9.7 with a wait of
		// 2, the target is 11.
		int hoursToWait = Random.Range(2, 4);
		int targetHour = (int)TimeManager.hours + hoursToWait;
		TimeManager.theTimeManager.WaitToHour(targetHour);
		// The fast-forward counts as over once Time.timeScale is back to exactly 1.
		while (Time.timeScale != 1f)
		{
			yield return null;
		}
		stopWaitingButton.SetActive(value: false);
		jobDone = false;
		yield return StartCoroutine(BringInTruck());
		waitingForBargainResponse = false;
		CreateJob();
		StartCoroutine("movePanels");
	}

	private IEnumerator BringInTruck()
	{
		Vector3 targetPosition = Tramp.theTramp.transform.position;
		truck.transform.position = new Vector3(targetPosition.x - 20f, truck.transform.position.y, truck.transform.position.z);
		targetPosition = new Vector3(targetPosition.x, truck.transform.position.y, truck.transform.position.z);
		// The tween runs 5 seconds but only 3 are waited, so the greeting and the panel start
		// while the truck is still rolling in from 20 units left of the tramp.
		iTween.MoveTo(truck, targetPosition, 5f);
		WaitForSeconds waiter = new WaitForSeconds(3f);
		yield return waiter;
		if (!jobDone)
		{
			saySomething("You lookin' for work?", truck);
			waiter = new WaitForSeconds(1.3f);
			yield return waiter;
		}
	}

	private IEnumerator SendTruckAway()
	{
		// The truck heads 25 units past the tramp over 4.2 seconds. It is stopped after 2.1
		// seconds and parked at x = 10000.
		Vector3 targetPosition = new Vector3(Tramp.theTramp.transform.position.x + 25f, truck.transform.position.y, truck.transform.position.z);
		iTween.MoveTo(truck, targetPosition, 4.2f);
		WaitForSeconds waiter = new WaitForSeconds(2.1f);
		yield return waiter;
		iTween.Stop(truck);
		truck.transform.position = new Vector3(10000f, truck.transform.position.y, truck.transform.position.z);
	}

	public void DeclineButton()
	{
		if (!isWorking)
		{
			GameManager.theGameManager.TogglePauseOn();
			MusicManager.theMusicManager.Click();
			// Stops WaitForWork, DoBargain and any panel slide before the exit coroutines below
			// start, so those are not cancelled.
			StopAllCoroutines();
			SendCompetitorAway();
			Tramp.theTramp.canMove = true;
			StartCoroutine(SendTruckAway());
			StartCoroutine("movePanelsBack");
			StartCoroutine("shopFade");
		}
	}

	// The other tramp who waited for the same work leaves the street.
	private void SendCompetitorAway()
	{
		// Only the first competitor is sent off the street. Emptying the list makes later bargain
		// checks see no competitor.
		if (currentCompetitors.Count > 0)
		{
			currentCompetitors[0].SetState(HOMELESS_STATES.NOT_IN_STREET);
			currentBillboard.RemoveWaitingTramp(currentCompetitors[0]);
			currentCompetitors.Clear();
		}
	}

	public void TakeJobButton()
	{
		if (isWorking)
		{
			return;
		}
		// Range(0, 10) < 6 gives a 60% chance that a waiting competitor bargains before the job is
		// taken. A press while DoBargain awaits an answer skips this, because the flag is set, and
		// takes the job at once.
		if (Random.Range(0, 10) < 6 && currentCompetitors.Count > 0 && !waitingForBargainResponse && !bargainDone)
		{
			waitingForBargainResponse = true;
			StartCoroutine("DoBargain");
			return;
		}
		isWorking = true;
		bargainDone = false;
		StopAllCoroutines();
		MusicManager.theMusicManager.Click();
		StartCoroutine("movePanelsBack");
		StartCoroutine("DoJob");
	}

	public void AskForMoreButton()
	{
		if (isWorking)
		{
			return;
		}
		// Clearing the flag lets a waiting DoBargain go on to compare the new pay.
		waitingForBargainResponse = false;
		// The truck agrees 70% of the time, raising pay by 1 to 3 and risk by a fifth.
		if (Random.value > 0.3f)
		{
			currentJob.wages += Random.Range(1f, 3f);
			currentJob.badEventChance *= 1.2f;
			saySomething("I guess that's ok...", truck);
			SetupUI();
			if (Random.Range(0, 10) < 6 && currentCompetitors.Count > 0 && !waitingForBargainResponse)
			{
				waitingForBargainResponse = true;
				StartCoroutine("DoBargain");
			}
		}
		else
		{
			saySomething("No way. Forget it.", truck);
			GameManager.theGameManager.TogglePauseOn();
			StopAllCoroutines();
			SendCompetitorAway();
			Tramp.theTramp.canMove = true;
			// The truck leaves 2.4 seconds later, so the refusal line is seen first.
			StartCoroutine(DelayedSendTruckAway(2.4f));
			StartCoroutine("movePanelsBack");
			StartCoroutine("shopFade");
		}
		MusicManager.theMusicManager.Click();
	}

	private IEnumerator DelayedSendTruckAway(float delay)
	{
		yield return new WaitForSeconds(delay);
		yield return StartCoroutine(SendTruckAway());
	}

	public void DoItForLessButton()
	{
		if (isWorking)
		{
			return;
		}
		waitingForBargainResponse = false;
		// Pay drops by exactly 1 and risk by a fifth. After an undercut, this is the move that
		// makes DoBargain accept.
		currentJob.wages--;
		currentJob.badEventChance *= 0.8f;
		saySomething("You sure? Ok...", truck);
		SetupUI();
		// The competitor counters here 40% of the time, against 60% on the other paths.
		if (Random.Range(0, 10) < 4 && currentCompetitors.Count > 0 && !waitingForBargainResponse)
		{
			waitingForBargainResponse = true;
			StartCoroutine("DoBargain");
		}
		MusicManager.theMusicManager.Click();
	}

	public void saySomething(string s, GameObject targetObject)
	{
		if (!MessageBubble.isShowing)
		{
			// The bubble sits 2.5 units above the speaker and 12 lower on z. The line is dropped
			// if another bubble is still showing.
			Vector3 targetPosition = new Vector3(targetObject.transform.position.x, targetObject.transform.position.y + 2.5f, targetObject.transform.position.z - 12f);
			MessageBubbleManager.instance.SaySomething(s, targetPosition, false, false, false, targetObject);
		}
	}

	private void JobFinished()
	{
		isWorking = false;
		Tramp.theTramp.canMove = true;
		// An integer roll of 0 to 99 is checked against a possibly fractional chance: a risk of
		// 37.5 passes on 0 to 37, which is 38%. The bad event is then one of three, each equally
		// likely.
		if (Random.Range(0, 100) < currentJob.badEventChance)
		{
			currentJob.theBadEvent = LABOUR_EVENTS.ABUSE;
			switch (Random.Range(0, 3))
			{
			case 0:
				currentJob.theBadEvent = LABOUR_EVENTS.NO_PAY;
				break;
			case 1:
				currentJob.theBadEvent = LABOUR_EVENTS.INJURY;
				break;
			case 2:
				currentJob.theBadEvent = LABOUR_EVENTS.ABUSE;
				break;
			}
			Popup.thePopup.ShowPopup(Popup.POPUP_TYPES.DAY_LABOUR_BAD_EVENT);
		}
		else
		{
			Popup.thePopup.ShowPopup(Popup.POPUP_TYPES.DAY_LABOUR_REWARD);
		}
		theCanvasGroup.interactable = false;
		theCanvasGroup.blocksRaycasts = false;
		theCanvasGroup.alpha = 0f;
		isShowing = false;
		Tramp.theTramp.canMove = true;
	}

	private IEnumerator DoBargain()
	{
		ShowHideButtons(show: false);
		WaitForSeconds waiter = new WaitForSeconds(0.6f);
		yield return waiter;
		// currentCompetitors[0] must exist; every caller checks that the list is not empty first.
		saySomething("I can do it for even less!", currentCompetitors[0].gameObject);
		waiter = new WaitForSeconds(0.8f);
		yield return waiter;
		currentJob.wages -= Random.Range(0.5f, 1.4f);
		SetupUI();
		yield return waiter;
		saySomething("Oh! Well, can you do better?", truck);
		yield return waiter;
		ShowHideButtons(show: true);
		// Recorded after the undercut, so the player has to go below the competitor's figure.
		float beforeWages = currentJob.wages;
		while (waitingForBargainResponse)
		{
			yield return null;
		}
		waiter = new WaitForSeconds(1.2f);
		yield return waiter;
		// Only a strictly lower pay wins. For example, an undercut to 5.20 followed by Less gives
		// 4.20 and the job; equal or higher pay ends in DeclineButton.
		if (currentJob.wages < beforeWages)
		{
			saySomething("Ok, let's go.", truck);
			waiter = new WaitForSeconds(1.2f);
			yield return waiter;
			saySomething("Damn...", currentCompetitors[0].gameObject);
			yield return waiter;
			bargainDone = true;
			TakeJobButton();
		}
		else
		{
			saySomething("Pff, no way.", truck);
			waiter = new WaitForSeconds(1.2f);
			yield return waiter;
			saySomething("Sorry man... But I need this.", currentCompetitors[0].gameObject);
			yield return waiter;
			DeclineButton();
		}
		yield return null;
	}

	private IEnumerator DoJob()
	{
		GameManager.theGameManager.TogglePauseOff();
		ToggleTrampVisibility(shouldBeVisible: false);
		StartCoroutine(SendTruckAway());
		// Makes BringInTruck skip the greeting when the truck comes back.
		jobDone = true;
		WaitForSeconds waiter = new WaitForSeconds(1.6f);
		yield return waiter;
		// The target hour is truncated after adding the work hours: from 10.5 with 3 hours, the
		// wait ends at 13, a shift of 2.5 game hours.
		TimeManager.theTimeManager.WaitToHour((int)(TimeManager.hours + currentJob.workHours));
		while (Time.timeScale != 1f)
		{
			yield return null;
		}
		yield return StartCoroutine(BringInTruck());
		yield return waiter;
		ToggleTrampVisibility(shouldBeVisible: true);
		StartCoroutine(SendTruckAway());
		waiter = new WaitForSeconds(0.9f);
		yield return waiter;
		// The game is paused again only after JobFinished has shown its popup.
		JobFinished();
		GameManager.theGameManager.TogglePauseOn();
	}

	private void ShowHideButtons(bool show)
	{
		noButtonObject.SetActive(show);
		yesButtonObject.SetActive(show);
		moreButtonObject.SetActive(show);
		lessButtonObject.SetActive(show);
	}

	private void OnEnable()
	{
		if (Time.timeSinceLevelLoad < 3f || !firstShown)
		{
			firstShown = true;
		}
	}

	private void OnDisable()
	{
		// Stops the static flag from staying true if the object is disabled mid-encounter.
		isShowing = false;
	}

	private IEnumerator movePanels()
	{
		isShowing = true;
		// Each slide stops the other by name, which works only because both are started with
		// StartCoroutine(string).
		StopCoroutine("movePanelsBack");
		for (float t = 0f; t < 1f; t += Time.deltaTime / 1.5f)
		{
			float x = thePanel.localPosition.x;
			// Lerping from the current x with a growing t eases out toward 195, reaching it after
			// about 1.5 seconds; y is forced to 0.
			x = Mathf.Lerp(x, 195f, t);
			thePanel.localPosition = new Vector3(x, 0f, thePanel.localPosition.z);
			yield return null;
		}
	}

	private IEnumerator movePanelsBack()
	{
		StopCoroutine("movePanels");
		for (float t = 0f; t < 1f; t += Time.deltaTime / 1.5f)
		{
			float x = thePanel.localPosition.x;
			x = Mathf.Lerp(x, 700f, t);
			thePanel.localPosition = new Vector3(x, 0f, thePanel.localPosition.z);
			yield return null;
		}
	}

	private IEnumerator shopFade()
	{
		yield return new WaitForSeconds(0.25f);
		for (float t = 0f; t < 1f; t += Time.deltaTime * 2f)
		{
			// Fades over about half a second. Alpha is then set to exactly 0, since the last step
			// may stop short.
			theCanvasGroup.alpha = Mathf.Lerp(theCanvasGroup.alpha, 0f, t);
			yield return null;
		}
		theCanvasGroup.alpha = 0f;
		yield return new WaitForSeconds(0.15f);
		Tramp.theTramp.updateScale();
		isShowing = false;
		theCanvasGroup.interactable = false;
		theCanvasGroup.blocksRaycasts = false;
	}

	private void ToggleTrampVisibility(bool shouldBeVisible)
	{
		Tramp.theTramp.theColdBreath.gameObject.SetActive(shouldBeVisible);
		Tramp.theTramp.theRenderer.enabled = shouldBeVisible;
	}
}
