/*
 * Checks bag and relationship rules by adding the game's components to new GameObjects in this
 * process, with no scripted play. The static constructor sets the TRAMPGAME_PREFS environment
 * variable to a fresh temporary file before any test in the class runs.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

// The rules that the jobs rest on, checked on the game's own classes in this process.
public class RuleTests {
	static RuleTests() => Environment.SetEnvironmentVariable("TRAMPGAME_PREFS", Path.GetTempFileName());

	[Fact]
	public void TheBagCapsScrapByBagAndBinLiners() {
		InventoryManager bag = new GameObject().AddComponent<InventoryManager>();
		// itemSprites gets one slot for each ITEM_TYPES value up to and including NONE before any
		// item is added.
		bag.itemSprites = new Sprite[(int)ITEM_TYPES.NONE + 1];
		// A plain bag takes 20 scrap but not 21, while a bigger bag together with bin liners
		// raises the cap to 50.
		Assert.True(bag.CanAddScrap(20));
		Assert.False(bag.CanAddScrap(21));
		bag.AddItemToInventory(ITEM_TYPES.BIGGERBAG);
		bag.AddItemToInventory(ITEM_TYPES.BIN_LINERS);
		Assert.Equal(50, bag.GetScrapMax());
	}

	[Fact]
	public void RelationshipsFollowMeetingAndStandingAndAreSaved() {
		StoryManager story = new GameObject().AddComponent<StoryManager>();
		story.Reset();
		story.ChangeStanding(TRAMP_TYPES.JOE, 20);
		// Standing alone does not set the status: until metJoe is true, Joe stays a STRANGER even
		// after a gain of 20.
		Assert.Equal(RelationshipStatus.STRANGER, story.joeRelationshipStatus);
		story.metJoe = true;
		Assert.Equal(RelationshipStatus.LIKED, story.GetRelationshipStatus(TRAMP_TYPES.JOE));
		story.ChangeStanding(TRAMP_TYPES.JOE, -12);
		Assert.Equal(1, (int)story.joeRelationshipStatus);
		story.ChangeStanding(TRAMP_TYPES.JOE, -20);
		Assert.Equal(RelationshipStatus.HATED, story.joeRelationshipStatus);
		story.SaveData();
		// joeStanding is zeroed between saving and loading, so a HATED status after LoadData has
		// to come from the saved data.
		story.joeStanding = 0;
		story.LoadData();
		Assert.Equal(RelationshipStatus.HATED, story.joeRelationshipStatus);
	}
}
