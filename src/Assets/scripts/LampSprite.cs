using UnityEngine;

// A street lamp that TimeManager switches on at dusk and off at dawn, flickering on the way.
public class LampSprite : MonoBehaviour {
	public SpriteRenderer theRenderer;
	public Sprite onSprite, offSprite;
	bool isOn;

	public void ForceSwitch(bool on) {
		isOn = on;
		theRenderer.sprite = isOn ? onSprite : offSprite;
	}

	public void changeSprite() {
		ForceSwitch(!isOn);
	}
}
