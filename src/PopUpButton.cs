/*
 * Passes a click to the PopUpMessage on a parent, calling yesButton or noButton according to
 * isYes.
 */
using UnityEngine;

public class PopUpButton : MonoBehaviour
{
    public bool isYes;

    private void OnMouseDown()
    {
        if (this.isYes)
        {
            base.GetComponentInParent<PopUpMessage>().yesButton();
        }
        else
        {
            base.GetComponentInParent<PopUpMessage>().noButton();
        }
    }
}
