/*
 * Turns pointer input into begin, move and end events in UI-camera world space, but only for
 * presses that start outside UI elements. The editor reads the mouse, while devices read only the
 * first touch. touchStart links the three events, so move and end fire only after a begin that
 * this handler accepted.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using System.Collections.Generic;

public class TouchHandler : MonoBehaviour {
	public static TouchHandler Instance;

	public DCAction<Vector2> OnTouchBegin;
	public DCAction<Vector2> OnTouchMove;
	public DCAction<Vector2> OnTouchEnd;

	bool touchStart;

	Camera camUI;

	void Awake () {
		Instance = this;
		// Needs an object tagged "CamUI" with a Camera to exist when Awake runs.
		camUI = GameObject.FindGameObjectWithTag("CamUI").GetComponent<Camera>();
	}
	void OnEnable(){
		touchStart = false;
	}

	void Update () {
		if(Application.isEditor){
			if(Input.GetMouseButtonDown(0) && !touchStart){
				PointerEventData ped = new PointerEventData(EventSystem.current);
				ped.position = Input.mousePosition;
				List<RaycastResult> results = new List<RaycastResult>();
				EventSystem.current.RaycastAll( ped, results );
				// A click counts only if the UI raycast hits nothing, so presses on UI elements
				// never reach the game.
				if(results.Count == 0){
					touchStart = true;
					OnTouchBegin.doAction(camUI.ScreenToWorldPoint(Input.mousePosition));
				}
			}else if(Input.GetMouseButton(0) && touchStart){
				OnTouchMove.doAction(camUI.ScreenToWorldPoint(Input.mousePosition));
			}else if(Input.GetMouseButtonUp(0) && touchStart){
				touchStart = false;
				OnTouchEnd.doAction(camUI.ScreenToWorldPoint(Input.mousePosition));
			}
		}else{
			if(Input.touchCount > 0){
				if(Input.touches[0].phase == TouchPhase.Began){
					// The check uses this touch's fingerId so that UI under that finger blocks the
					// begin event.
					if(!EventSystem.current.IsPointerOverGameObject(Input.touches[0].fingerId)){
						touchStart = true;
						OnTouchBegin.doAction(camUI.ScreenToWorldPoint(Input.touches[0].position));
					}
				}else if(Input.touches[0].phase == TouchPhase.Moved && touchStart){
					OnTouchMove.doAction(camUI.ScreenToWorldPoint(Input.touches[0].position));
				}else if(Input.touches[0].phase == TouchPhase.Ended && touchStart){
					touchStart = false;
					OnTouchEnd.doAction(camUI.ScreenToWorldPoint(Input.touches[0].position));
				}
			}else{
				// If the touches disappear without an Ended phase, the end event is still sent,
				// with Vector2.zero in place of a position.
				if(touchStart){
					touchStart = false;
					OnTouchEnd.doAction(Vector2.zero);
				}
			}
		}
	}
}
