/*
 * Shows a building's or character's speech bubble (a Text plus the Image on its parent) and fades
 * it in and out. On enable it shows a random line from BuildingTexts, unless SaySomething or
 * TradeReaction has just set custom text, which is then kept once. Each show first clears both
 * colours, and a restart of the coroutines keeps a fade-in and a fade-out from running together.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class BuildingTextScript : MonoBehaviour {

	public BuildingTexts.Types theType;
	
	private Image theBubbleImage;
	private Text theText;
	private bool customTextSet;

	void Start() {
		theText = GetComponent<Text>();
		theBubbleImage = transform.parent.GetComponent<Image>();
	}

	/// <summary>
	/// OnEnable runs before Start, so both references are fetched here if they are still missing.
	/// </summary>
	void OnEnable () {
		if(!theText) {
			theText = GetComponent<Text>();
		}
		
		if(!theBubbleImage) {
			theBubbleImage = transform.parent.GetComponent<Image>();
		}

		// The flag is used once: a custom line survives one re-enable, and later enables go back
		// to random lines.
		if(!customTextSet) {
			theText.text = BuildingTexts.GetText(theType);
		}

		customTextSet = false;

		theText.color = Color.clear;
		theBubbleImage.color = Color.clear;
		
		// These three character bubbles stay invisible on enable and appear only through
		// SaySomething.
		if(theType != BuildingTexts.Types.BILL && theType != BuildingTexts.Types.MAGGIE && theType != BuildingTexts.Types.JOE) {
			StopAllCoroutines();
			StartCoroutine("DoFadeIn");
		}
	}

	public void TradeReaction() {
		string s = "You've got a deal!";
		// The int overload excludes the upper bound, so this returns 0 to 3; a 3 keeps the default
		// "You've got a deal!".
		switch(Random.Range(0, 4)) {
		case 0:
			s = "Cheers! I'll probably have something new tomorrow...";
			break;
		case 1:
			s = "Deal! Come back tomorrow to see what else I have!";
			break;
		case 2:
			s = "Thanks, I could really use one of these...";
			break;
		}
		theText.text = s;

		SaySomething(s);
	}

	public void SaySomething(string s) {
		if(!theText) {
			theText = GetComponent<Text>();
		}
		
		if(!theBubbleImage) {
			theBubbleImage = transform.parent.GetComponent<Image>();
		}

		theText.text = s;

		// The BRIDGE bubble does not set the flag, so its next enable shows a fresh line.
		if(theType != BuildingTexts.Types.BRIDGE) {
			customTextSet = true;
		}

		theText.color = Color.clear;
		theBubbleImage.color = Color.clear;

		StopAllCoroutines();
		StartCoroutine("DoFadeIn");
		iTween.Stop(gameObject);
		iTween.PunchScale(gameObject, new Vector3(0.3f, 0.3f, 0.3f), 1.15f);
	}

	public void FadeOut() {
		StopAllCoroutines();
		StartCoroutine("DoFadeOut");
	}

	/// <summary>
	/// After a 0.25 s delay, t grows by 1.25 per second and reaches 1 after about 0.8 s. Each frame
	/// lerps from the current colour, so the colour moves faster than linearly.
	/// </summary>
	IEnumerator DoFadeIn() {
		yield return new WaitForSeconds(0.25f);

		float t = 0f;
		float speed = 1.25f;
		while(t < 1f) {
			theBubbleImage.color = Color.Lerp(theBubbleImage.color, Color.white, t);
			theText.color = Color.Lerp(theText.color, Color.black, t);
			yield return 0;
			
			t += Time.deltaTime*speed;
		}
	}

	/// <summary>
	/// Starts at once and uses speed 2, so t reaches 1 after about 0.5 s.
	/// </summary>
	IEnumerator DoFadeOut() {
		float t = 0f;
		float speed = 2f;
		while(t < 1f) {
			theBubbleImage.color = Color.Lerp(theBubbleImage.color, Color.clear, t);
			theText.color = Color.Lerp(theText.color, Color.clear, t);
			yield return 0;
			
			t += Time.deltaTime*speed;
		}
	}
}
