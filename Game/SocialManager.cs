/*
 * Wraps Google Play Games sign-in, leaderboards, achievements, Android sharing, a plus-one button
 * and a rate-us dialog behind one Instance. Sign-in first reports the current connection state,
 * then on Android runs a login handler whose result goes to the same callback. Achievement updates
 * from the service are copied into DCAchievementManager entries and saved, and unlocking one can
 * reveal its chained achievement. The rate dialog's answer is kept as the "rate" flag in the user
 * data.
 */
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

public class SocialManager : MonoBehaviour {

    public static SocialManager Instance;

    public AN_PlusButton PlusButton;
    private AndroidRateUsPopUp ratePopUp = null;

    private bool ratePopAlready;

    /// <summary>
    /// Only the first instance survives and subscribes to achievement updates, and only when it is
    /// created in a scene that holds an object tagged StartScene.
    /// </summary>
    private void Awake()
    {
        if (Instance != null || GameObject.FindGameObjectWithTag("StartScene") == null)
        {
            Destroy(this.gameObject);
            return;
        }

        Instance = this;

        GooglePlayManager.ActionAchievementUpdated += OnAchievementUpdated;//업적이 갱신됬을때 호출됨
    }

    /// <summary>
    /// The callback can run twice: once straight away with the current state, and again when the
    /// Android login finishes. Each connected run loads leaderboards and achievements again.
    /// </summary>
    public void SignToSocial()
    {
        if (GooglePlayConnection.state == GPConnectionState.STATE_CONNECTED)
        {
            LoginReceive(true);
        }
        else
        {
            LoginReceive(false);
        }

        if (Application.platform == RuntimePlatform.Android)
        {
            GPLoginHandler loginHandler = GPLoginHandler.NewGPLoginHandler(LoginReceive);
            loginHandler.Login();
        }
    }

    /// <summary>
    /// Uses the same two-step reporting as SignToSocial, but sends it to the caller's callback.
    /// </summary>
    public void SignToSocialAction(System.Action<bool> logedAction)
    {
        if (GooglePlayConnection.state == GPConnectionState.STATE_CONNECTED)
        {
            logedAction(true);
        }
        else
            logedAction(false);

        if (Application.platform == RuntimePlatform.Android)
        {
            GPLoginHandler loginHandler = GPLoginHandler.NewGPLoginHandler(logedAction);
            loginHandler.Login();
        }
    }

    private void LoginReceive(bool isLogin)
    {
        if (isLogin)
        {
            LoadLeaderboard();
            LoadAchievement();
        }
        else
        {
        }
    }

    /// <summary>
    /// The handler unsubscribes itself on the first result, so each call listens for a single load.
    /// </summary>
    public void LoadLeaderboard()
    {
        GooglePlayManager.ActionLeaderboardsLoaded += OnLeaderBoardsLoaded;
        GooglePlayManager.instance.LoadLeaderBoards();
    }

    private void OnLeaderBoardsLoaded(GooglePlayResult result)
    {
        GooglePlayManager.ActionLeaderboardsLoaded -= OnLeaderBoardsLoaded;
    }

    public void LoadAchievement()
    {
        GPLoadAchievement achiLoaded = new GPLoadAchievement(ReceiveAchivement);
        achiLoaded.AchievementLoad();
    }

    void ReceiveAchivement(bool isLoad)
    {

    }

    /// <summary>
    /// Builds a rank handler for the given rank type and window and starts the query. Results
    /// arrive through rankRecieve, not as a return value.
    /// </summary>
    public void GetRank(int rankType, int rankWindowType, System.Action<int, int, int> rankRecieve)
    {
        GPRankHandler hiScoreHandler = GPRankHandler.NewGPRankHandler(rankType, rankWindowType, rankRecieve);
        hiScoreHandler.GetRank();
    }
    
    /// <summary>
    /// Submits the score through a handler created for rankType, and the rank comes back through
    /// rankRecieve.
    /// </summary>
    public void SetAndGetRank(ObscuredInt score, int rankType, System.Action<int, int> rankRecieve)
    {
        GPSubmitScoreHandler hiScoreHandler = GPSubmitScoreHandler.NewGPSubmitScoreHandler(rankType, rankRecieve);
        hiScoreHandler.SubmitScore(score);
    }

    public int GetPlayerRank()
    {
        return -1;
    }

    public void ShareApp(string title, string contents)
    {
        AndroidSocialGate.StartShareIntent(title, contents);
    }

    public void ShareAppWithPicture(string title, string contents, Texture2D pic)
    {
        AndroidSocialGate.StartShareIntent(title, contents, pic);
    }

