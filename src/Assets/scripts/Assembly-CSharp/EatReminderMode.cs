/// <summary>
/// Modes of an eat reminder; HIDE is another name for OFF.
/// </summary>
public enum EatReminderMode {
	OFF,
	HIDE = OFF,
	LOWEST_VALUE_FOOD,
	HIGHEST_VALUE_FOOD
}
