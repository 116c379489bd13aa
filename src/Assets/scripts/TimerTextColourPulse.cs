/*
 * Pulses a UI Text's colour from its starting colour toward a target colour and back in a
 * coroutine. The pulse repeats while TimeManager.hours is above 17. Other code reaches it through
 * the static instance and calls DoPulse or StopPulse.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class TimerTextColourPulse : MonoBehaviour
{
    public static TimerTextColourPulse instance;

    private Color fadeFromColour;
    public Color fadeToColour = Color.red;
    public float speed = 1;

    Text theText;

    void Start()
    {
        theText = GetComponent<Text>();
        fadeFromColour = theText.color;
        instance = this;
    }

    public void DoPulse()
    {
        StopAllCoroutines();
        StartCoroutine("Pulse");
    }

    public void StopPulse()
    {
        StopAllCoroutines();
        theText.color = fadeFromColour;
    }

    IEnumerator Pulse()
    {
        float t = 0;
        while (t < 1)
        {
            // Lerping from the current colour with a rising t eases toward the target colour. The
            // loop ends as t reaches 1, so the colour may stop just short of the target.
            theText.color = Color.Lerp(theText.color, fadeToColour, t);
            yield return null;
            t += Time.deltaTime * speed;
        }

        t = 0;
        while (t < 1)
        {
            theText.color = Color.Lerp(theText.color, fadeFromColour, t);
            yield return null;
            t += Time.deltaTime * speed;
        }

        theText.color = fadeFromColour;

        // The coroutine restarts itself only after a full cycle has finished, so the pulse
        // continues past 17:00 without another DoPulse call.
        if (TimeManager.hours > 17)
        {
            StartCoroutine("Pulse");
        }
    }
}
