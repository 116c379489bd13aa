using UnityEngine;
using UnityEngine.UI;

// A text that pulses in and out while it is enabled ("click to begin").
public class AutoTextFade : MonoBehaviour {
	public float speed = 1.5f;
	Text theText;
	float t;

	void Start() {
		theText = GetComponent<Text>();
	}

	void Update() {
		t += Time.deltaTime * speed;
		Color c = theText.color;
		theText.color = new Color(c.r, c.g, c.b, 0.5f + 0.5f * Mathf.Lerp(-1, 1, Mathf.Abs(t % 2 - 1)));
	}
}
