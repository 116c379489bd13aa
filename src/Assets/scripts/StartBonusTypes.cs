/// <summary>
/// Six kinds of start bonus, numbered 0 (FOOD) to 5 (PERM_ITEM).
/// </summary>
public enum StartBonusTypes {
	FOOD,
	CASH,
	UTILITY,
	SURVIVAL_KIT,
	PERK,
	PERM_ITEM
}
