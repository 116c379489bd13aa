/*
 * Keeps this object across scene loads, or destroys it when another object with this component
 * shares its GameObject name.
 */
using UnityEngine;

public class DontDestroy : MonoBehaviour
{
	private void Start()
	{
		DontDestroy[] array = Object.FindObjectsOfType<DontDestroy>();
		for (int i = 0; i < array.Length; i++)
		{
			if (array[i].gameObject.name == base.gameObject.name && array[i] != this)
			{
				Object.Destroy(base.gameObject);
			}
		}
		Object.DontDestroyOnLoad(base.gameObject);
	}
}
