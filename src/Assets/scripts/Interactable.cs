/*
 * Highlights an object under the mouse by tinting its sprite or raising its material's emission
 * colour, and restores it when the mouse leaves. Start saves the original colour that OnMouseExit
 * puts back. mouseIsOn records whether the highlight is applied, and fadeColour fades the emission
 * only while that flag stays set.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;

public class Interactable : MonoBehaviour {
	public string interactWord;
	private Renderer theRenderer;
	private SpriteRenderer theSpriteRenderer;
	private Color highlightColor;
	private Color initialColor;
	private bool mouseIsOn;
	public bool used;
	private float fadeTime = 4.0f;


	// Use this for initialization
	void Start () {
		theRenderer = GetComponent<Renderer> ();
		theSpriteRenderer = GetComponent<SpriteRenderer> ();

		// Sprites highlight to white. Other renderers brighten emission by 0.06 per channel, with
		// alpha forced to 1; for example, 0.2 becomes 0.26.
		if (theSpriteRenderer) {
			initialColor = theSpriteRenderer.color;
			highlightColor = Color.white;
		} else {
			initialColor = theRenderer.material.GetColor ("_EmissionColor");
			highlightColor = new Color (initialColor.r + 0.06f, initialColor.g + 0.06f, initialColor.b + 0.06f, 1);
		}
	}

	/// <summary>
	/// Unity calls this every frame the cursor is over the collider, and mouseIsOn stops the colour
	/// being reapplied each frame. The object is not highlighted while the pointer is over UI, the
	/// tramp cannot move, any listed menu, popup or pause is showing, the tramp is busking, or the
	/// object is used.
	/// </summary>
	void OnMouseOver(){
		// do not alter if mouse over UI
		if (EventSystem.current && EventSystem.current.IsPointerOverGameObject ())
			return;

		if (mouseIsOn == false && Tramp.theTramp.canMove == true && SyndicateManager.isShowing == false
			&& PayphoneMenu.isShowing == false && VendorMenu.isShowing == false && SubwayMenu.isShowing == false
			&& used == false && LaundretteMenu.isShowing == false && BusManager.isShowing == false &&
			ParkMenu.isShowing == false && PoliceMenu.isShowing == false && BuildingMenu.isShowing == false &&
			BankMenu.isShowing == false && ToiletMenu.isShowing == false && TrashMenu.isShowing == false
			&& BarMenu.isShowing == false && HouseMenu.isShowing == false && LibraryMenu.isShowing == false && ShelterMenu.isShowing == false
			&& JobsMenu.isShowing == false && Popup.isShowing == false && PauseMenu.isShowing == false && Tramp.isBusking == false &&
			ClinicMenu.isShowing == false) {
			
			if (theSpriteRenderer) {
				theSpriteRenderer.color = highlightColor;
			} else if (theRenderer) {
				theRenderer.material.SetColor ("_EmissionColor", highlightColor);
			}
			mouseIsOn = true;
		}
	}

	void OnMouseExit(){
		// Only undoes a highlight that was applied, so leaving after a blocked hover leaves the
		// colour untouched.
		if (mouseIsOn == true) {
			
			if (theSpriteRenderer) {
				theSpriteRenderer.color = initialColor;
			
			} else if (theRenderer) {
				theRenderer.material.SetColor ("_EmissionColor", initialColor);
			}
			mouseIsOn = false;
		}
	}

	/// <summary>
	/// t grows by deltaTime/fadeTime, so the loop lasts about 4 seconds. Each frame lerps from the
	/// current emission rather than the starting colour, so the colour nears the target faster than
	/// a straight line would.
	/// </summary>
	public IEnumerator fadeColour(Color aValue){
		
		for (float t = 0.0f; t < 1.0f; t += Time.deltaTime/fadeTime) {
			Color newColor = Color.Lerp (theRenderer.material.GetColor ("_EmissionColor"), aValue, t);
			theRenderer.material.SetColor("_EmissionColor", newColor);
			// stop fading if mouse moves off item
			if (mouseIsOn == false) {
				// Stops as soon as the highlight has been removed.
				yield break;
			}
			yield return null;		// wait for next frame
		}
	}

	void showText() {
	}

}
