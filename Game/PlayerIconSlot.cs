/*
 * On enable, shows the equipped character's sprite and the player's name. Either UI element may be
 * left unassigned.
 */
using UnityEngine;
using UnityEngine.UI;

public class PlayerIconSlot : MonoBehaviour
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
		ItemOriginalData itemData = DataClass.Instance.userData.GetEquippedItem (ItemType.character);
		if (itemData == null) {
			return;
		}

		if (playerIcon != null) {
			playerIcon.sprite = itemData.itemSprite;
			playerIcon.SetNativeSize ();
		}
		if (playerNameText != null) {
			// Uses the Google Play player name only while connected, and the fixed text PLAYER
			// otherwise.
			if (GooglePlayConnection.state == GPConnectionState.STATE_CONNECTED) {
				playerNameText.text = SA_Singleton<GooglePlayManager>.instance.player.name;
			} else {
				playerNameText.text = "PLAYER";
			}
		}
	}
}
