using System;

/// <summary>
/// Saved choices of the friend game.
/// </summary>
[Serializable]
public class FriendGameData
{
	public string bgId = "bg01";
	// The target moves when set.
	public bool movementFlag;
	// 0 scores by hit distance, anything else by hit score.
	public int targetType;
}
