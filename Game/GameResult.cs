/// <summary>
/// Codes returned by DataClass.JudgeShotResult in dual mode.
/// </summary>
public static class GameResult
{
	public const int Win = 1;
}
