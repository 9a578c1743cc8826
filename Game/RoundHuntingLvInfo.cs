/*
 * Shows the current Hunting round's level number and score multiplier when enabled; each text
 * field is optional.
 */
using UnityEngine;
using UnityEngine.UI;

public class RoundHuntingLvInfo : MonoBehaviour 
{
    public UnityEngine.UI.Text levelNumText;

    public UnityEngine.UI.Text scoreBonusText;

    void OnEnable()
    {
        if (DataClass.Instance == null) return;
        UpdateUI();
    }
    
    void UpdateUI() 
    {
        HuntingRoundData roundData = DataClass.Instance.gameData.currentHuntingRound;
        AppData appData = DataClass.Instance.appData;

        if (roundData == null) return;

        if (levelNumText != null)
            levelNumText.text = (roundData.currentLevel + 1).ToString();

        if (scoreBonusText != null)
            scoreBonusText.text = string.Format("SCORE x {0:0.0}", appData.scoreBonusByLevel[roundData.currentLevel]);
    }
}
