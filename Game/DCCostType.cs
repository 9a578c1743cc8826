/// <summary>
/// Currency of a DCCost. notAvailable can never be paid, free is always paid.
/// </summary>
public enum DCCostType
{
	notAvailable,
	free,
	gold,
}
