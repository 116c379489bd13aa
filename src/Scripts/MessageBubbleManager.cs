/*
 * Hands out speech bubbles from fixed pools, one per bubble style. Other code reaches it through
 * the static instance. Each Say method runs the text through GameManager's swear replacement when
 * swearing is turned off. It then takes the first pooled bubble not in currentBubbles, activates
 * and positions it, and passes the text to that bubble's saySomething. If every bubble in the pool
 * is listed, nothing is shown. This class only reads and iterates currentBubbles.
 */
using UnityEngine;
using System.Collections.Generic;

public class MessageBubbleManager : MonoBehaviour {

	public MessageBubble[] whiteBubblePool;
	public MessageBubble[] blackBubblePool;
	public MessageBubble[] phoneBubblePool;
	public MessageBubble[] leftPointBubblePool;

	/// <summary>
	/// A bubble listed here counts as busy, and no Say method will hand it out.
	/// </summary>
	public List<MessageBubble> currentBubbles = new List<MessageBubble>();
	
	public static MessageBubbleManager instance;

	// Use this for initialization
	void Start () {
		// The instance is assigned in Start, so it is null until this object's Start has run.
		instance = this;
	}
		
	public void SaySomething(string s, Vector3 thePosition, bool isShout, bool isBlack = false, bool isTramp = false, GameObject followObject = null) {
		if(!GameManager.canSwear)
			s = GameManager.theGameManager.ReplaceSwears(s);
		// A random z offset of up to ±0.2 keeps bubbles placed at the same x and y from sitting at
		// exactly the same depth.
		thePosition = new Vector3(thePosition.x, thePosition.y, thePosition.z + Random.Range(-0.2f,0.2f));

		// Black bubbles are chosen only when isBlack is set; otherwise the white pool is used.
		if(isBlack) {
			for(int i = 0; i < blackBubblePool.Length; i++) {
				if(!currentBubbles.Contains(blackBubblePool[i])) {
					blackBubblePool[i].gameObject.SetActive(true);
					blackBubblePool[i].transform.position = thePosition;
					blackBubblePool[i].saySomething(s, isShout, isTramp, followObject);
					break;
				}
			}
		}else{
			for(int i = 0; i < whiteBubblePool.Length; i++) {
				if(!currentBubbles.Contains(whiteBubblePool[i])) {
					whiteBubblePool[i].gameObject.SetActive(true);
					whiteBubblePool[i].transform.position = thePosition;
					whiteBubblePool[i].saySomething(s, isShout, isTramp, followObject);
					break;
				}
			}
		}
	}

	public void SayPhoneResponse(string s, Vector3 thePosition, bool isShout, GameObject followObject = null) {
		if(!GameManager.canSwear)
			s = GameManager.theGameManager.ReplaceSwears(s);
		
		for(int i = 0; i < phoneBubblePool.Length; i++) {
			if(!currentBubbles.Contains(phoneBubblePool[i])) {
				phoneBubblePool[i].gameObject.SetActive(true);
				phoneBubblePool[i].transform.position = thePosition;
				phoneBubblePool[i].saySomething(s, isShout, false, followObject);
				break;
			}
		}
	}

	public void SayLeftPointedResponse(string s, Vector3 thePosition, bool isShout, GameObject followObject = null) {
		if(!GameManager.canSwear)
			s = GameManager.theGameManager.ReplaceSwears(s);
		
		for(int i = 0; i < leftPointBubblePool.Length; i++) {
			if(!currentBubbles.Contains(leftPointBubblePool[i])) {
				leftPointBubblePool[i].gameObject.SetActive(true);
				leftPointBubblePool[i].transform.position = thePosition;
				leftPointBubblePool[i].saySomething(s, isShout, false, followObject);
				break;
			}
		}
	}

	/// <summary>
	/// Calls StopAndRemove on each tracked bubble by index, then clears the shared
	/// MessageBubble.isShowing flag.
	/// </summary>
	public void RemoveAllBubbles() {
		for(int i = 0; i < currentBubbles.Count; i++) {
			currentBubbles[i].StopAndRemove();
		}
		MessageBubble.isShowing = false;
	}
}
