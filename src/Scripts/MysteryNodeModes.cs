/// <summary>
/// Mystery node modes; NONE is first, then top, mid and bottom.
/// </summary>
public enum MysteryNodeModes {
	NONE,
	TOP_ACTIVE,
	MID_ACTIVE,
	BOT_ACTIVE
}
