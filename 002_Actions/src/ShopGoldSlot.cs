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

	public void ButtonAct ()
	{
		Debug.Log("+++  ShopGoldSlot  ButtonAct");
		// A negative state marks an item that was paid for but not delivered, so it is retried
		// instead of bought again.
		if ((int)itemData.state < 0) {
			activator.SendMessage ("ReteyGetGoldItem", itemData);
		} else {
			activator.SendMessage ("GoldItemSelect", itemData);
		}
	}
}