    /// <summary>
    /// Returns false and shows nothing while not connected. The other Show methods below follow the
    /// same rule.
    /// </summary>
    public bool ShowLeaderboard()
    {
        if (GooglePlayConnection.state == GPConnectionState.STATE_CONNECTED)
        {
            GooglePlayManager.instance.ShowLeaderBoardsUI();
            return true;
        }
        else
            return false;
    }

    public bool ShowLeaderboard(string id)
    {
        if (GooglePlayConnection.state == GPConnectionState.STATE_CONNECTED)
        {
            GooglePlayManager.instance.ShowLeaderBoardById(id);
            return true;
        }
        else
            return false;
    }

    public bool ShowAchievement()
    {
        if (GooglePlayConnection.state == GPConnectionState.STATE_CONNECTED)
        {
            GooglePlayManager.instance.ShowAchievementsUI();
            return true;
        }
        else
            return false;
    }

    /// <summary>
    /// Failed results are ignored, as are achievements with no local entry. Steps and goal are
    /// copied from the service, and its state sets the flags: hidden gives hidden and not complete,
    /// and revealed gives neither.
    /// </summary>
    private void OnAchievementUpdated(GP_AchievementResult result)
    {
        string id = result.achievementId;
        if (result.isSuccess)
        {
            GPAchievement gpAchievement = GooglePlayManager.instance.GetAchievement(id);
            DCAchievementEntity ach = DCAchievementManager.Instance.GetAchieveEntity(gpAchievement.id);
            if (ach == null)
                return;

            //정보를 갱신한다
            ach.currentStep = gpAchievement.currentSteps;
            ach.goalStep = gpAchievement.totalSteps;
            switch (gpAchievement.state)
            {
                case GPAchievementState.STATE_HIDDEN:
                    ach.isComplete = false;
                    ach.isHidden = true;
                    break;
                case GPAchievementState.STATE_REVEALED:
                    ach.isComplete = false;
                    ach.isHidden = false;
                    break;
                // Unlocked marks the entry complete and visible. It also reveals the chained
                // achievement on the service, but only while that chained entry is still hidden
                // locally.
                case GPAchievementState.STATE_UNLOCKED:
                    ach.isComplete = true;
                    ach.isHidden = false;

                    //연계 업적이 존재할경우 해금 시스템을 발동한다
                    if (!string.IsNullOrEmpty(ach.chainedAcheveGPG) && DCAchievementManager.Instance.GetAchieveEntity(ach.chainedAcheveGPG).isHidden)
                        GooglePlayManager.instance.RevealAchievementById(ach.chainedAcheveGPG);
                    break;
            }

            // Saves after every successful update, whatever the state.
            DCAchievementManager.Instance.SaveAchiveListData();
        }
    }

    /// <summary>
    /// Reuses an existing button. Otherwise it builds a tall button without annotation and sets its
    /// gravity to middle-left.
    /// </summary>
    public void ShowPlusButton()
    {
        if (PlusButton != null)
        {
            PlusButton.Show();
            return;
        }

        string url = "market://details?id=kr.co.lanvomex.archery3d";

        PlusButton = new AN_PlusButton(url, AN_PlusBtnSize.SIZE_TALL, AN_PlusBtnAnnotation.ANNOTATION_NONE);
        PlusButton.SetGravity(TextAnchor.MiddleLeft);
        // event handler
        PlusButton.ButtonClicked += ButtonClicked;
    }
    void ButtonClicked()
    {
    }

    public void HidePlusButton()
    {
        if (PlusButton != null)
            PlusButton.Hide();
    }

    public void RatePop()
    {
        // Asks once a run, and only while the player has neither rated nor declined.
        if (ratePopAlready || DataClass.Instance.userData.GetFlag("rate") != -1)
            return;
        // Set before the dialog is created, so a second call in the same run returns early even
        // while the dialog is still open.
        ratePopAlready = true;
        ratePopUp = AndroidRateUsPopUp.Create("Rate Us", "Do you enjoy the game? Please rate it.");
        ratePopUp.ActionComplete += onRatePopUpClose;
	}

    void onRatePopUpClose(AndroidDialogResult result)
    {
        ratePopUp.ActionComplete -= onRatePopUpClose;
        // Rated stores 1 and declined stores 0, and both stop later prompts. Remind stores -1, the
        // same value GetFlag returns when the flag is unset, so RatePop asks again on the next
        // run.
        switch (result)
        {
            case AndroidDialogResult.RATED:
                DataClass.Instance.userData.SetFlag("rate", 1);
                Debug.Log("Rate button pressed");
                break;
            case AndroidDialogResult.REMIND:
                DataClass.Instance.userData.SetFlag("rate", -1);
                Debug.Log("Remind button pressed");
                break;
            case AndroidDialogResult.DECLINED:
                DataClass.Instance.userData.SetFlag("rate", 0);
                Debug.Log("Decline button pressed");
                break;
        }

        DataClass.Instance.SaveUserData();
    }
}
