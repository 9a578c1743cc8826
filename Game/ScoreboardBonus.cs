using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Bonus-round scoreboard: piles broken so far and the coins of the round.
/// </summary>
public class ScoreboardBonus : MonoBehaviour
{
	public Text pilesText;
	public Text coinText;

	void OnEnable ()
	{
		if (DataClass.Instance == null)
			return;

		Refresh ();
	}

	public void Refresh ()
	{
		GameData gameData = DataClass.Instance.gameData;
		pilesText.text = gameData.totalBreakPilesNum.ToString ();
		coinText.text = string.Format ("{0:n0}", gameData.getCoinInGame);
	}
}
