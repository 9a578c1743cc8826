/*
 * Shows only the first fullDot dots and colours the dot at index highlightNum with highlightColor;
 * every other dot gets normalColor.
 */
using UnityEngine;
using UnityEngine.UI;

public class DotNaviagtor : MonoBehaviour {
	public Color normalColor;
	public Color highlightColor;

	public Image[] dotImage;

	public void UpdateDot(int fullDot, int highlightNum) {
		for (int i = 0; i < dotImage.Length; i++) {
			dotImage[i].gameObject.SetActive(i < fullDot);
			dotImage[i].color = (i == highlightNum) ? highlightColor: normalColor;
		}
	}
}
