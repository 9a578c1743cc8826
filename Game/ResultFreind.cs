/*
 * Shows a friend match result: the scores of friendVsType + 2 players, their ranking on the stair
 * display, and a winner mark for each player ranked 0.
 */
using UnityEngine;

/// <summary>
/// Flind の結果表示
/// </summary>
public class ResultFreind : MonoBehaviour
{
    public GameObject[] winnerMarks = null;

    public RankStairDisplay stairDisplay = null;

    public UnityEngine.UI.Text[] scoreText = null;

    
    void OnEnable()
    {
        UpdateUI();
    }

    void UpdateUI()
    {
        GameData gameData = DataClass.Instance.gameData;
        // friendVsType 0 gives two players and 2 gives four; only the first n entries of
        // friendGameScore are read.
        int n = gameData.friendVsType + 2;

        int[] scores = new int[n];
        for (int i = 0; i < n; i++)
        {
            scores[i] = gameData.friendGameScore[i];
        }

        int[] rankList = DCUtility.GetRankBlock(scores);

        stairDisplay.Init(scores);


        // Every mark and score is hidden first, so slots beyond the current player count stay off
        // after a larger match.
        for (int i = 0; i < winnerMarks.Length; i++)
        {
            winnerMarks[i].SetActive(false);
        }
        for (int i = 0; i < scoreText.Length; i++)
        {
            scoreText[i].gameObject.SetActive(false);
        }

        

        // winnerMarks is indexed for every rank entry, so it needs at least rankList.Length
        // elements.
        for (int i = 0; i < rankList.Length; i++)
        {
            if (i < n)
            {
                scoreText[i].gameObject.SetActive(true);
                // The rich-text size tag renders the pts suffix smaller than the number.
                scoreText[i].text = string.Format("{0}<size=12>pts</size>", gameData.friendGameScore[i]);
            }
            winnerMarks[i].SetActive(rankList[i] == 0);
        }
    }

    void BackEvent()
    {
        GameObjectProvider.Instance.GetFSM("storyboard").SendEvent("EXITGAME");
    }
}
