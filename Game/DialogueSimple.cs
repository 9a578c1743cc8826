/*
 * Has no text of its own and only routes a yes (0) or no (1) press to the handler set by Init,
 * with click sounds.
 */
using UnityEngine;
using System;

public class DialogueSimple : DCAnimateClose
{
	private string yesSound;
	private string noSound;
	private bool dontKiilWithSelect;

	private Action<int> selectAction;
    
	void OnEnable ()
	{
		DCUtility.soundPop (gameObject, "pop");
		noSound = yesSound = "click";
	}

	void OnDisable ()
	{
	}

	public void Init (Action<int> handler , bool dontKiilWithSelect = false)
	{
		this.dontKiilWithSelect = dontKiilWithSelect;
		selectAction = handler;
	}

	// 0 : yes, 1 : no
	public void ButtonActSelect (int selectOption)
	{
		DCUtility.soundPopAtOrigin (selectOption == 0 ? yesSound : noSound);

		if (selectAction != null) {
			selectAction (selectOption);
		}


		// When Init got dontKiilWithSelect as true, the dialog stays open after a press and the
		// caller must remove it.
		if (! dontKiilWithSelect) {
			GameObjectProvider.Instance.KillObject (gameObject);
		}
	}
}
