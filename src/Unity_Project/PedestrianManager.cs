/*
 * Keeps pooled pedestrians on screen and now and then adds a dog, a rat or a policeman, all driven
 * by one coroutine that runs every 1.25 seconds. Start gathers the Person components from the
 * winter pool and the normal pool. Each tick sets a cap on pedestrians from the time of day. If
 * the static count is below the cap, it activates one idle pooled person from the pool for the
 * season. It then rolls separately for the dog, the rat and the police, and restarts itself.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class PedestrianManager : MonoBehaviour
{
	
	public GameObject person1;
	public GameObject person2;
	public GameObject person3;
	public GameObject person4;
	public GameObject person5;
	public GameObject person6;
	public GameObject person7;
	public GameObject person8;
	public GameObject rat;
	public GameObject child;
	public GameObject police;
	public GameObject dog;

	private GameObject actualPoliceman;
	public Person theCurrentPoliceman;

	public List<GameObject> personPool = new List<GameObject>();
	public List<GameObject> personWinterPool = new List<GameObject>();
	public List<Person> allPeopleInPools = new List<Person> ();

	public static int currentPolice;
	/// <summary>
	/// Static and shared. This class resets it in Start and raises it by one for each spawn.
	/// </summary>
	public static int currentPeople = 0;
	public static bool dogExists;

	/// <summary>
	/// Keeps its last value when the time state matches no case below.
	/// </summary>
	private int maxpeople = 1;

    public static PedestrianManager thePedestrianManager;

    private GameObject currentRat;
	// Use this for initialization
	void Start ()
	{
		thePedestrianManager = this;
		StartCoroutine("wait");
		currentPeople = 0;
		allPeopleInPools.Clear ();
		for(int y = 0; y < personWinterPool.Count; y ++)
		{
			allPeopleInPools.Add(personWinterPool[y].GetComponent<Person>());
		}
		for(int y = 0; y < personPool.Count; y ++)
		{
			allPeopleInPools.Add(personPool[y].GetComponent<Person>());
		}
	}
	
	private IEnumerator wait()
	{
		yield return new WaitForSeconds(1.25f);
		switch(TimeManager.theTimeManager.currentTimeState)
		{
			case TimeManager.TIME_STATES.DAWN:
			maxpeople = 2;
			break;
			
			case TimeManager.TIME_STATES.AM_RUSHHOUR:
			maxpeople = 5;
			break;
			
			case TimeManager.TIME_STATES.MIDDAY:
			maxpeople = 4;
			break;
			
			case TimeManager.TIME_STATES.PM_RUSHHOUR:
			maxpeople = 5;
			break;
			
			case TimeManager.TIME_STATES.EVENING:
			maxpeople = 4;
			break;
			
			case TimeManager.TIME_STATES.NIGHT:
			maxpeople = 2;
			break;
		}
		
		// At most one spawn per tick, so filling a cap of 5 from zero takes at least five ticks,
		// about 6.25 seconds.
		if(currentPeople < maxpeople)
		{
			currentPeople ++;
			SpawnPedestrian ();
		}
		// A 3 in 600 chance per tick, about 0.5 percent. It applies only while no dog exists and
		// hasDog is 0.
		if(Random.Range (0, 600) < 3)
		{
			if(!dogExists)
			{
				if(GameManager.theGameManager.hasDog == 0)
				{
					Instantiate(dog);
					dogExists = true;
				}
			}
		}

		// A 7 percent chance per tick, only when hours is above 18 or below 9.
		if(Random.Range(0, 100) < 7)
		{
			if(TimeManager.hours > 18 || TimeManager.hours < 9)
			{
				SpawnRat ();
			}
		}

		// For example, a crime level of 30 adds 2, and police funding above level 1 adds 4 more.
		// The check becomes Range(0, 175) < 10, which is 10 of 175 values, about 5.7 percent. The
		// base chance is 4 of 175, about 2.3 percent.
		float extraPoliceChance = Tramp.theTramp.crimeLevel / 15f;

		if(GovEvent.instance.GetEventLevel(GovEvent.TYPE.POLICE_FUNDING) > 1)
		{
			extraPoliceChance += 4;
		}
		if(Random.Range(0, 175) < 4 + extraPoliceChance)
		{
			if(currentPolice == 0)
			{
				// The policeman is instantiated once and reactivated on later spawns.
				if(!theCurrentPoliceman)
				{
					theCurrentPoliceman = (Instantiate(police) as GameObject).GetComponent<Person>();
				}
				else
				{
					theCurrentPoliceman.gameObject.SetActive(true);
				}
			}
		}
		
		// Restarting the coroutine from inside itself makes the repeating tick.
		StartCoroutine("wait");
	}
	
	private void SpawnPedestrian ()
	{
		if(GameManager.theGameManager.isWinter)
		{
			// Probes from a random slot and moves forward past active entries, wrapping to 0 at
			// the end. For example, with 4 entries and a start at 3, an active entry sends the
			// search to slot 0.
			int startSpot = Random.Range (0, personWinterPool.Count);
			bool checkingAvailable = true;
			while(checkingAvailable)
			{
				if(!personWinterPool[startSpot].activeInHierarchy)
				{
					checkingAvailable = false;
					personWinterPool[startSpot].SetActive(true);
				}
				else
				{
					startSpot ++;
				}
				if(startSpot >= personWinterPool.Count)
				{
					startSpot = 0;
				}
			}
		}
		else
		{
			int startSpot = Random.Range (0, personPool.Count);
			bool checkingAvailable = true;
			while(checkingAvailable)
			{
				if(!personPool[startSpot].activeInHierarchy)
				{
					checkingAvailable = false;
					personPool[startSpot].SetActive(true);
				}
				else
				{
					startSpot ++;
				}
				if(startSpot >= personPool.Count)
				{
					startSpot = 0;
				}
			}
		}
	}

	public void DespawnPedestrian ()
	{
	}

	private void SpawnRat()
	{
        // A single rat is kept and reactivated rather than creating another one.
        if (!currentRat)
        {
            currentRat = (Instantiate(rat) as GameObject);
        }
        else
        {
            if (!currentRat.activeInHierarchy)
            {
                currentRat.SetActive(true);
            }
        }
	}
}
