using System;
using System.IO;
using UnityEngine;
using Xunit;

// The rules that the jobs rest on, checked on the game's own classes in this process.
public class RuleTests {
	static RuleTests() => Environment.SetEnvironmentVariable("TRAMPGAME_PREFS", Path.GetTempFileName());

	[Fact]
	public void TheBagCountsItemsAndCapsScrapByBagAndBinLiners() {
		InventoryManager bag = new GameObject().AddComponent<InventoryManager>();
		bag.itemSprites = new Sprite[(int)ITEM_TYPES.NONE + 1];
		bag.AddItemToInventory(ITEM_TYPES.SANDWICH, 2);
		bag.RemoveItemFromInventory(ITEM_TYPES.SANDWICH);
		Assert.Equal(1, bag.GetItemCount(ITEM_TYPES.SANDWICH));
		bag.RemoveItemFromInventory(ITEM_TYPES.SANDWICH);
		Assert.Empty(bag.theInventory);
		Assert.True(bag.CanAddScrap(20));
		Assert.False(bag.CanAddScrap(21));
		bag.AddItemToInventory(ITEM_TYPES.BIGGERBAG);
		bag.AddItemToInventory(ITEM_TYPES.BIN_LINERS);
		Assert.Equal(50, bag.GetScrapMax());
		Assert.Equal(ITEM_TYPES.NONE, bag.GetRandomUseItemFromInventory());
	}

	[Fact]
	public void EveryShopItemIsTheBagItemOfTheSameName() {
		InventoryManager bag = new GameObject().AddComponent<InventoryManager>();
		foreach (BuildingMenu.itemTypes shopItem in Enum.GetValues(typeof(BuildingMenu.itemTypes))) {
			ITEM_TYPES item = bag.ConvertToInventoyItemType(shopItem);
			Assert.Equal(shopItem.ToString(), item == ITEM_TYPES.LITTER_PICKER ? "LITTERPICKER" : item.ToString());
			Assert.Equal(shopItem, bag.ConvertToShopItemType(item));
		}
	}

	[Fact]
	public void RelationshipsFollowMeetingAndStandingAndAreSaved() {
		StoryManager story = new GameObject().AddComponent<StoryManager>();
		story.Reset();
		story.ChangeStanding(TRAMP_TYPES.JOE, 20);
		Assert.Equal(RelationshipStatus.STRANGER, story.joeRelationshipStatus);
		story.metJoe = true;
		Assert.Equal(RelationshipStatus.LIKED, story.GetRelationshipStatus(TRAMP_TYPES.JOE));
		story.ChangeStanding(TRAMP_TYPES.JOE, -12);
		Assert.Equal(1, (int)story.joeRelationshipStatus);
		story.ChangeStanding(TRAMP_TYPES.JOE, -20);
		Assert.Equal(RelationshipStatus.HATED, story.joeRelationshipStatus);
		story.SaveData();
		story.joeStanding = 0;
		story.LoadData();
		Assert.Equal(RelationshipStatus.HATED, story.joeRelationshipStatus);
	}
}
