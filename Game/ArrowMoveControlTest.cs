using UnityEngine;

/// <summary>
/// Gives the arrow a single starting velocity along its forward axis and stops it on the first
/// trigger tagged Target or EndLine.
/// </summary>
public class ArrowMoveControlTest : MonoBehaviour {
	//箭的速度
	public float speed;

	// Use this for initialization
	void Start () {
		Vector3 velocityForce = transform.forward * speed;
		// Velocity is set once in Start, so any later change to speed does not affect an arrow
		// already in flight.
		rigidbody.velocity = velocityForce;
	}

	// Update is called once per frame
	void Update () {
	
	}

	//碰到東西時
	void OnTriggerEnter (Collider other) {
		//碰到目標或終點線就停止
		if(other.tag.Equals("Target") || other.tag.Equals("EndLine")) {
			// Only the velocity is cleared, so gravity or other forces can still move the
			// rigidbody afterwards.
			rigidbody.velocity = Vector3.zero;
		}
	}
}
