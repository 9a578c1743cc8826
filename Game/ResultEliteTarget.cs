/*
 * Fills the Elite Target result screen from this run's score and the stored elite totals, marks a
 * new daily or all-time best, and starts the score uploads each time it is enabled.
 */
using UnityEngine;
using DG.Tweening;

/// <summary>
/// EliteTarget の結果表示
/// </summary>
public class ResultEliteTarget : MonoBehaviour
{
    public UnityEngine.UI.Text scoreText;

    public UnityEngine.UI.Text totalScoreText;
    public UnityEngine.UI.Text bestScoreText;
    public UnityEngine.UI.Text dailyScoreText;

    public GameObject newDailyBestScoreObj;
    public GameObject newAllTimeBestScoreObj;

    void OnEnable()
    {
        DCAnimation.Stop(gameObject);
        if (DataClass.Instance == null) return;

        UpdateUI();

        GameObject rankDisplay = GameObjectProvider.Instance.GetObject("rankDisplay");
        if (rankDisplay != null) rankDisplay.GetComponent<RecordUIControl>().UploadScore();

        // Besides the rank panel upload, this screen also submits through ScoreUpload with the
        // argument 3.
        ScoreUpload.Instance.UploadScore (3);
    }

    void UpdateUI()
    {
        EliteTargetGameData eliteTargetGameData = DataClass.Instance.userData.eliteTargetGameData;
        GameData gameData = DataClass.Instance.gameData;

        // {0:n0} groups digits with no decimals, e.g. 4200 becomes 4,200.
        scoreText.text = string.Format("{0:n0}", gameData.EliteTargetScore);

        totalScoreText.text = string.Format("{0:n0}", eliteTargetGameData.TotalScore);
        bestScoreText.text = string.Format("{0:n0}", eliteTargetGameData.BestScore);
        dailyScoreText.text = string.Format("{0:n0}", eliteTargetGameData.DailyBestScore);


        // A mark lights when the run's score equals the stored best: a score of 850 with a daily
        // best of 850 and an all-time best of 1,200 lights only the daily mark.
        newDailyBestScoreObj.SetActive(gameData.EliteTargetScore == eliteTargetGameData.DailyBestScore);
        newAllTimeBestScoreObj.SetActive(gameData.EliteTargetScore == eliteTargetGameData.BestScore);

    }
}
