public enum EatReminderMode {
	HIDE,
	LOWEST_VALUE_FOOD,
	HIGHEST_VALUE_FOOD,
	OFF
}
