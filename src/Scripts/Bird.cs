/*
 * Animates a background bird through a four-state loop: it waits in the air, flies down to a
 * random spot near the player, pecks for a while, then flies back up out of view and waits again.
 * switchState is the single entry point; it cancels both tween libraries' motion on the object and
 * starts the motion, animation and timer for the new state. Update only watches for arrival within
 * 0.3 units or for Dog.bark. The airWait and peckWait coroutines supply the timed transitions, and
 * touching the Tramp while pecking also sends the bird up.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
 
public class Bird : MonoBehaviour {

    public enum birdStates { STATE_IN_AIR, STATE_FLYING_DOWN, STATE_PECKING, STATE_FLYING_UP }
    public birdStates currentState = birdStates.STATE_IN_AIR;
    float waitAirTimeMax;
    float peckingTimeMax;
    Animator anim;
    Vector3 targetPosition;
    SpriteRenderer theRenderer;
    bool facingRight = true;
    AudioSource theAudio;

	// Use this for initialization
	void Start ()
    {
        anim = GetComponent<Animator>();
        theRenderer = GetComponent<SpriteRenderer>();
        theAudio = GetComponentInChildren<AudioSource>();

        // Integer Random.Range excludes the upper bound, so the air wait is 4 to 36 seconds and
        // pecking lasts 3 to 11. Both are rolled again after each air wait.
        waitAirTimeMax = Random.Range(4, 37);
        peckingTimeMax = Random.Range(3, 12);
        StartCoroutine("airWait");
        anim.SetInteger("state", 0);

        // The result is 3 or 4: scale 4 birds are white and scale 3 birds are grey.
        int random = Random.Range(3, 5);
        transform.localScale = new Vector3(random, random, 1);

        if (random >= 4)
        {
            theRenderer.color = Color.white;
        }
        else
        {
            theRenderer.color = Color.gray;
        }
	}

    void Update()
    {
        // FLYING_DOWN and FLYING_UP end on arrival. The default branch covers IN_AIR and PECKING,
        // where a bark scares the bird upward.
        switch(currentState)
        {
            case birdStates.STATE_FLYING_DOWN:
                if(Vector3.Distance(transform.position, targetPosition) < 0.3f)
                {
                    switchState(birdStates.STATE_PECKING);
                }
                break;
             case birdStates.STATE_FLYING_UP:
                if (Vector3.Distance(transform.position, targetPosition) < 0.3f)
                {
                    switchState(birdStates.STATE_IN_AIR);
                }
                break;
            default:
                if(Dog.bark)
                {
                    switchState(birdStates.STATE_FLYING_UP);
                }
                break;
        }
    }

    IEnumerator airWait()
    {
        yield return new WaitForSeconds(waitAirTimeMax);
        waitAirTimeMax = Random.Range(4, 37);
        peckingTimeMax = Random.Range(3, 12);

        // Later than hour 17, the bird waits a second, freshly rolled interval before landing.
        if (TimeManager.hours > 17f)
        {
            yield return new WaitForSeconds(waitAirTimeMax);
        }

        switchState(birdStates.STATE_FLYING_DOWN);
    }

    IEnumerator peckWait()
    {
        yield return new WaitForSeconds(peckingTimeMax);
        switchState(birdStates.STATE_FLYING_UP);
    }

    void switchState(birdStates theState)
    {
        currentState = theState;
        // Stopping both iTween and LeanTween keeps an earlier move from fighting the new one,
        // since descents use iTween and ascents use LeanTween.
        iTween.Stop(gameObject);
        LeanTween.cancel(gameObject);

        switch (theState)
        {
            case birdStates.STATE_IN_AIR:
                StartCoroutine("airWait");
                break;
            case birdStates.STATE_FLYING_DOWN:
                 // Build index 3 follows the ending scene's player character instead of the Tramp.
                 // The landing x is within 9 units either side of that character, and y is between
                 // -4 and -2.5.
                 if (SceneManager.GetActiveScene().buildIndex == 3)
                 {
                      targetPosition = new Vector3(Random.Range(EndingDirector.instance.playerCharacter.transform.position.x - 9f, EndingDirector.instance.playerCharacter.transform.position.x + 9f), Random.Range(-2.5f, -4f), 3.1f);
                 }
                 else
                 {
                      targetPosition = new Vector3(Random.Range(Tramp.theTramp.transform.position.x - 9f, Tramp.theTramp.transform.position.x + 9f), Random.Range(-2.5f, -4f), 3.1f);
                 }
                // Depth follows landing height: above -2.75 the bird goes to z 4, below -3.5 it
                // goes to z 2, and otherwise it keeps 3.1. For example, y -3.8 lands at z 2.
                if (targetPosition.y > -2.75f)
                    targetPosition = new Vector3(targetPosition.x, targetPosition.y, 4f);
                if (targetPosition.y < -3.5f)
                    targetPosition = new Vector3(targetPosition.x, targetPosition.y, 2f);

                iTween.MoveTo(gameObject, targetPosition, 2f);
                anim.SetInteger("state", 0);

                // The sprite flips only when the target is strictly left or right, so an equal x
                // keeps the current facing.
                if (targetPosition.x < transform.position.x)
                {
                    if (facingRight)
                    {
                        theRenderer.flipX = true;
                        facingRight = false;
                    }
                }
                else if (targetPosition.x > transform.position.x)
                {
                    if (!facingRight)
                    {
                        theRenderer.flipX = false;
                        facingRight = true;
                    }
                }
                break;
            case birdStates.STATE_PECKING:
                StartCoroutine("peckWait");
                anim.SetInteger("state", 1);
                break;
            case birdStates.STATE_FLYING_UP:
                // Values run from 1 to 9. 1 to 4 send the bird 8 to 14 units to the right and 5 to
                // 9 send it to the left, always at height 9.
                int targetRand = Random.Range(1, 10);
                if (SceneManager.GetActiveScene().buildIndex == 3)
                {
                    if (targetRand < 5)
                    {
                        targetPosition = new Vector3(Random.Range(EndingDirector.instance.playerCharacter.transform.position.x + 8f, EndingDirector.instance.playerCharacter.transform.position.x + 14f), 9f, 3f);
                    }
                    else
                    {
                        targetPosition = new Vector3(Random.Range(EndingDirector.instance.playerCharacter.transform.position.x + -8f, EndingDirector.instance.playerCharacter.transform.position.x - 14f), 9f, 3f);
                    }
                }
                else
                {
                    if (targetRand < 5)
                    {
                        targetPosition = new Vector3(Random.Range(Tramp.theTramp.transform.position.x + 8f, Tramp.theTramp.transform.position.x + 14f), 9f, 3f);
                    }
                    else
                    {
                        targetPosition = new Vector3(Random.Range(Tramp.theTramp.transform.position.x + -8f, Tramp.theTramp.transform.position.x - 14f), 9f, 3f);
                    }
                }
                // The wing sound plays only when a GameManager exists and the player is outside
                // buildings, with a random pitch of 0.9 to 1.2 scaled by the global SFX volume.
                if (GameManager.theGameManager && !GameManager.theGameManager.IsInBuilding())
                {
                    theAudio.pitch = Random.Range(0.9f, 1.2f);
                    theAudio.PlayOneShot(theAudio.clip, theAudio.volume * GameManager.SFXVolume);
                }
                LeanTween.move(gameObject, targetPosition, 2.2f);
                anim.SetInteger("state", 0);

                if (targetPosition.x < transform.position.x)
                {
                    if (facingRight)
                    {
                        theRenderer.flipX = true;
                        facingRight = false;
                    }
                }
                else if (targetPosition.x > transform.position.x)
                {
                    if (!facingRight)
                    {
                        theRenderer.flipX = false;
                        facingRight = true;
                    }
                }

                break;
        }
    }

    /// <summary>
    /// A Tramp entering this trigger makes a pecking bird take off, while birds in other states
    /// ignore it.
    /// </summary>
    private void OnTriggerEnter(Collider c)
    {
       if (c.GetComponent<Tramp>())
        {
            if(currentState == birdStates.STATE_PECKING)
            {
                switchState(birdStates.STATE_FLYING_UP);
            }
        }
    }
}
