/*
 * Pins the object's x position at its starting x plus its starting x scale, applying it in Start
 * and again every frame while y and z stay free.
 */
using UnityEngine;

public class LoadingBar : MonoBehaviour
{
    private Vector3 startScale;
    private float startPositionX;

    private void Start()
    {
        startScale = transform.localScale;
        startPositionX = transform.position.x;

        transform.position = new Vector3(transform.position.x + startScale.x, transform.position.y, transform.position.z);
    }

    private void Update()
    {
        transform.position = new Vector3(startPositionX + startScale.x, transform.position.y, transform.position.z);
    }
}
