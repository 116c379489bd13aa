/*
 * Mirrors about half of the objects at Awake, using the sprite renderer's flipX or, with no
 * renderer, a negative x scale. On buildings it also mirrors the x centre of every BoxCollider to
 * match the flipped art.
 */
using UnityEngine;

public class RandomSpriteFlip : MonoBehaviour
{

    void Awake () {
        // Range(0,10) < 5 is true for 0 through 4, an even chance.
        if (Random.Range(0, 10) < 5) {
            if (GetComponent<SpriteRenderer>()) {

                GetComponent<SpriteRenderer>().flipX = true;
            } else {
                transform.localScale = new Vector3(-transform.localScale.x, transform.localScale.y, transform.localScale.z);

            }

            if (GetComponent<Building>()) { // for colliders
                BoxCollider[] colliders = GetComponents<BoxCollider>();
                for (int i = 0; i < colliders.Length; i++) {
                    colliders[i].center = new Vector3(-colliders[i].center.x, colliders[i].center.y, colliders[i].center.z);
                }
            }
        }
    }


}
