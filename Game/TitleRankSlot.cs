/*
 * Shows the player's rank on one leaderboard. On enable it shows a cached rank if one exists;
 * otherwise it shows the placeholder tab and retries after one second. LoadRank submits the
 * matching score through GPSubmitScoreHandler, and its RankRecieve callback updates the display
 * and the cache. isTrying blocks overlapping requests until the callback for this leaderboard
 * arrives.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class TitleRankSlot : MonoBehaviour {
	public int leaderboardID;
	public Text rankText;
	public DCTab rankTab;
	public GameObject loadingObj;

	bool isTrying;
	void Awake () {
		isTrying = false;
	}

	void OnEnable () {
		if(DataClass.Instance == null){
			return;
		}
		// Stopping coroutines cancels a retry left over from an earlier enable. The loading
		// indicator is restored from isTrying because a request may still be waiting for its
		// reply.
		StopAllCoroutines();
		loadingObj.SetActive(isTrying);
		GameData gd = DataClass.Instance.gameData;
		if(GooglePlayConnection.state != GPConnectionState.STATE_CONNECTED){
			loadingObj.SetActive(false);
			rankTab.TabSelect(1);
			return;
		}
		if(gd.rankCache[leaderboardID] > 0){
			rankTab.TabSelect(0);
			rankText.text = DCUtility.getNumberSeqString(gd.rankCache[leaderboardID],false);;
		}else{
			rankTab.TabSelect(1);
			StartCoroutine(WaitAndReload());
		}
		// A load is forced only when rankLoadFlag is 0 or above 10, and the flag is then set to 1;
		// values from 1 to 10 skip it.
		if(gd.rankLoadFlag == 0 || gd.rankLoadFlag > 10){
			gd.rankLoadFlag = 1;
			LoadRank();
		}
	}
	IEnumerator WaitAndReload(){
		yield return new WaitForSeconds(1.0f);
		ButtonAct_Reload();
	}

	public void ButtonAct_Reload(){
		if(isTrying){return;}
		LoadRank();
	}

	void LoadRank ()
	{
		isTrying = true;
		loadingObj.SetActive(true);
		GPSubmitScoreHandler handler = GPSubmitScoreHandler.NewGPSubmitScoreHandler(leaderboardID,RankRecieve);
		DataClass.Instance.CheckPDTDayPass();
		// IDs 0 to 2 submit the single, dual and hunting totals from recordData, ID 3 submits 0,
		// and any other ID submits nothing.
		switch(leaderboardID){
			case 0:
				handler.SubmitScore(DataClass.Instance.userData.recordData.GetSingleAllSasonScore());
			break;
			case 1:
				handler.SubmitScore(DataClass.Instance.userData.recordData.GetDualAllSasonScore());
			break;
			case 2:
				handler.SubmitScore(DataClass.Instance.userData.recordData.GetHuntingAllSasonScore());
			break;
			case 3:
				handler.SubmitScore(0);
			break;
		}
	}

	void RankRecieve(int leaderbardID, int rank){
		// Replies for other leaderboards are ignored. A rank above 0 is cached and shown
		// formatted; a rank of 0 or below shows the placeholder tab.
		if(leaderbardID != leaderboardID){return;}
		isTrying = false;
		loadingObj.SetActive(false);
		if(rank>0){
			rankTab.TabSelect(0);
			DataClass.Instance.gameData.rankCache[leaderbardID] = rank;
			rankText.text = DCUtility.getNumberSeqString(rank,false);
		}else{
			rankTab.TabSelect(1);
			rankText.text = rank.ToString();
		}
	}

}
