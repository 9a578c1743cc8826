using UnityEngine;

/// <summary>
/// Equipment room camera: a full shot of the character, or a close-up of one item type. The
/// camera glides to the anchor's position and rotation.
/// </summary>
public class EquipRoomCamControl : MonoBehaviour
{
	public Transform fullshotAnchor;
	//indexed by ItemType value
	public Transform[] itemAnchor;
	public float moveTime = 0.5f;
	public iTween.EaseType easeType;

	/// <summary>
	/// Entering the room places the camera at the full shot at once.
	/// </summary>
	public void EnterRoom ()
	{
		iTween.Stop (gameObject);
		transform.position = fullshotAnchor.position;
		transform.eulerAngles = fullshotAnchor.eulerAngles;
	}

	public void MoveToFullshot ()
	{
		MoveTo (fullshotAnchor);
	}

	public void MoveToItemTab (ItemType type)
	{
		MoveTo (itemAnchor [(int)type]);
	}

	void MoveTo (Transform anchor)
	{
		iTween.Stop (gameObject);
		iTween.MoveTo (gameObject, iTween.Hash ("position", anchor.position, "time", moveTime, "easeType", easeType));
		iTween.RotateTo (gameObject, iTween.Hash ("rotation", anchor.eulerAngles, "time", moveTime, "easeType", easeType));
	}
}
