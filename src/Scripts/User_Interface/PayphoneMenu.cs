/*
 * A single payphone menu slides in over the screen when enabled and slides and fades out when the
 * player leaves. Start records the instance, lays out the buttons and hides the object. PayPhone
 * enables it after setting currentPayphone. OnEnable calls TogglePauseOff, rebuilds the buttons
 * and starts the slide-in. Leaving runs the slide-out and the fade together, and the fade ends by
 * deactivating the object, which triggers OnDisable.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class PayphoneMenu : MonoBehaviour
{
	public static PayphoneMenu instance = null;
	public static bool isShowing;

	public RectTransform thePanel;
	/// <summary>
	/// Static, so it stays set across scene loads once the first OnEnable has run.
	/// </summary>
	private static bool firstShown;

    public bool callInProgress;

    public PayPhone currentPayphone;

	public GameObject billCallButton;
	public GameObject maggieCallButton;
	public GameObject joeCallButton;
	public GameObject dealerCallButton;
	public GameObject callMenuObject;
	public Text noNumbersText;

	public float price = 0.25f;
	
	// Use this for initialization
	void Start ()
	{
		instance = this;
		SetupMenu();
		gameObject.SetActive(false);
	}

	public void leaveButton()
	{
		MusicManager.theMusicManager.Click();
		if(PauseMenu.isShowing)
		{
			// While the pause menu is open, leaving closes that menu instead and skips the
			// slide-out.
			PauseMenu.instance.CloseMobile();
			PauseMenu.instance.leaveButton();
			return;
		}

		// Any running slide or fade is stopped before restarting, so two coroutines never move the
		// panel or alpha at once.
		StopCoroutine("movePanels");

		StopCoroutine("movePanelsBack");
		StopCoroutine("shopFade");
		StartCoroutine("movePanelsBack");
		StartCoroutine("shopFade");
	}

	private void SetupMenu()
	{
		billCallButton.SetActive(GameManager.theGameManager.hasBillsNumber);
		maggieCallButton.SetActive(GameManager.theGameManager.hasMaggiesNumber);
		joeCallButton.SetActive(GameManager.theGameManager.hasJoesNumber);
		dealerCallButton.SetActive(GameManager.theGameManager.hasDealersNumber);
		if(!GameManager.theGameManager.hasBillsNumber && !GameManager.theGameManager.hasMaggiesNumber && !GameManager.theGameManager.hasJoesNumber && !GameManager.theGameManager.hasDealersNumber)
		{
			callMenuObject.SetActive(false);
			noNumbersText.gameObject.SetActive(true);
			noNumbersText.text = "You have no phone numbers";
		}
		else
		{
			// With at least one number, the call buttons appear only if cash reaches price (0.25
			// by default). This method does not take the price.
			if(Tramp.cashAmount >= price)
			{
				callMenuObject.SetActive(true);
				noNumbersText.gameObject.SetActive(false);
			}
			else
			{
				callMenuObject.SetActive(false);
				noNumbersText.gameObject.SetActive(true);
				noNumbersText.text = "You don't have enough cash...";
			}
		}
	}

	public void CallMaggie()
	{
		TalkManager.instance.CallNumber(PHONE_NUMBERS.MAGGIE);
		leaveButton();
	}

	public void CallJoe()
	{
		TalkManager.instance.CallNumber (PHONE_NUMBERS.JOE);
		leaveButton();
	}

	public void CallBill()
	{
		TalkManager.instance.CallNumber(PHONE_NUMBERS.BILL);
		leaveButton();
	}

	public void CallDealer()
	{
		TalkManager.instance.CallNumber(PHONE_NUMBERS.DEALER);
		leaveButton();
	}

	public void SearchPhone()
	{
		currentPayphone.RemoveChange();
	}

	void OnEnable()
	{
        // The object is active when the scene loads, so OnEnable runs once before Start hides it.
        // This early return keeps that first call, and any call in the first 3 seconds after a
        // level load, from pausing or sliding the menu.
        if(Time.timeSinceLevelLoad < 3 || !firstShown)
        {
            firstShown = true;
            return;
        }

		GameManager.theGameManager.TogglePauseOff();
		if(Tramp.theTramp.isSellingPapers)
		{
			Tramp.theTramp.stopSellingPapers();
		}
		SetupMenu();
		isShowing = true;
		StopAllCoroutines();
		StartCoroutine("movePanels");
	}

	void OnDisable()
	{
		GameManager.theGameManager.TogglePauseOn();
		isShowing = false;
	}
	
	private IEnumerator movePanels()
	{
		StopCoroutine("movePanelsBack");
		TimeManager.theTimeManager.TurnDayTime(false);
		CanvasGroup theCanvas;
		theCanvas = transform.parent.GetComponent<CanvasGroup> ();
		theCanvas.interactable = true;
		theCanvas.blocksRaycasts = true;
		// t rises by deltaTime / 1.5, so the slide lasts about 1.5 seconds. Lerping from the
		// current x by a growing t eases the panel toward -220. Alpha uses t * 2 and reaches 1
		// halfway through, at about 0.75 seconds.
		for(float t = 0; t < 1; t += Time.deltaTime / 1.5f) 
		{
			float newX = thePanel.localPosition.x;
			newX = Mathf.Lerp (newX, -220f, t);
			theCanvas.alpha = Mathf.Lerp (0, 1, t * 2);
			thePanel.localPosition = new Vector3(newX, thePanel.localPosition.y, thePanel.localPosition.z);
			yield return null;
		}
	}
	
	private IEnumerator movePanelsBack()
	{
		StopCoroutine("movePanels");
		for(float t = 0; t < 1; t += Time.deltaTime / 1.5f) 
		{
			float newX = thePanel.localPosition.x;
			newX = Mathf.Lerp (newX, -550f, t);
			// Once t passes 0.125, about 0.19 seconds into the slide-out, day time is turned back
			// on every frame.
			if(t > 0.125f)
			{
				TimeManager.theTimeManager.TurnDayTime(true);
			}
			thePanel.localPosition = new Vector3(newX, thePanel.localPosition.y, thePanel.localPosition.z);
			yield return null;
		}
	}

	private IEnumerator shopFade()
	{
		CanvasGroup theCanvas;
		theCanvas = transform.parent.GetComponent<CanvasGroup> ();
		// The fade lasts about half a second. Afterwards alpha is forced to 0, input is blocked,
		// and the object is deactivated.
		for(float t = 0; t < 1; t += Time.deltaTime * 2) 
		{
			theCanvas.alpha = Mathf. Lerp (theCanvas.alpha, 0, t);
			yield return null;
		}
		theCanvas.alpha = 0;
		isShowing = false;
		theCanvas.interactable = false;
		theCanvas.blocksRaycasts = false;
		gameObject.SetActive(false);
	}
}
