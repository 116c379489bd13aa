/*
 * In Start, registers itself as the shared bar, records its rect's starting scale and then calls
 * SetScale.
 */
using UnityEngine;
using UnityEngine.UI;

public class CrimeBar : MonoBehaviour
{

	RectTransform theRect;
	public static CrimeBar theBar;

	Vector3 startScale;
	
	// Use this for initialization
	void Start ()
	{
		theBar = this;
		theRect = GetComponent<RectTransform> ();
		startScale = theRect.localScale;
		SetScale ();
	}
	
	public void SetScale ()
	{
		
	}
}
