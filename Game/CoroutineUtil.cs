using UnityEngine;
using System.Collections;

public static class CoroutineUtil
{
	/// <summary>
	/// Waits in real time, so it also runs out while Time.timeScale is 0.
	/// </summary>
	public static IEnumerator WaitForRealSeconds(float seconds)
	{
		float endTime = Time.realtimeSinceStartup + seconds;
		while (Time.realtimeSinceStartup < endTime)
		{
			yield return null;
		}
	}
}
