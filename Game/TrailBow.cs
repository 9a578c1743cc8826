using UnityEngine;

/// <summary>
/// Each frame, moves this UI element to the target's on-screen position, mapping it from the main
/// camera to the UI camera with z set to 0.
/// </summary>
public class TrailBow : MonoBehaviour {
	//目標
	public Transform target;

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
	
	// Update is called once per frame
	void Update () {
		Vector3 viewport = mainCam.WorldToViewportPoint (target.position);
		myTrans.localPosition = myTrans.parent.InverseTransformPoint(uiCam.ViewportToWorldPoint(viewport));
		myTrans.localPosition = new Vector3(myTrans.localPosition.x, myTrans.localPosition.y, 0);
	}
}
