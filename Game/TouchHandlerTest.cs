using UnityEngine;

/// <summary>
/// Turns mouse input in the editor and touch input on device into begin, move and end events in UI
/// camera world space.
/// </summary>
public class TouchHandlerTest : MonoBehaviour {
	//單例
	public static TouchHandlerTest Instance;

	//OnTouchBegin action, it return the touch position as Vector2 value
	public DCAction<Vector2> OnTouchBegin;
	//OnTouchMove action, it return the touch position as Vector2 value
	public DCAction<Vector2> OnTouchMove;
	//OnTouchMove action, it return the touch position as Touch value
	public DCAction<Touch> OnTouchMoveTouch;
	//OnTouchEnd action, it return the touch position as Vector2 value
	public DCAction<Vector2> OnTouchEnd;

	//Start touch detect
	private bool touchStart = false;
	//UI相機
	public Camera camUI;

	/// <summary>
	/// The value -1 means no finger is tracked; it is static and shared by every instance.
	/// </summary>
	public static int currentControlTouchID = -1;

	void Awake() {
		if(Instance == null) {
			Instance = this;
		} else {
			Destroy(gameObject);
		}
	}

	/// <summary>
	/// Resets tracking so a touch that was held while disabled does not produce a stray move or end
	/// event.
	/// </summary>
	void OnEnable () {
		touchStart = false;
		currentControlTouchID = -1;
	}

	public Vector2 GetCurrentFingerPos () {
		// In the editor the mouse counts as the finger even when no button is held.
		if(Application.isEditor) {
			return camUI.ScreenToWorldPoint(Input.mousePosition);
		}

		if(currentControlTouchID != -1 && Input.touchCount >0) {
			for (int i = 0; i < Input.touchCount; i++) {
				if(Input.touches[i].fingerId == currentControlTouchID)
					return camUI.ScreenToWorldPoint(Input.touches[i].position);
			}
		}
		
		// Zero is also returned when the tracked finger is gone, so callers cannot tell that case
		// from a real touch at the origin.
		return Vector2.zero;
	}

	
	// Update is called once per frame
	void Update () {
		// Mouse and touch input are handled on separate paths and are never mixed in one frame.
		if(Application.isEditor) {
			//EDITOR MODE
			if(Input.GetMouseButtonDown(0) && !touchStart) {
				touchStart = true;
				OnTouchBegin.doAction(camUI.ScreenToWorldPoint(Input.mousePosition));
			} else if(Input.GetMouseButton(0) && touchStart) {
				OnTouchMove.doAction(camUI.ScreenToWorldPoint(Input.mousePosition));
			} else if(Input.GetMouseButtonUp(0) && touchStart) {
				touchStart = false;
				OnTouchEnd.doAction(camUI.ScreenToWorldPoint(Input.mousePosition));
			}
		} else {
			//DEVICE MODE
			if(Input.touchCount > 0) {
				for (int i = 0; i < Input.touchCount; i++) {
					Touch touch = Input.touches[i];

					// Any new finger takes over control, and OnTouchBegin fires for every new
					// touch, even while another touch is active.
					if(touch.phase == TouchPhase.Began) {
						currentControlTouchID = touch.fingerId;

						touchStart = true;
						OnTouchBegin.doAction(camUI.ScreenToWorldPoint(touch.position));
					} else if(touch.phase == TouchPhase.Moved && touchStart && touch.fingerId == currentControlTouchID) {
						OnTouchMove.doAction(camUI.ScreenToWorldPoint(touch.position));
						OnTouchMoveTouch.doAction(touch);
					} else if(touch.phase == TouchPhase.Ended && touchStart && touch.fingerId == currentControlTouchID) {
						touchStart = false;
						OnTouchEnd.doAction(camUI.ScreenToWorldPoint(touch.position));
					}
				}
				// The return skips the cleanup below while at least one finger is down.
				return;
			}

			// When every finger lifts in a frame where no Ended phase was seen, a synthetic end at
			// zero closes the gesture so listeners do not stay in a pressed state.
			if (touchStart) {
				touchStart = false;
				OnTouchEnd.doAction(Vector2.zero);
			}
			
			currentControlTouchID = -1;

		}
	}
}
