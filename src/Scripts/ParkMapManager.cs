/*
 * Runs the park map screen, where a marker walks between ParkMapNode objects. Each trip advances
 * game time, and arriving at a node sets up that location's menu or starts a mystery event.
 * OnEnable resets the marker to startNode and dims every other node. OpenMap fades the canvas in
 * and then places the mystery node, while CloseMap fades it out and hands control back to
 * ParkMenu. currentMysteryNodeMode is shared with ParkMapNode, which uses it to block certain
 * paths, and isMoving stops a second trip from starting while DoTravel runs.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ParkMapManager : MonoBehaviour
{
	// PUBLIC
	public static ParkMapManager instance;
	/// <summary>
	/// Set in OpenMap and cleared partway through DoMapClose.
	/// </summary>
	public static bool isShowing = false;
	public  List<ParkMapNode> nodes = new List<ParkMapNode>();

	public GameObject mapMarker;
    
    public AudioClip walkClip;

    public ParkMapNode startNode;
	public ParkMapNode topMysteryNode;
	public ParkMapNode midMysteryNode;
	public ParkMapNode botMysteryNode;

	public ParkMapNode currentNode;
	/// <summary>
	/// Written by TravelToNode and read by DoTravel for the whole trip.
	/// </summary>
	private ParkMapNode currentTargetNode;
	public bool isMoving = false;
	/// <summary>
	/// ParkMapNode reads this mode to decide which bridge path the mystery blocks.
	/// </summary>
	public MysteryNodeModes currentMysteryNodeMode = MysteryNodeModes.NONE;

	public GameObject useButtonObject;
	public GameObject infoObject;
	public Text useButtonText;
	public Text infoText;


	public CanvasGroup theCanvasGroup;
	public CanvasGroup bridgeCanvasGroup;
	public CanvasGroup campCanvasGroup;
	public CanvasGroup picnicCanvasGroup;

	public BridgeMenu theBridgeMenu;
	public CampMenu theCampMenu;
	public PicnicMenu thePicnicMenu;



	// ================= MONO ==============


	void OnEnable ()
	{
		// Mystery nodes stay hidden until DoMapOpen calls SetupMysteryPosition after the fade-in.
		topMysteryNode.gameObject.SetActive (false);
		midMysteryNode.gameObject.SetActive (false);
		botMysteryNode.gameObject.SetActive (false);
		currentNode = startNode;
		mapMarker.transform.position = currentNode.transform.position;
		// Dims every node, and the loop below then re-lights only the start node's neighbours.
		for (int i = 0; i < nodes.Count; i++)
		{
			if (nodes[i] != currentNode)
			{
				nodes[i].TurnOff ();
			}
		}
		for (int i = 0; i < currentNode.nodeConnections.Length; i++)
		{
			currentNode.nodeConnections [i].TurnOn ();
		}
		ConfigureButton ();
		// The static instance is assigned only here, so it stays null until the map has been
		// enabled once.
		instance = this;
		isMoving = false;
	}



	// ================= CUSTOM ==============

	// Set mystery node position
	public void SetupMysteryPosition ()
	{
		// Roll 0 to 99. Below 20 picks top (20%), 20 to 39 picks mid (20%), 40 to 79 picks bottom
		// (40%), and 80 to 99 picks none (20%).
		int index = UnityEngine.Random.Range (0, 100);

		// Hides all three first so that at most one mystery node is active.
		botMysteryNode.gameObject.SetActive (false);
		topMysteryNode.gameObject.SetActive (false);
		midMysteryNode.gameObject.SetActive (false);
		if (index < 20)
		{
			topMysteryNode.gameObject.SetActive (true);
			iTween.PunchScale (topMysteryNode.gameObject, new Vector3 (1.05f, 1.05f, 1.05f), 0.9f);
			currentMysteryNodeMode = MysteryNodeModes.TOP_ACTIVE;
		}
		else if (index < 40)
		{
			midMysteryNode.gameObject.SetActive (true);
			iTween.PunchScale (midMysteryNode.gameObject, new Vector3 (1.05f, 1.05f, 1.05f), 0.9f);
			currentMysteryNodeMode = MysteryNodeModes.MID_ACTIVE;
		}
		else if (index < 80)
		{
			botMysteryNode.gameObject.SetActive (true);
			iTween.PunchScale (botMysteryNode.gameObject, new Vector3 (1.05f, 1.05f, 1.05f), 0.9f);
			currentMysteryNodeMode = MysteryNodeModes.BOT_ACTIVE;
		}
		else
		{
			currentMysteryNodeMode = MysteryNodeModes.NONE;
		}
	}





	// Move to new node
	public void TravelToNode (ParkMapNode targetNode)
	{
		// Check is near
		if (currentNode.CanTravelTo (targetNode))
		{
			// Clicks made during a trip are ignored until DoTravel clears isMoving.
			if (!isMoving)
			{
				currentTargetNode = targetNode;

				// Get minutes
				StopCoroutine ("DoTravel");
				// Reads the raw per-connection minutes at the matching index. The HIKER adjustment
				// in ParkMapNode.TimeToNode is not applied to this value.
				float minutes = 0.0f;
				for (int i = 0; i < currentNode.nodeConnections.Length; i++)
				{
					if (currentNode.nodeConnections [i] == targetNode)
					{
						minutes = currentNode.minutesToTravel [i];
					}
				}
				// Started by name so that StopCoroutine("DoTravel") can find it.
				StartCoroutine ("DoTravel", minutes);

				// Wait in-game
				TimeManager.theTimeManager.WaitForMinutes ((int)minutes);

			}
		}
	}


	private IEnumerator DoTravel (float minutes)
	{
		isMoving = true;
		useButtonObject.SetActive (false);

		// Render nodes invisible
		for (int i = 0; i < nodes.Count; i++)
		{
			if (nodes[i] != currentTargetNode)
			{
				nodes[i].TurnOff ();
			}
		}

		// Store
		MusicManager.theMusicManager.StartLoopingSFX (walkClip, 1.0f, true);
		Vector3 startPos = currentNode.transform.position;

		// Move position
		for (float t = 0.0f; t < 1.0f; t += Time.deltaTime * 5.0f/minutes)
		{
			mapMarker.transform.position = Vector3.Lerp (startPos, currentTargetNode.transform.position, t);
			yield return null;
		}
		// Snaps to the exact target, because the loop stops short of t=1.
		mapMarker.transform.position = currentTargetNode.transform.position;

		// Cut wait early if need be
		MusicManager.theMusicManager.StopLoopingAudio ();
		TimeManager.theTimeManager.StopWaitingAndSpeedUp ();

		// Only do these ones (after arrive)
		if (currentTargetNode.mapType != MapIDs.MYSTERY)
		{
			useButtonObject.SetActive (true);
		}
		// Must be updated before ConfigureButton and the switch below, because both read
		// currentNode.
		currentNode = currentTargetNode;

		// Render connections visible
		for (int i = 0; i < currentNode.nodeConnections.Length; i++)
		{
			currentNode.nodeConnections [i].TurnOn ();
		}

		// Make sure blocked nodes are off
		currentNode.TurnOffBlockedConnections ();

		ConfigureButton ();

		// Configure travel results
		switch (currentNode.mapType)
		{
			case MapIDs.PICNIC:
			{
				PicnicMenu.instance.SetupPicnic ();
				break;
			}
			case MapIDs.CAMP:
			{
				CampMenu.instance.Setup ();
				break;
			}
			case MapIDs.BRIDGE:
			{
				BridgeMenu.instance.Setup ();
				break;
			}
			case MapIDs.MYSTERY:
			{
				MysteryParkEvent.instance.CreateEvent ();
				break;
			}
		}

		// Cleared only after arrival effects run, so the next trip waits for them.
		isMoving = false;
	}


	// Body
	public void ShowNodeInfo (ParkMapNode theNode)
	{
		// -1 means not connected. With HIKER, a connection under 10 minutes also goes negative (8
		// becomes -2) and shows no info.
		if (currentNode.TimeToNode (theNode) < 0)
		{
			return;
		}
		infoObject.SetActive (true);
		// For example, 25 is shown as "25M".
		infoText.text = currentNode.TimeToNode (theNode).ToString () + "M";
	}


	public void HideInfo ()
	{
		infoObject.SetActive (false);
	}




	public void OpenMap ()
	{

		// Stops both fades so that an open and a close never run at once.
		StopCoroutine ("DoMapClose");
		StopCoroutine ("DoMapOpen");
		StartCoroutine ("DoMapOpen");

        isShowing = true;
        MusicManager.theMusicManager.SwitchAmbience(AMBIENCE_TYPES.PARK);
    }

    public void CloseMap ()
    {
		StopCoroutine ("DoMapClose");
		StopCoroutine ("DoMapOpen");
		StartCoroutine ("DoMapClose");
		MusicManager.theMusicManager.SwitchAmbience(AMBIENCE_TYPES.STREET);
	}


	/// <summary>
	/// EXIT nodes label the button EXIT, and every other type labels it ENTER.
	/// </summary>
	private void ConfigureButton ()
	{
		switch (currentNode.mapType)
		{
			default:
			{
				useButtonText.text = "ENTER";
				break;
			}
			case MapIDs.EXIT:
			{
				useButtonText.text = "EXIT";
				break;
			}
		}
	}


	/// <summary>
	/// The EXIT node closes the map, and any other node enters its location.
	/// </summary>
	public void ButtonClick ()
	{
        MusicManager.theMusicManager.BigClick();
		switch (currentNode.mapType)
		{
			default:
			{
				EnterBuilding (currentNode.mapType);
				break;
			}
			case MapIDs.EXIT:
			{
				CloseMap ();
				break;
			}
		}

	}


	private IEnumerator DoMapOpen ()
	{
		// Starting from the current alpha with a growing t gives an eased fade of about 0.5 s.
		for (float t = 0.0f; t < 1.0f; t += Time.deltaTime * 2.0f)
		{
			theCanvasGroup.alpha = Mathf.Lerp (theCanvasGroup.alpha, 1.0f, t);
			yield return null;
		}

		// The mystery spot is re-rolled every time the map opens, before input is enabled.
		SetupMysteryPosition ();
		theCanvasGroup.interactable = true;
		theCanvasGroup.blocksRaycasts = true;
	}


	private IEnumerator DoMapClose ()
	{
		// Input is turned off first so that nothing can be clicked during the fade-out.
		theCanvasGroup.interactable = false;
		theCanvasGroup.blocksRaycasts = false;
		for (float t = 0.0f; t < 1.0f; t += Time.deltaTime * 2.0f)
		{
			if (t > 0.6f)
			{
				// Clears isShowing once t passes 0.6, about 0.3 s into the fade.
				isShowing = false;
			}
			theCanvasGroup.alpha = Mathf.Lerp (theCanvasGroup.alpha, 0.0f, t);
			yield return null;
		}
		theCanvasGroup.alpha = 0.0f;
		MusicManager.theMusicManager.StopLoopingAudio ();
		// Clears the location menus' flags and gives movement back before ParkMenu takes over.
		BridgeMenu.isShowing = false;
		PicnicMenu.isShowing = false;
		CampMenu.isShowing = false;
		Tramp.theTramp.canMove = true;
		ParkMenu.instance.leaveButton ();
		// Deactivating the object also stops its running coroutines.
		gameObject.SetActive (false);
	}




	/// <summary>
	/// Starts the fade for the chosen menu and activates it. Types other than bridge, camp and
	/// picnic activate no menu.
	/// </summary>
	public void EnterBuilding (MapIDs theMapID)
	{
		StopCoroutine ("FadeInMenu");
		StartCoroutine ("FadeInMenu", theMapID);

		switch (theMapID)
		{
			case MapIDs.BRIDGE:
			{
				theBridgeMenu.Activate ();
				break;
			}
			case MapIDs.CAMP:
			{
				theCampMenu.Activate ();
				break;
			}
			case MapIDs.PICNIC:
			{
				thePicnicMenu.Activate ();
				break;
			}
		}

	}

	private IEnumerator FadeInMenu (MapIDs theMenu)
	{
		// Bridge is the fallback, so any other map type fades the bridge group.
		CanvasGroup targetGroup = bridgeCanvasGroup;
		switch (theMenu)
		{
			case MapIDs.BRIDGE:
			{
				targetGroup = bridgeCanvasGroup;
				theBridgeMenu.StopAllCoroutines ();
				break;
			}
			case MapIDs.CAMP:
			{
				targetGroup = campCanvasGroup;
				theCampMenu.StopAllCoroutines ();
				break;
			}
			case MapIDs.PICNIC:
			{

				targetGroup = picnicCanvasGroup;
				thePicnicMenu.StopAllCoroutines ();
				break;
			}
		}

		// A step of 0.35 per second makes the fade last about 2.9 s.
		for (float t = 0.0f; t < 1.0f; t += Time.deltaTime * 0.35f)
		{
			targetGroup.alpha = Mathf.Lerp (targetGroup.alpha, 1.0f, t);
			yield return null;
		}
		targetGroup.interactable = true;
		targetGroup.blocksRaycasts = true;
	}



}
