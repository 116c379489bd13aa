using System.Collections;
using System.Collections.Generic;
using UnityEngine;

// The day-labour pick-up point: other homeless people wait here, and the player can wait for a work truck.
public class DayLabourBillboard : MonoBehaviour
{
	public List<OtherTramp> waitingTramps = new List<OtherTramp>();

	public void AddWaitingTramp(OtherTramp tramp)
	{
		if (!waitingTramps.Contains(tramp)) waitingTramps.Add(tramp);
	}

	public void RemoveWaitingTramp(OtherTramp tramp)
	{
		waitingTramps.Remove(tramp);
	}

	void OnMouseDown()
	{
		if (!Tramp.theTramp.canMove || GameManager.theGameManager.IsInBuilding() || DayLabourManager.isShowing) return;
		MusicManager.theMusicManager.BigClick();
		StopCoroutine("Wait");
		StartCoroutine("Wait");
	}

	// Wait till the player is near
	IEnumerator Wait()
	{
		yield return new WaitForSeconds(0.2f);
		while (Mathf.Abs(transform.position.x - Tramp.theTramp.transform.position.x) >= 2)
		{
			yield return new WaitForSeconds(0.2f);
		}
		DayLabourManager.instance.currentBillboard = this;
		DayLabourManager.instance.currentCompetitors = new List<OtherTramp>(waitingTramps);
		Popup.thePopup.ShowPopup(TimeManager.hours >= DayLabourManager.CLOSED_HOUR ? Popup.POPUP_TYPES.DAY_LABOUR_TOO_LATE : Popup.POPUP_TYPES.DAY_LABOUR_PROMPT);
	}
}
