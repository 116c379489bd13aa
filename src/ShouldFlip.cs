/*
 * Marks a GameObject with one public shouldFlip flag and no behaviour.
 */
using UnityEngine;

public class ShouldFlip : MonoBehaviour
{

	public bool shouldFlip;

}
