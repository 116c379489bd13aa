/*
 * Keeps one background car driving right at a constant speed and, every five seconds, moves it
 * back behind Tramp once it has run far ahead or Tramp is near the park, with a new sprite,
 * distance and engine pitch. Start publishes the instance, picks a random sprite and starts the
 * looping wait coroutine, while Update only moves the car. SetCarVolume sets a delayed volume that
 * depends on whether the player is inside a building.
 */
using System;
using System.Collections;
using UnityEngine;

public class Car : MonoBehaviour
{
    private SpriteRenderer theRenderer;
    public Sprite[] theCarTypes;
    private AudioSource theAudio;
    /// <summary>
    /// Set in Start, so it points at whichever Car started last.
    /// </summary>
    public static Car instance;

    private void Start()
    {
        instance = this;
        theRenderer = base.GetComponent<SpriteRenderer>();
        theRenderer.sprite = theCarTypes[UnityEngine.Random.Range(0, theCarTypes.Length)];
        theAudio = base.GetComponentInChildren<AudioSource>();
        base.StartCoroutine("wait");
    }

    private void Update()
    {
        // Moves 17 world units per second along x, with y and z unchanged.
        base.transform.position = new Vector3(base.transform.position.x + (Time.deltaTime * 17f), base.transform.position.y, base.transform.position.z);
    }

    private IEnumerator wait()
    {
        yield return new WaitForSeconds(5f);
        // Recycles when the car is more than 80 units ahead of Tramp, or when Tramp is within 30
        // units of the park position.
        if ((base.transform.position.x > (Tramp.theTramp.transform.position.x + 80f)) || (Vector3.Distance(Tramp.theTramp.transform.position, Tramp.parkXPosition) < 30f))
        {
            theRenderer.sprite = theCarTypes[UnityEngine.Random.Range(0, theCarTypes.Length)];
            // Normally respawns 300 to 1500 units behind Tramp; rush hours use the closer 200 to
            // 600 range, so cars come by more often.
            float distance = UnityEngine.Random.Range(300, 1500);
            if ((TimeManager.theTimeManager.currentTimeState == TimeManager.TIME_STATES.AM_RUSHHOUR) || (TimeManager.theTimeManager.currentTimeState == TimeManager.TIME_STATES.PM_RUSHHOUR))
            {
                distance = UnityEngine.Random.Range(200, 600);
            }
            base.transform.position = new Vector3(Tramp.theTramp.transform.position.x - distance, base.transform.position.y, base.transform.position.z);
            theAudio.pitch = UnityEngine.Random.Range(0.9f, 1.1f);
        }
        // Restarting itself repeats the check every five seconds for the life of the object.
        base.StartCoroutine("wait");
    }

    public void SetCarVolume()
    {
        base.StartCoroutine("VolumeWait");
    }

    private IEnumerator VolumeWait()
    {
        // IsInBuilding is read only after the 0.7 s delay; indoors the volume is 0.1 of SFXVolume
        // and outdoors 0.8, so SFXVolume 0.5 gives 0.05 or 0.4.
        yield return new WaitForSeconds(0.7f);
        if (GameManager.theGameManager.IsInBuilding())
        {
            theAudio.volume = 0.1f * GameManager.SFXVolume;
        }
        else
        {
            theAudio.volume = 0.8f * GameManager.SFXVolume;
        }
    }
}
