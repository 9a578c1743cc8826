using UnityEngine;

/// <summary>
/// Keeps this object at the position and rotation of another. Refresh snaps it at once, e.g.
/// right after its camera is switched on.
/// </summary>
public class CamPosRotBind : MonoBehaviour
{
	public Transform target;

	void Update ()
	{
		Refresh ();
	}

	public void Refresh ()
	{
		if (target == null)
			return;

		transform.position = target.position;
		transform.rotation = target.rotation;
	}
}
