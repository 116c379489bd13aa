/// <summary>
/// Four gender choices, numbered 0 (MALE) to 3 (OTHER).
/// </summary>
public enum GENDERS {
	MALE,
	FEMALE,
	TRANS,
	OTHER
}
