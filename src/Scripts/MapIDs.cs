/// <summary>
/// Map IDs in declaration order, from MYSTERY = 0 to EXIT = 4.
/// </summary>
public enum MapIDs {
	MYSTERY,
	PICNIC,
	CAMP,
	BRIDGE,
	EXIT
}
