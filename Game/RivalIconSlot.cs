/*
 * On enable, shows the current rival's face and localized name, and does nothing without rival
 * data. Either UI element may be unassigned.
 */
using UnityEngine;
using UnityEngine.UI;

public class RivalIconSlot : MonoBehaviour
{
	public Image playerIcon;
	public Text playerNameText;

	void OnEnable ()
	{	
		if (DataClass.Instance == null) {
			return;
		}
		UpdateUI ();
	}

	void UpdateUI ()
	{
		RivalOriginalData rivalData = DataClass.Instance.gameData.GetCurrentRivalData ();

		if (rivalData == null) {
			return;
		}

		if (playerIcon != null) {
			playerIcon.sprite = rivalData.faceSprite;
			playerIcon.SetNativeSize ();
		}
		if (playerNameText != null) {
			playerNameText.text = Localization.Get (rivalData.name);
		}
	}
}
