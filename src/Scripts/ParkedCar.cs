/*
 * Represents a car on the street that the player can search. Each enable picks a random sprite,
 * loot type and lock state. A click starts Wait, which polls every 0.2 s until the player is
 * within 2 units horizontally. The car then registers itself with ParkedCarMenu and either shows
 * the prompt or, for a fast break-in, resolves witnesses and police immediately. SetUsed marks the
 * car searched so that later clicks do nothing.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ParkedCar : MonoBehaviour
{
	public enum PARKED_CAR_ITEMS {CASH, RADIO, FOOD}

	// Private
	private bool alreadySearched = false;


	// Public
	public  bool unlocked;
	public Interactable theInteractable;
	public SpriteRenderer theRenderer;
	public Sprite[] carSprites;
	public PARKED_CAR_ITEMS currentItem;

	// ===================== MONO =====================

	void Start()
	{
		theInteractable = GetComponent<Interactable> ();
	}

	IEnumerator Wait ()
	{
		// Wait till near
		yield return new WaitForSeconds (0.2f);
		// Together with the inner check, this requires -2 < dx < 2.
		if (transform.position.x - Tramp.theTramp.transform.position.x < 2)
		{
			if (transform.position.x - Tramp.theTramp.transform.position.x > -2)
			{
                ParkedCarMenu.instance.currentParkedCar = this;

                if (Tramp.theTramp.isBreakingInFast)
                {
                    Tramp.theTramp.isBreakingInFast = false;
                    // Each nearby active pedestrian notices and adds 3 crime, so two witnesses add
                    // 6.
                    for (int i = 0; i < PedestrianManager.thePedestrianManager.allPeopleInPools.Count; i++)
                    {

                        if (PedestrianManager.thePedestrianManager.allPeopleInPools[i].isActiveAndEnabled && PedestrianManager.thePedestrianManager.allPeopleInPools[i].IsNearTramp())
                        {
                            PedestrianManager.thePedestrianManager.allPeopleInPools[i].NoticeCrime();
                            Tramp.theTramp.changeCrime(3.0f);
                        }
                    }

                    // If police are near, the player is frozen and chased. Otherwise the car is
                    // marked used and the reward shows at once.
                    if (Tramp.theTramp.isPoliceNear)
                    {
                        Tramp.theTramp.canMove = false;
                        PedestrianManager.thePedestrianManager.theCurrentPoliceman.isChasingForBreakingIn = true;
                        PedestrianManager.thePedestrianManager.theCurrentPoliceman.DoChase();
                    }
                    else
                    {
                        SetUsed();
                        Popup.thePopup.ShowPopup(Popup.POPUP_TYPES.PARKED_CAR_REWARD, string.Empty,null);
                    }
                    yield break;
                }
                Popup.thePopup.ShowPopup(Popup.POPUP_TYPES.PARKED_CAR_PROMPT, string.Empty, null);
			}
			else
			{
				// Restarts itself, so polling continues until the player comes within range.
				StartCoroutine ("Wait");
			}
		}
		else
		{
			StartCoroutine ("Wait");
		}
	}

	void OnEnable ()
	{
		GenerateItems ();
		// The integer Range excludes its upper bound, so any sprite index can be chosen.
		theRenderer.sprite =  carSprites [ UnityEngine.Random.Range (0, carSprites.Length)];
	}

	public void GenerateItems ()
	{
		alreadySearched = false;
		theInteractable.used = false;
		// A roll of 0 to 1 gives cash (20%), 2 to 4 gives food (30%) and 5 to 9 gives radio (50%).
		int index = UnityEngine.Random.Range (0, 10);
		if (index < 2)
		{
			currentItem = PARKED_CAR_ITEMS.CASH;
		}
		else if (index < 5)
		{
			currentItem = PARKED_CAR_ITEMS.FOOD;
		}
		else
		{
			currentItem = PARKED_CAR_ITEMS.RADIO;
		}

		// Locked?
		if (UnityEngine.Random.Range (0, 100) < 15)
		{
			unlocked = true;
		}
		else
		{
			unlocked = false;
		}

	}



	public void OnMouseDown ()
	{
		// Ignores searched cars, and ignores clicks while the player can't move or is inside a
		// building.
		if (!alreadySearched && Tramp.theTramp.canMove && !GameManager.theGameManager.IsInBuilding ())
		{
            MusicManager.theMusicManager.BigClick();

            // Stops any pending poll so that repeated clicks don't stack waits.
            StopCoroutine ("Wait");
			StartCoroutine ("Wait");
		}
	}


	public void SetUsed ()
	{
		alreadySearched = true;
		theInteractable.used = true;
	}
}
