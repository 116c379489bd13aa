/*
 * Drives the slide-in station menu for buying a subway ticket. Each enable after the first, and
 * after the first 3 seconds of the level, stops paper selling, sets button availability and slides
 * the panel in. Leaving slides the panel back, fades the parent canvas and deactivates it. Buying
 * saves the game, charges the fare, flags the tramp as in the train and hands over to
 * SubwayManager.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class SubwayMenu : MonoBehaviour
{
	public RectTransform thePanel;
	public Image theBackgroundRenderer;
	public float trainPrice = 4;
	public float buskPrice = 10.0f;
	/// <summary>
	/// Static, so it is shared by all instances; the first enable only sets it and shows nothing.
	/// </summary>
	static bool firstShown = false;
	public Button thebuyButton;
	public Button thebuskButton;
	public Text theBuyText;
	public Text theBuskText;
	public static SubwayMenu instance;
	public Text theText;

	void Start ()
	{
		instance = this;
	}

	public void BuyTicketButton ()
	{
		if (Tramp.cashAmount < 3) {
			return;
		}
		// The save happens before the fare is charged.
		GameManager.theGameManager.saveGame ();
		MusicManager.theMusicManager.Click ();
		Tramp.theTramp.giveCash (-trainPrice);
		Tramp.theTramp.isInTrain = true;
		SubwayManager.instance.SetupAndBegin ();
		// Closing goes through leaveButton, which plays its own click, so a purchase plays two
		// clicks.
		leaveButton ();
	}

	public void BuyBuskButton ()
	{
		MusicManager.theMusicManager.Click ();
	}

	public void leaveButton ()
	{
		MusicManager.theMusicManager.Click ();
		StopAllCoroutines ();
		Tramp.theTramp.DoZoom (false);
		StartCoroutine ("movePanelsBack");
		StartCoroutine ("shopFade");
	}

	void OnEnable ()
	{
		if (Time.timeSinceLevelLoad < 3 || !firstShown) {
			firstShown = true;
			return;
		}
		GameManager.theGameManager.TogglePauseOff ();
		if (Tramp.theTramp.isSellingPapers) {
			Tramp.theTramp.stopSellingPapers ();
		}
		SetCanUse ();
		isShowing = true;
		StopAllCoroutines ();
		StartCoroutine ("movePanels");
	}

	public void SetCanUse ()
	{
		if (TimeManager.hours > 19) {
			theText.text = "The station is closed after 8PM";
		} else {
			theText.text = "Beg on a round trip of the city.\n\nDon't annoy the passengers...";
		}
		// The station counts as closed once hours exceed 19. Disabling the Button component blocks
		// clicks, and red text marks the option unavailable.
		if (TimeManager.hours > 19 || Tramp.cashAmount < trainPrice) {
			thebuyButton.enabled = false;
			theBuyText.color = Color.red;
		} else {
			thebuyButton.enabled = true;
			theBuyText.color = Color.white;
		}
		if (TimeManager.hours > 19 || Tramp.cashAmount < buskPrice) {
			thebuskButton.enabled = false;
			theBuskText.color = Color.red;
		} else {
			thebuskButton.enabled = true;
			theBuskText.color = Color.white;
		}
		// The busk button is hidden whatever state was just set.
		thebuskButton.gameObject.SetActive (false);
	}

	void OnDisable ()
	{
		// Pause is skipped when leaving for the train, because SubwayManager.Finish toggles it on
		// after the trip.
		if (Tramp.theTramp && !Tramp.theTramp.isInTrain) {
			GameManager.theGameManager.TogglePauseOn ();
		}
		MusicManager.theMusicManager.FadeAmbienceIn ();
		if (!isShowing) {
			return;
		}
		isShowing = false;
	}

	IEnumerator movePanels ()
	{
		StopCoroutine ("movePanelsBack");
		TimeManager.theTimeManager.TurnDayTime (false);
		float t = 0.0f;
		// Each frame lerps from the current position toward -220 with growing t, which gives an
		// ease-out that arrives when t reaches 1 after 1.5 s.
		while (t < 1.0f) {
			float x = thePanel.localPosition.x;
			x = Mathf.Lerp (x, -220, t);
			thePanel.localPosition = new Vector3 (x, 0, thePanel.localPosition.z);
			yield return null;
			t += Time.deltaTime / 1.5f;
		}
	}

	IEnumerator movePanelsBack ()
	{
		StopCoroutine ("movePanels");
		float t = 0.0f;
		while (t < 1.0f) {
			float x = thePanel.localPosition.x;
			x = Mathf.Lerp (x, -720, t);
			// Daytime is restored once t passes 0.125, about 0.19 s in, and is requested again
			// every frame after that.
			if (t > 0.125f) {
				TimeManager.theTimeManager.TurnDayTime (true);
			} 
			thePanel.localPosition = new Vector3 (x, 0, thePanel.localPosition.z);
			yield return null;
			t += Time.deltaTime / 1.5f;
		}
	}

	/// <summary>
	/// Waits 0.25 s, then fades the parent CanvasGroup over about 0.5 s. Finally it turns off input
	/// and deactivates the parent, which runs OnDisable.
	/// </summary>
	IEnumerator shopFade ()
	{
		WaitForSeconds ws = new WaitForSeconds (0.25f);
		yield return ws;
		CanvasGroup theCanvas = transform.parent.GetComponent<CanvasGroup> ();
		float t = 0.0f;
		while (t < 1.0f) {
			theCanvas.alpha = Mathf.Lerp (theCanvas.alpha, 0, t);
			yield return null;
			t += Time.deltaTime * 2.0f;
		}
		theCanvas.alpha = 0;
		ws = new WaitForSeconds (0.15f);
		yield return ws;
		Tramp.theTramp.updateScale ();
		isShowing = false;
		theCanvas.interactable = false;
		theCanvas.blocksRaycasts = false;
		transform.parent.gameObject.SetActive (false);
	}

	public static bool isShowing = false;
}
