/*
 * Shows one gold item's amount and forwards taps to the activator: a negative state sends
 * ReteyGetGoldItem, and any other state sends GoldItemSelect.
 */
using UnityEngine;
using UnityEngine.UI;

public class ShopGoldSlot : MonoBehaviour
{
	public GameObject activator;
	public Text itemName;
	public Text bonusName;
	public Text buyBtnName;
	public DCTab buttonTab;
	private GoldItemData itemData;

	/// <summary>
	/// Must run before ButtonAct, which reads the stored item.
	/// </summary>
	public void Init (GoldItemData data)
	{
		itemData = data;
		itemName.text = string.Format ("{0:N0}", data.gold);
		buyBtnName.text = Localization.Get ("buy");
	}

	public void ButtonAct ()
	{
		Debug.Log("+++  ShopGoldSlot  ButtonAct");
		if ((int)itemData.state < 0) {
			activator.SendMessage ("ReteyGetGoldItem", itemData);
		} else {
			activator.SendMessage ("GoldItemSelect", itemData);
		}
	}
}
