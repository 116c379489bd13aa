/*
 * Drives the tutorial NPC that greets a new player and offers either the tutorial or the start
 * bonus. Start deactivates the object unless the save is fresh, so on later saves its mouse
 * handlers never run. Clicking the NPC opens one of two popups, depending on start-bonus state.
 * PlayTutorial, NoTutorial and YesTutorial each post one speech bubble above the NPC, picking the
 * line by whether the start bonus is active.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;

//This isn't really a 'manager', it's more of an NPC, but the word tutorial applies here

public class TutorialManager : MonoBehaviour {
	/// <summary>
	/// Borrowed from TimeManager's warning text in Start rather than created here.
	/// </summary>
	private Text theTutorialText;
	private int tutorialProgress = 0;

	public static TutorialManager instance;

	public MessageBubble theBubble;

	public Texture2D cursorTexture;
	
	/// <summary>
	/// instance is assigned before the possible deactivation, so on an old save it still refers to
	/// this inactive component.
	/// </summary>
	void Start() {
		instance = this;
		theTutorialText = TimeManager.theTimeManager.warningText;
		if(!GameManager.theGameManager.isFreshSave) {
			gameObject.SetActive(false);
		}
	}

	public void PlayTutorial() {
		Vector3 objPos = new Vector3(transform.position.x, transform.position.y + 2, transform.position.z - 10); //-10 inexplicably makes it appear on top of the character
		if(ProgressionManager.instance.StartBonusActive()) {
			MessageBubbleManager.instance.SaySomething("Hey, lemme give ya a hand...", objPos, false, false, false, gameObject);
		}
		else {
			MessageBubbleManager.instance.SaySomething("Hey, you new out here?", objPos, false, false, false, gameObject);
		}
	}

	/// <summary>
	/// Both fades lerp from the current colour with a growing t, so the change speeds up and
	/// reaches the target after about one second.
	/// </summary>
	IEnumerator TextFadeIn() {
		float t = 0f;
		while(t < 1f) {
			theTutorialText.color = Color.Lerp(theTutorialText.color, Color.white, t);
			yield return null;
			t += Time.deltaTime * 1f;
		}
	}

	IEnumerator TextFadeOut() {
		float t = 0f;
		while(t < 1f) {
			theTutorialText.color = Color.Lerp(theTutorialText.color, Color.clear, t);
			yield return null;
			t += Time.deltaTime * 1f;
		}
	}

	/// <summary>
	/// The hotspot is a third of the texture size, so a 48 by 48 cursor gets (16, 16). Linux
	/// players use CursorMode.Auto; others force a software cursor.
	/// </summary>
	void OnMouseEnter() { //Set mouse pointer to pointy when it hovers over a button
		if(Tramp.theTramp.canMove && !PauseMenu.isShowing) {
			if(Application.platform == RuntimePlatform.LinuxPlayer) {
				Cursor.SetCursor(cursorTexture, new Vector2(cursorTexture.width / 3, cursorTexture.height / 3), CursorMode.Auto);	 
			}
			else {
				Cursor.SetCursor(cursorTexture, new Vector2(cursorTexture.width / 3, cursorTexture.height / 3), CursorMode.ForceSoftware);
			}
		}
	}
	void OnMouseExit() { //To end the mouseover, you have to hover over the button and then move your mouse away
		if(Tramp.theTramp.canMove && !PauseMenu.isShowing) {
			if(Application.platform == RuntimePlatform.LinuxPlayer) {
				// A null texture restores the default cursor.
				Cursor.SetCursor(null, Vector2.zero, CursorMode.ForceSoftware);	 
			}
			else {
				Cursor.SetCursor(null, Vector2.zero, CursorMode.ForceSoftware);
			}
		}
	}

	void OnMouseDown() {
		if(Tramp.theTramp.canMove && !Popup.isShowing) {
			// The tutorial popup shows when the bonus was already taken or is not active.
			// Otherwise the start-bonus popup shows, and the days-survived count is zeroed and
			// saved at once.
			if(GameManager.theGameManager.startBonusDone || !ProgressionManager.instance.StartBonusActive()) {
				Popup.thePopup.ShowPopup(Popup.POPUP_TYPES.TUTORIAL, string.Empty, null, PERK_TYPES.BEGGING);
			}
			else {
				Popup.thePopup.ShowPopup(Popup.POPUP_TYPES.START_BONUS, string.Empty, null, PERK_TYPES.BEGGING);
				ProgressionManager.instance.daysSurvivedPreviously = 0;
				ProgressionManager.instance.SaveData();
			}
		}
	}

	public void NoTutorial() {
		// Unlike PlayTutorial, these replies keep the NPC's own z position.
		Vector3 objPos = new Vector3(transform.position.x, transform.position.y + 2, transform.position.z);
		if(!ProgressionManager.instance.StartBonusActive()) {
			MessageBubbleManager.instance.SaySomething("Well, good luck getting through winter...", objPos, false, false, false, gameObject);
		}
		else {
			MessageBubbleManager.instance.SaySomething("Suit ya'self...", objPos, false, false, false, gameObject);
		}
	}

	public void YesTutorial() {
		Vector3 objPos = new Vector3(transform.position.x, transform.position.y + 2, transform.position.z);
		if(!ProgressionManager.instance.StartBonusActive()) {
			MessageBubbleManager.instance.SaySomething("I hope you can survive the winter...", objPos, false, false, false, gameObject);
		}
		else {
			MessageBubbleManager.instance.SaySomething("Stay safe out there.", objPos, false, false, false, gameObject);
		}
	}
}
