using UnityEngine;

// The camera of the ending scene, following the player's character while shouldFollow is set.
public class EndingCam : MonoBehaviour
{
	public bool shouldFollow;
	public GameObject trampObject;

	void LateUpdate()
	{
		if (!shouldFollow || !trampObject) return;
		transform.position = new Vector3(trampObject.transform.position.x, transform.position.y, transform.position.z);
	}
}
