/*
 * On enable, sends CANCEL when the FSM is in the aim or aim-bonus state.
 */
using UnityEngine;

public class PauseAndAimCancel : MonoBehaviour
{
	public PlayMakerFSM fsm;

	void OnEnable ()
	{
		if (fsm != null) {
			if (fsm.ActiveStateName == "aim" ||
				fsm.ActiveStateName == "aim-bonus") {
				fsm.SendEvent ("CANCEL");
			}
		}
	}
}
