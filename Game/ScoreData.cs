using UnityEngine;

/// <summary>
/// Ring scores. Hit distances are measured from the target centre in face radii, so 1 is the edge
/// of the face and anything at 1 or beyond misses.
/// </summary>
public static class ScoreData
{
	/// <summary>
	/// The face is split into ringScale rings of equal width, scoring ringScale in the centre ring
	/// down to 1 at the edge. On the 10-ring scale each ring is 0.1 wide, so 0.15 scores 9; on the
	/// 12-ring scale 0.15 scores 11.
	/// </summary>
	public static int GetScoreByDist(float dist, int ringScale)
	{
		if (dist >= 1f)
			return 0;
		return ringScale - Mathf.FloorToInt(dist * ringScale);
	}
}
