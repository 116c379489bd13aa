/*
 * Holds sprite references for building facades and doors, one pair per kind named in buildingTypes
 * plus a normal pair.
 */
using UnityEngine;

public class NewBuilding : MonoBehaviour {


	public enum buildingTypes {SHOP, JOB, SHELTER, CLINIC, HOUSE, POLICE, NOTHING}
	public Sprite shopSprite;
	public Sprite jobSprite;
	public Sprite shelterSprite;
	public Sprite clinicSprite;
	public Sprite housingSprite;
	public Sprite policeSprite;
	public Sprite normalSprite;

	[Space(10)]
	public Sprite shopDoor;
	public Sprite jobDoor;
	public Sprite shelterDoor;
	public Sprite clinicDoor;
	public Sprite housingDoor;
	public Sprite policeDoor;
	public Sprite normalDoor;

	/// <summary>
	/// List of buildingTypes values assigned in the inspector.
	/// </summary>
	public buildingTypes[] theTypes;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
