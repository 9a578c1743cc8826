/*
 * Shows the current single round's best score, refreshed each time the area is enabled and data
 * exists.
 */
using UnityEngine;

/// <summary>
/// シングルラウンド　ベストスコアエリア
/// </summary>
public class SingleRoundBestScore : MonoBehaviour
{
    public UnityEngine.UI.Text bestScoreText;
    
    void OnEnable()
    {
        if (DataClass.Instance == null) return;

        UpdateUI();
    }

    void UpdateUI()
    {
        GameData gameData = DataClass.Instance.gameData;

        // N0 groups digits without decimals, e.g. 25000 shows as 25,000.
        bestScoreText.text = gameData.currentSingleRound.bestScore.ToString("N0");
    }
}
