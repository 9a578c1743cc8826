/*
 * Plays the Dual result screen as a chain of count-up steps on scoreText: the base score, then the
 * bullseye bonus, then the final score, and last the trophy and level-up check. Each step is
 * started by the previous one through the completion callback handed to DCAnimation.AddCountAnim,
 * and each first stops any count running on this object. Every step re-reads its numbers from
 * DataClass.Instance.gameData, so a step's start value must equal the previous step's end value.
 * Init hides every stage and settles the next-round button before the chain begins.
 */
using UnityEngine;
using DG.Tweening;

/// <summary>
/// Dual の結果表示
/// </summary>
public class ResultDual : DCAnimateClose
{
    public GameObject standardScore;
    public GameObject bullsScore;
    public GameObject levelBonus;

    public GameObject trophy;

    public GameObject newRecordMark;

    public UnityEngine.UI.Text scoreText;

    public UnityEngine.UI.Text standardScoreText;

    public GameObject levelUpMsg;

    public GameObject nextButton;

    DualRoundData roundData;
    
    void OnEnable()
    {
        // Stopping before the null check clears a count left over from an earlier showing, even
        // when no data is loaded.
        DCAnimation.Stop(gameObject);
        if (DataClass.Instance == null) return;
        
        Init(DataClass.Instance.gameData.currentDualRound);

        // The rank panel is optional; when it is registered, its score upload runs each time this
        // screen is enabled.
        GameObject rankDisplay = GameObjectProvider.Instance.GetObject("rankDisplay");
        if(rankDisplay != null) rankDisplay.GetComponent<RecordUIControl>().UploadScore();
    }

    void Init(DualRoundData roundData)
    {
        this.roundData = roundData;

        standardScore.SetActive(false);
        bullsScore.SetActive(false);
        levelBonus.SetActive(false);
        trophy.SetActive(false);
        levelUpMsg.SetActive(false);
        newRecordMark.SetActive(false);

        scoreText.text = "0";

        // The button state is decided before the count starts, so it does not wait on the
        // animation.
        TryUnlockNextRound();

        ShowStandardScore ();
    }

    public void ShowStandardScore ()
    {
        standardScore.SetActive(true);

        GameData data = DataClass.Instance.gameData;

        standardScoreText.text = data.playerData.allSetTotalScore.ToString("N0");

        DCAnimation.Stop(gameObject);
        // Counts from 0 to the base total; UpdateScore receives each running value and
        // ShowBullsBonus is passed as the follow-on step.
        DCAnimation.AddCountAnim(gameObject, 
                                0, data.playerData.allSetTotalScore, 
                                20, 0.3f, 
                                UpdateScore, 
                                ShowBullsBonus);

    }

    public void ShowBullsBonus ()
    {
        GameData data = DataClass.Instance.gameData;

        bullsScore.SetActive(data.playerData.bullsEyeCount > 0);

        DCAnimation.Stop(gameObject);
        // The bonus is 10 points per bullseye: a base of 1,200 with 3 bullseyes counts on to
        // 1,230. The bonus row shows only with at least one bullseye, but the step still runs.
        DCAnimation.AddCountAnim(gameObject,
                                data.playerData.allSetTotalScore, data.playerData.allSetTotalScore + (data.playerData.bullsEyeCount * 10),
                                20, 0.3f, 
                                UpdateScore, 
                                ShowFinalScore);

    }

    public void ShowFinalScore ()
    {
        levelBonus.SetActive(true);

        GameData data = DataClass.Instance.gameData;
        // Computed the same way as the previous target, so this count starts where the bonus count
        // ended.
        int displaySum = data.playerData.allSetTotalScore + (data.playerData.bullsEyeCount * 10);

        DCAnimation.Stop(gameObject);
        DCAnimation.AddCountAnim(gameObject,
                                displaySum, data.GetFinalScore(),
                                20, 0.3f,
                                UpdateScore,
                                TestLevelUp);

        // A final score equal to the stored best also shows the record mark.
        if (data.GetFinalScore() >= data.currentDualRound.bestScore)
        {
            newRecordMark.SetActive(true);
        }
        else
        {
            newRecordMark.SetActive(false);
        }
    }

    void UpdateScore(long num)
    {
        // N0 adds group separators and no decimals, e.g. 12345 shows as 12,345 under an English
        // culture.
        scoreText.text = num.ToString("N0");
    }

    void TestLevelUp()
    {
        trophy.SetActive(true);

        GameData data = DataClass.Instance.gameData;
        

        // The message shows once wins reach the requirement for the current level, e.g. 3 wins
        // against reqWinPerLevel[2] = 3; currentLevel must be a valid index into that array.
        if (data.currentDualRound.winNumber >= DataClass.Instance.appData.reqWinPerLevel[data.currentDualRound.currentLevel])
        {
            levelUpMsg.SetActive(true);
        }
        else
        {
            levelUpMsg.SetActive(false);
        }

    }

    /// <summary>
    /// Shows the next-round button when the next round is already unlocked, or when a Win lets the
    /// game data unlock it; otherwise the button is hidden.
    /// </summary>
    void TryUnlockNextRound()
    {
        GameData data = DataClass.Instance.gameData;

        // With 5 rounds in the season, index 4 takes this branch, which still asks the game data
        // to unlock and shows the button only on success; it also keeps currentRoundNum + 1 in
        // range before roundInfo is indexed.
        if (data.currentRoundNum >= data.GetCurrentSeasonRoundSize() - 1)
        {
            //Seasonのラウンドの最後だったら
            nextButton.SetActive(DataClass.Instance.gameData.TryUnlockNextRound());
        }
        else if (data.currentDualSeason.roundInfo[data.currentRoundNum + 1].isUnlocked)
        {
            //次Roundがアンロック済みの場合
            nextButton.SetActive(true);
        }
        else if (DataClass.Instance.JudgeShotResult() == GameResult.Win)
        {
            //次Roundのアンロックチェック
            nextButton.SetActive(DataClass.Instance.gameData.TryUnlockNextRound());
        }
        else
        {
            nextButton.SetActive(false);
        }
    }

    void BackEvent()
    {
        // Leaves the result screen by raising EXITGAME on the storyboard FSM, the same exit the
        // other result screens use.
        GameObjectProvider.Instance.GetFSM("storyboard").SendEvent("EXITGAME");
    }
}
