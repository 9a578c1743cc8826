/*
 * Shows one shop item: its sprite, the text of its first option, an equipped mark, its price and a
 * tab for its state. The state comes from the user's equipped and purchased lists. A click sends
 * SelectSlot, with this slot, to the activator.
 */
using UnityEngine;
using UnityEngine.UI;

public class ItemSlotInGame : MonoBehaviour {
	//被點擊時發送訊息所需的處理
	public GameObject activator;

	//itemID
	public string itemID;
	//itemImage
	public Image itemImage;

	//標記有裝備中
	public GameObject isEquippedMark;
	//購買標籤
	public DCCostControl buyCost;

	public UnityEngine.UI.Text ItemSimpleDescText;

	public DCTab stateTab;

	[HideInNormalInspector] public int state;		//0 is price visible / 1 is equippd / 2 player possess the item

	//更新用
	[HideInNormalInspector] public ItemOriginalData itemData;

	void OnEnable () {
		if(DataClass.Instance == null) return;

		itemData = ItemOriginalData.dict[itemID];

		UpdateUI();
	}

	public void Refresh () {
		UpdateUI();
	}

	void UpdateUI () {
		UserData user = DataClass.Instance.userData;
		//更新縮圖
		itemImage.sprite = itemData.itemSprite;

		if(!itemImage.preserveAspect) {
			itemImage.SetNativeSize();
		}

		//更新狀態
		ItemSimpleDescText.text = itemData.itemOption.Count == 0 ? string.Empty: itemData.itemOption[0].GetOptString();

		isEquippedMark.SetActive(user.currentEquippedItem.Contains(itemID));

		// Equipped takes priority over purchased: an item in both lists gets state 1. Only state 0
		// updates the shown price.
		if(user.currentEquippedItem.Contains(itemID)) {
			state = 1;
		} else if(user.purchasedItem.Contains(itemID)) {
			state = 2;
		} else {
			state = 0;

			//更新價錢
			if(DataClass.Instance.appData.dcRate > 0) {
				buyCost.Cost = itemData.standardCost.GetSaleCost((float)DataClass.Instance.appData.dcRate);
			} else {
				buyCost.Cost = itemData.standardCost;
			}
		}

		stateTab.TabSelect(state);
	}

	public void ButtonAct_Self () {
		if(activator != null) {
			// With DontRequireReceiver, an activator that has no SelectSlot method ignores the
			// click without error.
			activator.SendMessage("SelectSlot", this, SendMessageOptions.DontRequireReceiver);
		}
	}
}
