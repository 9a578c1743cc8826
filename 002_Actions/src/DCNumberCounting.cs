using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Shows a number that counts from the shown value to each newly set one over countTime real
/// seconds, so it also moves while the game is paused.
/// </summary>
public class DCNumberCounting : MonoBehaviour
{
	public Text numberText;
	public float countTime = 0.5f;

	int shownVal, startVal, targetVal;
	float startTime;

	public int Val
	{
		set
		{
			startVal = shownVal;
			targetVal = value;
			startTime = Time.realtimeSinceStartup;
			Show();
		}
	}

	void Update()
	{
		if (shownVal != targetVal)
			Show();
	}

	void Show()
	{
		float t = (countTime <= 0f) ? 1f : (Time.realtimeSinceStartup - startTime) / countTime;
		shownVal = (t >= 1f) ? targetVal : startVal + (int)((targetVal - startVal) * (double)t);
		numberText.text = shownVal.ToString("N0");
	}
}
