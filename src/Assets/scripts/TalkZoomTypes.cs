/// <summary>
/// Kinds of talk zoom; NO_ZOOM is first, with value zero.
/// </summary>
public enum TalkZoomTypes {
	NO_ZOOM,
	BRIDGE,
	CAMP
}
