using UnityEngine;

/// <summary>
/// Has no behaviour at all; every method is empty.
/// </summary>
public class GameOverUI : MonoBehaviour {
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void OnEnable () {
	}
}
