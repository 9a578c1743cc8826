/*
 * When game data exists, registers itself as the static Instance and starts on tab 0. TurboMode
 * fires an enter or exit Animator trigger and switches the tab to 1 or 0.
 */
using UnityEngine;

using SimpleJSON;

public class CameraControl : MonoBehaviour {
	public static CameraControl Instance;
	public DCTab turboPtcRateTab;
	public Animator anim;

	void OnEnable () {
		if (DataClass.Instance == null) {
			return;
		}
		Instance = this;
		turboPtcRateTab.TabSelect (0);
	}

	public void TurboMode (bool enableMode) {
		if (enableMode) {
			anim.SetTrigger ("turboEnterTrigger");
			turboPtcRateTab.TabSelect (1);
		} else {
			anim.SetTrigger ("turboExitTrigger");
			turboPtcRateTab.TabSelect (0);
		}
	}
}
