/*
 * Shows the finger animation only when started with the string "ready". Any other argument,
 * including a non-string one, hides it.
 */
using UnityEngine;
using UnityEngine.UI;

public class DragToAimUI : DCAnimateClose
{
	public GameObject fingerAnimObj;

	public override void Startup (object arg)
	{
		string commandStr = arg as string;
		if (commandStr == "ready") {
			fingerAnimObj.SetActive (true);
		} else {
			fingerAnimObj.SetActive (false);
		}
		base.Startup (arg);
	}
}
