/*
 * Shows one speech bubble. saySomething sets its text, picks a font size from its length, scales
 * it in with iTween and starts a timed fade-out that deactivates the object. A static counter, the
 * static isShowing flag and MessageBubbleManager.instance.currentBubbles track active bubbles, and
 * OnDisable and OnDestroy undo what saySomething added. Non-choice bubbles are white or black,
 * with one static current bubble per colour, and a new one removes the old. Choice bubbles skip
 * the timer and forward clicks to ChoiceBubbles.
 */
using UnityEngine;
using System.Collections;
using System.Text;

public class MessageBubble : MonoBehaviour {

	public TextMesh theText;
	public string whatToSay;
	SpriteRenderer theRenderer;
	public bool isWhite;
	public bool isChoiceBubble;
	public bool isYes;
	/// <summary>
	/// Clamped to 2 before each decrement in OnDisable and OnDestroy; isShowing is cleared when it
	/// drops to 0 or below.
	/// </summary>
	public static int amountOfBubbles = 0;
	public static MessageBubble whiteBubble;
	public static MessageBubble blackBubble;
	public static bool isShowing = false;
	bool firstEnableDone = false;
	/// <summary>
	/// When set, Update copies only its x position each frame, so the bubble tracks the object
	/// horizontally at its own height.
	/// </summary>
	GameObject currentFollowObject;

	void OnEnable () {
		if (!theRenderer){
			theRenderer = GetComponent<SpriteRenderer> ();
		}
	}

	void OnDestroy() {
		if(amountOfBubbles > 2){
			amountOfBubbles = 2;
		}
		amountOfBubbles--;
		if(amountOfBubbles <= 0){
			isShowing = false;
		}

		if (MessageBubbleManager.instance && MessageBubbleManager.instance.currentBubbles.Contains (this)) {
			MessageBubbleManager.instance.currentBubbles.Remove (this);
		}
	}

	void OnDisable () {
		if(amountOfBubbles > 2){
			amountOfBubbles = 2;
		}
		amountOfBubbles--;
		if(amountOfBubbles <= 0)
		{
			isShowing = false;
		}

		if (MessageBubbleManager.instance && MessageBubbleManager.instance.currentBubbles.Contains (this)) {
			MessageBubbleManager.instance.currentBubbles.Remove (this);
		}
		iTween.Stop (gameObject);
		StopAllCoroutines ();
	}

	void Update () {
		if (currentFollowObject != null) {
			this.transform.position = new Vector3 (currentFollowObject.transform.position.x, this.transform.position.y, this.transform.position.z);
		}
	}

	public void saySomething(string someText, bool shout = false, bool isTramp = false, GameObject followObject = null){
		// In any scene other than build index 3, while GameManager reports being inside a
		// building, none of the listed menus is open and the tramp is not on a train, the bubble
		// hides at once, with nothing counted or registered.
		if (Application.loadedLevel != 3 && GameManager.theGameManager.IsInBuilding () && PayphoneMenu.isShowing == false && SyndicateManager.isShowing == false && ParkedCarMenu.isShowing == false && TrashFireMenu.isShowing == false && !Tramp.theTramp.isInTrain && DayLabourManager.isShowing == false) {
			this.gameObject.SetActive (false);
			return;
		}

		iTween.Stop (gameObject);
		amountOfBubbles++;
		if (MessageBubbleManager.instance) {
			MessageBubbleManager.instance.currentBubbles.Add (this);
		}

		// Offsets y by the max scale minus 0.85; for example, with speechBubbleMaxScale 1 the
		// bubble moves up 0.15.
		transform.position = new Vector3 (transform.position.x, transform.position.y - 0.85f + GameManager.speechBubbleMaxScale, transform.position.z);

		if(followObject != null){
			currentFollowObject = followObject;
		}

		if(isChoiceBubble == false){
			if(isWhite){
				// A newer white bubble takes over the static slot, and the previous one, if still
				// active and listed, is removed through StopAndRemove. Black bubbles follow the
				// same rule below.
				if(whiteBubble != null && whiteBubble.gameObject.activeSelf == true &&  whiteBubble != this && MessageBubbleManager.instance.currentBubbles.Contains(whiteBubble) == true){
					whiteBubble.StopAndRemove();
				}
				whiteBubble = this;
			} else {
				if(blackBubble && blackBubble.gameObject.activeSelf == true && blackBubble != this && MessageBubbleManager.instance.currentBubbles.Contains(blackBubble) == true){
					blackBubble.StopAndRemove();
				}
				blackBubble = this;
			}
		}

		if (!theRenderer) {
			theRenderer = GetComponent<SpriteRenderer> ();
		}

		// Slurs a drunk tramp's black bubble. The replacements run in order, so later ones see
		// earlier output: "stars" becomes "shtars", then "shtaws".
		if(Tramp.theTramp && isTramp == true && isWhite == false && Tramp.theTramp.isDrunk == true){
			StringBuilder sb = new StringBuilder(someText);
			sb.Replace("st", "sht");
			sb.Replace("sa", "sha");
			sb.Replace("r", "w");
			sb.Replace("se", "she");
			sb.Replace("ce", "she");
			sb.Replace("ss", "sh");
			someText = sb.ToString();
		}

		theText.text = someText;

		// Font size steps down with length, and each passing check overrides the previous one. For
		// example, 25 characters pass the 18 and 22 checks but not 28, giving size 26.
		theText.fontSize = 30;
		if(theText.text.Length > 18){
			theText.fontSize = 28;
		}
		if(theText.text.Length > 22){
			theText.fontSize = 26;
		}
		if(theText.text.Length > 28){
			theText.fontSize = 24;
		}
		if(theText.text.Length > 30){
			theText.fontSize = 20;
		}
		if(theText.text.Length > 36){
			theText.fontSize = 18;
		}
		if(theText.text.Length > 40){
			theText.fontSize = 16;
		}
		if(theText.text.Length > 46){
			theText.fontSize = 14;
		}
		if(theText.text.Length > 50){
			theText.fontSize = 13;
		}

		Vector3 MAXSIZE = new Vector3 ((float)GameManager.speechBubbleMaxScale, (float)GameManager.speechBubbleMaxScale, 1f);

		// A normal bubble grows from zero to full scale over 0.375 seconds, while a shout appears
		// at full scale with a punch; both then get a short upward bob.
		if(shout == false){
			transform.localScale = Vector3.zero;
			iTween.ScaleTo(gameObject, MAXSIZE, 0.375f);
		} else {
			transform.localScale = MAXSIZE;
			iTween.PunchScale(gameObject,new Vector3(0.3f,0.3f,0.3f), 0.7f);
		}
			iTween.PunchPosition(gameObject,new Vector3(0,0.24f,0), 1.9f);
		
		// Restores full opacity, since FadeOut or choiceWait may have left the sprite clear.
		Color tempColour = theRenderer.color;
		tempColour.a = 1f;
		theRenderer.color = tempColour;
		
		if (isWhite) {
			theText.color = Color.black;
		} else {
			theText.color = Color.white;
		}

		isShowing = true;
		if (isChoiceBubble == false) {
			StartCoroutine ("wait");
		}
	}

