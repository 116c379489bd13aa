/*
 * Per-level XP requirement plus the items and buildings it unlocks.
 */
using System;
using System.Collections.Generic;

[Serializable]
public class PlayerLevelData
{
	public int requiredXp;

	public List<ITEM_TYPES> unlockedItems;

	public List<Building.buildingTypes> unlockedBuildings;
}
