using System.Collections;
using UnityEngine;

// A full-screen sprite that fades the scene out (coroutine "fade", started by Manager); then it loads sceneToLoad, if set.
public class AutoSpriteFade : MonoBehaviour {
	public float fadeTime = 1.5f;
	public int sceneToLoad = -1;

	IEnumerator fade() {
		SpriteRenderer theRenderer = GetComponent<SpriteRenderer>();
		Color from = theRenderer.color;
		for (float t = 0; t < 1; t += Time.deltaTime / fadeTime) {
			theRenderer.color = Color.Lerp(new Color(from.r, from.g, from.b, 0), new Color(from.r, from.g, from.b, 1), t);
			yield return null;
		}
		theRenderer.color = new Color(from.r, from.g, from.b, 1);
		if (sceneToLoad >= 0) UnityEngine.SceneManagement.SceneManager.LoadScene(sceneToLoad);
	}
}
