using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Holds the prefabs looked up by name and opens instances of them under the object with a given
/// tag.
/// </summary>
public class PrefabProvider : MonoBehaviour
{
	public static PrefabProvider Instance;

	// Found by prefab name.
	public List<GameObject> prefabList;

	void Awake()
	{
		// Only the first copy in the start scene is kept.
		if (Instance != null || GameObject.FindGameObjectWithTag("StartScene") == null)
		{
			Destroy(this.gameObject);
			return;
		}

		Instance = this;
	}

	/// <summary>
	/// Returns null when no prefab has that name.
	/// </summary>
	public GameObject GetPrefabObject(string prefabName)
	{
		for (int i = 0; i < prefabList.Count; i++)
		{
			if (prefabList[i] != null && prefabList[i].name == prefabName)
				return prefabList[i];
		}
		return null;
	}

	public GameObject InstancePrefab(string prefabName, object arg, string parentTag)
	{
		return InstancePrefab(GetPrefabObject(prefabName), arg, parentTag);
	}

	/// <summary>
	/// The instance is placed at the parent's origin with unit scale. A missing prefab gives null,
	/// since DCButtonToInstance tries both its prefab reference and its prefab name.
	/// </summary>
	public GameObject InstancePrefab(GameObject prefab, object arg, string parentTag)
	{
		if (prefab == null)
			return null;

		GameObject obj = Object.Instantiate(prefab) as GameObject;
		if (!string.IsNullOrEmpty(parentTag))
		{
			obj.transform.SetParent(GameObject.FindGameObjectWithTag(parentTag).transform);
			obj.transform.localPosition = Vector3.zero;
			obj.transform.localScale = Vector3.one;
		}
		return Open(obj, prefab.name, arg);
	}

	/// <summary>
	/// Keeps the given world position under the parent.
	/// </summary>
	public GameObject InstancePrefab(string prefabName, Vector3 pos, Quaternion rot, object arg, string parentTag)
	{
		GameObject prefab = GetPrefabObject(prefabName);
		if (prefab == null)
			return null;

		GameObject obj = Object.Instantiate(prefab, pos, rot) as GameObject;
		if (!string.IsNullOrEmpty(parentTag))
			obj.transform.SetParent(GameObject.FindGameObjectWithTag(parentTag).transform);
		return Open(obj, prefab.name, arg);
	}

	GameObject Open(GameObject obj, string objName, object arg)
	{
		obj.name = objName;
		GameObjectProvider.Instance.StartupObject(obj, arg);
		return obj;
	}
}
