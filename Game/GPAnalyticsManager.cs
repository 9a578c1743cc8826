/*
 * Wraps Android Google Analytics in a scene object: Awake sets the shared Instance, Start begins
 * tracking, and calls pass views and events straight through.
 */
using UnityEngine;

public class GPAnalyticsManager : MonoBehaviour {

	public static GPAnalyticsManager Instance;
	void Awake(){
		Instance = this;
	}

	void Start () {
		StartAnalytics ();
	}

	private void StartAnalytics() {
		AndroidGoogleAnalytics.instance.StartTracking();
	}
	
	public void SendView(string viewName) {
		AndroidGoogleAnalytics.instance.SendView(viewName);
	}
	
	public void SendEvent(string category, string action, string label) {
		AndroidGoogleAnalytics.instance.SendEvent(category, action, label);
	}
}
