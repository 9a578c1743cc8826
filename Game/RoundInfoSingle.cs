/*
 * Sets up the Single round info panel: the message tab by level, the one-based round number, the
 * max-level description, the target score, and the ad button, which is hidden during enlarger
 * bonus time. Refresh redraws the panel without re-enabling it.
 */
using UnityEngine;

public class RoundInfoSingle : DCAnimateClose
{
    private const string UNITY_AD_EDITOR = "rewardedVideoZone";
    private const string UNITY_AD = "reward";

    public DCTab msgTab;
    
    public UnityEngine.UI.Text roundNumText;
    public UnityEngine.UI.Text roundMaxLevelDesc;
    public UnityEngine.UI.Text roundTargetScore;
    public GameObject adBtn;

    void OnEnable()
    {
        if (DataClass.Instance == null) return;
        UpdateUI();
    }

    public void Refresh ()
    {
        UpdateUI();
    }
    
    /// <summary>
    /// 広告登録ID（エディタなら EDITOR_ID）
    /// </summary>
    string UnityAD_ID ()
    {
        if (Application.isEditor) return UNITY_AD_EDITOR;

        return UNITY_AD;
    }

    void UpdateUI() 
    {
        GameData gameData = DataClass.Instance.gameData;

        // Level index 9 and above select tab 1; lower levels select tab 0.
        if(gameData.currentSingleRound.currentLevel >= 9)
        {
            msgTab.TabSelect(1);
        }
        else
        {
			msgTab.TabSelect(0);
        }

        // currentRoundNum is zero-based, so 0 shows as 1.
        roundNumText.text = (gameData.currentRoundNum + 1).ToString();
        // The localized singleMaxLevelDesc text is a format string filled with 100.
        roundMaxLevelDesc.text = string.Format(Localization.Get("singleMaxLevelDesc"), 100);
        roundTargetScore.text = gameData.GetTargetScore().ToString();

        // The ad button is only offered while no enlarger bonus time is active.
        if (DataClass.Instance.IsEnlargerBonusTime())
        {
            adBtn.SetActive(false);
        }
        else
        {
            adBtn.SetActive(true);
        }
    }


}
