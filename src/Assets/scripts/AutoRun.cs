/*
 * Each time it is enabled, the object spawns 10 units left or right of Tramp.theTramp at one of
 * two heights and runs toward it at speed units per second. It deactivates once 13 or more units
 * away horizontally.
 */
using UnityEngine;

public class AutoRun : MonoBehaviour
{
    public SpriteRenderer theRenderer;
    public float speed;
    bool runningLeft;

    void OnEnable()
    {
        float yPos = -3.6f;

        if (Random.value < 0.5f)
        {
            yPos = -1;
        }

        // Random.Range with ints returns 0 to 9, so values 0 to 4 give an even chance of spawning
        // on the left.
        if (Random.Range(0, 10) < 5)
        {
            transform.position = new Vector3(Tramp.theTramp.transform.position.x - 10f, yPos, 27.65f);
        }
        else
        {
            transform.position = new Vector3(Tramp.theTramp.transform.position.x + 10f, yPos, 27.65f);
        }

        // Spawning at +10 means running left, with the sprite flipped to face that way.
        if (Tramp.theTramp.transform.position.x < transform.position.x)
        {
            theRenderer.flipX = true;
            runningLeft = true;
        }
        else
        {
            theRenderer.flipX = false;
            runningLeft = false;
        }
    }

    // Update is called once per frame
    void Update()
    {
        if (runningLeft)
        {
            Vector3 newPos = new Vector3(transform.position.x - (Time.deltaTime * speed), transform.position.y, transform.position.z);
            transform.position = newPos;
        }
        else
        {
            Vector3 newPos = new Vector3(transform.position.x + (Time.deltaTime * speed), transform.position.y, transform.position.z);
            transform.position = newPos;
        }

        // Starting at offset ±10, a stationary tramp is passed and the object deactivates about 23
        // units later.
        if (transform.position.x - Tramp.theTramp.transform.position.x < 13 && transform.position.x - Tramp.theTramp.transform.position.x > -13)
        {
          
        }
        else
        {
            gameObject.SetActive(false);
        }

    }



}
