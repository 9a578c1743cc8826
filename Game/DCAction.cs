using System;

/// <summary>
/// Event holder kept by value in fields, so a default field works without being created:
/// subscribe with OnAction += and raise with doAction().
/// </summary>
[Serializable]
public struct DCAction
{
	[field: NonSerialized]
	public event Action OnAction;

	public void doAction()
	{
		if (OnAction != null)
			OnAction();
	}
}
