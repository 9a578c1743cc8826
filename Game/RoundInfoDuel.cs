/*
 * Sets up the Dual round info panel: the trophy and message tab depend on whether the round is at
 * the top level, and the ad button is hidden during the enlarger bonus time.
 */
using UnityEngine;

public class RoundInfoDuel : MonoBehaviour
{
    private const string UNITY_AD_EDITOR = "rewardedVideoZone";
    private const string UNITY_AD = "reward";

    public DCTab msgTab;

    public GameObject trophyObj;

    public GameObject adBtn;

    void OnEnable()
    {
        if (DataClass.Instance == null) return;
        UpdateUI();
    }

    /// <summary>
    /// Lets other code redraw the panel without disabling and re-enabling it.
    /// </summary>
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

        // Level index 9 and above hide the trophy and select tab 1; lower levels show the trophy
        // with tab 0.
        if(gameData.currentDualRound.currentLevel >= 9)
        {
            trophyObj.SetActive(false);
            msgTab.TabSelect(1);
        }
        else
        {
			trophyObj.SetActive(true);
            msgTab.TabSelect(0);
        }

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