	/// <summary>
	/// Unity calls this for clicks on this object's collider. Only choice bubbles react, reporting
	/// yes or no to the ChoiceBubbles in the scene.
	/// </summary>
	void OnMouseDown()
	{
		if (!isChoiceBubble) {
			return;
		}

		if (isYes) {
			FindObjectOfType<ChoiceBubbles> ().choiceYes ();
		} else {
			FindObjectOfType<ChoiceBubbles> ().choiceNo ();
		}
	}

	/// <summary>
	/// Shows the bubble for 0.8 s, then 0.55 s more outside scene 3, then 0.25 s plus 0.025 s per
	/// character (1.25 s for 40 characters). Between steps the building check from saySomething can
	/// hide it early. It then starts FadeOut and deactivates the object 0.3 s later.
	/// </summary>
	IEnumerator wait(){

		WaitForSeconds waiter = new WaitForSeconds(0.8f);
		yield return waiter;

		if (Application.loadedLevel != 3 && GameManager.theGameManager.IsInBuilding() && ParkedCarMenu.isShowing == false&& TrashFireMenu.isShowing == false && DayLabourManager.isShowing == false && !Tramp.theTramp.isInTrain) {
			gameObject.SetActive (false);
		}

		if (Application.loadedLevel != 3) {
			
			waiter = new WaitForSeconds (0.55f);
			yield return waiter;

		}

		if (Application.loadedLevel != 3 && GameManager.theGameManager.IsInBuilding() && ParkedCarMenu.isShowing == false&& TrashFireMenu.isShowing == false && DayLabourManager.isShowing == false && !Tramp.theTramp.isInTrain) {
			gameObject.SetActive (false);
		}

		float extraWaitTimer = theText.text.Length * 0.025f;

		waiter = new WaitForSeconds (0.25f + extraWaitTimer);
		yield return waiter;

		if (Application.loadedLevel != 3 && GameManager.theGameManager.IsInBuilding() && ParkedCarMenu.isShowing == false&& TrashFireMenu.isShowing == false && DayLabourManager.isShowing == false && !Tramp.theTramp.isInTrain) {
			gameObject.SetActive (false);
		}

		if(gameObject.activeSelf == true){
			StartCoroutine ("FadeOut");
		}
		yield return new WaitForSeconds(0.3f);
		iTween.Stop (gameObject);
		gameObject.SetActive (false);

	}


	IEnumerator FadeOut(){
		
		Color targetColour = new Color(1f,1f,1f,0f);
		
		float t = 0f;
		while (t < 1.0f) {
			theRenderer.color = Color.Lerp (theRenderer.color, targetColour, t);
			theText.color = Color.Lerp (theText.color, targetColour, t);
			yield return null;
			// t grows by 1.5 times the frame time, so the full lerp toward clear white takes about
			// two thirds of a second.
			t += Time.deltaTime * 1.5f;
		}
		
	}
	
	/// <summary>
	/// Returns early on an inactive object, where coroutines cannot start. Otherwise it cancels the
	/// timer and hides the bubble after 0.2 s.
	/// </summary>
	public void StopAndRemove(){
		if (!this.gameObject.activeSelf) {
			return;
		}
		StopAllCoroutines ();
		StartCoroutine ("FastDestroy");
	}
	
	IEnumerator FastDestroy(){
		iTween.Stop (gameObject);
		yield return new WaitForSeconds(0.2f);
		iTween.Stop (gameObject);
		gameObject.SetActive (false);
	}

	/// <summary>
	/// Fades the sprite and text to clear through iTween, then destroys the object, which runs
	/// OnDestroy's bookkeeping.
	/// </summary>
	public IEnumerator choiceWait(){
		yield return new WaitForSeconds(0.1f); 
		iTween.ColorTo (gameObject, Color.clear, 0.35f);
		iTween.ColorTo (theText.gameObject, Color.clear, 0.35f);
		yield return new WaitForSeconds(0.7f); 
		isShowing = false;
		iTween.Stop (gameObject);
		Destroy(gameObject);
	}

}
