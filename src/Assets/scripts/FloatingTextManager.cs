/*
 * Shows rising texts at world points, each after its own delay, optionally with a happy or sad
 * icon. Each call starts an independent coroutine. That coroutine spawns the prefab, lifts it by
 * riseHeight times t and fades the text alpha to 1 - t. After lifeTime seconds it destroys the
 * prefab.
 */
using System.Collections;
using UnityEngine;

// Floating texts over the street: an amount of cash or a stat change that rises from where it happened and fades.
public class FloatingTextManager : MonoBehaviour {
	public static FloatingTextManager instance;
	public GameObject floatingTextPrefab;
	public Sprite happinessIcon, sadIcon;
	public float riseHeight = 1.5f, lifeTime = 1.6f;

	void Awake() {
		instance = this;
	}

	public void CreateFloatingText(string theText, Vector3 thePosition, float delay) {
		StartCoroutine(Float(theText, thePosition, null, delay));
	}

	public void CreateFloatingTextWithIcon(string theText, Vector3 thePosition, FLOATING_ICON_TYPES theIcon, float delay) {
		// Any icon type other than HAPPINESS gets the sad icon.
		StartCoroutine(Float(theText, thePosition, theIcon == FLOATING_ICON_TYPES.HAPPINESS ? happinessIcon : sadIcon, delay));
	}

	IEnumerator Float(string theText, Vector3 thePosition, Sprite theIcon, float delay) {
		yield return new WaitForSeconds(delay);
		GameObject theObject = Instantiate(floatingTextPrefab, thePosition, Quaternion.identity);
		TextMesh theTextMesh = theObject.GetComponentInChildren<TextMesh>();
		SpriteRenderer theRenderer = theObject.GetComponentInChildren<SpriteRenderer>();
		theTextMesh.text = theText;
		theRenderer.sprite = theIcon;
		// With no icon, for example from CreateFloatingText, the sprite renderer is hidden.
		theRenderer.enabled = theIcon != null;
		// t grows by deltaTime / lifeTime. With 1.6 seconds at 60 frames per second, that is about
		// 96 frames, ending 1.5 units above the start.
		for (float t = 0; t < 1; t += Time.deltaTime / lifeTime) {
			theObject.transform.position = thePosition + Vector3.up * (riseHeight * t);
			theTextMesh.color = new Color(theTextMesh.color.r, theTextMesh.color.g, theTextMesh.color.b, 1 - t);
			yield return null;
		}
		Destroy(theObject);
	}
}
