/// <summary>
/// Codes returned by DataClass.JudgeShotResult in single mode.
/// </summary>
public static class SingleResult
{
	public const int Achive = 2;
}
