using UnityEngine;

/// <summary>
/// Shows one of its tab objects and hides the rest; -1 hides them all.
/// </summary>
public class DCTab : MonoBehaviour
{
	public GameObject[] tabs;

	public void TabSelect(int index)
	{
		for (int i = 0; i < tabs.Length; i++)
		{
			tabs[i].SetActive(i == index);
		}
	}
}
