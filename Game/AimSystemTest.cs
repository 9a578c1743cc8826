using UnityEngine;
using System.Collections;

/// <summary>
/// Prototype aiming scene: a drag rotates this object within ±15 degrees and releasing fires a ray
/// and an arrow, with input blocked for one second after each shot.
/// </summary>
public class AimSystemTest : MonoBehaviour {
	//記憶物件
	private Transform myTransform;

	//箭預製
	public Transform arrowPref;
	//標記用預製
	public Transform hitPointPref;
	//重生位置
	public Transform respawnPos;

	//瞄準靈敏度
	public float sensitive;
	//螢幕解析度
	private float dpi;

	//物體的旋轉
	private Vector3 objectRot;
	//物體舊的旋轉
	private Vector3 oldObjectRot;

	//目前的旋轉
	private Vector3 currentRot;

	//用來暫存按下位置
	private Vector3 backupTouchPoint;
	//用來暫存按下時鏡頭的位置
	private Vector3 backupCamRot;

	//是否開始瞄準
	private bool aimIsStart = false;
	//是否在射擊時間
	private bool isFireTime = false;

	//單例用
	public static AimSystemTest Intance;

	/// <summary>
	/// Only the first instance is kept as Intance, and any later one destroys its whole GameObject.
	/// </summary>
	void Awake() {
		if (Intance == null) {	//沒有就設為自己
			Intance = this;
		} else {	//有的話就移除,因為只有一個就好
			Destroy(gameObject);
		}
	}

	// Use this for initialization
	void Start () {
		//取得記憶物件
		myTransform = GetComponent<Transform>();

		//取得解析度
		dpi = Screen.dpi;

		//加入各種要聽取的action
		TouchHandlerTest.Instance.OnTouchMove.OnAction += Drag;
		// Handlers are added here and never removed, so this object must outlive TouchHandlerTest
		// or the events keep a reference to it.
		TouchHandlerTest.Instance.OnTouchBegin.OnAction += Press;
		TouchHandlerTest.Instance.OnTouchEnd.OnAction += Release;

		//初始化位置
		InitPos();
	}

	// Update is called once per frame
	void Update () {
		// Rotation only eases toward the target while a press is held, so after release the aim
		// freezes until InitPos resets it.
		if(aimIsStart) {
			UpdateDrag();
		}
	}

	//更新瞄準
	private void UpdateDrag() {
		//更新平滑動作
		currentRot.x = Mathf.LerpAngle(currentRot.x,objectRot.x, Time.deltaTime * 2);
		// A factor of deltaTime * 2 closes about 2% of the gap per frame at 60 fps (0.0167 * 2),
		// giving a smooth lag behind the finger.
		currentRot.y = Mathf.LerpAngle(currentRot.y,objectRot.y, Time.deltaTime * 2);

		//更新舊的旋轉值
		oldObjectRot = objectRot;

		//更新仰角和水平角度
		myTransform.localEulerAngles = new Vector3(Mathf.Clamp(-currentRot.y,-15,15),Mathf.Clamp(currentRot.x,-15,15),currentRot.z);
	}

	//初始化位置
	private void InitPos() {
		//預設物件旋轉
		myTransform.rotation = Quaternion.identity;

		//重置當前角度
		currentRot = Vector3.zero;
		//將物件角度設為0
		objectRot = Vector3.zero;
		//舊的角度設為0
		oldObjectRot = Vector3.zero;
	}
		

	//拖曳
	private void Drag (Vector2 pos) {
		//射擊中不做判定
		if(isFireTime) {	return;	}

		//物件角度為目前減起始角度爾後用靈敏度和dpi算角度
		//這邊不跟原本的方式相同因為原本的靈敏度算的方式有點奇怪,所以要除0.03後靈敏度就可以正常調整了
		objectRot = (Input.mousePosition - backupTouchPoint) * sensitive/(0.03f*dpi) + Vector3.zero;
	}

	//按下時瞄準開始
	private void Press (Vector2 pos) {
		//射擊中不做判定
		if(isFireTime) {	return;	}

		//瞄準系統開始
		aimIsStart = true;

		//設定位置
		backupTouchPoint = Input.mousePosition;
	}

	//放開時進行射擊
	private void Release (Vector2 pos) {
		//射擊中不做判定
		if(isFireTime) {	return;	}

		//瞄準系統關閉
		aimIsStart = false;

		//開始射出
		StartCoroutine(Fire());
	}


	//射擊用的coroutine 使用一個射線發射功能
	IEnumerator Fire() {
		// When the ray misses, hit has no collider and the arrow flies forward.
		RaycastHit hit;
		if(Physics.Raycast(myTransform.position, myTransform.forward, out hit)) {
			//生出打到的點
			Instantiate(hitPointPref, hit.point, respawnPos.rotation);
		}
		//射擊時間
		isFireTime = true;

		//箭要射出去
		Vector3 relativePos = hit.collider != null ? hit.point - respawnPos.position : myTransform.forward;

		// The arrow starts at respawnPos and faces the hit point, when there is one, rather than
		// this object's forward, so the arrow and the marker line up.
		Instantiate(arrowPref, respawnPos.position, Quaternion.LookRotation(relativePos));
		//隱藏重生位置
		respawnPos.gameObject.SetActive(false);

		//等表演結束
		yield return new WaitForSeconds(1f);

		//重生位置出現
		respawnPos.gameObject.SetActive(true);
		//初始化位置
		InitPos();

		//射擊時間結束
		isFireTime = false;
	}
}
