using UnityEngine;
using System;
using System.Collections.Generic;

/// <summary>
/// Code-driven animations keyed by GameObject, run by one hidden runner object. Stop(obj) cancels
/// every animation of obj without calling its callbacks; a destroyed object's animations are
/// dropped the same way.
/// </summary>
public class DCAnimation : MonoBehaviour
{
	class Anim
	{
		public GameObject target;
		public float elapsed;
		public bool realTime;
		public bool whileInactive;
		public bool dead;
		// Gets the elapsed time and returns true when the animation is over.
		public Func<float, bool> step;
		public Action onDone;
	}

	static DCAnimation runner;

	List<Anim> anims = new List<Anim>();
	float lastRealTime;

	static DCAnimation Runner
	{
		get
		{
			if (runner == null)
			{
				GameObject obj = new GameObject("DCAnimation");
				DontDestroyOnLoad(obj);
				runner = obj.AddComponent<DCAnimation>();
				runner.lastRealTime = Time.realtimeSinceStartup;
			}
			return runner;
		}
	}

	/// <summary>
	/// Counts from one value to another in even steps over duration real seconds: onUpdate gets
	/// the start value at once and then each step, onDone runs after the last.
	/// </summary>
	public static void AddCountAnim(GameObject obj, long from, long to, int stepCount, float duration, Action<long> onUpdate, Action onDone)
	{
		int shownStep = 0;
		onUpdate(from);
		Add(obj, true, true, delegate(float elapsed) {
			int step = (duration <= 0f) ? stepCount : Mathf.Min(stepCount, (int)(elapsed / duration * stepCount));
			if (step > shownStep)
			{
				shownStep = step;
				onUpdate(from + (to - from) * step / stepCount);
			}
			return step >= stepCount;
		}, onDone);
	}

	/// <summary>
	/// Runs onDone after seconds, counted in real time when realTime is set; without whileInactive
	/// the wait pauses while obj is inactive.
	/// </summary>
	public static void AddWaitAnim(GameObject obj, float seconds, Action onDone, bool realTime, bool whileInactive)
	{
		Add(obj, realTime, whileInactive, delegate(float elapsed) {
			return elapsed >= seconds;
		}, onDone);
	}

	public static void Stop(GameObject obj)
	{
		if (runner == null)
			return;

		for (int i = runner.anims.Count - 1; i >= 0; i--)
		{
			if (runner.anims[i].target == obj)
			{
				runner.anims[i].dead = true;
				runner.anims.RemoveAt(i);
			}
		}
	}

	static void Add(GameObject obj, bool realTime, bool whileInactive, Func<float, bool> step, Action onDone)
	{
		Anim anim = new Anim();
		anim.target = obj;
		anim.realTime = realTime;
		anim.whileInactive = whileInactive;
		anim.step = step;
		anim.onDone = onDone;
		Runner.anims.Add(anim);
	}

	void Update()
	{
		float realDelta = Time.realtimeSinceStartup - lastRealTime;
		lastRealTime = Time.realtimeSinceStartup;

		// Callbacks may stop or add animations, so a copy is walked; added ones start next frame.
		List<Anim> current = new List<Anim>(anims);
		for (int i = 0; i < current.Count; i++)
		{
			Anim anim = current[i];
			if (anim.dead)
				continue;

			if (anim.target == null)
			{
				anim.dead = true;
				anims.Remove(anim);
				continue;
			}

			if (!anim.whileInactive && !anim.target.activeSelf)
				continue;

			anim.elapsed += anim.realTime ? realDelta : Time.deltaTime;
			if (anim.step(anim.elapsed))
			{
				// Removed before onDone, which may stop this object or add its next animation.
				anim.dead = true;
				anims.Remove(anim);
				if (anim.onDone != null)
					anim.onDone();
			}
		}
	}
}
