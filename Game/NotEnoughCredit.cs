/*
 * Pops a dialog saying the player lacks gold or, for any other cost type, diamonds. Pressing buy
 * opens the coin shop for gold and the credit screen otherwise.
 */
using UnityEngine;

public static class NotEnoughCredit
{

	public static void PopNotEnoughDig (DCCost cost)
	{
		if (GameObjectProvider.Instance == null) {
		}
		// Instantiates the dlg prefab under UIAnchor and expects it to carry a Dialogue component.
		GameObject dlgObj = PrefabProvider.Instance.InstancePrefab("dlg", null, "UIAnchor");
		Dialogue dlg = dlgObj.GetComponent<Dialogue>();
		if(cost.type == DCCostType.gold){
			dlg.Init(Localization.Get("notEnoughCoin"), null, Localization.Get("notEnoughCoinDesc"),
				Localization.Get("buy"), Localization.Get("cancel"),
				delegate (int num) {
					if(num == 0){
						GameObjectProvider.Instance.StartupObject("coinShop", null);
					}
				});
		}
		else {
			dlg.Init(Localization.Get("notEnoughDia"), null, Localization.Get("notEnoughDiaDesc"),
				Localization.Get("buy"), Localization.Get("cancel"),
				delegate (int num) {
					if(num == 0){
						GameObjectProvider.Instance.StartupObject("credit", null);
					}
				});
		}
	}
}
