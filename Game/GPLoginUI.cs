/*
 * On enable, selects tab 0 when Google Play is connected and tab 1 otherwise. The log button does
 * nothing.
 */
using UnityEngine;

public class GPLoginUI : MonoBehaviour {
	public DCTab loginState;
	
	void OnEnable() {
		LogResult( GooglePlayConnection.state == GPConnectionState.STATE_CONNECTED );
	}

	public void ButtonAct_Log () {

	}

	private void LogResult (bool loginFlag) {
		if(loginFlag) {
			loginState.TabSelect(0);
		} else {
			loginState.TabSelect(1);
		}
	}
}
