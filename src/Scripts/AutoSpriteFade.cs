using System.Collections;
using UnityEngine;

// A full-screen sprite that fades the scene out (coroutine "fade", started by Manager); then the death scene's HopeManager, if
// set, awards the run's XP and ends the run, as the ending's does.
public class AutoSpriteFade : MonoBehaviour {
	public float fadeTime = 1.5f;
	public HopeManager theHopeManager;

	IEnumerator fade() {
		SpriteRenderer theRenderer = GetComponent<SpriteRenderer>();
		Color from = theRenderer.color;
		for (float t = 0; t < 1; t += Time.deltaTime / fadeTime) {
			theRenderer.color = Color.Lerp(new Color(from.r, from.g, from.b, 0), new Color(from.r, from.g, from.b, 1), t);
			yield return null;
		}
		theRenderer.color = new Color(from.r, from.g, from.b, 1);
		if (theHopeManager) theHopeManager.StartCoroutine("BringInProgression");
	}
}
