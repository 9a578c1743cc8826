/*
 * Keeps the credit counter equal to the user's coin count. It listens for coin changes only while
 * enabled and shows the current value as soon as it is enabled.
 */
using UnityEngine;

public class CreditSlot : MonoBehaviour {
	public DCNumberCounting credit;

	void OnEnable() {
		if(DataClass.Instance == null) return;

		DataClass.Instance.userData.OnCoinNumChange.OnAction += UpdateCredit;

		UpdateCredit(DataClass.Instance.userData.CoinNum);
	}

	void OnDisable() {
		if(DataClass.Instance == null) return;

		DataClass.Instance.userData.OnCoinNumChange.OnAction -= UpdateCredit;
	}

	void UpdateCredit(int coinNum) {
		credit.Val = coinNum;
	}
}
