using UnityEngine;
using System.Collections;

/// <summary>
/// The bonus round's piles (the children, each with a Rigidbody). After a shot StartDetect waits until
/// every pile has stopped or fallen away, counts the piles newly knocked over into
/// gameData.BreakPilesNum and sends stableEvent to the storyboard FSM.
/// </summary>
public class DetectStable : MonoBehaviour
{
	public string stableEvent;
	//a pile moved farther than this from its place is broken
	public float breakDist = 0.3f;
	//a pile this far below its place has left the field
	public float fallDist = 5f;
	public float stableSpeed = 0.05f;
	public float minWait = 0.5f, maxWait = 5f;

	Rigidbody[] piles;
	Vector3[] startPos;
	Quaternion[] startRot;
	bool[] isBroken;

	void Awake ()
	{
		piles = new Rigidbody[transform.childCount];
		for (int i = 0; i < piles.Length; i++)
			piles [i] = transform.GetChild (i).GetComponent<Rigidbody> ();
		startPos = new Vector3[piles.Length];
		startRot = new Quaternion[piles.Length];
		isBroken = new bool[piles.Length];
		for (int i = 0; i < piles.Length; i++) {
			startPos [i] = piles [i].transform.localPosition;
			startRot [i] = piles [i].transform.localRotation;
		}
	}

	/// <summary>
	/// Puts every pile back in place, at rest.
	/// </summary>
	public void ResetPiles ()
	{
		StopAllCoroutines ();
		for (int i = 0; i < piles.Length; i++) {
			piles [i].isKinematic = true;
			piles [i].velocity = Vector3.zero;
			piles [i].transform.localPosition = startPos [i];
			piles [i].transform.localRotation = startRot [i];
			isBroken [i] = false;
		}
	}

	public void StartDetect ()
	{
		StopAllCoroutines ();
		StartCoroutine (Detect ());
	}

	IEnumerator Detect ()
	{
		float time = 0f;
		while (time < maxWait && (time < minWait || !IsStable ())) {
			time += Time.deltaTime;
			yield return null;
		}

		int brokenCount = 0;
		for (int i = 0; i < piles.Length; i++) {
			if (!isBroken [i] && Vector3.Distance (piles [i].transform.localPosition, startPos [i]) > breakDist) {
				isBroken [i] = true;
				brokenCount++;
			}
		}
		DataClass.Instance.gameData.BreakPilesNum = brokenCount;
		if (!string.IsNullOrEmpty (stableEvent))
			GameObjectProvider.Instance.GetFSM ("storyboard").SendEvent (stableEvent);
	}

	bool IsStable ()
	{
		for (int i = 0; i < piles.Length; i++) {
			bool fallen = piles [i].transform.localPosition.y < startPos [i].y - fallDist;
			if (!piles [i].isKinematic && !fallen && piles [i].velocity.magnitude > stableSpeed)
				return false;
		}
		return true;
	}
}
