/*
 * Counts down to the next midnight of the clock shifted by timeDiffToPDT, refreshing every
 * updateInterval seconds of real time. The gauge's x scale is the part of the day already gone.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class LeftTimeToPDTUI : MonoBehaviour {
	public Text leftTimeText;

	public Transform leftTimeGauge;

	public float updateInterval;

	private float nextUpdateTime;

	private bool isStart;

	//我們的現在時間
	private DateTime zeroTime;
	//用pdt time補齊的時間
	private DateTime pdtTime;

	private float fullTimeOf24 = 86400f;

	void OnEnable () {
		if(DataClass.Instance == null) return;

		isStart = true;

		nextUpdateTime = Time.realtimeSinceStartup;

		leftTimeText.text = "-";

		if(leftTimeGauge != null) {
			leftTimeGauge.localScale = Vector3.one;
		}

		pdtTime = (DateTime.Now - DataClass.Instance.timeDiffToPDT);

		// The target is the start of the next day on the shifted clock; for example, 22:30 gives a
		// target 1.5 hours ahead.
		zeroTime = new DateTime(pdtTime.Year, pdtTime.Month, pdtTime.Day).AddDays(1f);
	}

	void OnDisable () {
		isStart = false;
	}

	void Update () {
		if(!isStart) return;

		if(Time.realtimeSinceStartup >= nextUpdateTime) {
			nextUpdateTime = Time.realtimeSinceStartup + updateInterval;

			pdtTime = (DateTime.Now - DataClass.Instance.timeDiffToPDT);

			float timeDiff = (float)(zeroTime - pdtTime).TotalSeconds;
			// Once midnight has passed, or the clock has jumped back a day or more, the target
			// moves to the next midnight.
			if(timeDiff < 0 || timeDiff >= fullTimeOf24) {
				zeroTime = new DateTime(pdtTime.Year, pdtTime.Month, pdtTime.Day).AddDays(1f);
				timeDiff = (float)(zeroTime - pdtTime).TotalSeconds;
			}

			// Above one hour the text is h:mm:ss, so 5400 seconds shows 1:30:00; otherwise it is
			// mm:ss, so 90 seconds shows 01:30.
			if(timeDiff > 3600) {
				leftTimeText.text = string.Format("{0}:{1:00}:{2:00}", Mathf.FloorToInt(timeDiff / 3600),Mathf.FloorToInt((timeDiff / 60)%60), Mathf.FloorToInt(timeDiff % 60));
			} else {
				leftTimeText.text = string.Format("{0:00}:{1:00}", Mathf.FloorToInt((timeDiff / 60)%60), Mathf.FloorToInt(timeDiff % 60));
			}

			if(leftTimeGauge != null) {
				leftTimeGauge.localScale = new Vector3((fullTimeOf24 - timeDiff) / fullTimeOf24, 1f, 1f);
			}
		}
	}
}
