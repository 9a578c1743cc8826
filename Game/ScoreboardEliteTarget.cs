using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Elite scoreboard: the run's score and shot number, and after each shot the bonus sum (ring
/// score × combo multiplier × quick multiplier), shown until the next shot.
/// </summary>
public class ScoreboardEliteTarget : MonoBehaviour
{
	public Text scoreText;
	public Text shotText;
	public GameObject bonusObj;
	public Text bonusText;
	public Text comboText;
	public Text quickText;

	public void UpdateShotCount ()
	{
		GameData gameData = DataClass.Instance.gameData;
		// The shot count is zero-based; the shot about to be taken is shown.
		shotText.text = (gameData.currentShotCount + 1).ToString ();
		scoreText.text = string.Format ("{0:n0}", gameData.EliteTargetScore);
		bonusObj.SetActive (false);
	}

	/// <summary>
	/// A score of 0 (below 9 rings) shows no bonus.
	/// </summary>
	public void PopBonus (int score, int combo, int comboMul, float shotDuring, int quickMul)
	{
		scoreText.text = string.Format ("{0:n0}", DataClass.Instance.gameData.EliteTargetScore);
		bonusObj.SetActive (score > 0);
		bonusText.text = string.Format ("{0} x {1} x {2} = {3:n0}", score, comboMul, quickMul, score * comboMul * quickMul);
		comboText.text = combo >= 2 ? string.Format ("{0} COMBO", combo) : string.Empty;
		quickText.text = string.Format ("{0:0.00}s", shotDuring);
	}
}
