/*
 * Shows a native ad. ShowNativeAD activates the panel, sets its texts, downloads the icon and main
 * images in two coroutines, and reports an impression without waiting for those downloads. Closing
 * clears the manager's native-ad flag and destroys the panel.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System.Collections.Generic;
using System;

public class NativeAdManager : MonoBehaviour {

	public Text titleText;
	public Text subTitleText;
	
	public Image iconImg;
	public Image mainImg;

	public void ShowNativeAD(string title, string subTitle, string icon, string image){
		gameObject.SetActive(true);

		titleText.text = title;
		subTitleText.text = subTitle;

		iconImg.sprite = null;
		StartCoroutine(GetTexture(icon, delegate(Texture2D texture) {
			// Textures 8 pixels tall or less are skipped, so the image stays empty instead.
			if(texture!=null && texture.height > 8){
				var rect = new Rect (0.0f, 0.0f, texture.width, texture.height);
				iconImg.sprite = Sprite.Create(texture, rect, new Vector2 (0.0f, 0.0f));
			}
		}));

		mainImg.sprite = null;
		StartCoroutine(GetTexture(image, delegate(Texture2D texture) {
			if(texture!=null && texture.height > 8){
				var rect = new Rect (0.0f, 0.0f, texture.width, texture.height);
				mainImg.sprite = Sprite.Create(texture, rect, new Vector2 (0.0f, 0.0f));
			}
		}));

		AdPlugin.SendImpressInform();
	}

	public void ButtonAct_Close(){
		AdManager.Instance.isNativeAd = false;
		Destroy(gameObject);
	}

	public void ButtonAct_GotoURL ()
	{
		AdPlugin.OpenBrowser();
	}

	IEnumerator GetTexture(string url, Action<Texture2D> callback) {

		WWW www = new WWW(url);

		yield return www;

		// The callback runs whatever the download outcome, and the caller's height check decides
		// whether the texture is used.
		if (callback != null) {
			callback(www.texture);
		} 

	}
}
