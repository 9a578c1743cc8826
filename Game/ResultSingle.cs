/*
 * Plays the Single result screen as a chain of count-up steps on scoreText: the base score from
 * GetTotalScore(10), the bullseye bonus, then the final score, after which TestLevelUp picks the
 * level message. Each step is started through the completion callback handed to
 * DCAnimation.AddCountAnim and first stops any count running on this object. Every step re-reads
 * its values from DataClass.Instance.gameData, so a step's start must equal the previous step's
 * end. Init hides all stages and sets the round label and next-round button before the chain
 * begins.
 */
using UnityEngine;
using DG.Tweening;

/// <summary>
/// Single の結果表示
/// </summary>
public class ResultSingle : DCAnimateClose
{
    public GameObject standardScore;
    public GameObject bullsScore;
    public GameObject levelBonus;

    public GameObject newRecordMark;

    public UnityEngine.UI.Text roundNumText;

    public UnityEngine.UI.Text scoreText;

    public UnityEngine.UI.Text standardScoreText;

    public DCTab levelUpMsg;

    public GameObject nextButton;

    SingleRoundData roundData;

    void OnEnable()
    {
        // Stopping before the null check clears a count left over from an earlier showing.
        DCAnimation.Stop(gameObject);
        if (DataClass.Instance == null) return;

        Init(DataClass.Instance.gameData.currentSingleRound);

        GameObject rankDisplay = GameObjectProvider.Instance.GetObject("rankDisplay");
        // The rank panel is optional; when registered, its score upload runs on every enable.
        if(rankDisplay != null) rankDisplay.GetComponent<RecordUIControl>().UploadScore();
    }

    void Init(SingleRoundData roundData)
    {
        AppData appData = DataClass.Instance.appData;
        this.roundData = roundData;

        standardScore.SetActive(false);
        bullsScore.SetActive(false);
        levelBonus.SetActive(false);

        // TestLevelUp only ever selects tab 0 or 1, so without three cleared missions the message
        // stays at this -1.
        levelUpMsg.TabSelect(-1);

        newRecordMark.SetActive(false);

        scoreText.text = "0";

        // roundNumber is zero-based, so round 0 is shown as 1.
        roundNumText.text = (roundData.roundNumber +1).ToString();

        // The button state is decided before the count starts, so it does not wait on the
        // animation.
        TryUnlockNextRound();

        ShowStandardScore ();
    }

    public void ShowStandardScore ()
    {
        standardScore.SetActive(true);

        GameData data = DataClass.Instance.gameData;

        standardScoreText.text = data.playerData.GetTotalScore(10).ToString("N0");

        DCAnimation.Stop(gameObject);
        // Counts from 0 to the base total; UpdateScore receives each running value and
        // ShowBullsBonus is passed as the follow-on step.
        DCAnimation.AddCountAnim(gameObject, 
                                0, data.playerData.GetTotalScore(10), 
                                20, 0.3f, 
                                UpdateScore, 
                                ShowBullsBonus);

    }

    public void ShowBullsBonus ()
    {
        GameData data = DataClass.Instance.gameData;

        bullsScore.SetActive(data.playerData.bullsEyeCount > 0);

        DCAnimation.Stop(gameObject);
        // Adds 10 points per bullseye: a base of 900 with 4 bullseyes counts on to 940. The bonus
        // row shows only with a bullseye, but the step runs either way.
        DCAnimation.AddCountAnim(gameObject,
                                data.playerData.GetTotalScore(10), data.playerData.GetTotalScore(10) + (data.playerData.bullsEyeCount * 10),
                                20, 0.3f, 
                                UpdateScore, 
                                ShowFinalScore);

    }

    /// <summary>
    /// The final step counts on from base plus bullseye bonus. A score equal to the best also counts
    /// as a record.
    /// </summary>
    public void ShowFinalScore ()
    {
        levelBonus.SetActive(true);

        GameData data = DataClass.Instance.gameData;
        // Matches the end value of the bonus count, so the display does not jump.
        int displaySum = data.playerData.GetTotalScore(10) + (data.playerData.bullsEyeCount * 10);

        DCAnimation.Stop(gameObject);
        DCAnimation.AddCountAnim(gameObject,
                                displaySum, data.GetFinalScore(),
                                20, 0.3f,
                                UpdateScore,
                                TestLevelUp);

        if (data.GetFinalScore() >= data.currentSingleRound.bestScore)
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
        GameData data = DataClass.Instance.gameData;
        

        // The level message needs at least three cleared missions on the current round.
        if (data.currentSingleRound.GetClearMissionCount() >= 3)
        {
            // currentLevel is zero-based, so 9 is shown as level 10; tab 1 is chosen from there on
            // and tab 0 below it.
            if (data.currentSingleRound.currentLevel >= 9 )
            {
                levelUpMsg.TabSelect(1); //MAX
            }
            else
            {
                levelUpMsg.TabSelect(0); //NEXT LEVEL CHALLANGE
            }
        }
    }


    /// <summary>
    /// The next-round button shows when the next round is already unlocked, or when an Achive
    /// result lets the game data unlock it.
    /// </summary>
    void TryUnlockNextRound()
    {
        GameData data = DataClass.Instance.gameData;

        // On the season's last round, e.g. index 4 of 5, there is no next button; this branch also
        // keeps currentRoundNum + 1 in range before roundInfo is indexed.
        if (data.currentRoundNum >= data.GetCurrentSeasonRoundSize() - 1)
        {
            nextButton.SetActive(false);
        }
        else if (data.currentSingleSeason.roundInfo[data.currentRoundNum + 1].isUnlock)
        {
            nextButton.SetActive(true);
        }
        else if (DataClass.Instance.JudgeShotResult() == SingleResult.Achive)
        {
            // The button follows whether the unlock on the game data succeeded.
            nextButton.SetActive(DataClass.Instance.gameData.TryUnlockNextRound());
        }
        else
        {
            nextButton.SetActive(false);
        }
    }

    void BackEvent()
    {
        // Leaves the result screen by raising EXITGAME on the storyboard FSM.
        GameObjectProvider.Instance.GetFSM("storyboard").SendEvent("EXITGAME");
    }
}
