/// <summary>
/// Two slot states; EMPTY is first, with value zero.
/// </summary>
public enum ItemSlotStates {
	EMPTY,
	FILLED
}
