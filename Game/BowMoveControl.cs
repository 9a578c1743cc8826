/*
 * Aims a bow by touch drag and fires an arrow on release. OnEnable subscribes to the touch events,
 * derives drag sensitivity from the settings value and calls Init, which picks a random start aim
 * scaled by the target-distance factor shakePerDist. While the storyboard state machine is in an
 * aiming state, OnTounchMove folds smoothed drags into targetRot and sets an edge-scroll speed.
 * Update eases currentRot toward targetRot, adds curve-driven shake and turns the root camera.
 * OnTounchEnd calls Fire, which either cancels after a downward drag or spawns the arrow.
 */
using UnityEngine;
using System.Collections;

using CodeStage.AntiCheat.ObscuredTypes;

public class BowMoveControl : MonoBehaviour {
	public Transform arrowPrefab;
	public float speed;
	public Transform rootCamObj, camObj, pointObj;
	public Transform hitPointPref;
	public LayerMask targetLayerMask;
	public float sensitive;
	private float dpi;
	public Vector2 maxAngle;
	private Vector2 currentRot;
	public AnimationCurve shakeCurve;
	private float rootCamDelta; 
	private Vector2 oldPos, targetRot, deltaLerp;
	private CamControl camControl;
	private GameObject fireCancelObj;
	private bool bowIsMove;
	private Transform tf;
	private Vector2 startPoint, deltaPoint;
	private float widthRatio = 0.1f;
	private float touchPosFullWidth = 6f;
	private float scrollActivePos = 1f;
	private int shakeDecrease;
	private Vector2 originalRot, correctionRot;
	private float moveStartTime;
	private float roundShakeOpt;
	private float shakePerDist;
	private bool isFireCancel;
	private Vector2 randStart;

	void Awake() {
		tf = GetComponent <Transform> ();
		dpi = Screen.dpi;
	}

	void OnEnable() {
		TouchHandler.Instance.OnTouchBegin.OnAction += OnTouchStart;
		TouchHandler.Instance.OnTouchMove.OnAction += OnTounchMove;
		TouchHandler.Instance.OnTouchEnd.OnAction += OnTounchEnd;
		// The touch subscriptions above are already made when this returns early, so the touch
		// callbacks stay registered even without game data.
		if (DataClass.Instance == null) {
			return;
		}
		StopAllCoroutines ();
		StartCoroutine (InitResolutionData ());
		
		roundShakeOpt = 1f;

		camControl = FindObjectOfType <CamControl> ();

		DataClass.Instance.gameData.OnItemEquipChange.OnAction += UpdateOpt;
		UpdateOpt ();
		isFireCancel = false;
		fireCancelObj = GameObjectProvider.Instance.GetObject ("fireCancel");

		// Maps the 0..1 setting piecewise linearly: 0 gives 17.5, 0.25 gives 26.25, 0.5 gives 35,
		// 0.75 gives 52.5 and 1 gives 70; Lerp clamps t, so out-of-range settings pin to the ends.
		if (SettingData.Instance.sensitive < 0.5f) {
			sensitive = Mathf.Lerp (17.5f, 35f, SettingData.Instance.sensitive * 2f);
		} else {
			sensitive = Mathf.Lerp (35f, 70f, (SettingData.Instance.sensitive - 0.5f) * 2f);
		}

		// Must follow the fireCancelObj lookup, because Init dereferences it.
		Init ();
	}

	IEnumerator InitResolutionData () {
		yield return new WaitForEndOfFrame (); // screen width, height は1フレーム掛かるので。
		var rect = GameObject.FindGameObjectWithTag ("UICanvas").transform as RectTransform;
		// Canvas width in its scaled units; for example scale 0.01 and width 800 give 8, so on a
		// 1600 px screen widthRatio is 200 and scrollActivePos is 2, while a width of 4 or less
		// sets the scroll threshold to the width itself.
		touchPosFullWidth = rect.localScale.x * rect.sizeDelta.x;
		widthRatio = Screen.width / touchPosFullWidth;
		if (touchPosFullWidth > 5f) {
			scrollActivePos = 2f;
		} else {
			scrollActivePos = touchPosFullWidth / 1f;
		}
	}

