/*
 * Closing the busking menu stops the player character's busking.
 */
using UnityEngine;
using UnityEngine.UI;

public class BuskingMenu : MonoBehaviour {

	public void DoClose() {
		Tramp.theTramp.stopBusking();
	}
}
