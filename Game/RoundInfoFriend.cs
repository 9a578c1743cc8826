using UnityEngine;

public class RoundInfoFriend : MonoBehaviour 
{
    public GameObject[] displayObj;

    public UnityEngine.UI.HorizontalLayoutGroup horLayout;

    void OnEnable()
    {
        UpdateInfo();
    }

    void UpdateInfo() 
    {
        GameData gameData = DataClass.Instance.gameData;
        // The number of people shown is friendVsType plus two; the spacing shrinks by 10 for each
        // person, so 4 people gives 0.
        int personNum = gameData.friendVsType + 2;

        for (int i = 0; i < displayObj.Length;i++)
        {
            displayObj[i].SetActive(i < personNum);
        }

        horLayout.spacing = 40 - (personNum * 10);
    }
}
