using UnityEngine;

// A tree that GameManager colours for the season.
public class TreeColour : MonoBehaviour {
	public SpriteRenderer theRenderer;
	public Color summerColour = Color.white;
	public Color winterColour = new Color(0.85f, 0.9f, 1f, 1f);

	public void SetColor() {
		theRenderer.color = GameManager.theGameManager.isWinter ? winterColour : summerColour;
	}
}
