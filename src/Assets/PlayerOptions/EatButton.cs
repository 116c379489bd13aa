/*
 * Shows a pulsing eat prompt once the tramp's hunger reaches zero while food is in the inventory,
 * and eats one item when clicked. FixedUpdate decides on every physics step whether the icon
 * should slide in or out. The showing flag stops it from restarting a slide already under way.
 * Each slide begins with StopAllCoroutines, which also ends the endless DoPulse loop that
 * BringInIcon launches. A click walks a fixed priority list of food types: the lowest-value list
 * by default, or the highest-value list in HIGHEST_VALUE_FOOD mode.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class EatButton : MonoBehaviour
{
	/// <summary>
	/// Set at the start of each slide rather than the end, so the next FixedUpdate does not restart
	/// the same slide.
	/// </summary>
	private bool showing;

	public CanvasGroup theCanvasGroup;

	public RectTransform theTransform;

	public Image pulseImage;

	private Color origImageColour;

	public Color pulseColour;

	private void Awake()
	{
		// Captured once so DoPulse can fade back to the image's starting colour.
		origImageColour = pulseImage.color;
	}

	public void Click()
	{
		if (InventoryManager.instance.HasFood())
		{
			Tramp.theTramp.StopMoving();
			// Any mode other than HIGHEST_VALUE_FOOD falls through to the default.
			switch (PauseMenu.currentEatReminderMode)
			{
			default:
				EatLowestValueFood();
				break;
			case EatReminderMode.HIGHEST_VALUE_FOOD:
				EatHighestValueFood();
				break;
			}
		}
	}

	private void EatHighestValueFood()
	{
		// One item per click: the first type in this list with a count above zero.
		if (InventoryManager.instance.GetItemCount(ITEM_TYPES.CAKE) > 0)
		{
			InventoryManager.instance.ConsumeItem(ITEM_TYPES.CAKE);
		}
		else if (InventoryManager.instance.GetItemCount(ITEM_TYPES.BURGER) > 0)
		{
			InventoryManager.instance.ConsumeItem(ITEM_TYPES.BURGER);
		}
		else if (InventoryManager.instance.GetItemCount(ITEM_TYPES.BREAD_LOAF) > 0)
		{
			InventoryManager.instance.ConsumeItem(ITEM_TYPES.BREAD_LOAF);
		}
		else if (InventoryManager.instance.GetItemCount(ITEM_TYPES.SALAD) > 0)
		{
			InventoryManager.instance.ConsumeItem(ITEM_TYPES.SALAD);
		}
		else if (InventoryManager.instance.GetItemCount(ITEM_TYPES.MEALDEAL) > 0)
		{
			InventoryManager.instance.ConsumeItem(ITEM_TYPES.MEALDEAL);
		}
		else if (InventoryManager.instance.GetItemCount(ITEM_TYPES.SANDWICH) > 0)
		{
			InventoryManager.instance.ConsumeItem(ITEM_TYPES.SANDWICH);
		}
		else if (InventoryManager.instance.GetItemCount(ITEM_TYPES.HOTDOG) > 0)
		{
			InventoryManager.instance.ConsumeItem(ITEM_TYPES.HOTDOG);
		}
		else if (InventoryManager.instance.GetItemCount(ITEM_TYPES.SAUSAGEROLL) > 0)
		{
			InventoryManager.instance.ConsumeItem(ITEM_TYPES.SAUSAGEROLL);
		}
		else if (InventoryManager.instance.GetItemCount(ITEM_TYPES.CHOCOLATE) > 0)
		{
			InventoryManager.instance.ConsumeItem(ITEM_TYPES.CHOCOLATE);
		}
		else if (InventoryManager.instance.GetItemCount(ITEM_TYPES.SNACK_BAR) > 0)
		{
			InventoryManager.instance.ConsumeItem(ITEM_TYPES.SNACK_BAR);
		}
		else if (InventoryManager.instance.GetItemCount(ITEM_TYPES.FRUIT) > 0)
		{
			InventoryManager.instance.ConsumeItem(ITEM_TYPES.FRUIT);
		}
		else if (InventoryManager.instance.GetItemCount(ITEM_TYPES.CRISPS) > 0)
		{
			InventoryManager.instance.ConsumeItem(ITEM_TYPES.CRISPS);
		}
	}

	private void EatLowestValueFood()
	{
		if (InventoryManager.instance.GetItemCount(ITEM_TYPES.CRISPS) > 0)
		{
			InventoryManager.instance.ConsumeItem(ITEM_TYPES.CRISPS);
		}
		else if (InventoryManager.instance.GetItemCount(ITEM_TYPES.FRUIT) > 0)
		{
			InventoryManager.instance.ConsumeItem(ITEM_TYPES.FRUIT);
		}
		else if (InventoryManager.instance.GetItemCount(ITEM_TYPES.SNACK_BAR) > 0)
		{
			InventoryManager.instance.ConsumeItem(ITEM_TYPES.SNACK_BAR);
		}
		else if (InventoryManager.instance.GetItemCount(ITEM_TYPES.CHOCOLATE) > 0)
		{
			InventoryManager.instance.ConsumeItem(ITEM_TYPES.CHOCOLATE);
		}
		else if (InventoryManager.instance.GetItemCount(ITEM_TYPES.SAUSAGEROLL) > 0)
		{
			InventoryManager.instance.ConsumeItem(ITEM_TYPES.SAUSAGEROLL);
		}
		else if (InventoryManager.instance.GetItemCount(ITEM_TYPES.HOTDOG) > 0)
		{
			InventoryManager.instance.ConsumeItem(ITEM_TYPES.HOTDOG);
		}
		else if (InventoryManager.instance.GetItemCount(ITEM_TYPES.SANDWICH) > 0)
		{
			InventoryManager.instance.ConsumeItem(ITEM_TYPES.SANDWICH);
		}
		else if (InventoryManager.instance.GetItemCount(ITEM_TYPES.MEALDEAL) > 0)
		{
			InventoryManager.instance.ConsumeItem(ITEM_TYPES.MEALDEAL);
		}
		else if (InventoryManager.instance.GetItemCount(ITEM_TYPES.SALAD) > 0)
		{
			InventoryManager.instance.ConsumeItem(ITEM_TYPES.SALAD);
		}
		else if (InventoryManager.instance.GetItemCount(ITEM_TYPES.BREAD_LOAF) > 0)
		{
			InventoryManager.instance.ConsumeItem(ITEM_TYPES.BREAD_LOAF);
		}
		else if (InventoryManager.instance.GetItemCount(ITEM_TYPES.CAKE) > 0)
		{
			InventoryManager.instance.ConsumeItem(ITEM_TYPES.CAKE);
		}
		else if (InventoryManager.instance.GetItemCount(ITEM_TYPES.BURGER) > 0)
		{
			InventoryManager.instance.ConsumeItem(ITEM_TYPES.BURGER);
		}
	}

	private void FixedUpdate()
	{
		// Hunger must be exactly zero. The icon also needs food, a tramp free to move, no building
		// and no pause menu; otherwise it slides out if it is showing.
		if (Tramp.theTramp.hunger == 0f && PauseMenu.currentEatReminderMode != EatReminderMode.HIDE)
		{
			if (InventoryManager.instance.HasFood())
			{
				if (Tramp.theTramp.canMove && !GameManager.theGameManager.IsInBuilding() && !PauseMenu.isShowing)
				{
					if (!showing)
					{
						StopAllCoroutines();
						StartCoroutine(BringInIcon());
					}
				}
				else if (showing)
				{
					StopAllCoroutines();
					StartCoroutine(BringOutIcon());
				}
			}
			else if (showing)
			{
				StopAllCoroutines();
				StartCoroutine(BringOutIcon());
			}
		}
		else if ((showing && Tramp.theTramp.hunger > 0f) || PauseMenu.currentEatReminderMode == EatReminderMode.HIDE)
		{
			StopAllCoroutines();
			StartCoroutine(BringOutIcon());
		}
	}

	private IEnumerator DoPulse()
	{
		// Brightens toward pulseColour over about 1.05 seconds and back over about 0.69 seconds,
		// then starts itself again; only StopAllCoroutines ends the loop.
		for (float t = 0f; t < 1f; t += Time.deltaTime * 0.95f)
		{
			pulseImage.color = Color.Lerp(pulseImage.color, pulseColour, t);
			yield return null;
		}
		for (float t = 0f; t < 1f; t += Time.deltaTime * 1.45f)
		{
			pulseImage.color = Color.Lerp(pulseImage.color, origImageColour, t);
			yield return null;
		}
		StartCoroutine(DoPulse());
	}

	private IEnumerator BringInIcon()
	{
		showing = true;
		// The on-screen spot. Alpha rises linearly over about 0.91 seconds while the position
		// eases in.
		Vector3 targetPosition = new Vector3(380f, -210f, 0f);
		for (float t = 0f; t < 1f; t += Time.deltaTime * 1.1f)
		{
			theCanvasGroup.alpha = Mathf.Lerp(0f, 1f, t);
			theTransform.localPosition = Vector3.Lerp(theTransform.localPosition, targetPosition, t);
			yield return null;
		}
		StartCoroutine(DoPulse());
	}

	private IEnumerator BringOutIcon()
	{
		showing = false;
		// Off to the right at x = 500; this slide takes about 0.71 seconds.
		Vector3 targetPosition = new Vector3(500f, -210f, 0f);
		for (float t = 0f; t < 1f; t += Time.deltaTime * 1.4f)
		{
			theCanvasGroup.alpha = Mathf.Lerp(1f, 0f, t);
			theTransform.localPosition = Vector3.Lerp(theTransform.localPosition, targetPosition, t);
			yield return null;
		}
	}
}
