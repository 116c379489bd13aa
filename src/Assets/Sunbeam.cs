/*
 * Moves a faint light-beam sprite rightward every unpaused frame. In scene 0 it wraps from x 29
 * back to -29 at a fixed low alpha. In other scenes it registers with SunbeamManager and loops
 * fadeColour, which fades it in and out by hour and rain and moves it back near the tramp when it
 * drifts too far. The beam destroys itself when over the manager's limit or when the manager is
 * inactive.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Sunbeam : MonoBehaviour
{
	float alphaMax;
	bool AlphaNegative = true;
	public float speed = 1.0f;
	private float waitTime;
	SpriteRenderer theRenderer;
	static SunbeamManager sManager;
	Rigidbody2D theRigidbody;
	public Color nightColour;
	// Use this for initialization
	void Start ()
	{
		theRenderer = GetComponent<SpriteRenderer> ();
		if (UnityEngine.SceneManagement.SceneManager.GetActiveScene ().buildIndex != 0) {
			sManager = SunbeamManager.theSunbeamManager;
			// Decremented only on the limit-check path in fadeColour.
			sManager.sunbeamCount++;
			if (TimeManager.hours > 15) {
				theRenderer.color = nightColour;
			} else if (Application.loadedLevel != 3) {
				theRenderer.color = Color.clear;
			}
		}
		// Peak alpha is 0.02–0.035; the pause between fades is a whole 5–14 s.
		alphaMax = Random.Range (0.02f, 0.035f);
		waitTime = Random.Range (5, 15);
		if (UnityEngine.SceneManagement.SceneManager.GetActiveScene ().buildIndex != 0) {
			StartCoroutine ("fadeColour");
			speed = 0.25f;
		} else {
			speed = 1.2f;
			// With the most opaque peak of 0.035, the fixed alpha is 0.005.
			theRenderer.color = new Color (theRenderer.color.r, theRenderer.color.g, theRenderer.color.b, alphaMax / 7.0f);
		}
	}

	void Update ()
	{
		if (PauseMenu.isShowing) {
			return;
		}
		transform.position = new Vector3 (transform.position.x + (speed * Time.deltaTime), transform.position.y, transform.position.z);
		if (UnityEngine.SceneManagement.SceneManager.GetActiveScene ().buildIndex == 0) {
			if (transform.position.x > 29) {
				transform.position = new Vector3 (-29, transform.position.y, transform.position.z);
			}
		}
	}

	IEnumerator fadeColour ()
	{
		yield return new WaitForSeconds (1.0f);
		Color curColor = theRenderer.color;
		while (true) {
			Color aValue;
			// AlphaNegative true means this pass fades in. The tint is warm for hours strictly
			// between 6 and 16 and nightColour otherwise, and rain forces a fade out.
			if (AlphaNegative && TimeManager.hours > 6 && TimeManager.hours < 16 && !TimeManager.isRaining) {
				aValue = new Color (1, 1, 0.8f, alphaMax);
			} else if (AlphaNegative && !TimeManager.isRaining) {
				aValue = new Color (nightColour.r, nightColour.g, nightColour.b, alphaMax);
			} else {
				aValue = new Color (1, 1, 0.8f, 0);
			}
			float t = 0.0f;
			while (t < 1.0f) {
				// Lerping from the current colour each frame eases the change; t reaches 1 after
				// about 12 s.
				curColor = Color.Lerp (theRenderer.color, aValue, t);
				theRenderer.color = curColor;
				if (Tramp.theTramp) {
					// Beyond 24 units from the tramp, the colour resets and the beam jumps within
					// 14 units of the tramp, offset 10 toward the facing side; at x 100 facing
					// right this gives 96–124. AlphaNegative is set false so the flip below makes
					// the next pass a fade-in.
					if (transform.position.x > Tramp.theTramp.transform.position.x + 24 || transform.position.x < Tramp.theTramp.transform.position.x - 24) {
						theRenderer.color = new Color (1, 1, 0.8f, 0);
						if (TimeManager.hours > 16) {
							theRenderer.color = nightColour;
						}
						int directionPlacement = -10;
						if (Tramp.theTramp.facingRight) {
							directionPlacement = 10;
						}
						transform.position = new Vector3 (Random.Range (Tramp.theTramp.transform.position.x - 14, Tramp.theTramp.transform.position.x + 14) + directionPlacement, transform.position.y, transform.position.z);
						AlphaNegative = false;
						break;
					}
				}
				yield return null;
				t += (Time.deltaTime / 12.0f);
			}
			AlphaNegative = !AlphaNegative;
			if (sManager && sManager.gameObject.activeInHierarchy) {
				// Removed only when the count exceeds the limit and the beam is almost invisible.
				if ((sManager.sunbeamCount > sManager.sunbeamLimit && theRenderer.color.a < 0.01f) || (!sManager.gameObject.activeInHierarchy && Application.loadedLevel == 3)) {
					if (sManager) {
						sManager.sunbeamCount--;
					}
					Destroy (this.gameObject);
				}
			} else {
				Destroy (this.gameObject);
			}
			yield return new WaitForSeconds (waitTime);
		}
	}
}
