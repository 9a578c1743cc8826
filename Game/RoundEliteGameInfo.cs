/*
 * Shows the stored Elite Target total, best and daily best scores with digit grouping whenever the
 * panel is enabled and data exists.
 */
using UnityEngine;
using UnityEngine.UI;

public class RoundEliteGameInfo : MonoBehaviour
{
    public UnityEngine.UI.Text totalScoreText;
    public UnityEngine.UI.Text bestScoreText;
    public UnityEngine.UI.Text dailyScoreText;

    void OnEnable()
    {
        // Stops any DCAnimation count still running on this panel before it is refreshed.
        DCAnimation.Stop (gameObject);

        if (DataClass.Instance == null) return;

        UpdateUI();
    }

    void UpdateUI() 
    {
        EliteTargetGameData eliteTargetGameData = DataClass.Instance.userData.eliteTargetGameData;
        GameData gameData = DataClass.Instance.gameData;


        // {0:n0} groups digits with no decimals, e.g. 4200 shows as 4,200.
        totalScoreText.text = string.Format("{0:n0}", eliteTargetGameData.TotalScore);
        bestScoreText.text = string.Format("{0:n0}", eliteTargetGameData.BestScore);
        dailyScoreText.text = string.Format("{0:n0}", eliteTargetGameData.DailyBestScore);
    }
}
