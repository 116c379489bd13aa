/*
 * Points the player toward a target by showing a left or right marker with the distance to it,
 * then fading the markers out. Three finders (the residential shelter, the nearest building of a
 * chosen kind, and a named character) each measure the straight-line distance from Tramp.theTramp.
 * Each one compares the target's x with the player's x to pick a side, writes the distance into
 * that side's text and calls the matching Activate method. Activation makes the shared canvas
 * group opaque, punches the marker's scale and restarts one fade coroutine, so repeated requests
 * extend the display instead of stacking fades.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;

public class GPSManager : MonoBehaviour {
	/// <summary>
	/// Static handle assigned in Start, so it stays null until this component's Start has run.
	/// </summary>
	public static GPSManager instance;

	public Image leftMarker;
	public Image rightMarker;
	public Text leftText;
	public Text rightText;
	/// <summary>
	/// Its alpha is shared by both markers: DoActivation raises it to 1 and FadeCanvas lowers it
	/// before both markers are hidden.
	/// </summary>
	public CanvasGroup theCanvasGroup;


	// Use this for initialization
	void Start () {
		instance = this;
	}

	public void FindResidencyShelter()
	{
		// With no residential shelter there is nothing to point at, so the call returns without a
		// marker or a message.
		if (!GameManager.theGameManager.residentialShelter)
		{
			return;
		}
		Vector3 pos = Tramp.theTramp.transform.position;
		float distance = Vector3.Distance(Tramp.theTramp.transform.position, GameManager.theGameManager.residentialShelter.transform.position);
		pos = GameManager.theGameManager.residentialShelter.transform.position;
		// Within 25 units a warning replaces the marker. The "####" pattern prints a whole number,
		// so a shelter 30.6 units away on the player's left shows "31" on the left marker.
		if (distance > 25)
		{
			if (pos.x < Tramp.theTramp.transform.position.x)
			{
				leftText.text = distance.ToString("####");
				ActivateLeft();	
			}
			else
			{
				rightText.text = distance.ToString("####");
				ActivateRight();	
			}
		}
		else
		{
			GameManager.theGameManager.WarningTextSaySomething("You are already there...");
		}
	}

	public void FindBuilding(Building.buildingTypes theType)
	{
		// This sentinel is replaced by the first building in the list. If the chosen list is empty
		// it is never replaced, and pos stays at the player's position.
		float minDistance = 9999999f;
		Vector3 pos = Tramp.theTramp.transform.position;

		// Every case runs the same nearest-point scan over a different GameManager list. Because
		// the comparison is strict, a tie keeps the building that came first.
		switch(theType)
		{
			case Building.buildingTypes.BAR:
				foreach(Transform theBuilding in GameManager.theGameManager.barBuildings)
				{
					float distance = Vector3.Distance(Tramp.theTramp.transform.position, theBuilding.position);
					if (distance < minDistance)
					{
						minDistance = distance;
						pos = theBuilding.position;
					}
				}
				break;
			case Building.buildingTypes.BANK:
				foreach(Transform theBuilding in GameManager.theGameManager.bankBuildings)
				{
					float distance = Vector3.Distance(Tramp.theTramp.transform.position, theBuilding.position);
					if (distance < minDistance)
					{
						minDistance = distance;
						pos = theBuilding.position;
					}
				}
				break;
			case Building.buildingTypes.LAUNDRETTE:
				foreach(Transform theBuilding in GameManager.theGameManager.laundretteBuildings)
				{
					float distance = Vector3.Distance(Tramp.theTramp.transform.position, theBuilding.position);
					if (distance < minDistance)
					{
						minDistance = distance;
						pos = theBuilding.position;
					}
				}
				break;
			case Building.buildingTypes.CLINIC:
				foreach(Transform theBuilding in GameManager.theGameManager.clinicBuildings)
				{
					float distance = Vector3.Distance(Tramp.theTramp.transform.position, theBuilding.position);
					if (distance < minDistance)
					{
						minDistance = distance;
						pos = theBuilding.position;
					}
				}
				break;
			case Building.buildingTypes.HOUSE:
				foreach(Transform theBuilding in GameManager.theGameManager.realEstateBuildings)
				{
					float distance = Vector3.Distance(Tramp.theTramp.transform.position, theBuilding.position);
					if (distance < minDistance)
					{
						minDistance = distance;
						pos = theBuilding.position;
					}
				}
				break;
			case Building.buildingTypes.JOB:
				foreach(Transform theBuilding in GameManager.theGameManager.jobBuildings)
				{
					float distance = Vector3.Distance(Tramp.theTramp.transform.position, theBuilding.position);
					if (distance < minDistance)
					{
						minDistance = distance;
						pos = theBuilding.position;
					}
				}
				break;
			case Building.buildingTypes.LIBRARY:
				foreach(Transform theBuilding in GameManager.theGameManager.libraryBuildings)
				{
					float distance = Vector3.Distance(Tramp.theTramp.transform.position, theBuilding.position);
					if (distance < minDistance)
					{
						minDistance = distance;
						pos = theBuilding.position;
					}
				}
				break;
			case Building.buildingTypes.SHELTER:
				foreach(Transform theBuilding in GameManager.theGameManager.shelterBuildings)
				{
					float distance = Vector3.Distance(Tramp.theTramp.transform.position, theBuilding.position);
					if (distance < minDistance)
					{
						minDistance = distance;
						pos = theBuilding.position;
					}
				}
				break;
			case Building.buildingTypes.SHOP:
				foreach(Transform theBuilding in GameManager.theGameManager.shopBuildings)
				{
					float distance = Vector3.Distance(Tramp.theTramp.transform.position, theBuilding.position);
					if (distance < minDistance)
					{
						minDistance = distance;
						pos = theBuilding.position;
					}
				}
				break;
			case Building.buildingTypes.SUBWAY:
				foreach(Transform theBuilding in GameManager.theGameManager.subwayBuildings)
				{
					float distance = Vector3.Distance(Tramp.theTramp.transform.position, theBuilding.position);
					if (distance < minDistance)
					{
						minDistance = distance;
						pos = theBuilding.position;
					}
				}
				break;
			case Building.buildingTypes.TOILET:
				foreach(Transform theBuilding in GameManager.theGameManager.toiletBuildings)
				{
					float distance = Vector3.Distance(Tramp.theTramp.transform.position, theBuilding.position);
					if (distance < minDistance)
					{
						minDistance = distance;
						pos = theBuilding.position;
					}
				}
				break;
			case Building.buildingTypes.TRASH:
				foreach(Transform theBuilding in GameManager.theGameManager.trashBuildings)
				{
					float distance = Vector3.Distance(Tramp.theTramp.transform.position, theBuilding.position);
					if (distance < minDistance)
					{
						minDistance = distance;
						pos = theBuilding.position;
					}
				}
				break;
		}
		// Uses the same 25-unit threshold as the shelter search but prints one decimal with "F1",
		// so 37.26 shows as "37.3".
		if (minDistance < 25)
		{
			GameManager.theGameManager.WarningTextSaySomething("You are already there...");
		}
		else
		{
			if (pos.x < Tramp.theTramp.transform.position.x)
			{
				leftText.text = minDistance.ToString("F1");
				ActivateLeft();	
			}
			else
			{
				rightText.text = minDistance.ToString("F1");
				ActivateRight();	
			}
		}
	}

	/// <summary>
	/// Relies on HomelessManager having a character of this type, because GetCharacter returns null
	/// otherwise. There is no "already there" check, so the marker shows even when the character is
	/// beside the player.
	/// </summary>
	public void GetDistanceToTramp(TRAMP_TYPES theType)
	{
		GameObject theTarget =  HomelessManager.instance.GetCharacter(theType).gameObject;
		float distance = Vector3.Distance(Tramp.theTramp.transform.position, theTarget.transform.position);
		if (theTarget.transform.position.x < Tramp.theTramp.transform.position.x)
		{
			leftText.text = distance.ToString("F1");
			ActivateLeft();	
		}
		else
		{
			rightText.text = distance.ToString("F1");
			ActivateRight();	
		}
	}

	public void ActivateLeft()
	{
		DoActivation(leftMarker);
	}
	public void ActivateRight()
	{
		DoActivation(rightMarker);
	}
	/// <summary>
	/// Alpha is set first so the marker is visible at once. StopCoroutine with a string only stops
	/// coroutines started by that name, which is why the string form of StartCoroutine is used.
	/// Restarting resets the 2.6 second hold.
	/// </summary>
	private void DoActivation(Image theImage)
	{
		theCanvasGroup.alpha =  1;
		iTween.PunchScale(theImage.gameObject, new Vector3(1.07f, 1.07f, 1.07f), 0.8f);
		theImage.gameObject.SetActive(true);
		StopCoroutine("FadeCanvas");
		StartCoroutine("FadeCanvas");
	}

	/// <summary>
	/// Keeps the markers fully visible for 2.6 seconds, then fades them over about one second of
	/// frames.
	/// </summary>
	IEnumerator FadeCanvas()
	{
		WaitForSeconds waiter = new WaitForSeconds(2.6f);
		yield return waiter;

		float t = 0;
		while(t < 1)
		{
			// Each frame lerps from the current alpha toward 0 with a growing t, so the fade
			// speeds up. The last step runs with t just under 1, which leaves alpha close to 0
			// before the markers are hidden.
			theCanvasGroup.alpha = Mathf.Lerp(theCanvasGroup.alpha, 0,t);
			yield return null;
			t+= Time.deltaTime;
		}
		DeactivateBoth();
	}
	/// <summary>
	/// Leaves the alpha as it is, and the next DoActivation sets it back to 1.
	/// </summary>
	private void DeactivateBoth()
	{
		rightMarker.gameObject.SetActive(false);
		leftMarker.gameObject.SetActive(false);
	}
}
