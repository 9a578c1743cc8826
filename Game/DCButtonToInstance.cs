/*
 * On click asks PrefabProvider to instance both the referenced prefab and the named one, passing
 * empty arg and parentTag as null.
 */
using UnityEngine;
using UnityEngine.UI;

public class DCButtonToInstance : DCButtonToAction
{
	public GameObject prefabObj;
	public string prefabName;
	public string arg;
	public string parentTag;

	public override void ButtonAct()
	{
		PrefabProvider.Instance.InstancePrefab(prefabObj, string.IsNullOrEmpty(arg)? null : arg, string.IsNullOrEmpty(parentTag)? null : parentTag);
		PrefabProvider.Instance.InstancePrefab(prefabName, string.IsNullOrEmpty(arg)? null : arg, string.IsNullOrEmpty(parentTag)? null : parentTag);
	}
}
