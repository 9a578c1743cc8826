/*
 * Holds a message's text and an optional sound name; PopSound plays that sound and skips an empty
 * name.
 */
using UnityEngine;
using UnityEngine.UI;

public class MsgSimpleText : MonoBehaviour {

	public Text msgText;
	private string popSound;

	public void PopSound(){
		if(!string.IsNullOrEmpty(popSound)){
			DCUtility.soundPopAtOrigin(popSound);
		}
	}

	public void Init(string msg, string soundName = ""){
		msgText.text = msg;
		popSound = soundName;
	}
}
