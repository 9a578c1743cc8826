/*
 * Keeps this UI element over the target centre on screen. It takes the target's viewport position
 * from mainCam, places that point in uiCam space and sets z to zero.
 */
using UnityEngine;

public class TrailTarget : MonoBehaviour {
	//目標
	private Transform target;

	//主要相機 應為菜單相機
	public Camera mainCam;
	
	//ui相機  遊戲相機
	public Camera uiCam;

	
	//記憶座標
	private Transform myTrans;

	void Awake () {
		if(mainCam == null)
			mainCam = Camera.main;
		
		myTrans = transform;
	}

	void OnEnable () {
		target = TargetCenter.GetTargetCenter();
	}
	
	// Update is called once per frame
	void Update () {
		// With no target, it retries the lookup each frame and skips positioning until a target is
		// found.
		if(target == null) {
			target = TargetCenter.GetTargetCenter();
			return;
		}

		Vector3 viewport = mainCam.WorldToViewportPoint (target.position);
		myTrans.localPosition = myTrans.parent.InverseTransformPoint(uiCam.ViewportToWorldPoint(viewport));
		myTrans.localPosition = new Vector3(myTrans.localPosition.x, myTrans.localPosition.y, 0);
	}
}
