using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Registry of the scene's named objects and FSMs, which may be inactive. StartupObject opens an
/// object (activate, then DCObject.Startup), QuitObject closes it and KillObject destroys it.
/// </summary>
public class GameObjectProvider : MonoBehaviour
{
	public static GameObjectProvider Instance;

	// Found by GameObject name.
	public List<GameObject> objectList;
	// Found by the name of the GameObject holding the FSM.
	public List<PlayMakerFSM> fsmList;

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
	/// Returns null when no registered object has that name.
	/// </summary>
	public GameObject GetObject(string objectName)
	{
		for (int i = 0; i < objectList.Count; i++)
		{
			if (objectList[i] != null && objectList[i].name == objectName)
				return objectList[i];
		}
		return null;
	}

	public PlayMakerFSM GetFSM(string fsmName)
	{
		for (int i = 0; i < fsmList.Count; i++)
		{
			if (fsmList[i] != null && fsmList[i].gameObject.name == fsmName)
				return fsmList[i];
		}
		return null;
	}

	public void StartupObject(string objectName, object arg)
	{
		StartupObject(GetObject(objectName), arg);
	}

	/// <summary>
	/// Activates the object first, so Startup can start coroutines. A missing object is ignored,
	/// since the toggle buttons pass an empty name or object for the side they do not use.
	/// </summary>
	public void StartupObject(GameObject obj, object arg)
	{
		if (obj == null)
			return;

		obj.SetActive(true);
		DCObject dcObj = obj.GetComponent<DCObject>();
		if (dcObj != null)
			dcObj.Startup(arg);
	}

	public void QuitObject(string objectName)
	{
		QuitObject(GetObject(objectName));
	}

	/// <summary>
	/// A DCAnimateClose plays its close first; any other object is deactivated at once.
	/// </summary>
	public void QuitObject(GameObject obj)
	{
		if (obj == null)
			return;

		DCAnimateClose closer = obj.GetComponent<DCAnimateClose>();
		if (closer != null)
			closer.Quit();
		else
			obj.SetActive(false);
	}

	public void KillObject(GameObject obj)
	{
		if (obj == null)
			return;

		DCAnimateClose closer = obj.GetComponent<DCAnimateClose>();
		if (closer != null)
			closer.Kill();
		else
			Destroy(obj);
	}
}
