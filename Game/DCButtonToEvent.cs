/*
 * On click sends eventName to the PlayMaker FSM found by fsmObjName and to fsmObj; when both are
 * set, both receive it, the lookup first.
 */
using UnityEngine;
using UnityEngine.UI;

public class DCButtonToEvent : DCButtonToAction
{
	public PlayMakerFSM fsmObj;
	public string fsmObjName;
	public string eventName;

	public override void ButtonAct()
	{
		//들어온 객체를 목표로
		if(! string.IsNullOrEmpty(fsmObjName))
		{
			PlayMakerFSM tempFSM = GameObjectProvider.Instance.GetFSM(fsmObjName);
			tempFSM.SendEvent(eventName);
		}
		if(fsmObj != null)
		{
			fsmObj.SendEvent(eventName);
		}
	}
}
