using UnityEngine;

public class TestInverseVector : MonoBehaviour {

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
        // Logs (0,-10,0) converted to local space plus the world position, once every frame.
        Debug.Log("-> " + (this.transform.InverseTransformVector(0, -10, 0) + this.transform.position));
    }
}
