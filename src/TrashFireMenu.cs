/*
 * Runs the timed progress bar for lighting a trash fire, or for warming up at one that is already
 * burning. StartBreakIn needs currentTrash set first. It freezes the player, fades the panel in
 * and fills the bar. When the bar completes, DoSetFire lights the fire or warms the player and
 * restores movement. Stop cancels both coroutines before completion, so nothing is lit.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class TrashFireMenu : MonoBehaviour {
	public static bool isShowing = false;
	public static TrashFireMenu instance;

	public CanvasGroup theCanvasGroup;
	public Image barFillImage;

	public Trash currentTrash;
	public bool isCurrentlySettingFire;

	public Text theText;
	// Use this for initialization
	void Start () {
		instance = this;
	}

	
	public void DoSetFire() {
		isShowing = false;
		Tramp.theTramp.canMove = true;
		isCurrentlySettingFire = false;

		if(!currentTrash.onFire) {
			currentTrash.StartFire();
		}
		else {
			Tramp.theTramp.SetWarmed();
		}
		GameManager.theGameManager.TogglePauseOn();
	}

	public void Stop() {
		isCurrentlySettingFire = false;
		isShowing = false;
		StopAllCoroutines();
		theCanvasGroup.alpha = 0;
		theCanvasGroup.blocksRaycasts = theCanvasGroup.interactable = false;
		Tramp.theTramp.canMove = true;
		GameManager.theGameManager.TogglePauseOn();
	}

	/// <summary>
	/// The label and isCurrentlySettingFire depend on currentTrash.onFire at the moment of this
	/// call.
	/// </summary>
	public void StartBreakIn() {
		GameManager.theGameManager.TogglePauseOff();
		StopAllCoroutines();
		if(!currentTrash.onFire) {
			isCurrentlySettingFire = true;
			theText.text = "STARTING FIRE";
		}
		else {
			theText.text = "WARMING";
		}
		Tramp.theTramp.canMove = false;
		StartCoroutine("FadeMenuIn");
		StartCoroutine("DoBreakIn");
	}

	/// <summary>
	/// Fill rate is speed per second. At 0.22 the bar reaches the 0.98 cutoff after about 4.5
	/// seconds; the OPPORTUNIST perk's 0.31 takes about 3.2 seconds. Past 0.98 the bar snaps to
	/// full and the loop ends.
	/// </summary>
	IEnumerator DoBreakIn() {
		float t = 0f;
		float speed = 0.22f;
		if(GameManager.theGameManager.HasPerk(GameManager.thePerks.OPPORTUNIST)) {
			speed = 0.31f;
		}
		while(t < 1) {
			barFillImage.fillAmount = Mathf.Lerp(0, 1, t);
			if(t > 0.98f) {
				barFillImage.fillAmount = 1;
				t = 1;
				break;
			}
			yield return null;
			t += Time.deltaTime * speed;
		}
		theCanvasGroup.alpha = 0f;
		theCanvasGroup.blocksRaycasts = theCanvasGroup.interactable = false;
		DoSetFire();
	}

	/// <summary>
	/// Buttons stay non-interactive until the fade finishes, roughly 0.22 seconds at 4.5 per
	/// second.
	/// </summary>
	IEnumerator FadeMenuIn() {
		theCanvasGroup.blocksRaycasts = theCanvasGroup.interactable = false;
		isShowing = true;
		iTween.PunchScale(gameObject, new Vector3(1.05f, 1.05f, 1.05f), 0.5f);
		float t = 0f;
		while(t < 1f) {
			theCanvasGroup.alpha = Mathf.Lerp(0, 1, t);
			yield return null;
			t += Time.deltaTime * 4.5f;
		}
		theCanvasGroup.blocksRaycasts = theCanvasGroup.interactable = true;
	}

	IEnumerator FadeMenuOut() {
		isShowing = false;
		theCanvasGroup.interactable = theCanvasGroup.blocksRaycasts = false;
		GameManager.theGameManager.TogglePauseOn();
		Tramp.theTramp.canMove = true;
		float t = 0f;
		while(t < 1) {
			theCanvasGroup.alpha = Mathf.Lerp(1, 0, t);
			yield return null;
			t += Time.deltaTime * 6.5f;
		}
	}
}
