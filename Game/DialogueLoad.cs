using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System;
using System.Collections.Generic;

public class DialogueLoad : DCAnimateClose
{

    private UserData data;
    public Image screenshot;
    public Text gameDescText;
    public DCTab screenLoadTab;
    public Text goldText;

    private string noSound;
    private string yesSound;

    void OnEnable()
    {
        DCUtility.soundPop(gameObject, "pop");
        noSound = yesSound = "click";
    }
    
    public void Init(string screenShotURL, UserData data)
    {
        this.data = data;
#if UNITY_ANDROID
        if(data.version > 4)
        {
            AndroidDialog dia = AndroidDialog.Create("Version Error", "Save file version mismatch.\n Please upgrade this game");
            dia.ActionComplete += OnDialogClose;
            return;
        }
#endif //UNITY_ANDROID
        data.VersionMatch();
        screenLoadTab.TabSelect(0);
        StartCoroutine(LoadSnapshot(screenShotURL));

        gameDescText.text = string.Format("<color=grey>{0}</color> : {1:N0}\n<color=grey>{2}</color> : {3:N0}\n<color=grey>{4}</color> : {5:N0}",
                Localization.Get("singleGame"),
                data.recordData.GetSingleAllSasonScore(),
                Localization.Get("duelGame"),
                data.recordData.GetDualAllSasonScore(),
                Localization.Get("huntingGame"),
                data.recordData.GetHuntingAllSasonScore());
        goldText.text = data.CoinNum.ToString();
    }

    private void OnDialogClose(AndroidDialogResult result)
    {
        switch (result)
        {
            case AndroidDialogResult.YES:
                Application.OpenURL("market://details?id=kr.co.lanvomex.archery3d");
                break;
            case AndroidDialogResult.NO:
                Application.Quit();
                break;
        }
    }

    public void ButtonActSelect(int selectOption)
    {
		DCUtility.soundPopAtOrigin (selectOption == 0 ? yesSound : noSound);

        if (selectOption == 0)
        {
            bool canLoad = true;
            try
            {
                DCFileData filedata = DCFileManager.getFileData("userData");
                filedata.FileBody = data;
                DataClass.Instance.userData = filedata.FileBody as UserData;
            }
            catch
            {
                canLoad = false;
                Application.Quit();
            }
            if (canLoad)
            {
                DataClass.Instance.SaveUserData();
            }

            GameControl.Instance.fsm.SendEvent("GB_LOAD");
            GameObjectProvider.Instance.KillObject(gameObject);
        }

        if (selectOption == 1)
        {
            GameObjectProvider.Instance.KillObject(gameObject);
        }
    }

    IEnumerator LoadSnapshot(string url)
    {
        // Wait for the download to complete
        WWW www = new WWW(url);
        yield return www;
        if (!string.IsNullOrEmpty(www.error))
            yield break;
        screenshot.sprite = Sprite.Create(www.texture,new Rect(0,0,www.texture.width,www.texture.height),new Vector2(0,0),48);
        screenLoadTab.TabSelect(1);
    }
}
