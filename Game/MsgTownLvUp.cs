/*
 * Level-up message: Init selects name and image tabs by type and shows level plus one, e.g. 4 as
 * "Lv5".
 */
using UnityEngine;
using UnityEngine.UI;

public class MsgTownLvUp : MonoBehaviour {

	public DCTab nameTab;
	public DCTab imageTab;
	public Text levelupText;

	public void PopSound(){
		DCUtility.soundPopAtOrigin("levelUp");
	}

	public void Init(int type, int level){
		nameTab.TabSelect(type);
		imageTab.TabSelect(type);
		levelupText.text = string.Format("Lv{0}",level+1);
	}
}
