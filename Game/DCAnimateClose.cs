using UnityEngine;
using System.Collections;

/// <summary>
/// A DCObject that closes after a short close animation. isQuit is set while it closes to be
/// deactivated, isKill while it closes to be destroyed; Startup clears both and cancels the close.
/// </summary>
public class DCAnimateClose : DCObject
{
	// Close animation length in real seconds, so panels also close while the game is paused.
	public float closeTime = 0.2f;

	[HideInNormalInspector]
	public bool isQuit;
	[HideInNormalInspector]
	public bool isKill;

	int closeId;

	public override void Startup(object arg)
	{
		closeId++;
		isQuit = isKill = false;
		base.Startup(arg);
	}

	/// <summary>
	/// Plays the close, then deactivates. Ignored while already closing or when inactive.
	/// </summary>
	public void Quit()
	{
		if (isQuit || isKill || !gameObject.activeSelf)
			return;

		isQuit = true;
		StartCoroutine(CloseAct());
	}

	/// <summary>
	/// Plays the close, then destroys. A close already running is turned into a kill; an inactive
	/// object is destroyed at once.
	/// </summary>
	public void Kill()
	{
		if (isKill)
			return;

		if (!gameObject.activeSelf)
		{
			isKill = true;
			Destroy(gameObject);
			return;
		}

		isKill = true;
		if (!isQuit)
			StartCoroutine(CloseAct());
	}

	IEnumerator CloseAct()
	{
		int id = closeId;
		yield return StartCoroutine(CoroutineUtil.WaitForRealSeconds(closeTime));

		// A Startup during the close reopened the panel.
		if (id != closeId)
			yield break;

		if (isKill)
		{
			Destroy(gameObject);
		}
		else
		{
			gameObject.SetActive(false);
			isQuit = false;
		}
	}
}