	void UpdateOpt () {
		// Update scales shake by 100 - 10 * shakeDecrease, so 3 gives 70 and 10 removes shake.
		shakeDecrease = DataClass.Instance.gameData.GetFinalOptionAmt (ItemOptionType.ShakeDecrease);
	}
	
	void OnDisable() {
		TouchHandler.Instance.OnTouchBegin.OnAction -= OnTouchStart;
		TouchHandler.Instance.OnTouchMove.OnAction -= OnTounchMove;
		TouchHandler.Instance.OnTouchEnd.OnAction -= OnTounchEnd;
		bowIsMove = false;
		if (DataClass.Instance == null) {
			return;
		}
		DataClass.Instance.gameData.OnItemEquipChange.OnAction -= UpdateOpt;

	}

	void Update() {
		if (bowIsMove) {
			// Each frame closes part of the gap to targetRot (deltaTime * 2), and LerpAngle takes
			// the short way across the 0/360 wrap.
			currentRot.x = Mathf.LerpAngle (currentRot.x, targetRot.x, Time.deltaTime * 2f);
			currentRot.y = Mathf.LerpAngle (currentRot.y, targetRot.y, Time.deltaTime * 2f);
			if (camControl.isZoomInMode) {
				// Pitch comes from -currentRot.y and yaw from currentRot.x. Shake ramps from zero
				// to full over the first second after moveStartTime. Zoom mode halves both the
				// shake and the yaw limit. Example: curve value 0.1, shakeDecrease 2,
				// roundShakeOpt 1, shakePerDist 1, half a second in gives 0.1 * 80 * 0.5 = 4
				// degrees, or 2 when zoomed.
				tf.localEulerAngles = new Vector3 (Mathf.Clamp (-currentRot.y, -maxAngle.y * shakePerDist, maxAngle.y * shakePerDist) + (shakeCurve.Evaluate (Time.time) / 2f) * (100f - 10 * shakeDecrease) * Mathf.Clamp (Time.time - moveStartTime, 0f, 1f) * roundShakeOpt * shakePerDist, Mathf.Clamp (currentRot.x, -maxAngle.x * shakePerDist / 2f, maxAngle.x * shakePerDist / 2f), 0f);
			} else {
				tf.localEulerAngles = new Vector3 (Mathf.Clamp (-currentRot.y, -maxAngle.y * shakePerDist, maxAngle.y * shakePerDist) + shakeCurve.Evaluate (Time.time) * (100f - 10 * shakeDecrease) * Mathf.Clamp (Time.time - moveStartTime, 0f, 1f) * roundShakeOpt * shakePerDist, Mathf.Clamp (currentRot.x, -maxAngle.x * shakePerDist, maxAngle.x * shakePerDist), 0f);
			}
			if (rootCamDelta != 0f) {
				// rootCamDelta is in degrees per second, set by OnTounchMove.
				rootCamObj.Rotate (0f, rootCamDelta * Time.deltaTime, 0f);

				// Snaps yaw into the window from 345 to 15 degrees: angles in (270, 345] become
				// 345 and angles in (15, 90] become 15.
				if (rootCamObj.eulerAngles.y > 270f) {
					if (rootCamObj.eulerAngles.y <= 345f) {
						rootCamObj.eulerAngles = new Vector3(0f, 345f, 0f);
					}
				}

				if (rootCamObj.eulerAngles.y > 15) {
					if (rootCamObj.eulerAngles.y <= 90f) {
						rootCamObj.eulerAngles = new Vector3(0f, 15f, 0f);
					}
				}
			}
		}

	}

