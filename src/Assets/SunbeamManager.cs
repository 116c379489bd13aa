/*
 * Keeps the sunbeam count near a limit that follows the hour. While the count is below the limit,
 * it spawns at most one beam every 0.02 s at a random x within 24 units of the main camera. Beams
 * raise and lower the count themselves.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class SunbeamManager : MonoBehaviour
{
	public GameObject sunbeam;
	public int sunbeamCount;
	public float sunbeamLimit = 25;
	public int levelMinWidth;
	public int levelMaxWidth;
	public static SunbeamManager theSunbeamManager;
	bool shouldUpdate = true;

	void Awake ()
	{
		levelMinWidth -= 10;
		theSunbeamManager = this;
		// The inspector limit is scaled once, so the default 25 becomes 15.
		sunbeamLimit *= 0.6f;
	}

	void Update ()
	{
		if (Time.timeSinceLevelLoad < 0.2f) {
			return;
		}
		if (sunbeamCount < sunbeamLimit && shouldUpdate) {
			addSunbeam ();
		}
		if (Application.loadedLevel != 3 && Application.loadedLevel != 0) {
			// Outside levels 0 and 3 the limit follows the hour and peaks at 42 at hour 13.
			// Outside hours 7–20 it is 0, so no beams spawn, and existing beams remove themselves
			// as they fade.
			switch ((int)TimeManager.hours) {
			case 7:
				sunbeamLimit = 16;
				break;
			case 8:
				sunbeamLimit = 24;
				break;
			case 9:
				sunbeamLimit = 28;
				break;
			case 10:
				sunbeamLimit = 32;
				break;
			case 11:
				sunbeamLimit = 36;
				break;
			case 12:
				sunbeamLimit = 40;
				break;
			case 13:
				sunbeamLimit = 42;
				break;
			case 14:
				sunbeamLimit = 38;
				break;
			case 15:
				sunbeamLimit = 32;
				break;
			case 16:
				sunbeamLimit = 32;
				break;
			case 17:
				sunbeamLimit = 24;
				break;
			case 18:
				sunbeamLimit = 22;
				break;
			case 19:
				sunbeamLimit = 22;
				break;
			case 20:
				sunbeamLimit = 22;
				break;

			default:
				sunbeamLimit = 0;
				break;
			}
		}
	}

	void addSunbeam ()
	{
		// Clearing the flag blocks spawning until waitUpdate sets it again 0.02 s later.
		shouldUpdate = false;
		StartCoroutine ("waitUpdate");
		float spawnPoint;

		spawnPoint = Random.Range (Camera.main.transform.position.x - 24, Camera.main.transform.position.x + 24);
		GameObject ms = Instantiate (sunbeam, new Vector3 (spawnPoint, 0, -2), Quaternion.Euler (0, 0, 22)) as GameObject;
	}

	IEnumerator waitUpdate ()
	{
		yield return new WaitForSeconds (0.02f);
		shouldUpdate = true;
	}
}
