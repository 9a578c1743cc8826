using UnityEngine;

/// <summary>
/// Podium of the friend result: one stair per player, a step taller for each rank above the
/// last; tied players stand on the same step.
/// </summary>
public class RankStairDisplay : MonoBehaviour
{
	public Transform[] stairs;

	public void Init (int[] scores)
	{
		int[] rank = DCUtility.GetRankBlock (scores);
		for (int i = 0; i < stairs.Length; i++) {
			stairs [i].gameObject.SetActive (i < scores.Length);
			if (i < scores.Length)
				stairs [i].localScale = new Vector3 (1f, scores.Length - rank [i], 1f);
		}
	}
}
