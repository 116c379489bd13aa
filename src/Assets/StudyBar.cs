/*
 * Shows the tramp's study value as text and as an image fill, where 100 fills the bar; for
 * example, 45 gives 0.45. With should set, setup runs in Start and the bar registers as the static
 * theBar. Otherwise setup runs in Awake and the bar is not registered.
 */
using UnityEngine;
using UnityEngine.UI;

public class StudyBar : MonoBehaviour
{
	RectTransform theRect;
	public static StudyBar theBar;
	Vector3 startScale;
	public Text theText;
	Image theBarImage;
	public bool should = true;
	// Use this for initialization
	void Start ()
	{
		theBarImage = GetComponent<Image> ();

		if (should) {
			theBar = this;
			theRect = GetComponent<RectTransform> ();
			startScale = theRect.localScale;
			SetScale ();
		}
	}

	void Awake ()
	{
		theBarImage = GetComponent<Image> ();
		if (should) {
			return;
		}
		theRect = GetComponent<RectTransform> ();
		startScale = theRect.localScale;
		SetScale ();
	}

	public void SetScale ()
	{
		if (Tramp.theTramp) {
			theText.text = Tramp.theTramp.study.ToString ();
		}
		if (Tramp.theTramp) {
			theBarImage.fillAmount = Tramp.theTramp.study / 100f;
		}
	}
}
