using UnityEngine;

// The free camera: while it is activated, the camera stops following the player.
public class CamMover : MonoBehaviour {
	public static bool activated;
}
