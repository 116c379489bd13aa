using UnityEngine;

// Plays the sprite frames of the current animation state, one frame every animationSpeed seconds.
public class TheAnimator : MonoBehaviour {
	public enum animStates { STATE_IDLE, STATE_WALK, STATE_SLEEP, STATE_COLD, STATE_WASH, STATE_SQUAT, STATE_GUITAR, STATE_GUITAR_PLAY }

	public animStates currentState = animStates.STATE_IDLE;
	public float animationSpeed = 0.1f;
	// One array of frames for each state, in the order of animStates.
	public Sprite[] idleFrames, walkFrames, sleepFrames, coldFrames, washFrames, squatFrames, guitarFrames, guitarPlayFrames;

	SpriteRenderer theRenderer;
	animStates playingState;
	int frame;
	float timer;

	void Start() {
		theRenderer = GetComponent<SpriteRenderer>();
	}

	public void switchAnim(animStates theState) {
		currentState = theState;
		frame = 0;
		timer = 0;
	}

	void Update() {
		if (playingState != currentState) {
			playingState = currentState;
			frame = 0;
		}
		Sprite[][] allFrames = { idleFrames, walkFrames, sleepFrames, coldFrames, washFrames, squatFrames, guitarFrames, guitarPlayFrames };
		Sprite[] frames = allFrames[(int)currentState];
		timer += Time.deltaTime;
		if (frames.Length == 0 || timer < animationSpeed) return;
		timer = 0;
		frame = (frame + 1) % frames.Length;
		theRenderer.sprite = frames[frame];
	}
}
