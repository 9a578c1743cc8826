/*
 * Shows the round number one-based, so internal round 0 displays as 1.
 */
using UnityEngine;
using UnityEngine.UI;

public class RoundNum : MonoBehaviour
{

	public Text roundText;

	void OnEnable ()
	{

		if (DataClass.Instance == null) {
			return;
		}
		roundText.text = string.Format ("{0}", DataClass.Instance.gameData.currentRoundNum + 1);
	}
}
