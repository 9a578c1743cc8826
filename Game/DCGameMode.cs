/// <summary>
/// Game modes; single must stay 0 (GameControl tests the mode as an int).
/// </summary>
public enum DCGameMode
{
	single,
	dual,
	hunting,
	friend,
	elite,
}
