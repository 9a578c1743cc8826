/*
 * On enable, fills in the final score, the coins earned in this game with a plus sign, and the
 * user's coin total; back sends EXITGAME to the storyboard.
 */
using UnityEngine;
using UnityEngine.UI;

public class GameOverSingle : MonoBehaviour {
	public Text scoreText;
	public Text coinText;
	public Text bonusCoinText;

	void OnEnable () {
		if(DataClass.Instance == null) return;

		Init();
	}

	void Init () {
		scoreText.text = DataClass.Instance.gameData.GetFinalScore().ToString();

		bonusCoinText.text = string.Format("+{0}", DataClass.Instance.gameData.getCoinInGame);

		UserData user = DataClass.Instance.userData;
		// The n0 format groups thousands with no decimals, so 12345 becomes 12,345 under a comma
		// culture.
		coinText.text = user.CoinNum.ToString("n0");
	}

	void BackEvent() {
		GameObjectProvider.Instance.GetFSM("storyboard").SendEvent("EXITGAME");
	}
}