	public void Init () {
		rootCamDelta = 0f;
		// Undoes any edge scrolling from the previous shot.
		rootCamObj.localEulerAngles = Vector3.zero;
		bowIsMove = true;
		isFireCancel = false;
		fireCancelObj.SetActive (false);
		// shakePerDist scales the random start, the aim limits, drag speed, edge scrolling and
		// shake.
		shakePerDist = DataClass.Instance.appData.camFOVPerTargetDist.Evaluate (FindObjectOfType <TargetProvider> ().GetTargetDist ());
		// With shakePerDist 1 the start is x in [-3, 3], y in [-2, 0]; with 2 it is x in [-6, 6],
		// y in [-5.5, -1.5].
		randStart = new Vector2 (Random.Range (-3f * shakePerDist, 3f * shakePerDist), Random.Range (-2f * shakePerDist - (shakePerDist - 1f) * 1.5f, 0f - ((shakePerDist - 1f) * 1.5f)));
		currentRot = randStart;
		originalRot = currentRot;
		// randStart is also the aim target that a cancelled shot returns to in Fire.
		targetRot = currentRot;
		if (DataClass.Instance.gameData.gameMode == DCGameMode.single) {
			roundShakeOpt = DataClass.Instance.gameData.currentSingleSeason.GetOriginal ().shakeCurve.Evaluate (DataClass.Instance.gameData.currentRoundNum);
		} else {
			roundShakeOpt = 1f;
		}
		if (tf != null) {
			// Applies the start aim at once, using the same axis swap and pitch negation as
			// Update.
			tf.localEulerAngles = new Vector3 (-randStart.y, randStart.x, 0f);
		}
	}

	void OnTouchStart (Vector2 pos) {
		bowIsMove = true;
		UpdateOpt ();
		startPoint = pos;
		deltaPoint = currentRot;
		moveStartTime = Time.time;
		deltaLerp = Vector2.zero;
		correctionRot = Vector2.zero;
		oldPos = pos;
		targetRot = currentRot;
	}
	
	void OnTounchMove (Vector2 pos) {
		// Drags outside the two aiming states are ignored.
		if (GameObjectProvider.Instance.GetFSM ("storyboard").ActiveStateName == "aim" ||
			GameObjectProvider.Instance.GetFSM ("storyboard").ActiveStateName == "aim-bonus") {
			// After Fire clears bowIsMove, the first move event only restarts aiming, in the same
			// way as OnTouchStart, and applies no drag.
			if (!bowIsMove) {
				bowIsMove = true;
				UpdateOpt ();
				startPoint = pos;
				deltaPoint = currentRot;
				moveStartTime = Time.time;
				deltaLerp = Vector2.zero;
				correctionRot = Vector2.zero;
				oldPos = pos;
				targetRot = currentRot;
			} else {
				if (camControl.isZoomInMode) {
					// deltaLerp moves 20% toward each new drag delta, smoothing jitter. The zoom
					// divisor of 0.15 instead of 0.1 makes zoomed aiming two-thirds as fast.
					deltaPoint = (pos - oldPos) * sensitive * widthRatio * shakePerDist * speed / (0.15f * dpi);
					deltaLerp = Vector2.Lerp (deltaLerp, deltaPoint, 0.2f);
					targetRot += deltaLerp;
					targetRot = new Vector3 (Mathf.Clamp (targetRot.x, -maxAngle.x * shakePerDist / 2f, maxAngle.x * shakePerDist / 2f), Mathf.Clamp (targetRot.y, -maxAngle.y * shakePerDist / 1.2f, maxAngle.y * shakePerDist / 1.2f), 0f);
				} else {
					deltaPoint = (pos - oldPos) * sensitive * widthRatio * shakePerDist * speed / (0.1f * dpi);
					deltaLerp = Vector2.Lerp (deltaLerp, deltaPoint, 0.2f);
					targetRot += deltaLerp;
					targetRot = new Vector3 (Mathf.Clamp (targetRot.x, -maxAngle.x * shakePerDist, maxAngle.x * shakePerDist), Mathf.Clamp (targetRot.y, -maxAngle.y * shakePerDist, maxAngle.y * shakePerDist), 0f);
				}

				// Beyond the edge threshold the speed grows with the overshoot: pos.x 3, threshold
				// 2, shakePerDist 1, sensitive 35 gives 35 / 1.5 ≈ 23.3 degrees per second.
				// Outside the yaw window the previous speed is kept.
				if (pos.x < -scrollActivePos) {
					if ((rootCamObj.eulerAngles.y >= 345f && rootCamObj.eulerAngles.y <= 360f) || rootCamObj.eulerAngles.y <= 16f) {
						rootCamDelta = (pos.x + scrollActivePos) * shakePerDist * sensitive / 1.5f;
					}
				} else if (pos.x > scrollActivePos) {
					if ((rootCamObj.eulerAngles.y >= 344f && rootCamObj.eulerAngles.y <= 360f) || rootCamObj.eulerAngles.y <= 15f) {
						rootCamDelta = (pos.x - scrollActivePos) * shakePerDist * sensitive / 1.5f;
					}
				} else {
					rootCamDelta = 0;
				}
				oldPos = pos;

				// Dragging below -3.5 arms the cancel and shows its indicator; moving back up
				// disarms it.
				if (pos.y < -3.5f) {
					isFireCancel = true;
					if (!fireCancelObj.activeSelf) {
						fireCancelObj.SetActive (true);
					}
				} else {
					isFireCancel = false;
					if (fireCancelObj.activeSelf) {
						fireCancelObj.SetActive (false);
					}
				}
			}
		}
	}

