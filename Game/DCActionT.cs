using System;

/// <summary>
/// DCAction with one payload value.
/// </summary>
[Serializable]
public struct DCAction<T>
{
	[field: NonSerialized]
	public event Action<T> OnAction;

	public void doAction(T value)
	{
		if (OnAction != null)
			OnAction(value);
	}
}
