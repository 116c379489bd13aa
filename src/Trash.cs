using System.Collections;
using UnityEngine;

// A street bin: the player searches it once a day (Popup TRASH), or sets it on fire and warms up at it (TrashFireMenu).
public class Trash : MonoBehaviour {
	public bool onFire;
	public bool searched;
	public GameObject theFire;

	void OnMouseDown() {
		if (!Tramp.theTramp.canMove || GameManager.theGameManager.IsInBuilding()) return;
		MusicManager.theMusicManager.BigClick();
		StopCoroutine("Wait");
		StartCoroutine("Wait");
	}

	// Wait till the player is near
	IEnumerator Wait() {
		yield return new WaitForSeconds(0.2f);
		while (Mathf.Abs(transform.position.x - Tramp.theTramp.transform.position.x) >= 2) {
			yield return new WaitForSeconds(0.2f);
		}
		if (Tramp.theTramp.isSettingFireFast && !onFire) {
			Tramp.theTramp.isSettingFireFast = false;
			StartFire();
		} else if (Tramp.theTramp.isSettingFire || Tramp.theTramp.isSettingFireFast || onFire) {
			Tramp.theTramp.isSettingFire = Tramp.theTramp.isSettingFireFast = false;
			TrashFireMenu.instance.currentTrash = this;
			TrashFireMenu.instance.StartBreakIn();
		} else if (!searched) {
			searched = true;
			Popup.thePopup.ShowPopup(Popup.POPUP_TYPES.TRASH);
		}
	}

	public void StartFire() {
		onFire = true;
		theFire.SetActive(true);
		Tramp.theTramp.SetWarmed();
	}

	// A new day: the bin is full again and the fire is out.
	public void Reset() {
		searched = false;
		onFire = false;
		theFire.SetActive(false);
	}
}
