using UnityEngine;

/// <summary>
/// Base of the objects that GameObjectProvider and PrefabProvider open. Startup runs each time the
/// object is opened, after it has been activated, with the argument the opener passed.
/// </summary>
public class DCObject : MonoBehaviour
{
	public virtual void Startup(object arg)
	{
	}
}
