using UnityEngine;
using System;
using System.Linq;

/// <summary>
/// Display, ranking and sound helpers.
/// </summary>
public static class DCUtility
{
	/// <summary>
	/// Ordinal text for a rank: 1 gives "1st", 12 gives "12th", 1234 gives "1,234th"; upperCase
	/// gives "1ST".
	/// </summary>
	public static string getNumberSeqString(int number, bool upperCase)
	{
		string suffix = "th";
		if (number % 100 < 11 || number % 100 > 13)
		{
			switch (number % 10)
			{
			case 1: suffix = "st"; break;
			case 2: suffix = "nd"; break;
			case 3: suffix = "rd"; break;
			}
		}
		return number.ToString("N0") + (upperCase ? suffix.ToUpper() : suffix);
	}

	/// <summary>
	/// 0-based rank of each score, highest first; equal scores share a rank and the next score is
	/// one rank lower, so {5, 9, 5, 2} gives {1, 0, 1, 2}.
	/// </summary>
	public static int[] GetRankBlock(int[] scores)
	{
		int[] ranks = new int[scores.Length];
		for (int i = 0; i < scores.Length; i++)
		{
			int score = scores[i];
			// Counts the distinct scores above this one.
			ranks[i] = scores.Where(s => s > score).Distinct().Count();
		}
		return ranks;
	}

	/// <summary>
	/// "mm:ss", or "h:mm:ss" from one hour on; a time already past shows "00:00".
	/// </summary>
	public static string GetTimeString(TimeSpan time)
	{
		if (time < TimeSpan.Zero)
			time = TimeSpan.Zero;

		if (time.TotalHours >= 1)
			return string.Format("{0}:{1:00}:{2:00}", (int)time.TotalHours, time.Minutes, time.Seconds);
		return string.Format("{0:00}:{1:00}", time.Minutes, time.Seconds);
	}

	/// <summary>
	/// Like Mathf.InverseLerp for doubles but unclamped: 0 at a, 1 at b, and 0 when a equals b.
	/// </summary>
	public static float InverseLerpDouble(double a, double b, double value)
	{
		if (a == b)
			return 0f;
		return (float)((value - a) / (b - a));
	}

	// This build has no audio: the sound helpers only report the sound name.

	/// <summary>
	/// Plays a sound at the object's position.
	/// </summary>
	public static void soundPop(GameObject obj, string soundName)
	{
		Debug.Log("sound : " + soundName);
	}

	/// <summary>
	/// Plays a sound at the origin; loop keeps it playing (ambient sounds).
	/// </summary>
	public static void soundPopAtOrigin(string soundName, bool loop = false)
	{
		Debug.Log("sound : " + soundName + (loop ? " (loop)" : string.Empty));
	}
}
