/*
 * One quick-bar button that shows an inventory item and uses it on click. Right-clicking it while
 * the pocket is open empties the slot and opens the pause menu to pick a new item.
 */
using UnityEngine;

public class QuickBarSlot : InventoryButton
{
	public Sprite emptyImage;

	public ItemSlotStates currentState = ItemSlotStates.EMPTY;

	public override void setupPerks()
	{
		base.setupPerks();
		if (currentState == ItemSlotStates.EMPTY)
		{
			questionMarkText.text = string.Empty;
			buttonImage.sprite = emptyImage;
		}
		else
		{
			buttonImage.sprite = InventoryManager.instance.GetSpriteForItem(theItem);

			// Permanent items show no count; all others show how many are held.
			if (InventoryManager.instance.IsItemPermanent(theItem))
			{
				questionMarkText.text = string.Empty;
			}
			else
			{
				questionMarkText.text = InventoryManager.instance.GetItemCount(theItem).ToString();
			}
		}
	}

	private void OnMouseOver()
	{
		// GetMouseButtonUp(1) is true on the frame the right button is released.
		if (Input.GetMouseButtonUp(1) && PocketManager.instance.isOpen == true)
		{
			PocketManager.instance.currentlySelectedSlot = this;
			this.currentState = ItemSlotStates.EMPTY;
			this.setupPerks();
			PauseMenu.instance.isSelectingQuickItem = true;
			TimeManager.theTimeManager.activatePauseMenu();
		}
	}

	public override void Click()
	{
        // Uses the item only while at least one is held, then refreshes the displayed count.
        if (theItem != ITEM_TYPES.NONE && InventoryManager.instance.GetItemCount(theItem) > 0)
		{
			base.Click();
			setupPerks();
		}
	}
}
