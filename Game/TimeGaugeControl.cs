/*
 * Runs a draining radial aim timer. On enable its length is maxTime plus the AimTimeExtend item
 * amount truncated to an integer. Each frame the fill, rotation and colour follow the elapsed
 * time, and the colour blends along gaugeColor in equal steps. In the last three seconds
 * blinkAnimCurve shows or hides the gauge. When the fill reaches zero, timing stops and bmc.Fire()
 * is called.
 */
using UnityEngine;
using UnityEngine.UI;

public class TimeGaugeControl : MonoBehaviour {
	//箭飛行控制器
	public BowMoveControl bmc;

	//最大量
	public float maxTime;

	//計時器
	public Image gauge;

	//顏色補間
	public Color[] gaugeColor;

	//閃爍開始時間
	public float blinkStartTime;

	//閃爍用動畫
	public AnimationCurve blinkAnimCurve;


	//用來暫存計算時間
	private float time;

	//開始計時
	private bool isStart;

	//目前角度
	private Transform guageTrans;

	//歸零用時間
	private float fullTime;

	//目前顏色
	private int currentColorIndex;
	//確認曲線速度
	private float currentColorLerp;

	/// <summary>
	/// Restarts the timer at full on every enable. The blinkStartTime set here replaces any value
	/// from the inspector.
	/// </summary>
	void OnEnable () {
		if(DataClass.Instance == null) return;
		//進行計時
		isStart = true;

		//設定計時器為全滿
		gauge.fillAmount = 1;
		//將時間設為0
		time = 0;

		//取得gauge的transform
		guageTrans = gauge.transform;

		//設為預設色
		gauge.color = gaugeColor[0];
		// Shown again here because the blink phase of an earlier run may have left the gauge
		// hidden.
		gauge.gameObject.SetActive(true);

		//設定時間
		fullTime = maxTime + (int)DataClass.Instance.userData.GetFinalItemOptionAmount( ItemOptionType.AimTimeExtend ).amount;

		//設定閃爍開始時間
		blinkStartTime = fullTime - 3.0f;
	}

	void OnDisable () {
		//停止計時
		isStart = false;
	}
	// Update is called once per frame
	void Update () {
		//如果進行計時
		if(isStart) {
			//計時增加
			time += Time.deltaTime;
			//時間補間
			gauge.fillAmount = (fullTime - time)/fullTime;

			//目前角度計算
			guageTrans.localEulerAngles = new Vector3(0, 0, Mathf.Lerp(-180, 0, gauge.fillAmount));

			//目前值找出顏色
			currentColorIndex = Mathf.CeilToInt((time/fullTime) * (gaugeColor.Length-1));

			//如果值範圍內
			if(currentColorIndex > 0 && currentColorIndex < gaugeColor.Length) {

				//指定顏色
				gauge.color = Color.Lerp(gaugeColor[currentColorIndex-1], gaugeColor[currentColorIndex],((time/fullTime) * (gaugeColor.Length-1))%1);
			}
			//如果能開始進行閃爍
			if(time > blinkStartTime) {
				//設定補間
				gauge.gameObject.SetActive(blinkAnimCurve.Evaluate(time - blinkStartTime) >= 1f);

			}

			//計時結束
			if(gauge.fillAmount <= 0) {
				//將計時關閉
				isStart = false;
				//因為時間到導致直接發射
				bmc.Fire();
			}
		}
	}

	//結束計時後直接發射
	private void Fire () {
		DataClass.Instance.gameData.currenHitDistance = 4f;
		GameObjectProvider.Instance.GetFSM("storyboard").SendEvent("RELEASE");
		DataClass.Instance.gameData.shotEndTime = Time.time;
	}
}
