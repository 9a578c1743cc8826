/*
 * Queues messages under storeAnchor and shows them one at a time under displayAnchor. SetObject
 * parks a message and starts PopMessage when nothing is showing and the startup wait has ended.
 * WaitTime starts PopMessage for any messages queued during that half second. PopMessage moves the
 * oldest queued child to the display, plays "pop" and holds it for one second, then clears the
 * display half a second after the queue empties.
 */
using UnityEngine;
using System.Collections;

public class ToasterMessage : MonoBehaviour {

	public static ToasterMessage Instance;

	public Transform storeAnchor;
	public Transform displayAnchor;
	public GameObject simpleMsgObj;

	public Animator anim;
	bool isPoped;
	/// <summary>
	/// Starts true so that messages queued before WaitTime finishes are held until it does.
	/// </summary>
	bool waiting = true;

	void Awake(){
		waiting = true;
		StartCoroutine(WaitTime());
	}

	void OnEnable(){
		Instance = this;
	}

	IEnumerator WaitTime(){
		yield return new WaitForSeconds(0.5f);
		waiting = false;
		if(storeAnchor.childCount > 0){
			StopAllCoroutines();
			StartCoroutine(PopMessage());
		}
	}

	public void SetSimpleMessage(string msg, string soundName=""){
		MsgSimpleText popup = (Instantiate(simpleMsgObj,storeAnchor.position,Quaternion.identity) as GameObject).GetComponent<MsgSimpleText>();
		popup.Init(msg,soundName);
		SetObject(popup.transform);
	}

	public void SetObject(Transform messageObj){
		messageObj.SetParent(storeAnchor);
		messageObj.SetAsLastSibling();
		messageObj.localPosition = Vector3.zero;
		messageObj.localScale = Vector3.one;
		if(!isPoped && !waiting){
			gameObject.SetActive(true);
			StopAllCoroutines();
			StartCoroutine(PopMessage());
		}
	}

	IEnumerator PopMessage(){
		while(storeAnchor.childCount > 0){
			transform.SetAsLastSibling();
			// The previous message is destroyed before the next one is moved in, so only one is
			// shown at a time.
			for(int i = displayAnchor.childCount - 1; i >= 0; i--){
				Destroy(displayAnchor.GetChild(i).gameObject);
			}
			Transform temp = storeAnchor.GetChild(0);
			temp.SetParent(displayAnchor);
			temp.localPosition = Vector3.zero;
			temp.localScale = Vector3.one;
			isPoped = true;
			anim.Play("pop",-1,0f);
			// Calls PopSound on the message if it has one, as MsgSimpleText does; otherwise no
			// error is raised.
			temp.SendMessage("PopSound",SendMessageOptions.DontRequireReceiver);
			yield return StartCoroutine(CoroutineUtil.WaitForRealSeconds(1.0f));
		}
		// isPoped is cleared before the final wait, so a message that arrives during it restarts
		// PopMessage, and StopAllCoroutines cancels this cleanup.
		isPoped = false;
		yield return StartCoroutine(CoroutineUtil.WaitForRealSeconds(0.5f));
		for(int i = displayAnchor.childCount - 1; i >= 0; i--){
			Destroy(displayAnchor.GetChild(i).gameObject);
		}
	}

}
