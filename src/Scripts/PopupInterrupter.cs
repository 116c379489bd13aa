/*
 * Fades a yes/no dialog in and out over the job popup and passes the player's answer to the jobs
 * menu. Show fills the three labels and starts DoShow, which marks the popup as interrupted until
 * DoHide has fully faded out. Show and Hide each stop any running fade first, so the two fades
 * never fight over the alpha.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class PopupInterrupter : MonoBehaviour
{
	public static PopupInterrupter instance;
	public CanvasGroup theCanvasGroup;
	public Text theBodyText;
	public Text theYesButtonText;
	public Text theNoButtonText;
	private float previousTimeScale = 1f;

	// Use this for initialization
	private void Awake()
	{
		instance = this;
	}

	public void Show(string bodyText, string yesButtonText = "YES", string noButtonText = "NO")
	{
		theBodyText.text = bodyText;
		theNoButtonText.text = noButtonText;
		theYesButtonText.text = yesButtonText;
		StopAllCoroutines();
		StartCoroutine("DoShow");
	}

	public void Hide()
	{
		StopAllCoroutines();
		StartCoroutine("DoHide");
	}

	public void YesButton()
	{
		// Only forwards the answer; this method does not call Hide itself.
		JobsMenu.theJobsMenu.JobEventResponse(true);
	}

	public void NoButton()
	{
		JobsMenu.theJobsMenu.JobEventResponse(false);
	}

	private IEnumerator DoShow()
	{
		Popup.thePopup.interrupted = true;
		theCanvasGroup.gameObject.SetActive(true);
		for (float i = 0f; i < 1f; i += Time.deltaTime)
		{
			// Lerping from the current alpha with a growing t eases the fade, which gets close to
			// 1 after roughly one second.
			this.theCanvasGroup.alpha = Mathf.Lerp(this.theCanvasGroup.alpha, 1f, i);
			yield return null;
		}
		this.theCanvasGroup.alpha = 1f;
		yield break;
	}

	private IEnumerator DoHide()
	{
		for (float i = 0f; i < 1f; i += Time.deltaTime)
		{
			this.theCanvasGroup.alpha = Mathf.Lerp(this.theCanvasGroup.alpha, 0f, i);
			yield return null;
		}
		this.theCanvasGroup.alpha = 0f;
		Popup.thePopup.interrupted = false;
		theCanvasGroup.gameObject.SetActive(false);
		yield break;
	}

}
