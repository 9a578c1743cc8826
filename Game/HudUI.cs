using UnityEngine;

/// <summary>
/// Opens the time gauge once a drag in a waitForAim state moves farther than 0.05.
/// </summary>
public class HudUI : DCObject {
    //Gameobject to activate and deactivate the gauge system
	public GameObject timeGauge;
    //Gameobject to activate or deactivate the wind gauge system
	public GameObject windGauge; 
    //start the aim system
	private bool aimIsStart = false;
    //save the touch start position
	private Vector3 startPos;
    //check the swipe even is start
	private bool pressStart = false;

	/// <summary>
	/// OnDisable expects TouchHandler.Instance to still exist when the object is disabled.
	/// </summary>
	void OnDisable() {
		TouchHandler.Instance.OnTouchBegin.OnAction -= OnTounchBegin;
		TouchHandler.Instance.OnTouchMove.OnAction -= OnTouchMove;
		TouchHandler.Instance.OnTouchEnd.OnAction -= OnTouchRelease;

		aimIsStart = false;
	}

	void OnEnable() {
		TouchHandler.Instance.OnTouchBegin.OnAction += OnTounchBegin;
		TouchHandler.Instance.OnTouchMove.OnAction += OnTouchMove;
		TouchHandler.Instance.OnTouchEnd.OnAction += OnTouchRelease;
	}

	/// <summary>
	/// The argument "ready" shows only the wind gauge, and any other value, including null, shows
	/// both gauges and starts aiming.
	/// </summary>
	public override void Startup (object arg) {
		//get ready mode message
		string readyMessage = arg as string;

		//if readyMessage is "ready" , dectivate timeGauge and activate windGauge
		if(!string.IsNullOrEmpty(readyMessage) && readyMessage == "ready") {
			timeGauge.SetActive(false);
			windGauge.SetActive(true);
		} else {
			//otherwise, activate both and set aim is start to true
			timeGauge.SetActive(true);
			windGauge.SetActive(true);
			aimIsStart = true;
		}

		base.Startup(arg);
	}

	/// <summary>
	/// A press only counts while the storyboard FSM is in waitForAim or waitForAim-bonus, so taps
	/// in other states are ignored.
	/// </summary>
	void OnTounchBegin(Vector2 pos) {
        //check, if the state is at waitForAim
		if(GameObjectProvider.Instance.GetFSM("storyboard").ActiveStateName == "waitForAim" || GameObjectProvider.Instance.GetFSM("storyboard").ActiveStateName == "waitForAim-bonus") {
            //save the position of the finger
			startPos = pos;
            //set as press is start
			pressStart = true;
		}
	}

	/// <summary>
	/// Nothing here clears pressStart, so every move beyond the threshold during a press sends
	/// AIMSTART and resets shotStartTime again.
	/// </summary>
	void OnTouchMove(Vector2 pos) {
        //check, if the press start is false
		if(!pressStart) return;

        //check, if the state is on waitForAim
		if(GameObjectProvider.Instance.GetFSM("storyboard").ActiveStateName == "waitForAim" || GameObjectProvider.Instance.GetFSM("storyboard").ActiveStateName == "waitForAim-bonus") {
            //check, if distance between the start position and the finger position greater than 0.05f
			if(Vector2.Distance(startPos, pos) > 0.05f) {
                //set aim is start to true
				aimIsStart = true;
                //start the time gauge
				DataClass.Instance.gameData.shotStartTime = Time.time;
				GameObjectProvider.Instance.GetFSM("storyboard").SendEvent("AIMSTART");
                //activate the time gauge
				timeGauge.SetActive(true);
			}
		}
	}

	/// <summary>
	/// Only the press flag is reset here, and aimIsStart stays set.
	/// </summary>
	void OnTouchRelease(Vector2 pos) {
        //reset the swipe even system
		pressStart = false;
	}
}
