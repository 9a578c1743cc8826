/// <summary>
/// Which elite score the rank display shows.
/// </summary>
public enum PopRankType
{
	daily,
}
