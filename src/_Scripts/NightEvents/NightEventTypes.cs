/// <summary>
/// Sorts each night event into one of two kinds, SAFE or BAD.
/// </summary>
public enum NightEventTypes {
	SAFE,
	BAD
}
