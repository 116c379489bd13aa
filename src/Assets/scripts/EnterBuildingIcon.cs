using UnityEngine;

// The "enter" icon over the door of the building that the mouse is on.
public class EnterBuildingIcon : MonoBehaviour {
	public SpriteRenderer theRenderer;

	public void DoShow() {
		theRenderer.enabled = true;
		iTween.PunchScale(gameObject, new Vector3(0.2f, 0.2f, 0.2f), 0.4f);
	}

	public void hide() {
		theRenderer.enabled = false;
	}
}
