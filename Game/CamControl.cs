using UnityEngine;

/// <summary>
/// Aim camera. ZoominCam narrows the view for one shot; the zoom ends when the arrow is fired.
/// </summary>
public class CamControl : MonoBehaviour
{
	public static CamControl Instance;
	public Camera cam;
	//field of view while zoomed, as a share of the normal one
	public float zoomRate = 0.5f;
	public bool isZoomInMode;

	float normalFOV;

	void Awake ()
	{
		normalFOV = cam.fieldOfView;
	}

	void OnEnable ()
	{
		Instance = this;
		if (DataClass.Instance == null)
			return;

		DataClass.Instance.gameData.OnArrowFire.OnAction += ZoomoutCam;
		ZoomoutCam ();
	}

	void OnDisable ()
	{
		if (DataClass.Instance == null)
			return;

		DataClass.Instance.gameData.OnArrowFire.OnAction -= ZoomoutCam;
	}

	public void ZoominCam ()
	{
		isZoomInMode = true;
		cam.fieldOfView = normalFOV * zoomRate;
	}

	void ZoomoutCam ()
	{
		isZoomInMode = false;
		cam.fieldOfView = normalFOV;
	}
}
