/*
 * Controls the park entry panel. Enabling it slides the panel in, the sleep button opens the park
 * map, and leaving slides the panel out, fades the parent canvas and deactivates it.
 * ParkMapManager calls leaveButton when its map finishes closing.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ParkMenu : MonoBehaviour
{
	public RectTransform thePanel;
	public Image theBackgroundRenderer;
	public static bool isShowing = false;
	/// <summary>
	/// Static, so it persists across enables for the whole session.
	/// </summary>
	private static bool firstShown = false;
    public GameObject theSleepButton;
    public GameObject theLeaveButton;
    public Text theText;
    public static ParkMenu instance;


    // Use this for initialization
    void Start ()
	{
        instance = this;
    }

    public void SleepButton ()
	{
        MusicManager.theMusicManager.Click();
        Tramp.theTramp.isInPark = true;
		ParkMapManager.instance.gameObject.SetActive (true);
		ParkMapManager.instance.OpenMap ();

		StopAllCoroutines ();
		// Slides the panel away while the map is on screen.
		StartCoroutine ("movePanelsBack");

	}

	public void leaveButton ()
	{
        MusicManager.theMusicManager.Click();

        // Clears any running slide before starting the exit slide and the fade together.
        StopAllCoroutines ();
        StartCoroutine ("movePanelsBack");
        StartCoroutine ("shopFade");

		Tramp.theTramp.isInPark = false;
		Tramp.theTramp.DoZoom(false);
	}


	public IEnumerator nightWait ()
	{
		theBackgroundRenderer.color = Color.clear;
		// Clears the background, then leaves after 0.41 s.
		yield return new WaitForSeconds (0.41f);
		leaveButton ();
	}


	void OnEnable ()
	{
		// The first enable, and any enable within 3 s of level load, only sets firstShown and
		// skips the slide-in.
		if(Time.timeSinceLevelLoad < 3.0f || !firstShown)
		{
			firstShown = true;
			return;
		}
		if (Tramp.theTramp.isSellingPapers)
		{
            Tramp.theTramp.stopSellingPapers ();
		}

		
        SetCanUse();
        isShowing = true;
		StopAllCoroutines ();
		StartCoroutine ("movePanels");
	}
    public void SetCanUse()
    {
    }


	void OnDisable ()
	{
		// Runs on every disable, before the isShowing check.
		GameManager.theGameManager.TogglePauseOn ();
		if (!isShowing)
		{
			return;
		}
		isShowing = false;
	}


	private IEnumerator movePanels ()
	{
		StopCoroutine ("movePanelsBack");
		TimeManager.theTimeManager.TurnDayTime (false);


        // Dividing by 4 takes about 4 s. Lerping from the current x eases the panel toward -220.
        for (float t = 0.0f; t < 1.0f; t += Time.deltaTime / 4.0f)
		{
			float tempX = thePanel.localPosition.x;
			tempX = Mathf.Lerp (tempX, -220.0f, t);
			thePanel.localPosition = new Vector3 (tempX, 0.0f, thePanel.localPosition.z);
			yield return null;
		}
    	
    	

    	
	}





	private IEnumerator movePanelsBack ()
	{
		StopCoroutine ("movePanels");
		TimeManager.theTimeManager.TurnDayTime (true);
		// About 1.5 s. The loop breaks once t passes 0.93 without writing the last position, so
		// the panel stops near -720.
		for (float t = 0.0f; t < 1.0f; t += Time.deltaTime / 1.5f)
		{
			float tempX = thePanel.localPosition.x;
			tempX = Mathf.Lerp (tempX, -720.0f, t);
			if (t > 0.93f)
			{
				break;
			}
			thePanel.localPosition = new Vector3 (tempX, 0.0f, thePanel.localPosition.z);
			yield return null;
		}
    	
    	


	}

	private IEnumerator shopFade ()
	{
		yield return new WaitForSeconds (0.25f);
		// Fades the parent canvas in roughly 0.33 s, then disables the parent, which also disables
		// this menu.
		CanvasGroup theCanvas = transform.parent.GetComponent<CanvasGroup> ();
		for (float t = 0.0f; t < 1.0f; t += Time.deltaTime * 3.0f)
		{
			theCanvas.alpha = Mathf.Lerp (theCanvas.alpha, 0.0f, t);
			yield return null;
		}
		theCanvas.alpha = 0.0f;

		yield return new WaitForSeconds (0.1f);

		Tramp.theTramp.updateScale ();
		isShowing = false;
		theCanvas.interactable = false;
		theCanvas.blocksRaycasts = false;
		transform.parent.gameObject.SetActive (false);
	}

}
