using UnityEngine;

// Street decor that moves (signs, fans...), which GameManager turns on and off.
public class AnimatedDecor : MonoBehaviour {
	public Animator theAnimator;

	void Start() {
		GameManager.theGameManager.allAnimatedDecor.Add(this);
	}

	public void TurnOn() {
		theAnimator.enabled = true;
	}

	public void TurnOff() {
		theAnimator.enabled = false;
	}
}
