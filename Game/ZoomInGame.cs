/*
 * Zoom panel whose offer depends on the game mode: single and hunting pay with arrows, while dual
 * pays the zoomScopeCost credit shown by zoomCost. Each successful purchase zooms the camera, logs
 * an analytics event and sends BACK to the "storyboard" FSM.
 */
using UnityEngine;

public class ZoomInGame : DCAnimateClose {
	public DCTab btnTab;
	public GameObject creditObj;
	public DCCostControl zoomCost;

	void OnEnable(){
		if(DataClass.Instance == null){return;}
		zoomCost.Cost = DataClass.Instance.appData.zoomScopeCost;
		// Modes other than these three leave the tab and the credit object unchanged.
		switch(DataClass.Instance.gameData.gameMode){
			case DCGameMode.single:
			case DCGameMode.hunting:
				creditObj.SetActive(false);
				btnTab.TabSelect(0);
			break;
			case DCGameMode.dual:
				creditObj.SetActive(true);
				btnTab.TabSelect(1);
			break;
		}
	}

	public void ButtonAct_ZoomInSingle(){
		GameData gd = DataClass.Instance.gameData;
		// At least 3 arrows are required but only 2 are taken, so one always remains: 3 leaves 1,
		// and with 2 the dialog shows instead.
		if(gd.PlayerRemainArrow >= 3){
			gd.PlayerRemainArrow -= 2;
			CamControl.Instance.ZoominCam();
			GPAnalyticsManager.Instance.SendEvent("inGame","zoom","arrowConsume");
			GameObjectProvider.Instance.GetFSM("storyboard").SendEvent("BACK");
		}else{
			Dialogue diag = PrefabProvider.Instance.InstancePrefab("dlg",null,"UIAnchor").GetComponent<Dialogue>();
			diag.Init(Localization.Get("notEnoughArrow"),
			          SpriteProvider.Instance.GetSprite("icon-arrow01"),
			          Localization.Get("notEnoughArrowDesc"),
			          null,Localization.Get("ok"),null,null,null);
		}
	}

	public void ButtonAct_ZoomInDuel(){
		UserData ud = DataClass.Instance.userData;
		AppData ad = DataClass.Instance.appData;
		// When ConsumeCost returns false, the not-enough-credit popup shows the required cost.
		if(ud.ConsumeCost(ad.zoomScopeCost)){
			CamControl.Instance.ZoominCam();
			GPAnalyticsManager.Instance.SendEvent("inGame","zoom","coinConsume");
			GameObjectProvider.Instance.GetFSM("storyboard").SendEvent("BACK");
		}else{
			NotEnoughCredit.PopNotEnoughDig(ad.zoomScopeCost);
		}
	}

}
