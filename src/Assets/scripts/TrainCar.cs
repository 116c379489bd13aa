/*
 * Sets up one subway car. GeneratePeople records the car's stand-point x positions and marks it as
 * the last train when no next position is set. It then randomly hides some passenger objects and
 * multiplies a per-person cash prize by the number left active.
 */
using System.Collections.Generic;
using UnityEngine;

public class TrainCar : MonoBehaviour {
    [HideInInspector]
    public int peopleCount;
    [HideInInspector]
    public float cashPrize;

    [HideInInspector]
    public int PositionXStandPoint;
    [HideInInspector]
    public int NextPositionXStandPoint;

    public GameObject[] peopleObjects;
    public bool isLastTrain;

    public GameObject startPositionObject;
    public GameObject nextPositionObject;

    public List<GameObject> activePeople = new List<GameObject>();

    public void GeneratePeople()
    {
        // Positions are truncated to int, so 3.7 becomes 3.
        PositionXStandPoint = (int)startPositionObject.transform.position.x;
        if (nextPositionObject)
        {
            NextPositionXStandPoint = (int)nextPositionObject.transform.position.x;
        }
        else
        {
            isLastTrain = true;
        }
        peopleCount = peopleObjects.Length;

        int rnd = 0;
        cashPrize = Random.Range(0.1f, 0.2f);

        // During either rush hour, the per-person prize range widens to 0.1–0.3 and 3 is added to
        // every roll, so fewer people are hidden.
        switch (TimeManager.theTimeManager.currentTimeState)
        {
            case TimeManager.TIME_STATES.AM_RUSHHOUR:
            case TimeManager.TIME_STATES.PM_RUSHHOUR:
                cashPrize = Random.Range(0.1f, 0.3f);
                rnd += 3;
                break;
        }

        activePeople.Clear();
        foreach (GameObject go in peopleObjects)
        {
            // A person is hidden when the roll plus the bonus is under 4. That is 4 in 10 outside
            // rush hour, and 1 in 10 during it, when only a roll of 0 hides.
            if (Random.Range(0, 10) + rnd < 4)
            {
                peopleCount--;
                go.SetActive(false);
            }
            else
            {
                activePeople.Add(go);
                go.SetActive(true);
            }
        }

        // For example, 6 active people at a per-person 0.15 give a prize of 0.9.
        cashPrize *= peopleCount;
    }
}
