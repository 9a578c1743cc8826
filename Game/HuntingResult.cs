/// <summary>
/// Codes returned by DataClass.JudgeShotResult in hunting mode.
/// </summary>
public static class HuntingResult
{
	public const int Achive = 2;
}
