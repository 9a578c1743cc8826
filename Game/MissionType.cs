/// <summary>
/// Single-round mission kinds; OverScore and TotalScore are checked against the running total.
/// </summary>
public enum MissionType
{
	OverScore,
	TotalScore,
}
