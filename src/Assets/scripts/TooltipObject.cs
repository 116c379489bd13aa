/*
 * Shows this object's tooltip type on every frame the mouse is over its collider, and hides the
 * tooltip on exit.
 */
using UnityEngine;

public class TooltipObject : MonoBehaviour {
	public Tooltip.TIP_TYPE theType;
	// Use this for initialization
	void Start () {

	}

    void OnMouseOver()
    {
        Tooltip.theTooltip.ShowTip(theType);
    }

    void OnMouseExit()
    {
        Tooltip.theTooltip.Hide();
    }
}
