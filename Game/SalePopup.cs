/*
 * On start, activates every sale object when appData.dcRate is above zero, and otherwise hides
 * them all.
 */
using UnityEngine;

public class SalePopup : MonoBehaviour {

	public GameObject[] saleObj;

	void Start () {
		if(DataClass.Instance.appData.dcRate > 0){
			foreach(var e in saleObj){
				e.SetActive(true);
			}
		}else{
			foreach(var e in saleObj){
				e.SetActive(false);
			}
		}
	}
	
	void Update () {
	
	}
}
