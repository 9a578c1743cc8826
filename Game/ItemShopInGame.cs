/*
 * Runs the in-game arrow shop and pauses the game while it is open. A slot click comes in through
 * SelectSlot, and if a non-aw01 arrow is equipped a dialogue asks first. Buying or equipping drops
 * the old non-aw01 arrow from the purchased list and equips the new item. It then refreshes the
 * options, the outfit and the slots, and sends BACK to the storyboard.
 */
using UnityEngine;

public class ItemShopInGame : DCAnimateClose {
	public ItemSlotInGame[] itemSlot;

	void OnEnable () {
		GameControl.PauseGame();
	}

	void OnDisable () {
		GameControl.ResumeGame();
	}

	public void Refresh() {
		UpdateUI();
	}

	void UpdateUI () {
		for (int i = 0; i < itemSlot.Length; i++) {
			itemSlot[i].Refresh();
		}
	}

	void SelectSlot (ItemSlotInGame slot) {
		// State 1 means the item is already equipped, so clicking it does nothing.
		if(slot.state == 1) return;

		UserData user = DataClass.Instance.userData;

		ItemOriginalData tData = user.GetEquippedItem(ItemType.arrow);
		if(tData != null && tData.id != "aw01") {
			Dialogue dlg = PrefabProvider.Instance.InstancePrefab("dlg", null, "UIAnchor").GetComponent<Dialogue>();
			// The dialogue returns the chosen button index, and ActionItemSelect acts only on 0;
			// any other index leaves everything unchanged.
			dlg.Init (Localization.Get("alreadyUseItem"), tData.itemSprite, Localization.Get("alreadyUseItemDesc"), Localization.Get("ok"), Localization.Get("cancel"), (int num)=>{
				ActionItemSelect(slot, num);
			},null, null);
		} else {
			ActionItemSelect(slot, 0);
		}
	}

	void ActionItemSelect (ItemSlotInGame slot, int selectNum) {
		if(selectNum != 0) return;

		UserData user = DataClass.Instance.userData;
		AppData app = DataClass.Instance.appData;

		switch(slot.state) {
			case 0:
				// State 0 is an unbought item. The price after the dcRate discount is checked
				// before ItemBuy runs; if the user cannot afford it, the not-enough-credit
				// dialogue shows that price.
				if(user.IsExistCost(slot.itemData.standardCost.GetSaleCost((float)app.dcRate))) {
					//正常組的話直接購買
					ItemBuy(slot, 0);
				} else {
					NotEnoughCredit.PopNotEnoughDig(slot.itemData.standardCost.GetSaleCost((float)app.dcRate));
				}
				break;

			case 2:
				ItemOriginalData tData = user.GetEquippedItem(ItemType.arrow);
				if(tData != null && tData.id != "aw01") {
					// Equipping an owned arrow also removes the previously equipped non-aw01 arrow
					// from purchasedItem, so that arrow is no longer owned.
					user.purchasedItem.Remove(tData.id);
				}

				//未裝備，直接穿上
				user.EquipItem(slot.itemID);

				DataClass.Instance.UpdateFinalOption();

				CharOutfit outfit = GameObject.FindObjectOfType<CharOutfit>();
				if(outfit != null) {
					outfit.Refresh ();
					GameControl.Instance.Animate1stModel("aimReady");
				}

				DataClass.Instance.gameData.OnItemEquipChange.doAction();

				UpdateUI();
				GameObjectProvider.Instance.GetFSM("storyboard").SendEvent("BACK");
				break;
		}
	}

	void ItemBuy (ItemSlotInGame slot, int selectNum) {
		UserData user = DataClass.Instance.userData;
		AppData app = DataClass.Instance.appData;
		//執行購買
		if(selectNum == 0 && user.ConsumeCost(slot.itemData.standardCost.GetSaleCost((float)app.dcRate))) {
			//東西換好後拆除裝備
			ToasterMessage.Instance.SetSimpleMessage(Localization.Get("itemPurchased"),"complete");

			// As with equipping, the old non-aw01 arrow leaves purchasedItem before the new item
			// is added and equipped.
			ItemOriginalData tData = user.GetEquippedItem(ItemType.arrow);
			if(tData != null && tData.id != "aw01") {
				user.purchasedItem.Remove(tData.id);
			}

			user.purchasedItem.Add(slot.itemID);

			//for div purchase analysis
			user.EquipItem(slot.itemID);

			GPAnalyticsManager.Instance.SendEvent ("shop", "buy item", "item " + slot.itemID);

			
			DataClass.Instance.UpdateFinalOption();

			CharOutfit outfit = GameObject.FindObjectOfType<CharOutfit>();
			if(outfit != null) {
				outfit.Refresh ();

				GameControl.Instance.Animate1stModel("aimReady");
			}

			DataClass.Instance.gameData.OnItemEquipChange.doAction();
			
			UpdateUI();
			GameObjectProvider.Instance.GetFSM("storyboard").SendEvent("BACK");
		}
	}
}
