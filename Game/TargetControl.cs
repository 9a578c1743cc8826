using UnityEngine;

/// <summary>
/// A target face. Hit distances are measured from center in face radii (1 is the edge), in the
/// face's own scale, so an enlarged target scores farther hits as closer.
/// </summary>
public class TargetControl : MonoBehaviour
{
	public Transform center;
	//face radius in center's local units
	public float radius = 0.5f;
	//ring scale of the hit score (hunting and friend score games)
	public int scoreScale = 10;
	//scale while the enlarger bonus runs
	public float enlargeRate = 1.5f;

	Vector3 normalScale;

	void Awake ()
	{
		normalScale = transform.localScale;
	}

	public float GetHitDist (Vector3 point)
	{
		Vector3 local = center.InverseTransformPoint (point);
		return new Vector2 (local.x, local.y).magnitude / radius;
	}

	/// <summary>
	/// A random point on the face at the given hit distance.
	/// </summary>
	public Vector3 GetRandScorePos (float distance)
	{
		Vector3 dir = Quaternion.Euler (0f, 0f, Random.Range (0f, 360f)) * Vector3.right;
		return center.TransformPoint (dir * distance * radius);
	}

	/// <summary>
	/// Broadcast to the current target when a shot is set up and when the enlarger bonus starts.
	/// </summary>
	void UpdateTargetScale ()
	{
		transform.localScale = DataClass.Instance.IsEnlargerBonusTime () ? normalScale * enlargeRate : normalScale;
	}
}
