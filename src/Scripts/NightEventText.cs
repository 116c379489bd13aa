using UnityEngine;

/// <summary>
/// Holds one night event's opening texts and two rounds of yes/no replies, plus a final reply.
/// </summary>
public class NightEventData
{
	public TYPES theType;
	public string[] initialTexts;
	public string[] yesResponse;
	public string[] noResponse;
	public string[] yesResponse2;
	public string[] noResponse2;
	public string[] finalResponse;

	public enum TYPES {SHELTER, OUTSIDE, PARK}
}

public class NightEventText : MonoBehaviour
{
	public NightEventData[] theNightEvents;

	// Use this for initialization
	void Start ()
	{
	}
	
	// Update is called once per frame
	void Update ()
	{
	}
}
