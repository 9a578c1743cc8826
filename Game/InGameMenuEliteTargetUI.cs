/*
 * Shows the final item options in five slots and refreshes them whenever the equipped items change
 * while enabled. Slots 0 to 4 hold BullsShot, WindDecrease, ShakeDecrease, ExtendArrow and
 * AimTimeExtend, in that order, so optionSlot needs at least five entries.
 */
using UnityEngine;

public class InGameMenuEliteTargetUI : MonoBehaviour {
	//the item option slot
	public ItemOptSlot[] optionSlot;

	void OnEnable () {
		if(DataClass.Instance == null) return;

		DataClass.Instance.gameData.OnItemEquipChange.OnAction += UpdateOptionSlot;

		UpdateOptionSlot();
	}

	void OnDisable () {
		if(DataClass.Instance == null) return;

		DataClass.Instance.gameData.OnItemEquipChange.OnAction -= UpdateOptionSlot;
	}

	public void Refresh() {
		UpdateOptionSlot();
	}

	void UpdateOptionSlot () {
		GameData gameData = DataClass.Instance.gameData;

		ItemOptionData tempOption = gameData.GetFinalOption(ItemOptionType.BullsShot);
		// An option whose amount truncates to zero is shown as empty. For example, an amount of
		// 0.5 sends null to the slot, the same as a missing option.
		optionSlot[0].Init(tempOption == null || (int)tempOption.amount == 0 ? null : tempOption);

		tempOption = gameData.GetFinalOption(ItemOptionType.WindDecrease);
		optionSlot[1].Init(tempOption == null || (int)tempOption.amount == 0 ? null : tempOption);

		tempOption = gameData.GetFinalOption(ItemOptionType.ShakeDecrease);
		optionSlot[2].Init(tempOption == null || (int)tempOption.amount == 0 ? null : tempOption);

		// ExtendArrow is only offered outside dual, elite and friend modes. In those three modes
		// slot 3 is always cleared.
		if(DataClass.Instance.gameData.gameMode != DCGameMode.dual &&
		   DataClass.Instance.gameData.gameMode != DCGameMode.elite &&
		   DataClass.Instance.gameData.gameMode != DCGameMode.friend) {
			tempOption = gameData.GetFinalOption(ItemOptionType.ExtendArrow);
			optionSlot[3].Init(tempOption == null || (int)tempOption.amount == 0 ? null : tempOption);
		} else {
			optionSlot[3].Init(null);
		}

		tempOption = gameData.GetFinalOption(ItemOptionType.AimTimeExtend);
		optionSlot[4].Init(tempOption == null || (int)tempOption.amount == 0 ? null : tempOption);
	}

	void BackEvent() {
		GameObjectProvider.Instance.StartupObject("pauseEliteTarget", null);
	}
}
