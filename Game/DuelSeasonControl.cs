/*
 * Keeps one season button under parentsObj for each dual season record, creating or destroying
 * prefab copies on every enable until the counts match, then refreshing each button with the
 * record at the same index.
 */
using UnityEngine;
using System.Collections.Generic;

public class DuelSeasonControl : MonoBehaviour {

	public Transform seasonPrefab;
	public Transform parentsObj;

	/// <summary>
	/// Kept across disable and enable, so existing buttons are reused.
	/// </summary>
	List<ButtonToDuelSeasonAndMainEvent> buttonList;

	void OnEnable(){
		if(buttonList == null){
			buttonList = new List<ButtonToDuelSeasonAndMainEvent>();
		}
		SyncSeason ();
	}

	void SyncSeason(){
		GameRecordData tempData = DataClass.Instance.userData.recordData;
		
		//기록실에는 있는데 현재 instance 는 없다면 : Instance 개수 추가.
		if (buttonList.Count < tempData.dualSeasonInfo.Count) {
			int difCount = tempData.dualSeasonInfo.Count - buttonList.Count;
			
			for (int i = 0 ; i < difCount ; i ++){
				var temp = Instantiate(seasonPrefab) as Transform;
				
				temp.SetParent(parentsObj);
				
				buttonList.Add(temp.GetComponent<ButtonToDuelSeasonAndMainEvent>());
			}
			
			
		}
		//현재 Instance 수가 더 많다면.
		if(buttonList.Count > tempData.dualSeasonInfo.Count){	
			int difCount = buttonList.Count - tempData.dualSeasonInfo.Count;
			
			// Surplus buttons are removed from the front; the rest are reassigned records by
			// position below.
			for(int i = 0 ; i < difCount ; i ++){
                //찾아서 제거.
                Destroy(buttonList[0].gameObject);

                buttonList.RemoveAt(0);
			}
		}
		
		for (int i = 0; i < buttonList.Count; i++) {
			buttonList[i].UpdateInfo(tempData.dualSeasonInfo[i]);
		}
	}
}
