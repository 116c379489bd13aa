/*
 * Each pay phone rolls a random amount of loose change when it starts and adds itself to the game
 * manager's list of pay phones. A click, if the player is free to act, waits until the tramp is
 * close enough and then points the shared payphone menu at this phone and opens it. Searching from
 * that menu pays out the change and empties the phone.
 */
using UnityEngine;
using System.Collections;

public class PayPhone : MonoBehaviour
{
	public float currentChangeAmount;
	// Use this for initialization
	void Start ()
	{
		SetRandomChange();
		GameManager.theGameManager.thePayPhones.Add(this);
	}

	public void SetRandomChange()
	{
		currentChangeAmount = Random.Range(0f, 1f);
		// Range(0, 10) returns 0 to 9, so six of the ten values zero the amount and about 60
		// percent of phones start empty.
		if(Random.Range(0, 10) < 6)
		{
			currentChangeAmount = 0;
		}
	}

	public void OnMouseDown()
	{
		if (GameManager.theGameManager.IsInBuilding() || !Tramp.theTramp.canMove || Popup.isShowing || PauseMenu.isShowing)
		{
			return;
		}
		MusicManager.theMusicManager.BigClick();
		// Stopping earlier waits first means repeated clicks leave only one wait running.
		StopAllCoroutines();
		StartCoroutine("Wait");
	}

    private IEnumerator Wait()
    {
        // Polls once per frame until the tramp is within 23.9 units.
        while (Vector3.Distance(Tramp.theTramp.transform.position, transform.position) > 23.9f)
        {
            yield return null;
        }
        OpenMenu();
    }

    private void OpenMenu()
    {
        PayphoneMenu.instance.currentPayphone = this;
        PayphoneMenu.instance.gameObject.SetActive(true);
    }

	public void RemoveChange()
	{
		if(currentChangeAmount > 0)
		{
			FloatingTextManager.instance.CreateFloatingText("+ £" + currentChangeAmount.ToString("F2"), Tramp.theTramp.transform.position, 0);
			Tramp.theTramp.giveCash(currentChangeAmount);
			MusicManager.theMusicManager.Click();
		}
		else
		{
			MusicManager.theMusicManager.NegClick();
			Tramp.theTramp.saySomething("There's nothing here...");
		}
		// Cleared on both branches, so a second search always finds nothing.
		currentChangeAmount = 0;
	}
}
