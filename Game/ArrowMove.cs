using UnityEngine;

/// <summary>
/// Flies a fired arrow along its forward axis. The player's arrow drifts with the wind, less the
/// WindDecrease option; the rival's arrow flies straight. On the first collider in its path the
/// arrow sticks, pushes a pile it hit, records the hit distance and score of a target and sends
/// hitEvent to the storyboard FSM. An arrow that flies maxDist without a hit is a miss and
/// sends hitEvent too.
/// </summary>
public class ArrowMove : MonoBehaviour
{
	public float speed = 100f;
	//sideways pull per unit of wind strength, in m/s²
	public float windForce = 0.3f;
	//share of the arrow's velocity given to a pile it hits
	public float pushRate = 0.1f;
	public float maxDist = 300f;
	public string hitEvent;
	public bool isRivalArrow;

	Vector3 velocity;
	float wind, flown;
	bool isFlying;

	void Start ()
	{
		velocity = transform.forward * speed;
		GameData gameData = DataClass.Instance.gameData;
		if (!isRivalArrow) {
			wind = Mathf.Max (Mathf.Abs (gameData.currentWindStrength) - gameData.GetFinalOptionAmt (ItemOptionType.WindDecrease), 0f);
			if (gameData.currentWindStrength < 0f)
				wind = -wind;
		}
		isFlying = true;
	}

	void Update ()
	{
		if (!isFlying)
			return;

		velocity.x += wind * windForce * Time.deltaTime;
		Vector3 step = velocity * Time.deltaTime;
		RaycastHit hit;
		if (Physics.Raycast (transform.position, step, out hit, step.magnitude)) {
			Land (hit);
		} else {
			transform.position += step;
			flown += step.magnitude;
			if (flown > maxDist)
				Stop ();
		}
	}

	void Land (RaycastHit hit)
	{
		transform.position = hit.point;
		transform.SetParent (hit.collider.transform);

		Rigidbody pile = hit.collider.attachedRigidbody;
		if (pile != null) {
			pile.isKinematic = false;
			pile.velocity = velocity * pushRate;
		}

		for (Transform t = hit.collider.transform; t != null; t = t.parent) {
			TargetControl target = t.GetComponent<TargetControl> ();
			if (target != null) {
				GameData gameData = DataClass.Instance.gameData;
				gameData.currenHitDistance = target.GetHitDist (hit.point);
				gameData.currentHitScore = ScoreData.GetScoreByDist (gameData.currenHitDistance, target.scoreScale);
				break;
			}
		}

		Stop ();
	}

	void Stop ()
	{
		isFlying = false;
		if (!string.IsNullOrEmpty (hitEvent))
			GameObjectProvider.Instance.GetFSM ("storyboard").SendEvent (hitEvent);
	}
}
