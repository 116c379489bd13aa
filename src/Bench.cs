using System.Collections;
using UnityEngine;

// A street bench: the player rests and begs on it (Popup BENCH, Popup.BenchLay), unless the city made it anti-homeless.
public class Bench : MonoBehaviour {
	public static Bench currentUsingBench;
	public bool isAntiHomeless;
	public GameObject theSign, theCup, antiHomelessBench;

	void OnMouseDown() {
		if (!Tramp.theTramp.canMove || GameManager.theGameManager.IsInBuilding() || Tramp.theTramp.isOnBench) return;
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
		if (isAntiHomeless) {
			Popup.thePopup.ShowPopup(Popup.POPUP_TYPES.ANTI_HOMELESS_BENCH);
		} else {
			currentUsingBench = this;
			Popup.thePopup.thePositionObject = gameObject;
			Popup.thePopup.ShowPopup(Popup.POPUP_TYPES.BENCH);
		}
	}

	// Shows the begging sign and the cup beside the player lying on the bench.
	public void UseItems(bool sign, bool cup) {
		theSign.SetActive(sign);
		theCup.SetActive(cup);
	}

	// The anti-sleep benches city event turns more benches into angled ones at each level.
	public void UpdateAntiHomeless() {
		isAntiHomeless = Random.Range(0, 4) < GovEvent.instance.GetEventLevel(GovEvent.TYPE.ANTI_SLEEP_BENCHES);
		antiHomelessBench.SetActive(isAntiHomeless);
	}
}
