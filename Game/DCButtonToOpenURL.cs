/*
 * Holds a general and an iOS URL; clicks run an empty override.
 */
using UnityEngine;
using UnityEngine.UI;

public class DCButtonToOpenURL : DCButtonToAction
{
	public string url;
	public string iosURL;

	public override void ButtonAct()
	{
	}
}
