using UnityEngine;

/// <summary>
/// Moves its target side to side during rounds with a moving target, at the mode's
/// TargetMoveStat speed up to its range from where the target was placed.
/// </summary>
public class TargetMover : MonoBehaviour
{
	TargetMoveStat stat;
	Vector3 offset;
	float moveTime;

	/// <summary>
	/// Restarts from the placed position; the target moves only when the round says so.
	/// </summary>
	public void StartMove ()
	{
		StopMove ();
		if (DataClass.Instance.IsMoveTargetRound ())
			stat = DataClass.Instance.GetTargetMoveStat ();
	}

	void OnDisable ()
	{
		StopMove ();
	}

	void StopMove ()
	{
		transform.position -= offset;
		offset = Vector3.zero;
		moveTime = 0f;
		stat = null;
	}

	void Update ()
	{
		if (stat == null || stat.range <= 0f)
			return;

		moveTime += Time.deltaTime;
		// A sine swing whose top speed is stat.speed.
		Vector3 next = Vector3.right * (float)System.Math.Sin (moveTime * stat.speed / stat.range) * stat.range;
		transform.position += next - offset;
		offset = next;
	}
}
