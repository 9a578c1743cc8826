/*
 * Runs a yes/no dialog that also shows a cost. Init always sets both captions, the cost, the
 * handler and any custom sounds, and a given icon takes its native size. The fields are protected
 * so DialogueItemUse can fill them in its own Init. ButtonActSelect plays the chosen sound, passes
 * 0 or 1 to the handler, and kills the dialog.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

public class DialogueCost : DCAnimateClose
{
    public Text titleText;
    public Text messageText;
    public Text yesText;
    public Text noText;
    public Image iconImage;
    public DCCostControl costControl;

    protected string noSound;
    protected string yesSound;
    protected Action<int> selectAction;


    void OnEnable()
    {
        DCUtility.soundPop(gameObject, "pop");
        // Every enable resets the sounds to click, so an Init that runs before enabling loses its
        // custom sounds.
        noSound = yesSound = "click";
    }

    void OnDisable()
    {
    }

    public void Init(string title, Sprite iconSprite, string message, string yesCaption, string noCaption ,
        DCCost costValue, Action<int> handler,
        string yesSoundName = "", string noSoundName = "")
    {
        titleText.text = title;
        messageText.text = message;
        yesText.text = yesCaption;
        noText.text = noCaption;
        selectAction = handler;
        costControl.Cost = costValue;

        if (iconSprite == null) {
            iconImage.gameObject.SetActive(false);
        } else {
            iconImage.gameObject.SetActive(true);
            iconImage.sprite = iconSprite;
            iconImage.SetNativeSize();
        }
        if (string.IsNullOrEmpty(yesSoundName) == false) {
            yesSound = yesSoundName;
        }
        if (string.IsNullOrEmpty(noSoundName) == false) {
            noSound = noSoundName;
        }
    }

    // 0 : yes, 1 : no
    public void ButtonActSelect(int selectOption)
    {       
        if (isQuit || isKill) {
            return;
        }

        DCUtility.soundPopAtOrigin (selectOption == 0 ? yesSound : noSound);

        if (selectAction != null) {
            selectAction(selectOption);
        }
        GameObjectProvider.Instance.KillObject(gameObject);
    }



}
