using UnityEngine;

public class Sunlight : MonoBehaviour
{
	Light theLight;
	int lightStage;
	// Use this for initialization
	void Start ()
	{
		theLight = GetComponent<Light> ();
	}
	
	// Update is called once per frame
	void Update ()
	{
		// Yaw between 80° and 250° turns at 0.49°/s. The rest of the circle turns about 11 times
		// faster.
		if (transform.rotation.eulerAngles.y < 250 && transform.rotation.eulerAngles.y > 80) {

			transform.Rotate (0, (0.49f) * Time.deltaTime, 0);

		} else {
			transform.Rotate (0, (5.49f) * Time.deltaTime, 0);
		}
	}
}
