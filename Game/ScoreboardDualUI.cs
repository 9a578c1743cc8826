using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Duel scoreboard: the set points of the player and the rival.
/// </summary>
public class ScoreboardDualUI : MonoBehaviour
{
	public Text playerSetText;
	public Text rivalSetText;

	void OnEnable ()
	{
		if (DataClass.Instance == null)
			return;

		UpdateSetScore ();
	}

	public void UpdateSetScore ()
	{
		GameData gameData = DataClass.Instance.gameData;
		playerSetText.text = gameData.playerData.setScore.ToString ();
		rivalSetText.text = gameData.rivalData.setScore.ToString ();
	}
}
