using UnityEngine;

/// <summary>
/// Empty component that adds no behavior to its GameObject.
/// </summary>
public class DCAchievementSlot : MonoBehaviour {

    // Use this for initialization
    void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
