/*
 * Transition overlay that registers itself as the static Instance in Awake and hides itself in
 * Start; TurnOn and TurnOff switch it and its text together.
 */
using UnityEngine;

public class SceneTransition : MonoBehaviour {
	public static SceneTransition Instance;
	public GameObject textObj;

	void Awake(){
		Instance = this;
	}
	void Start () {
		TurnOff();
	}
	
	public void TurnOn(){
		textObj.SetActive(true);
		gameObject.SetActive(true);
	}
	public void TurnOff(){
		textObj.SetActive(false);
		gameObject.SetActive(false);
	}
}
