/*
 * Switches the blur and color-correction effects on camObject together. Awake fetches both from
 * camObject and replaces whatever was assigned, so camObject must carry them.
 */
using UnityEngine;

public class TitleCamControl : MonoBehaviour {

    public GameObject camObject;
    public MonoBehaviour camBlur, camCorrect;

	// Use this for initialization
	void Awake () {
        camBlur = camObject.GetComponent<Blur>();
        camCorrect = camObject.GetComponent<ColorCorrectionCurves>();
	}

    public void StartBlur()
    {
        camBlur.enabled = true;
        camCorrect.enabled = true;
    }

    public void EndBlur()
    {
        camBlur.enabled = false;
        camCorrect.enabled = false;
    }
}
