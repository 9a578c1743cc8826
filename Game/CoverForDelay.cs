/*
 * Holds a message text. DestroyCover removes every active cover in the scene at once, so callers
 * need no reference to the cover they made.
 */
using UnityEngine;
using UnityEngine.UI;

public class CoverForDelay : MonoBehaviour {

	public Text msgText;

	public void Init (string message)
	{
		msgText.text = message;
	}

	public static void DestroyCover ()
	{
		CoverForDelay [] covers = FindObjectsOfType<CoverForDelay> ();
		if (covers != null) {
			for (int i=0; i<covers.Length; i++) {
				Destroy (covers [i].gameObject);
			}
		}
	}

}
