/*
 * Shows the current set number as 1-based, so a currentSetCount of 0 displays as set 1.
 */
using UnityEngine;
using UnityEngine.UI;

public class SetInfo : MonoBehaviour
{
	public Text setNumText;


	void OnEnable ()
	{
		if ( DataClass.Instance == null )
			return;
		
		UpdateUI();
	}

	void UpdateUI ()
	{
		setNumText.text = string.Format(Localization.Get("setCount"), DataClass.Instance.gameData.currentSetCount + 1);
	}
}
