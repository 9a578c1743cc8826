/*
 * Runs the attendance-reward panel: each slot gets its index on enable, and a slot's tap comes
 * back here as SelectSlot, which pays the reward, clears its flag, redraws every slot, saves, and
 * refreshes any new-reward mark.
 */
using UnityEngine;

public class AttReward : DCAnimateClose
{
	public AttRewardSlot[] slotList;

	void OnEnable ()
	{	
		if (DataClass.Instance == null) {
			return;
		}
		UpdateUI ();
	}

	void UpdateUI()
	{
		for (int i  = 0; i < slotList.Length; i++) {
			slotList [i].Init (i);
		}
	}

	void SelectSlot (AttRewardSlot slot)
	{
		AppData app = DataClass.Instance.appData;
		UserData user = DataClass.Instance.userData;

		// Only a slot whose flag is still true can be claimed, so any other tap is ignored.
		if (false == (bool)user.attRewardGetTable [slot.id]) {
			return;
		}

		user.attRewardGetTable [slot.id] = false;
		user.AddCost (app.attRewardList [slot.id]);
		ToasterMessage.Instance.SetSimpleMessage (Localization.Get ("getReward"), string.Empty);

		UpdateUI ();
		DataClass.Instance.SaveUserData ();
		AttRewardNewMark newMark = FindObjectOfType<AttRewardNewMark>();
		if (newMark != null)
		{
			newMark.Refresh();
		}
	}
}
