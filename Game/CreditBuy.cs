/*
 * Runs the gold shop panel, which pauses the game while open and resumes it and saves user data on
 * close. Slots are filled by index from the app's gold items. A slot then calls GoldItemSelect to
 * buy or ReteyGetGoldItem to consume a pending item, and both act only once billing is
 * initialised.
 */
using UnityEngine;

public class CreditBuy : DCAnimateClose
{

	public ShopGoldSlot[] goldSlot;

	private string placementName;

	void OnEnable ()
	{
		GameControl.PauseGame ();
		DCAnimation.Stop (gameObject);
		InitGoldSlots ();

	}

	void OnDisable ()
	{
		GameControl.ResumeGame ();
		DataClass.Instance.SaveUserData ();
	}

	private void InitGoldSlots ()
	{
		// goldSlot[i] pairs with goldItemData[i], so the item list needs at least as many entries
		// as there are slots.
		for (int i=0; i<goldSlot.Length; i++) {
			goldSlot [i].Init (DataClass.Instance.appData.goldItemData [i]);
		}
	}

	public void GoldItemSelect (GoldItemData itemData)
	{
		Debug.Log ("+++billing 1");

		if (isQuit) {
			return;
		}
		if (BillingManager.isInited) {
			Debug.Log ("+++billing 3");

			GameObjectProvider.Instance.StartupObject ("waitingScreen", null);
			PurchaseHandler ph;
			ph = PurchaseHandler.NewPurchaseHandler (itemData.GPItemID,
				delegate(int gold) {
					ToasterMessage.Instance.SetSimpleMessage(
						string.Format("{0} + {1:N0}", Localization.Get ("gold"), itemData.gold), "pop");
				});
			ph.PurchaseItem ();
		}
	}

	public void ReteyGetGoldItem (GoldItemData itemData)
	{
		if (isQuit) {
			return;
		}
		if (BillingManager.isInited) {
			PurchaseHandler ph;
			ph = PurchaseHandler.NewPurchaseHandler (itemData.GPItemID,
				delegate(int gold) {
					ToasterMessage.Instance.SetSimpleMessage(
						string.Format("{0} + {1:N0}", Localization.Get ("gold"), itemData.gold), "pop");
				});
			ph.ConsumeItem ();
		} else {
			AndroidMessage.Create ("Billing manager Error", "Connet internet and Reopen this app");
		}
	}


	/// <summary>
	/// Adds coins by button index: 0 gives 100, 1 gives 600, and 2 gives 15000. Any other index
	/// changes nothing.
	/// </summary>
	public void ButtonAct_Buy (int selectNum)
	{
		UserData u = DataClass.Instance.userData;

		switch (selectNum) {
		case 0:
			u.CoinNum += 100;
			break;
		case 1:
			u.CoinNum +=  600;
			break;
		case 2:
			u.CoinNum += 15000;
			break;
		}
	}
}
