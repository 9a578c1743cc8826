/// <summary>
/// Game modes.
/// </summary>
public enum DCGameMode
{
	single,
	dual,
	hunting,
	friend,
	elite,
}
