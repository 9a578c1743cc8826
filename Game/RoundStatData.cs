using System.Collections.Generic;

/// <summary>
/// One round of a season table (the roundStat rows). Single and hunting rounds ask for a
/// targetScore; single rounds have missions, hunting rounds a bullseye missionNumber and duel
/// rounds a rival.
/// </summary>
public class RoundStatData
{
	// Distance to the target in metres.
	public float targetDist;
	public bool isMovingTarget;
	public int targetScore;
	public int missionNumber;
	public string rivalId;
	public List<MissionOriginalData> missions = new List<MissionOriginalData>();
}
