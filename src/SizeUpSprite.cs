/*
 * Shows and hides a sprite by fading its colour while moving it between local heights 0.45 and
 * 0.55. DoFadeIn and DoFadeOut stop whatever fade is running before starting theirs, and isActive
 * reflects the latest request. Awake places the sprite at the low height and starts a fade-out.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class SizeUpSprite : MonoBehaviour
{
    public bool isActive;
    SpriteRenderer theRenderer;

    float startYPosition = 0.45f;
    float endYPosition = 0.55f;

    void Awake()
    {
        theRenderer = GetComponent<SpriteRenderer>();
        transform.localPosition = new Vector3(transform.localPosition.x, startYPosition, transform.localPosition.z);
        DoFadeOut();
    }

    public void DoFadeIn()
    {
        StopAllCoroutines();
        StartCoroutine("FadeIn");
    }

    public void DoFadeOut()
    {
        StopAllCoroutines();
        StartCoroutine("FadeOut");
    }

    IEnumerator FadeIn()
    {
        isActive = true;

        // The fade-in starts only after a 0.6 s delay.
        yield return new WaitForSeconds(0.6f);

        float speed = 1.5f;

        Vector3 targetPosition = new Vector3(transform.localPosition.x, endYPosition, transform.localPosition.z);

        // Each frame lerps from the current colour and position by a growing t, so the change
        // eases out; at speed 1.5, the loop ends after about 0.67 s.
        for (float t = 0f; t < 1f; t += Time.deltaTime * speed)
        {
            theRenderer.color = Color.Lerp(theRenderer.color, Color.white, t);
            transform.localPosition = Vector3.Lerp(transform.localPosition, targetPosition, t);
            
            yield return null;
        }
    }

    IEnumerator FadeOut()
    {
        isActive = false;

        float speed = 1.5f;

        Vector3 targetPosition = new Vector3(transform.localPosition.x, startYPosition, transform.localPosition.z);

        for (float t = 0f; t < 1f; t += Time.deltaTime * speed)
        {
            theRenderer.color = Color.Lerp(theRenderer.color, Color.clear, t);
            transform.localPosition = Vector3.Lerp(transform.localPosition, targetPosition, t);
            
            yield return null;
        }
    }
}
