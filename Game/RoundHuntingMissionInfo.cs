/*
 * Keeps the current Hunting round's bullseye progress, level and score multiplier on screen,
 * refreshing on enable and on each score change while enabled.
 */
using UnityEngine;
using UnityEngine.UI;

public class RoundHuntingMissionInfo : MonoBehaviour 
{
    public UnityEngine.UI.Text currentBullseyeCountText;
    public UnityEngine.UI.Text reqBullseyeNumText;

    public UnityEngine.UI.Text levelNumText;

    public UnityEngine.UI.Text scoreBonusText;

    public string splitString = string.Empty;

    void OnEnable()
    {
        if (DataClass.Instance == null) return;
        // Each enable adds one handler, so the matching removal in OnDisable keeps re-enabling
        // from stacking duplicate updates and stops a hidden panel from being refreshed.
        DataClass.Instance.gameData.playerAnimalData.OnScoreChange.OnAction += UpdateUI;
        UpdateUI();
    }

    void OnDisable()
    {
        if (DataClass.Instance == null) return;
        DataClass.Instance.gameData.playerAnimalData.OnScoreChange.OnAction -= UpdateUI;
    }
    
    void UpdateUI() 
    {
        HuntingRoundData roundData = DataClass.Instance.gameData.currentHuntingRound;
        AppData appData = DataClass.Instance.appData;
        GameData gameData = DataClass.Instance.gameData;

        if (roundData == null) return;

        if (currentBullseyeCountText != null)
            currentBullseyeCountText.text = gameData.playerAnimalData.bullsEyeCount.ToString();

        if (reqBullseyeNumText != null)
            reqBullseyeNumText.text = splitString + roundData.missionNumber.ToString();

        if (levelNumText != null)
            levelNumText.text = (roundData.currentLevel + 1).ToString();

        if (scoreBonusText != null)
            scoreBonusText.text = string.Format("SCORE x {0:0.0}", appData.scoreBonusByLevel[roundData.currentLevel]);
    }
}
