/// <summary>
/// Two mouse modes; Simple is first, with value zero.
/// </summary>
public enum MouseMode {
	Simple,
	RightClick_To_Move
}
