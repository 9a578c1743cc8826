/*
 * Sends eventName to the state machine found by fsmObjName, to fsmObj, or to both, depending on
 * which is set.
 */
using UnityEngine;

public class BackEventAct : MonoBehaviour {
	public PlayMakerFSM fsmObj;

	public string fsmObjName;
	public string eventName;

	void BackEvent() {
		if(!string.IsNullOrEmpty(fsmObjName)) {
			PlayMakerFSM fsm = GameObjectProvider.Instance.GetFSM(fsmObjName);
			fsm.SendEvent(eventName);
		}
		
		if(fsmObj != null)
			fsmObj.SendEvent(eventName);
	}
}
