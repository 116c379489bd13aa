/// <summary>
/// Mystery event kinds, MUGGING = 0 through NOTHING = 5, in order.
/// </summary>
public enum MysteryEventTypes {
	MUGGING,
	ABUSE,
	DISCOVERY,
	KINDNESS,
	HAPPY_EVENT,
	NOTHING
}