	void OnTounchEnd (Vector2 pos) {
		if (GameObjectProvider.Instance.GetFSM ("storyboard").ActiveStateName == "aim" ||
		    GameObjectProvider.Instance.GetFSM ("storyboard").ActiveStateName == "aim-bonus") {
			rootCamDelta = 0f;
			Fire ();
		}
		// The cancel indicator is hidden on every touch end, even outside the aiming states.
		fireCancelObj.SetActive (false);
	}

	public void Fire () {
		// A cancel leaves bowIsMove set and sends the aim target back to the start.
		if (isFireCancel) {
			isFireCancel = false;
			fireCancelObj.SetActive (false);
			targetRot = randStart;
			GameObjectProvider.Instance.GetFSM ("storyboard").SendEvent ("CANCEL");
		} else {
			bowIsMove = false;
			CharOutfit charOutfit = DataClass.Instance.gameData.current1stModel.GetComponent <CharOutfit> ();
			Vector3 forward = pointObj.position - camObj.position;
			// With the BullsShot option the shot points at the target centre instead of pointObj.
			if (DataClass.Instance.gameData.GetFinalOptionAmt (ItemOptionType.BullsShot) > 0) {
				Transform target = TargetCenter.GetTargetCenter ();
				forward = target.position - camObj.position;
			} 

			DataClass.Instance.gameData.currenHitDistance = 2f; // Distance.
			DataClass.Instance.gameData.currentHitScore = 0; // Score.
			
			// lookTargetDiff equals forward * 99.5, so the arrow faces along forward and spawns
			// half a unit ahead of the camera.
			Vector3 lookTarget = camObj.position + forward * 100f;
			Vector3 lookTargetDiff = lookTarget - (camObj.position + forward * 0.5f);
			Transform arrow = Instantiate (arrowPrefab, camObj.position + forward.normalized * 0.5f, Quaternion.LookRotation (lookTargetDiff)) as Transform;
			GameControl.Instance.AddArrow (arrow.gameObject);
			DataClass.Instance.gameData.currentFiredArrowModel = arrow.gameObject;
			
			// The arrow is registered before RELEASE and OnArrowFire are sent, so
			// currentFiredArrowModel is already set when they run.
			GameObjectProvider.Instance.GetFSM ("storyboard").SendEvent ("RELEASE");
			
			DataClass.Instance.gameData.shotEndTime = Time.time;
			DataClass.Instance.gameData.OnArrowFire.doAction ();
		}

	}
}
