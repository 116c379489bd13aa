/*
 * Fades a lock message in while the pointer is over this UI element and out when it leaves. Each
 * pointer event stops the running fade before starting the other, so the two fades never run at
 * once.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
public class CharacterMenuLockText : MonoBehaviour, UnityEngine.EventSystems.IPointerEnterHandler, UnityEngine.EventSystems.IPointerExitHandler 
{

    //somewhere to display it
    public Text lockText;

    //called on pointer enster
    public void OnPointerEnter(UnityEngine.EventSystems.PointerEventData eData)
    {
        // Stopping first lets a fade-in cut off a fade-out midway and start from the current
        // colour.
        StopAllCoroutines();
        StartCoroutine("FadeIn");
    }

    //on exit
    public void OnPointerExit(UnityEngine.EventSystems.PointerEventData eData)
    {
        StopAllCoroutines();
        StartCoroutine("FadeOut");
    }

    //will fade us in
    IEnumerator FadeIn()
    {
        var t = 0.0f;

        while (t < 1.0f)
        {
            // Lerping from the current colour eases toward white, which it reaches once t nears 1.
            lockText.color = Color.Lerp(lockText.color, Color.white, t);
            yield return null;
            // At 0.6 per second a fade lasts about 1.7 seconds.
            t += Time.deltaTime * 0.6f;
        }

    }

    //fade out
    IEnumerator FadeOut()
    {
        var t = 0.0f;

        while (t < 1.0f)
        {
            lockText.color = Color.Lerp(lockText.color, Color.clear, t);
            yield return null;
            t += Time.deltaTime * 0.6f;
        }
    }
}
