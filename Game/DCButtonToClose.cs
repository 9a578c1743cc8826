/*
 * Closes parentObj on click through GameObjectProvider, destroying it or only quitting it per
 * closeAndDestroy, normally after waiting for the end of the frame.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class DCButtonToClose : DCButtonToAction
{
	public GameObject parentObj;
	public bool closeAndDestroy;
	public bool ignoreWaitEndOfFrame;

	public override void ButtonAct()
	{
		// A coroutine can't start on an inactive object, so that case closes at once.
		if(gameObject.activeSelf && !ignoreWaitEndOfFrame)
			StartCoroutine(CloseAct());
		else
			Close();
	}

	IEnumerator CloseAct()
	{
		yield return new WaitForEndOfFrame();
		Close();
	}

	void Close()
	{
		if(closeAndDestroy)
			GameObjectProvider.Instance.KillObject(parentObj);
		else
			GameObjectProvider.Instance.QuitObject(parentObj);
	}
}
