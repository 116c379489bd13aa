/*
 * Runs the bus menu and the bus trip that moves the player between buildings. A BusStop click
 * calls DoFade, which opens the menu. A GoTo button calls StartBus, and the DoBus coroutine then
 * charges the fare, hides the menu and drives the bus sprite in. It hides the player as if
 * boarding, teleports the player to the target building and drives the bus out. Init must supply
 * the building list before any trip, because GetTargetBuildingPosition searches it. The busMoving
 * flag is set for the whole trip, and BusStop reads it to ignore clicks.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class BusManager : MonoBehaviour {

	public enum destinations {SHELTER, PARK, SHOP, JOB, REAL_ESTATE, LIBRARY, RECYCLING, NEW_AREA, TOILET, RES_SHELTER, BANK, LAUNDRETTE, BAR, CLINIC, SUBWAY, POLICE};

	/// <summary>
	/// Set in Start, and BusStop reaches this component through it.
	/// </summary>
	public static BusManager instance = null;

	Building[] theBuildings;
	public GameObject theBus;
	public GameObject resShelterButton;
	CanvasGroup theGroup;
	public Text costText;
	public Text titleText;
	public bool busMoving = false;
	/// <summary>
	/// Static, so other scripts can test whether the menu is open; DoFade sets it and Hide clears
	/// it.
	/// </summary>
	public static bool isShowing = false;

	public GameObject barButtonObject;
	public GameObject clinicButtonObject;
	public GameObject subwayButtonObject;

	AudioSource busAudio;
	float origVolume;

	void Start() {
		instance = this;
		theGroup = transform.parent.GetComponent<CanvasGroup>();

		// The bar, clinic and subway buttons are shown only for buildings that ProgressionManager
		// reports as unlocked. The check runs once, at Start.
		barButtonObject.SetActive(ProgressionManager.instance.IsBuildingUnlocked(Building.buildingTypes.BAR));

		clinicButtonObject.SetActive(ProgressionManager.instance.IsBuildingUnlocked(Building.buildingTypes.CLINIC));

		subwayButtonObject.SetActive(ProgressionManager.instance.IsBuildingUnlocked(Building.buildingTypes.SUBWAY));

		busAudio = theBus.GetComponentInChildren<AudioSource>();
		// The inspector volume is kept so the engine sound can be tweened back up to it, scaled by
		// the SFX setting, on each trip.
		origVolume = busAudio.volume;
	}

	/// <summary>
	/// Must run before any trip. The bus sprite stays hidden until a trip starts.
	/// </summary>
	public void Init(Building[] someBuildings) {
		theBuildings = someBuildings;
		
		theBus.GetComponent<SpriteRenderer>().enabled = false;
	}
	
	public void StartBus(destinations theDestination) {
		MusicManager.theMusicManager.Click();
		
		// Volume starts at zero so the tween in DoBus fades the engine sound in.
		busAudio.volume = 0f;

		busMoving = true;
		// Stops any trip already running, so two DoBus coroutines never move the bus at once.
		StopAllCoroutines();
		StartCoroutine(DoBus(theDestination));
	}
	
	IEnumerator DoBus(destinations theDestination) {
		iTween.AudioTo(busAudio.gameObject, origVolume*GameManager.SFXVolume, 1f, 0.25f);

		// The £1 fare is charged only when the player has no bus pass; holding a pass makes the
		// trip free.
		if(InventoryManager.instance.GetItemCount(ITEM_TYPES.BUSPASS) == 0) {
			MusicManager.theMusicManager.MoneySound(false);
			Tramp.theTramp.giveCash(-1f);
		}
		
		Hide();
		
		theBus.GetComponent<SpriteRenderer>().enabled = true;

		Tramp.theTramp.canMove = false;
		Vector3 targetPosition = GetTargetBuildingPosition(theDestination);
		
		// The bus is placed 15 units left of the player at its own height and depth, then driven
		// to the player's x over 4 s. The 4.6 s wait gives it time to arrive.
		Vector3 thePosition = Tramp.theTramp.transform.position;
		thePosition.y = theBus.transform.position.y;
		thePosition.z = theBus.transform.position.z;
		thePosition.x -= 15f;
		theBus.transform.position = thePosition;
		thePosition.x += 15f;
		//Do Move
		iTween.MoveTo(theBus, thePosition, 4f);
		
		yield return new WaitForSeconds(4.6f);

		// A NEW_AREA trip hands over to MoveCity and ends the coroutine here, so the rest of the
		// trip never runs.
		if(GameManager.theGameManager && theDestination == destinations.NEW_AREA) {
			GameManager.theGameManager.MoveCity(true);
			yield break;
		}

		//Hide
		Tramp.theTramp.theRenderer.enabled = false;

		if(GameManager.theGameManager.hasDog == 1) {
			Dog.theDog.GetComponent<SpriteRenderer>().enabled = false;
		}
		
		// With the player hidden, the bus creeps 14 units on over 18.8 s while the screen fades.
		// Only about 2.5 s of that move runs before it is stopped.
		thePosition.x += 14f;
		iTween.Stop(theBus);
		iTween.MoveTo(theBus, thePosition, 18.8f);
		StartText.instance.BusFade();

		yield return new WaitForSeconds(2.5f);
		
		iTween.Stop(theBus);
		thePosition = targetPosition;
		// The player is moved to the target only on x, keeping their own y and z. The bus is set
		// 20 units left of the target, so it arrives from off to the side.
		Tramp.theTramp.transform.position = new Vector3(targetPosition.x, Tramp.theTramp.transform.position.y, Tramp.theTramp.transform.position.z);
		thePosition.x -= 20f;
		theBus.transform.position = new Vector3(thePosition.x, theBus.transform.position.y, theBus.transform.position.z);
		Dog.theDog.transform.position = new Vector3(Tramp.theTramp.transform.position.x, Dog.theDog.transform.position.y, Dog.theDog.transform.position.z);
		
		Tramp.theTramp.canMove = true;
		
		yield return new WaitForSeconds(0.1f);
		
		Tramp.theTramp.canMove = false;
		
		// The bus drives to the target's x over 3.3 s, and the 4.4 s wait lets it stop before the
		// player reappears.
		thePosition.x = targetPosition.x;
		thePosition.y = theBus.transform.position.y;
		thePosition.z = theBus.transform.position.z;
		iTween.MoveTo(theBus, thePosition, 3.3f);
		
		yield return new WaitForSeconds(4.4f);
		
		// After dropping the player off, the bus leaves 30 units to the right over 6.3 s.
		thePosition.x += 30f;
		Tramp.theTramp.theRenderer.enabled = true;

		if(GameManager.theGameManager.hasDog == 1) {
			Dog.theDog.GetComponent<SpriteRenderer>().enabled = true;
		}

		iTween.MoveTo(theBus, thePosition, 6.3f);
		
		yield return new WaitForSeconds(1f);

		Tramp.theTramp.canMove = true;
		// The move target is reset to where the player now stands, so the player does not walk off
		// toward a point clicked before the trip.
		Tramp.theTramp.moveTarget = Tramp.theTramp.transform.position;
		busMoving = false;

		yield return new WaitForSeconds(2f);
		iTween.Stop(theBus);
		// Once the bus is out of view, it is parked at x 9999 and its sprite hidden until the next
		// trip.
		theBus.transform.position = new Vector3(9999f, theBus.transform.position.y, theBus.transform.position.z);
		theBus.GetComponent<SpriteRenderer>().enabled = false;
	}
	
	/// <summary>
	/// Each Building holds parallel arrays, theTypes and theBuildings. Every match overwrites the
	/// result, so the last match across all buildings wins. If two Buildings both list SHOP, the
	/// later one's position is returned. Vector3.zero means no match was found.
	/// </summary>
	public Vector3 GetTargetBuildingPosition(destinations theDestination) {
		
		Vector3 buildingPosition = Vector3.zero;
		
		foreach(Building theBuilding in theBuildings) {
			switch(theDestination) {
			case destinations.JOB:
				for(int i=0; i<theBuilding.theTypes.Length; i++) {
					if(theBuilding.theTypes[i] == Building.buildingTypes.JOB) {
						buildingPosition = theBuilding.theBuildings[i].transform.position;
					}
				}
				break;
			case destinations.POLICE:
				for(int i=0; i<theBuilding.theTypes.Length; i++) {
					if(theBuilding.theTypes[i] == Building.buildingTypes.POLICE) {
						buildingPosition = theBuilding.theBuildings[i].transform.position;
					}
				}
				break;
			case destinations.BAR:
				for(int i=0; i<theBuilding.theTypes.Length; i++) {
					if(theBuilding.theTypes[i] == Building.buildingTypes.BAR) {
						buildingPosition = theBuilding.theBuildings[i].transform.position;
					}
				}
				break;
			case destinations.CLINIC:
				for(int i=0; i<theBuilding.theTypes.Length; i++) {
					if(theBuilding.theTypes[i] == Building.buildingTypes.CLINIC) {
						buildingPosition = theBuilding.theBuildings[i].transform.position;
					}
				}
				break;
			case destinations.SUBWAY:
				for(int i=0; i<theBuilding.theTypes.Length; i++) {
					if(theBuilding.theTypes[i] == Building.buildingTypes.SUBWAY) {
						buildingPosition = theBuilding.theBuildings[i].transform.position;
					}
				}
				break;
			case destinations.BANK:
				for(int i=0; i<theBuilding.theTypes.Length; i++) {
					if(theBuilding.theTypes[i] == Building.buildingTypes.BANK) {
						buildingPosition = theBuilding.theBuildings[i].transform.position;
					}
				}
				break;
			case destinations.LAUNDRETTE:
				for(int i=0; i<theBuilding.theTypes.Length; i++) {
					if(theBuilding.theTypes[i] == Building.buildingTypes.LAUNDRETTE) {
						buildingPosition = theBuilding.theBuildings[i].transform.position;
					}
				}
				break;
			case destinations.RES_SHELTER:
				// This returns on the first loop pass, so with an empty building list the shelter
				// position is never read and zero is returned.
				return GameManager.theGameManager.residentialShelter.transform.position;
			case destinations.PARK:
				for(int i=0; i<theBuilding.theTypes.Length; i++) {
					if(theBuilding.theTypes[i] == Building.buildingTypes.PARK) {
						buildingPosition = theBuilding.theBuildings[i].transform.position;
					}
				}
				break;
			case destinations.TOILET:
				for(int i=0; i<theBuilding.theTypes.Length; i++) {
					if(theBuilding.theTypes[i] == Building.buildingTypes.TOILET) {
						buildingPosition = theBuilding.theBuildings[i].transform.position;
					}
				}
				break;
			case destinations.REAL_ESTATE:
				for(int i=0; i<theBuilding.theTypes.Length; i++) {
					if(theBuilding.theTypes[i] == Building.buildingTypes.HOUSE) {
						buildingPosition = theBuilding.theBuildings[i].transform.position;
					}
				}
				break;
			case destinations.LIBRARY:
				for(int i=0; i<theBuilding.theTypes.Length; i++) {
					if(theBuilding.theTypes[i] == Building.buildingTypes.LIBRARY) {
						buildingPosition = theBuilding.theBuildings[i].transform.position;
					}
				}
				break;
			case destinations.SHELTER:
				for(int i=0; i<theBuilding.theTypes.Length; i++) {
					if(theBuilding.theTypes[i] == Building.buildingTypes.SHELTER) {
						buildingPosition = theBuilding.theBuildings[i].transform.position;
					}
				}
				break;
			case destinations.SHOP:
				for(int i=0; i<theBuilding.theTypes.Length; i++) {
					if(theBuilding.theTypes[i] == Building.buildingTypes.SHOP) {
						buildingPosition = theBuilding.theBuildings[i].transform.position;
					}
				}
				break;
			case destinations.RECYCLING:
				for(int i=0; i<theBuilding.theTypes.Length; i++) {
					if(theBuilding.theTypes[i] == Building.buildingTypes.TRASH) {
						buildingPosition = theBuilding.theBuildings[i].transform.position;
					}
				}
				break;
			}
		}
		
		// A building placed exactly at the origin would also count as not found here.
		if(buildingPosition == Vector3.zero && theDestination != destinations.NEW_AREA) {
			Debug.Log("NO BUILDING OF THIS TYPE EXISTS!");
		}
		
		return buildingPosition;
	}
	
	public void GoToShelter() {

		// Each GoTo button does nothing while a popup is open.
		if(Popup.isShowing) {
			return;
		}

		StartBus(destinations.SHELTER);
	}

	public void GoToSubway() {

		if(Popup.isShowing) {
			return;
		}

		StartBus(destinations.SUBWAY);
	}

	public void GoToBar() {

		if(Popup.isShowing) {
			return;
		}

		StartBus(destinations.BAR);
	}

	public void GoToClinic() {

		if(Popup.isShowing) {
			return;
		}

		StartBus(destinations.CLINIC);
	}

	public void GoToLaundrette() {

		if(Popup.isShowing) {
			return;
		}

		StartBus(destinations.LAUNDRETTE);
	}

	public void GoToJob() {

		if(Popup.isShowing) {
			return;
		}

		StartBus(destinations.JOB);
	}

	public void GoToBank() {

		if(Popup.isShowing) {
			return;
		}

		StartBus(destinations.BANK);
	}

	public void GoToToilet() {

		if(Popup.isShowing) {
			return;
		}

		StartBus(destinations.TOILET);
	}

	public void GoToPark() {

		if(Popup.isShowing) {
			return;
		}

		StartBus(destinations.PARK);
	}

	public void GoToRealEstate() {

		if(Popup.isShowing) {
			return;
		}

		StartBus(destinations.REAL_ESTATE);
	}

	public void GoToRecycling() {

		if(Popup.isShowing) {
			return;
		}

		StartBus(destinations.LIBRARY);
	}

	public void GoToShop() {

		if(Popup.isShowing) {
			return;
		}

		StartBus(destinations.SHOP);
	}

	public void GoToRecyclingCentre() {

		if(Popup.isShowing) {
			return;
		}

		StartBus(destinations.RECYCLING);
	}

	public void GotToNewArea() {

		if(Popup.isShowing) {
			return;
		}

		// A new-area trip first asks for confirmation through a popup instead of starting the bus
		// directly.
		Popup.thePopup.ShowPopup(Popup.POPUP_TYPES.BUS_NEW_AREA, string.Empty, null, PERK_TYPES.BEGGING, 0f);
	}

	public void GoToResShelter() {

		if(Popup.isShowing) {
			return;
		}

		StartBus(destinations.RES_SHELTER);
	}

	/// <summary>
	/// Closing the menu also gives movement back to the player; BusStop takes it away before the
	/// menu opens.
	/// </summary>
	public void Hide() {
		MusicManager.theMusicManager.Click();
		theGroup.blocksRaycasts = false;
		theGroup.interactable = false;
		theGroup.alpha = 0f;
		Tramp.theTramp.canMove = true;
		isShowing = false;
	}

	public void DoFade() {
		// The residential-shelter button is shown only when a shelter exists and the player has
		// residency.
		if(GameManager.theGameManager.residentialShelter == null || GameManager.theGameManager.hasResidency == false) {
			resShelterButton.SetActive(false);
		} else {
			resShelterButton.SetActive(true);
		}
		
		// Starting by name lets StopCoroutine by name cancel a fade already running before the new
		// one begins.
		StopCoroutine("FadeMenu");
		StartCoroutine("FadeMenu");
		isShowing = true;

		iTween.PunchScale(gameObject, new Vector3(0.8f, 0.8f, 0.8f), 0.8f);
	}

	/// <summary>
	/// The menu stays non-interactive while it fades. The title shows the £1 price only without a
	/// bus pass.
	/// </summary>
	IEnumerator FadeMenu() {
		theGroup.blocksRaycasts = theGroup.interactable = false;
		
		if(InventoryManager.instance.GetItemCount(ITEM_TYPES.BUSPASS) > 0) {
			titleText.text = "BUS SERVICE";
		} else {
			titleText.text = "BUS SERVICE - £1";
		}
		
		theGroup.alpha = 0.02f;
		float t = 0f;
		// t grows by 5 per second, so the fade lasts about 0.2 s. It breaks at t > 0.97, and the
		// alpha then snaps to exactly 1 before input is enabled.
		while(t < 1f) {
			theGroup.alpha = Mathf.Lerp(0f, 1f, t);

			if(t > 0.97f) {
				break;
			}

			yield return 0;
			t += Time.deltaTime*5f;
		}
		
		theGroup.alpha = 1f;
		theGroup.blocksRaycasts = theGroup.interactable = true;
	}
}
