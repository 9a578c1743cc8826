/*
 * Shows the current Dual round's win progress, level number and score multiplier; every text field
 * is optional and skipped when unassigned.
 */
using UnityEngine;
using UnityEngine.UI;

public class RoundDuelLvInfo : MonoBehaviour 
{
    public UnityEngine.UI.Text currentWinCountText;

    public Text reqWinNumText;

    public UnityEngine.UI.Text levelNumText;

    public UnityEngine.UI.Text scoreBonusText;


    void OnEnable()
    {
        if (DataClass.Instance == null) return;
        UpdateUI();
    }
    
    void UpdateUI() 
    {
        DualRoundData roundData = DataClass.Instance.gameData.currentDualRound;
        AppData appData = DataClass.Instance.appData;

        if (roundData == null) return;

        if (currentWinCountText != null)
        {
            // Below the top level the count and requirement are shown, e.g. 1 and "/3" when
            // reqWinPerLevel[2] is 3 at level index 2; from level index 9 on, the count is blank
            // and the requirement reads MAX.
            if (roundData.currentLevel < 9)
            {
            	currentWinCountText.text = roundData.winNumber.ToString();
            }
            else
            {
                currentWinCountText.text = string.Empty;
            }
        }

        if (reqWinNumText != null)
        {
            if (roundData.currentLevel < 9)
            {
                reqWinNumText.text = "/" + appData.reqWinPerLevel[roundData.currentLevel];
            }
            else
            {
                reqWinNumText.text = "MAX";
            }
        }

        if (levelNumText != null)
            levelNumText.text = (roundData.currentLevel + 1).ToString();

        if (scoreBonusText != null)
            scoreBonusText.text = string.Format("SCORE x {0:0.0}", appData.scoreBonusByLevel[roundData.currentLevel]);
    }
}
