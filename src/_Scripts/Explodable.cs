using UnityEngine;

// A sprite of the ending's city that breaks into falling pieces.
public class Explodable : MonoBehaviour
{
	public Rigidbody2D[] pieces;

	public void explode()
	{
		GetComponent<SpriteRenderer>().enabled = false;
		foreach (Rigidbody2D piece in pieces)
		{
			piece.gameObject.SetActive(true);
			piece.AddForce(new Vector2(Random.Range(-200f, 200f), Random.Range(100f, 400f)));
			piece.AddTorque(Random.Range(-50f, 50f));
		}
	}
}
