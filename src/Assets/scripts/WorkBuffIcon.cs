using UnityEngine;
using UnityEngine.UI;

// One work buff (trait) shown in the pause menu's Jobs tab.
public class WorkBuffIcon : MonoBehaviour {
	public WORK_BUFFS buff;
	public Image theImage;
	public Text theText;
	// One sprite for each WORK_BUFFS value, in its order.
	public Sprite[] buffSprites;

	public void Setup() {
		theText.text = buff.ToString().Replace('_', ' ');
		theImage.sprite = buffSprites[(int)buff];
	}
}
