using UnityEngine;

/// <summary>
/// Follow cameras for an arrow in flight: one for the player's shot, one for bonus shots and one
/// for the rival's shot. The camera that is on trails the last fired arrow by offset.
/// </summary>
public class ArrowFlyAnimControl : MonoBehaviour
{
	public GameObject flyCam, bonusCam, rivalCam;
	public Vector3 offset = new Vector3 (0f, 0.3f, -2f);

	GameObject activeCam;

	public void TurnOnFlyAnim ()
	{
		TurnOn (flyCam);
	}

	public void TurnOnBonusAnim ()
	{
		TurnOn (bonusCam);
	}

	public void TurnOnRivalShotAnim ()
	{
		TurnOn (rivalCam);
	}

	public void TurnOffFlyAnim ()
	{
		TurnOn (null);
	}

	void TurnOn (GameObject cam)
	{
		flyCam.SetActive (cam == flyCam);
		bonusCam.SetActive (cam == bonusCam);
		rivalCam.SetActive (cam == rivalCam);
		activeCam = cam;
		Update ();
	}

	void Update ()
	{
		if (activeCam == null)
			return;

		GameObject arrow = DataClass.Instance.gameData.currentFiredArrowModel;
		if (arrow != null)
			activeCam.transform.position = arrow.transform.position + offset;
	}
}
