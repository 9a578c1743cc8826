/*
 * On each enable, shows the current target's z position rounded to a whole number, followed by an
 * M.
 */
using UnityEngine;
using UnityEngine.UI;

public class DistHUDUI : MonoBehaviour {
	public Text distText;

	void OnEnable () {
		if(DataClass.Instance == null) return;

		UpdateUI();
	}

	void UpdateUI () {
		if(DataClass.Instance.gameData.currentTarget == null) return;

		distText.text = DataClass.Instance.gameData.currentTarget.position.z.ToString("0") + "M";
	}
}
