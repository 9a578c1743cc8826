/*
 * Shows newMark only while DataClass.Instance.IsAttRewardExist() is true, checked on each enable
 * and on Refresh.
 */
using UnityEngine;

public class AttRewardNewMark : MonoBehaviour {

	public GameObject newMark;

	void OnEnable () {
		if(DataClass.Instance == null){
			return;
		}
		UpdateUI();
	}

	public void Refresh(){
		UpdateUI();
	}

	void UpdateUI(){
		newMark.SetActive(DataClass.Instance.IsAttRewardExist());
	}
}
