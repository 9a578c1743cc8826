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

	int shownVal;

	public int Val
	{
		set
		{
			DCAnimation.Stop(gameObject);
			DCAnimation.AddCountAnim(gameObject, shownVal, value, 20, countTime, Show, null);
		}
	}

	void Show(long val)
	{
		shownVal = (int)val;
		numberText.text = shownVal.ToString("N0");
	}
}
