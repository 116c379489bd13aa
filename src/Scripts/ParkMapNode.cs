/*
 * Represents one spot on the park map. It stores its neighbours with their travel minutes, answers
 * time and reachability queries for ParkMapManager, forwards hover and click input to it, and
 * switches its image between lit and dimmed colours. Awake builds a lookup from the parallel
 * nodeConnections and minutesToTravel arrays, so the two must line up index by index.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ParkMapNode : MonoBehaviour
{
	// Private
	private Dictionary<ParkMapNode, int> connections;


	public MapIDs mapType; // To identify if battery shop, object shop, etc
	public ParkMapNode[] nodeConnections;
	public int[] minutesToTravel;
	public List<ParkMapNode> nearNodes = new List<ParkMapNode>();
	public Color offColour;

	// Body
	public Image nodeImage;
	public Color originalColour;


	void Awake ()
	{
		// Dictionary.Add throws on a duplicate key, so a neighbour may appear only once in
		// nodeConnections.
		connections = new Dictionary<ParkMapNode, int> ();
		for (int i = 0; i < nodeConnections.Length; i++)
		{
			connections.Add (nodeConnections [i], minutesToTravel [i]);
		}
	}

	// ================ CUSTOM ==============


	// Return travel time if any
	public int TimeToNode (ParkMapNode targetNode)
	{
		// Try get value
		int minutes;
		if (connections.TryGetValue (targetNode, out minutes))
		{
			// got it
			int cutBonus = 0;
			if (GameManager.theGameManager.HasPerk (GameManager.thePerks.HIKER ))
			{
				// HIKER removes 10 minutes, so 30 becomes 20.
				cutBonus = -10;
			}

			return minutes + cutBonus;
		}
		else
		{
			// FAil
			return -1;
		}
	}


	// How far?
	public bool CanTravelTo (ParkMapNode targetNode)
	{
		bool returnBool = false;
		// A node is reachable only if it is a neighbour and the current mystery mode does not
		// block the path.
		if (connections.ContainsKey (targetNode))
		{
			// Check blocked mode
			if (!PathBlockedByMystery (targetNode))
			{
				returnBool = true;
			}
		}
		return returnBool;
	}




	// ============ INTERACTIONS ===================

	// Hover
	public void OnHover ()
	{


		if (ParkMapManager.instance.currentNode != this)
		{
			// trigger info
			ParkMapManager.instance.ShowNodeInfo (this);
		}
	}


	// Exit
	public void OnMouseExit ()
	{
		ParkMapManager.instance.HideInfo ();
	}

	// Click
	public void OnClick ()
	{
		if (ParkMapManager.instance.currentNode != this)
		{
			MusicManager.theMusicManager.BigClick();
			ParkMapManager.instance.TravelToNode (this);
		}
	}



	public void TurnOff ()
	{
		nodeImage.color = offColour;
	}


	public void TurnOn ()
	{
		nodeImage.color = originalColour;
	}


	// Block connections
	private bool PathBlockedByMystery (ParkMapNode targetNode)
	{
		// Each mode blocks one edge touching BRIDGE, in both directions: TOP blocks camp, MID
		// blocks picnic and BOT blocks exit. NONE blocks nothing.
		switch (ParkMapManager.instance.currentMysteryNodeMode)
		{
			case MysteryNodeModes.TOP_ACTIVE:
			{
				if (mapType == MapIDs.BRIDGE && (targetNode.mapType == MapIDs.CAMP) || (mapType == MapIDs.CAMP && targetNode.mapType == MapIDs.BRIDGE))
				{
					return true;
				}
				break;
			}
			case MysteryNodeModes.MID_ACTIVE:
			{
				if (mapType == MapIDs.BRIDGE && (targetNode.mapType == MapIDs.PICNIC) || (mapType == MapIDs.PICNIC && targetNode.mapType == MapIDs.BRIDGE))
				{
					return true;
				}
				break;
			}
			case MysteryNodeModes.BOT_ACTIVE:
			{
				if (mapType == MapIDs.BRIDGE && (targetNode.mapType == MapIDs.EXIT) || (mapType == MapIDs.EXIT && targetNode.mapType == MapIDs.BRIDGE))
				{
					return true;
				}
				break;
			}
		}

		return false;
	}



	public void TurnOffBlockedConnections ()
	{
		// Checks nearNodes, not nodeConnections, so only nodes listed there get dimmed.
		for (int i = 0; i < nearNodes.Count; i++)
		{
			if (PathBlockedByMystery (nearNodes[i]))
			{
				nearNodes [i].TurnOff ();
			}
		}
	}
}
