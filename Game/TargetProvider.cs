using UnityEngine;

/// <summary>
/// Places the target of the current round and makes it gameData.currentTarget: the ring face for
/// distance scoring, the animal for hit-score games, or the piles of a bonus round. Season rounds
/// take the distance from their round stats; friend and elite games use the fields below.
/// </summary>
public class TargetProvider : MonoBehaviour
{
	public Transform ringTarget;
	public Transform animalTarget;
	public Transform bonusPiles;
	public float friendTargetDist = 30f;
	public float eliteTargetDist = 50f;

	public float GetTargetDist ()
	{
		GameData gameData = DataClass.Instance.gameData;
		RoundStatData stat = gameData.GetRoundStat ();
		if (stat != null)
			return stat.targetDist;
		return gameData.gameMode == DCGameMode.friend ? friendTargetDist : eliteTargetDist;
	}

	public void TargetReset ()
	{
		GameData gameData = DataClass.Instance.gameData;
		bool byScore = gameData.gameMode == DCGameMode.hunting
			|| (gameData.gameMode == DCGameMode.friend && DataClass.Instance.userData.friendGameData.targetType != 0);
		Place (byScore ? animalTarget : ringTarget);
	}

	public void BonusPilesReset ()
	{
		Place (bonusPiles);
		bonusPiles.GetComponent<DetectStable> ().ResetPiles ();
	}

	/// <summary>
	/// Only the chosen target stays on; switching it off first also stops a moving target.
	/// </summary>
	void Place (Transform target)
	{
		ringTarget.gameObject.SetActive (false);
		animalTarget.gameObject.SetActive (false);
		bonusPiles.gameObject.SetActive (false);
		target.gameObject.SetActive (true);
		target.position = new Vector3 (target.position.x, target.position.y, GetTargetDist ());
		DataClass.Instance.gameData.currentTarget = target;
	}
}
