/*
 * Makes a world bus-stop object clickable. Hovering sets a custom cursor. A click waits until the
 * player is within 1.5 units and then opens the bus menu if the player can pay. Clicks and hovers
 * are ignored over UI, during a trip, conversation or popup, inside a building, or while the
 * player cannot move.
 */
using UnityEngine;
using System.Collections;

public class BusStop : MonoBehaviour {

	CanvasGroup theGroup;
	public Texture2D cursorTexture;

	void Start() {
		theGroup = GameObject.FindGameObjectWithTag("BUSMENU").GetComponent<CanvasGroup>();
	}

	void OnMouseEnter() {
		if(UnityEngine.EventSystems.EventSystem.current && UnityEngine.EventSystems.EventSystem.current.IsPointerOverGameObject()) {
			return;
		}

		if(BusManager.instance.busMoving || Person.someoneIsTalking || Popup.isShowing || GameManager.theGameManager.IsInBuilding() || !Tramp.theTramp.canMove) {
			return;
		}

		if (Application.platform == RuntimePlatform.LinuxPlayer) {
			// The cursor hotspot is a third of the texture's width and height. Linux players use
			// CursorMode.Auto; every other platform forces a software cursor.
			Cursor.SetCursor(cursorTexture, new Vector2(cursorTexture.width / 3, cursorTexture.height / 3), CursorMode.Auto);
			return;
		}
		Cursor.SetCursor(cursorTexture, new Vector2(cursorTexture.width / 3, cursorTexture.height / 3), CursorMode.ForceSoftware);
	}

	void OnMouseExit() {
		if (Application.platform == RuntimePlatform.LinuxPlayer) {
			Cursor.SetCursor(null, Vector2.zero, CursorMode.Auto);
			return;
		}
		Cursor.SetCursor(null, Vector2.zero, CursorMode.ForceSoftware);
	}
	
	void OnMouseDown() {
		if(UnityEngine.EventSystems.EventSystem.current && UnityEngine.EventSystems.EventSystem.current.IsPointerOverGameObject()) {
			return;
		}

		if(BusManager.instance.busMoving || Person.someoneIsTalking || Popup.isShowing || GameManager.theGameManager.IsInBuilding() || !Tramp.theTramp.canMove) {
			return;
		}

		MusicManager.theMusicManager.BigClick();

		// Repeated clicks restart the wait instead of stacking several coroutines.
		StopAllCoroutines();
		StartCoroutine("WaitForClose");
	}

	IEnumerator WaitForClose() {
		// Checked every frame: the offset between stop and player must be strictly between −1.5
		// and 1.5 on x.
		while(!(transform.position.x - Tramp.theTramp.transform.position.x < 1.5f && transform.position.x - Tramp.theTramp.transform.position.x > -1.5f)) {
			yield return 0;
		}

		// Movement is locked only when the menu actually opens; BusManager.Hide unlocks it.
		if(Tramp.cashAmount >= 1f || InventoryManager.instance.GetItemCount(ITEM_TYPES.BUSPASS) > 0) {
			Tramp.theTramp.canMove = false;
			BusManager.instance.DoFade();
		} else {
			Tramp.theTramp.saySomething("I need £1 to use the bus...");
		}
	}
}
