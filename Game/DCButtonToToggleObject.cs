/*
 * Toggles the named and the referenced object through GameObjectProvider on each click: active
 * ones are quit, inactive ones started with arg. The flags can also start or quit them when this
 * button is enabled or disabled.
 */
using UnityEngine;
using UnityEngine.UI;

public class DCButtonToToggleObject : DCButtonToAction
{
	public GameObject toggelObject;
	public string toggleObjectName;
	public string arg;
	public bool enableTogether;
	public bool disableTogether;
	public bool startAndDisable;

	void OnEnable()
	{
		// With both flags set, enableTogether wins and the targets start; startAndDisable alone
		// quits them.
		if(enableTogether || startAndDisable)
		{
			if(enableTogether)
			{
				GameObjectProvider.Instance.StartupObject(toggleObjectName, arg);
				GameObjectProvider.Instance.StartupObject(toggelObject, arg);
			}
			else
			{
				GameObjectProvider.Instance.QuitObject(toggleObjectName);
				GameObjectProvider.Instance.QuitObject(toggelObject);
			}
		}
	}

	void OnDisable()
	{
		if(disableTogether)
		{
			GameObjectProvider.Instance.QuitObject(toggleObjectName);
			GameObjectProvider.Instance.QuitObject(toggelObject);
		}
	}

	public override void ButtonAct()
	{
		// The two targets flip independently, so if one is on and the other off, a click swaps
		// both.
		GameObject obj = GameObjectProvider.Instance.GetObject(toggleObjectName);
		if(obj != null)
		{
			if(obj.activeSelf)
			{
				GameObjectProvider.Instance.QuitObject(obj);
			}
			else
			{
				GameObjectProvider.Instance.StartupObject(obj, arg);
			}
		}
		if(toggelObject != null)
		{
			if(toggelObject.activeSelf)
			{
				GameObjectProvider.Instance.QuitObject(toggelObject);
			}
			else
			{
				GameObjectProvider.Instance.StartupObject(toggelObject, arg);
			}
		}
	}
}
