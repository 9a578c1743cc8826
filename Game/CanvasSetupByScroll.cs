/*
 * Turns off the canvas's pixel-perfect mode while the scroll view moves faster than 0.1. It turns
 * it back on once the scroll view slows to 0.1 or below.
 */
using UnityEngine;

public class CanvasSetupByScroll : MonoBehaviour {
	public Canvas canvas;
	public UnityEngine.UI.ScrollRect scroll;

	// Update is called once per frame
	void Update () {
		if(canvas == null || scroll == null) return;

		if(scroll.velocity.magnitude > 0.1f && canvas.pixelPerfect) {
			canvas.pixelPerfect = false;
		}

		if(scroll.velocity.magnitude <= 0.1f && !canvas.pixelPerfect) {
			canvas.pixelPerfect = true;
		}
	}
}
