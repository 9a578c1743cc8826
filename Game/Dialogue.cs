/*
 * Runs a generic yes/no dialog. Init fills the title, message, captions, optional icon and sounds,
 * and stores a handler. ButtonActSelect plays the chosen sound, passes 0 for yes or 1 for no to
 * the handler, and kills the dialog. OnEnable resets both sounds to click, so custom sounds only
 * last if Init runs after enabling.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

public class Dialogue : DCAnimateClose
{

	public Text titleText;
	public Text messageText;
    public Text yesText;
    public Text noText;
    public GameObject yesBtn;
    public GameObject noBtn;
    public Image iconImage;

    private string noSound;
    private string yesSound;
    private Action<int> selectAction;

	void OnEnable ()
	{
		DCUtility.soundPop (gameObject, "pop");
		noSound = yesSound = "click";
	}

	void OnDisable ()
	{
    }

    public void Init (string title, Sprite iconSprite, string message, string yesCaption, string noCaption, Action<int> handler,
        string yesSoundName = "", string noSoundName = "")
    {
		if (titleText != null) {
			titleText.text = title;
		} 
		messageText.text = message;
        selectAction = handler;

		// An empty caption hides its button, so an empty noCaption gives a one-button dialog.
		if (string.IsNullOrEmpty (yesCaption)) {
			yesBtn.SetActive (false);
		} else {
			yesBtn.SetActive (true);
			yesText.text = yesCaption;
		}

		if (string.IsNullOrEmpty (noCaption)) {
			noBtn.SetActive (false);
		} else {
			noBtn.SetActive (true);
			noText.text = noCaption;
		}

		if (iconSprite == null) {
			iconImage.gameObject.SetActive (false);
		} else {
			iconImage.gameObject.SetActive (true);
			iconImage.sprite = iconSprite;
			// With preserveAspect on, the icon keeps its layout size instead of taking the
			// sprite's native size.
			if (iconImage.preserveAspect == false) {
				iconImage.SetNativeSize ();
			}
		}

		if (string.IsNullOrEmpty (yesSoundName) == false) {
			yesSound = yesSoundName;
		}
		if (string.IsNullOrEmpty (noSoundName) == false) {
			noSound = noSoundName;
		}
	}

	// 0 : yes, 1 : no
	public void ButtonActSelect (int selectOption)
	{
		if (isQuit || isKill) {
			return;
		}

		DCUtility.soundPopAtOrigin (selectOption == 0 ? yesSound : noSound);

		if (selectAction != null) {
			selectAction (selectOption);
		}
		if (GameObjectProvider.Instance != null) {
			GameObjectProvider.Instance.KillObject (gameObject);
		}
	}
}
