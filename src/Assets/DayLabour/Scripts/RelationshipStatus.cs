/// <summary>
/// A character's standing with the player; STRANGERS is another name for STRANGER (0).
/// </summary>
public enum RelationshipStatus {
	HATED = -1,
	STRANGER,
	STRANGERS = STRANGER,
	AQUAINTANCE,
	LIKED,
	TRUSTED
}
