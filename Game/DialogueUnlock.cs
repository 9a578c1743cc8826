/*
 * Explains how to unlock something. The message comes from the unlock condition, and the no button
 * is always captioned ok. An unlock button with its cost appears only when the cost is neither
 * free nor unavailable. As a plain MonoBehaviour it has no quit or kill check, so every press
 * calls the handler and then kills the object.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

public class DialogueUnlock : MonoBehaviour
{

    public Text titleText;
    public Text messageText;
    public Text yesText;
    public Text noText;
    public GameObject unlockBtnObject;
    public Image iconImage;
    public DCCostControl costControl;

    public GameObject currentCreditObject;
    
    private string noSound;
    private string yesSound;
    private Action<int> selectAction;

    void OnEnable()
    {
        DCUtility.soundPop(gameObject, "pop");
        noSound = yesSound = "click";
    }

    void OnDisable()
    {
    }

    public void Init(string title, Sprite iconSprite, UnlockCondition unlockCond, Action<int> handler,
        string yesSoundName = "", string noSoundName = "")
    {
        titleText.text = title;
        messageText.text = unlockCond.GetUnlockCondString();
        noText.text = Localization.Get("ok");
        selectAction = handler;

        // A free or unavailable cost hides both the unlock button and the current-credit display,
        // which leaves only the ok button.
        if (unlockCond.unlockCost.type == DCCostType.notAvailable || unlockCond.unlockCost.type == DCCostType.free)
        {
            unlockBtnObject.SetActive(false);
            currentCreditObject.SetActive(false);
        }
        else
        {
            unlockBtnObject.SetActive(true);
            yesText.text = Localization.Get("unlock");
            costControl.Cost = unlockCond.unlockCost;
            currentCreditObject.SetActive(true);
        }
        
        if (iconSprite == null)
        {
            iconImage.gameObject.SetActive(false);
        }
        else
        {
            iconImage.gameObject.SetActive(true);
            iconImage.sprite = iconSprite;
            iconImage.SetNativeSize();
        }
        // Custom sounds override the click default set in OnEnable, and empty names keep click.
        if (string.IsNullOrEmpty(yesSoundName) == false)
        {
            yesSound = yesSoundName;
        }
        if (string.IsNullOrEmpty(noSoundName) == false)
        {
            noSound = noSoundName;
        }
    }

    // 0 : yes, 1 : no
    public void ButtonActSelect(int selectOption)
    {
		DCUtility.soundPopAtOrigin (selectOption == 0 ? yesSound : noSound);

        if (selectAction != null)
        {
            selectAction(selectOption);
        }
        GameObjectProvider.Instance.KillObject(gameObject);
    }



}
