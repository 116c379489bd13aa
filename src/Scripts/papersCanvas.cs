/*
 * While enabled, refreshes the label with the number of papers left every 0.6 s. Wait restarts
 * itself, and OnDisable ends the loop.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class papersCanvas : MonoBehaviour
{
    public Text paperCountText;


    private IEnumerator Wait()
    {
        yield return new WaitForSeconds(0.6f);
        paperCountText.text = "Papers left: " + InventoryManager.instance.GetItemCount(ITEM_TYPES.PAPERS);
        StartCoroutine("Wait");
    }


    void OnDisable ()
	{
        StopAllCoroutines();
	}


    void OnEnable ()
	{
        StartCoroutine("Wait");
	}
}
