/// <summary>
/// A single-round mission from the season table: its kind and the number it asks for.
/// </summary>
public class MissionOriginalData
{
	public MissionType missionType;
	public int goal;
}
