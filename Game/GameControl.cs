/*
 * Runs game flow as a single scene-wide controller: it pauses and resumes by counting nested
 * pauses over Time.timeScale, routes the Escape key and the return from background to the topmost
 * active panel under the UIAnchor, and turns each shot into score, coins, bonus arrows,
 * achievements and popups according to the game mode. Most public methods take no arguments and
 * read or write the shared DataClass.Instance.gameData and userData, so their result depends on
 * values stored there earlier, such as currenHitDistance or currentHitScore before ShotResult. The
 * pause counter and saved time scale are static and shared by every caller. Arrows spawned for
 * shots are collected in arrowList so ClearArrow can destroy them later.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using CodeStage.AntiCheat;
using AlleRo;
using UnityEngine;
using Object = UnityEngine.Object;

public class GameControl : MonoBehaviour
{
    /// <summary>
    /// Set in Awake only for the first copy that starts in a scene with a StartScene-tagged object;
    /// any other copy destroys its own GameObject.
    /// </summary>
    public static GameControl Instance = null;
    /// <summary>
    /// State machine that receives the BACK and EXITGAME events, and whose active state name
    /// decides whether returning from background may open the exit dialog.
    /// </summary>
    public PlayMakerFSM fsm;
    
    /// <summary>
    /// Number of PauseGame calls not yet matched by ResumeGame; time runs again only when it drops
    /// back to zero, so two pauses followed by one resume keep timeScale at 0.
    /// </summary>
    static public int pauseDepth = 0;
    /// <summary>
    /// Time scale saved by the outermost PauseGame of a nesting and restored by the ResumeGame that
    /// ends it.
    /// </summary>
    static public float  backupTimeScale;
	public DCAction OnLevelLoadEnd;
    
    /// <summary>
    /// Only the outermost call saves timeScale, so a nested pause does not overwrite the saved
    /// value with the 0 set by the first pause.
    /// </summary>
    static public void PauseGame()
    {
        Debug.Log("+++  GameControl  PauseGame");
        if(pauseDepth == 0)
        {
            backupTimeScale = Time.timeScale;
        }
        
        pauseDepth++;
        
        Time.timeScale = 0;
    }
	
	/// <summary>
	/// Decrements the nesting count and restores the saved scale only when it reaches zero; for
	/// example a scale of 4 set for the arrow animation returns to 4 after one pause and one
	/// resume.
	/// </summary>
	static public void ResumeGame()
    {
        Debug.Log("+++ GameControl   ResumeGame ");
        
        pauseDepth--;
        // Clamping keeps extra resumes from driving the count negative, which would make the next
        // PauseGame fail to save the scale and the next resume come too early.
        if(pauseDepth < 0 )
            pauseDepth = 0;
        
        if(pauseDepth <= 0)
            Time.timeScale = (backupTimeScale == 0) ? 1 : backupTimeScale;

    }
    
    /// <summary>
    /// Sets timeScale to 1 without touching pauseDepth or backupTimeScale, so a later ResumeGame
    /// still counts down from the old depth.
    /// </summary>
    static public void ForcedResume()
    {
        Time.timeScale = 1;
    }
    public void RatePop()
    {
        SocialManager.Instance.RatePop();
    }
    /// <summary>
    /// True while the exit dialog is open; PopAppExitDialogue returns early while it is set, and
    /// the dialog callback clears it.
    /// </summary>
    private bool exitMenuIsPop = false; 
    void Awake()
    {
        exitMenuIsPop =  false;
        
        // Destroys a duplicate, and also any copy loaded into a scene that has no
        // StartScene-tagged object, so Instance stays the first copy from the start scene.
        if (Instance != null || GameObject.FindGameObjectWithTag("StartScene") == null)
        {
            DestroyObject(gameObject);
        }
        else
        {
            Instance = this;
            
            // The fixed cutoff is parsed with the invariant culture so the month/day order does
            // not depend on the device locale; before that local time dcRate is 0.3 and from then
            // on it is 0.
            DateTime saleEndDate = Convert.ToDateTime("08/22/2016", CultureInfo.InvariantCulture);
            if ((saleEndDate - DateTime.Now).TotalSeconds > 0) {
                DataClass.Instance.appData.dcRate = 0.3f;
            } else {
                DataClass.Instance.appData.dcRate = 0.0f;

            }
        }
    }
    
    /// <summary>
    /// Unity calls this after each scene load, and it raises OnLevelLoadEnd for its listeners.
    /// </summary>
    void OnLevelWasLoaded(int level)
    {
		OnLevelLoadEnd.doAction();
    }
    public void  Update()
    {
        if (Input.GetKeyDown( KeyCode.Escape )) {
            // Escape is ignored while a scene is loading.
            if (Application.isLoadingLevel) {
                return;
            }
            Transform trans = GameObject.FindGameObjectWithTag("UIAnchor").transform;
            int count = trans.childCount;
            // Children are walked from last to first so the topmost panel answers first; the first
            // active child with a known tag handles the press and returns, so only one panel
            // reacts, while inactive children and other tags are skipped.
            for (int i = (count - 1); i >= 0; i--) {
                Transform temp = trans.GetChild (i);

                // UIDelegate and UIDontBack panels both get BackEvent and decide for themselves
                // what going back means.
                if (temp.tag == "UIDelegate" && temp.gameObject.activeSelf) {
                    temp.gameObject.SendMessage("BackEvent", SendMessageOptions.DontRequireReceiver);
                    return;
                }
                if (temp.tag == "UIDontBack" && temp.gameObject.activeSelf) {
                    temp.gameObject.SendMessage("BackEvent", SendMessageOptions.DontRequireReceiver);
                    return;
                }
                if (temp.tag == "UIBackable" && temp.gameObject.activeSelf) {
                    // UIBackable panels are closed through the state machine rather than by a
                    // message to the panel.
                    fsm.SendEvent("BACK");
                    return;
                }
                if (temp.tag == "UIOverlap" && temp.gameObject.activeSelf) {
                    // Overlap panels get ButtonActSelect with 1 and are then handed to QuitObject,
                    // whereas UIInstance panels below are handed to KillObject.
                    temp.SendMessage("ButtonActSelect", 1, SendMessageOptions.DontRequireReceiver);
                    GameObjectProvider.Instance.QuitObject(temp.gameObject);
                    return;
                }
                if (temp.tag == "UIInstance" && temp.gameObject.activeSelf) {
                    temp.SendMessage("ButtonActSelect", 1, SendMessageOptions.DontRequireReceiver);
                    GameObjectProvider.Instance.KillObject(temp.gameObject);
                    return;
                }
                // Reaching the base panel means nothing above it can go back, so Escape offers to
                // exit the app.
                if (temp.tag == "UIBase" && temp.gameObject.activeSelf) {
                    PopAppExitDialogue();
                    return;
                }
            }

            // With no active tagged child under the anchor, Escape also opens the exit dialog.
            PopAppExitDialogue();
        }
    }
    /// <summary>
    /// Unity passes false when the app returns to the foreground; going to background does nothing
    /// here.
    /// </summary>
    void OnApplicationPause(bool pause)
    {
        if(pause == false)
        {
            AppBecomeActiveAndPopPauseMenu();
        }
        
    }
    
    private void AppBecomeActiveAndPopPauseMenu()
    {
        // Only the five in-game states may react to a resume; menus and other states are left as
        // they were.
        if(fsm.ActiveStateName != "singleGame" && fsm.ActiveStateName != "huntingGame"
            && fsm.ActiveStateName != "dualGame" 
            && fsm.ActiveStateName != "friendGame"
            && fsm.ActiveStateName != "eliteGame")
        {
            return;
        }
        
        Transform trans = GameObject.FindGameObjectWithTag("UIAnchor").transform;
        int count = trans.childCount;
        // Same topmost-first scan as Update, but an open UIDontBack, UIBackable, UIOverlap or
        // UIInstance panel is left untouched and stops the scan; a UIDelegate gets BackEvent, and
        // a base panel or no match opens the exit dialog.
        for (int i = (count - 1); i >= 0; i--) {
            Transform temp = trans.GetChild (i);
            
            if (temp.tag == "UIDelegate" && temp.gameObject.activeSelf) {
                temp.gameObject.SendMessage("BackEvent", SendMessageOptions.DontRequireReceiver);
                return;
            }
            if (temp.tag == "UIDontBack" && temp.gameObject.activeSelf) {
                return;
            }
            if (temp.tag == "UIBackable" && temp.gameObject.activeSelf) {
                return;
            }
            if (temp.tag == "UIOverlap" && temp.gameObject.activeSelf) {
                return;
            }
            if (temp.tag == "UIInstance" && temp.gameObject.activeSelf) {
                return;
            }
            if (temp.tag == "UIBase" && temp.gameObject.activeSelf) {
                PopAppExitDialogue();
                return;
            }
        }
        
        PopAppExitDialogue();
    }
    
    /// <summary>
    /// Shows a full-screen ad, pauses once and opens the exit dialog under the UIAnchor at z -100;
    /// each opening pauses once and its callback resumes once, keeping pauseDepth balanced.
    /// </summary>
    private void PopAppExitDialogue()
    {
        if(exitMenuIsPop)
            return;
        exitMenuIsPop = true;
        Adunion4Unity.Instance.ShowFullScreenAd("13");
        PauseGame();
        GameObject obj = PrefabProvider.Instance.InstancePrefab("dlg-exit", new Vector3(0,0,-100),
                                Quaternion.identity, null, "UIAnchor");
        Dialogue dialogue =  obj.GetComponent<Dialogue>();
        dialogue.Init(Localization.Get("exitGame"), null,
                      Localization.Get("exitGameDesc"), 
                      Localization.Get("exit"), Localization.Get("resume"),
                      (int num)=>
                      { 
            // Clearing the flag before resuming lets a later Escape open the dialog again; button
            // 0 then quits the app, and any other button only resumes.
            exitMenuIsPop = false;
            ResumeGame();
                if(num == 0)
                {
                Application.Quit();
                }
        }, string.Empty, string.Empty);
    }
    
    void OnApplicationQuit()
    {

    }
	
	public void StartAmbeintSound()
	{
       
        DCUtility.soundPopAtOrigin("bird", true);
	}
    
    /// <summary>
    /// Picks the background id by mode: the season tables keyed by currentSeasonNum for single,
    /// dual and hunting, and the stored bgId for friend and elite games; any other mode leaves the
    /// background as it is.
    /// </summary>
    public void UpdateBG()
    {
        GameData gameData = DataClass.Instance.gameData;
        
        switch(gameData.gameMode)
        {
            case DCGameMode.single:
            BGOriginalData.dict[SingleSeasonOrigianlData.dict[gameData.currentSeasonNum].backgroundId].UpdateBG();
            break;
            case DCGameMode.dual:
            BGOriginalData.dict[DualSeasonOrigianlData.dict[gameData.currentSeasonNum].backgroundId].UpdateBG();
            break;
            case DCGameMode.hunting:
            BGOriginalData.dict[HuntingSeasonOriginalData.dict[gameData.currentSeasonNum].backgroundId].UpdateBG();
            break;
            case  DCGameMode.friend:
            BGOriginalData.dict[DataClass.Instance.userData.friendGameData.bgId].UpdateBG();
            break;
            case DCGameMode.elite:
            BGOriginalData.dict[DataClass.Instance.userData.eliteTargetGameData.bgId].UpdateBG();
            break;
        }
        
       
    }
    
    /// <summary>
    /// Sends a touch end at Vector2.zero to finish any touch in progress; does nothing when no
    /// TouchHandler exists.
    /// </summary>
    public void TouchCancel()
    {
        if(TouchHandler.Instance != null)
        TouchHandler.Instance.OnTouchEnd.doAction(Vector2.zero);
    }
    /// <summary>
    /// Arrows registered with AddArrow; the list is created on the first add.
    /// </summary>
    public List<GameObject> arrowList;
    public void AddArrow(GameObject obj)
    {
        if(arrowList == null)
        {
            arrowList = new List<GameObject>();      
        }
        arrowList.Add(obj);
    }
    /// <summary>
    /// Destroys each registered arrow that still exists, walking the list in order.
    /// </summary>
    public void ClearArrow()
    {
        if(arrowList == null)
        {
            return;
        }
        for(int i=0; i<arrowList.Count; i++)
        {
            // Unity's == reports destroyed objects as null, so arrows already destroyed elsewhere
            // are skipped.
            if(arrowList[i] == null)
                continue;
            Object.Destroy(arrowList[i]);
        }
    }
    /// <summary>
    /// Fills the anchor with the equipped character's prefab and stores the result in
    /// currentPlayerModel for AnimatePlayerModel and UpdatePlayerModel; without the anchor the
    /// stored reference is left unchanged.
    /// </summary>
    public void EnablePlayerModel()
    {
        GameObject anchor = GameObject.FindGameObjectWithTag("PlayerModelAnchor");
        if(anchor == null)
            return;
        
        UserData userData = DataClass.Instance.userData;
        Transform model = anchor.transform.FillObject(userData.GetEquippedItem(ItemType.character).itemPrefab, true);
        DataClass.Instance.gameData.currentPlayerModel = model.gameObject;
    }
    /// <summary>
    /// Rebuilds the model first so Refresh reaches the newly filled instance.
    /// </summary>
    public void UpdatePlayerModel()
    {
        EnablePlayerModel();
        if(DataClass.Instance.gameData.currentPlayerModel != null)
        DataClass.Instance.gameData.currentPlayerModel.SendMessage("Refresh",  SendMessageOptions.DontRequireReceiver);
    }
    /// <summary>
    /// Restarts the given state from time 0 on layer 0, so the same animation replays from its
    /// start on every call.
    /// </summary>
    public void AnimatePlayerModel(string animState)
    {
        if(DataClass.Instance.gameData.currentPlayerModel == null)
            return;
        
        DataClass.Instance.gameData.currentPlayerModel.GetComponent<Animator>().Play(animState, 0, 0.0f); 
    }
    /// <summary>
    /// Only disables the anchor's child; currentPlayerModel keeps its reference, so
    /// AnimatePlayerModel still targets that object.
    /// </summary>
    public void DisablePlayerModel()
    {
        GameObject anchor = GameObject.FindGameObjectWithTag("PlayerModelAnchor");
        if(anchor == null)
            return;
        
        anchor.transform.DisableChild();
    }
    
    /// <summary>
    /// Same as EnablePlayerModel but uses item1stPrefab, passes false to FillObject and stores the
    /// result in current1stModel.
    /// </summary>
    public void Enable1stModel()
    {
        GameObject anchor = GameObject.FindGameObjectWithTag("1stModelAnchor");
        if(anchor == null)
            return;
        
        UserData userData = DataClass.Instance.userData;
        Transform model = anchor.transform.FillObject(userData.GetEquippedItem(ItemType.character).item1stPrefab, false);
        DataClass.Instance.gameData.current1stModel = model.gameObject;
    }
    public void Animate1stModel(string animState)
    {
        if(DataClass.Instance.gameData.current1stModel == null)
            return;
        
        DataClass.Instance.gameData.current1stModel.GetComponent<Animator>().Play(animState, 0, 0.0f);       
    }
    public void Disable1stModel()
    {
        GameObject anchor = GameObject.FindGameObjectWithTag("1stModelAnchor");
        if(anchor == null)
            return;
        
        anchor.transform.DisableChild();
    }
    
    public void AimStart()
    {
        // Records the aim start as Time.time for later use by whatever reads aimStartTime.
        DataClass.Instance.gameData.aimStartTime = Time.time;
    }
    
    /// <summary>
    /// Sends EXITGAME, shows a video ad and registers a callback that adds the coins it reports to
    /// the settings total.
    /// </summary>
    public void ExitToTitle()
    {
        fsm.SendEvent("EXITGAME");
        Adunion4Unity.Instance.ShowVideoAd("31");
        AdPayCallback.Instance.SetCallback(delegate(int coins){ 
            SettingData.Instance.AddCoiins(coins);
        });
    }
    
    /// <summary>
    /// Adds this shot's broken piles to the running total and pays coins per pile at a rate set by
    /// the round clear count; for example 3 piles at a bonus of 5 give 15 coins.
    /// </summary>
    public void BonusShotResult()
    {
        GameData gameData = DataClass.Instance.gameData;
        gameData.totalBreakPilesNum += gameData.BreakPilesNum;
        gameData.getCoinInGame += gameData.BreakPilesNum * DCConst.GetBonusCoinPerPiles(gameData.GetCurrentRoundClearCount());
        
        ScoreboardBonus board = Object.FindObjectOfType<ScoreboardBonus>();
        if(board != null)
        {
            board.Refresh();
        }
    }
    
    /// <summary>
    /// Records the rival's shot from its hit distance and shows the popup, using the 10-ring scale
    /// for the shown score.
    /// </summary>
    public void RivalShotResult()
    {
        GameData gameData = DataClass.Instance.gameData;
        gameData.rivalData.SetScore(gameData.currenHitDistance);

        bool bullseye = (gameData.currenHitDistance < 0.05f);
        int popScore = ScoreData.GetScoreByDist(gameData.currenHitDistance, 10);
        // A distance under 0.05 counts as a bullseye and gets its own popup; otherwise the ring
        // score is shown, with the sound only for 10 or more.
        if(gameData.currenHitDistance < 0.05f)
        {
            DCUtility.soundPopAtOrigin("ten", false);
            GameObjectProvider.Instance.StartupObject("bullsEyePop",null);
        }else
        {
            if(popScore >= 10)
            {
                DCUtility.soundPopAtOrigin("ten", false);
            }
            GameObjectProvider.Instance.StartupObject("scorePop",popScore.ToString());
        }
    }
    
    public void StartShotStandby()
    {
        // Only elite-target games show a shot count on their scoreboard.
        if(DataClass.Instance.gameData.gameMode != DCGameMode.elite)
        {
            return;
        }
        ScoreboardEliteTarget eliteScore = GameObjectProvider.Instance.GetObject("scoreboardEliteTarget").GetComponent<ScoreboardEliteTarget>();
        eliteScore.UpdateShotCount();
    }
    
    /// <summary>
    /// Routes the shot to the scoring rule of the current mode; hunting scores by points, and a
    /// friend game uses targetType 0 for distance scoring and any other value for points.
    /// </summary>
    public void ShotResult()
    {
        GameData gameData = DataClass.Instance.gameData;
        switch(gameData.gameMode)
        {
        case DCGameMode.single:
        case DCGameMode.dual:
            ShotResultByDist();
            break;
        case DCGameMode.elite:
            ShotResultByDistEliteTarget();
            break;
        case DCGameMode.hunting:
            ShotResultByScore();
            break;
        case DCGameMode.friend:
            if(DataClass.Instance.userData.friendGameData.targetType == 0)
            {
                ShotFriendResultByDist();
            }else
            {
                ShotFriendResultByScore();
            }
            break;
        }
    }
    
    /// <summary>
    /// Scores a friend-game shot on the 12-ring scale and adds it to the score of the player whose
    /// turn it is, then raises OnFriendScoreUpdate.
    /// </summary>
    private void ShotFriendResultByDist()
    {
        GameData gameData = DataClass.Instance.gameData;
        ObscuredTypes.ObscuredInt addScore = ScoreData.GetScoreByDist(gameData.currenHitDistance, 12);
        gameData.friendGameScore[gameData.currentFriendTurn] += addScore;
        

        
        if(gameData.currenHitDistance < 0.05f && !DCAchievementManager.Instance.GetAchieveEntityByName("lucky_beginner").isComplete)
        {
            DCAchievementManager.Instance.GetAchieveEntityByName("lucky_beginner").Increase(1);
        }
        
        if(gameData.currenHitDistance < 0.05f)
        {
            DCUtility.soundPopAtOrigin("ten", false);
            GameObjectProvider.Instance.StartupObject("bullsEyePop",null);
        }else
        {
            if(addScore >= 10)
            {
                DCUtility.soundPopAtOrigin("ten", false);
            }
            GameObjectProvider.Instance.StartupObject("scorePop",addScore.ToString());
        }
        gameData.OnFriendScoreUpdate.doAction();
    }
    
    /// <summary>
    /// Adds the shot's points to the current turn's friend score; 14 or more counts as a bullseye
    /// for the popup and the achievement.
    /// </summary>
    private void ShotFriendResultByScore()
    {
        GameData gameData = DataClass.Instance.gameData;
        gameData.friendGameScore[gameData.currentFriendTurn] += gameData.currentHitScore;

        if(gameData.currentHitScore >= 14 && !DCAchievementManager.Instance.GetAchieveEntityByName("lucky_beginner").isComplete)
        {
            DCAchievementManager.Instance.GetAchieveEntityByName("lucky_beginner").Increase(1);
        }
        
        bool bullseye = (gameData.currentHitScore >= 14);
        if(bullseye)
        {
            GameObjectProvider.Instance.StartupObject("bullsEyePop",null);
        }else
        {
            GameObjectProvider.Instance.StartupObject("scorePop",gameData.currentHitScore.ToString());
        }
        
        gameData.OnFriendScoreUpdate.doAction();
    }
    
    /// <summary>
    /// Records the player's shot from its hit distance, then checks achievements, shows the popup,
    /// grants bonus arrows, pays coins and, in single mode, updates missions.
    /// </summary>
    private void ShotResultByDist()
    {
        GameData gameData = DataClass.Instance.gameData;
        gameData.playerData.SetScore(gameData.currenHitDistance);
        


        if(gameData.currenHitDistance < 0.05f && !DCAchievementManager.Instance.GetAchieveEntityByName("lucky_beginner").isComplete)
        {
            DCAchievementManager.Instance.GetAchieveEntityByName("lucky_beginner").Increase(1);
        }
        // Runs only when this shot is a bullseye and the list holds at least five entries, which
        // keeps the index Count - 5 from going below 0; all five of the last entries must be under
        // 0.05.
        if(gameData.playerData.distList.Count >= 5 && gameData.currenHitDistance < 0.05f) // if bullseye
        {
            int recentBullseyes = 0;
            for(int i=gameData.playerData.distList.Count - 1; i>=gameData.playerData.distList.Count - 5; i-- )
            {
                if(gameData.playerData.distList[i] < 0.05f)
                {
                    recentBullseyes++;
                }
            }
            
            if(recentBullseyes >= 5 && !DCAchievementManager.Instance.GetAchieveEntityByName("sharpshooter").isComplete)
            {
                DCAchievementManager.Instance.GetAchieveEntityByName("sharpshooter").Increase(1);
            }
            
        }
        // Same pattern for five recent shots that each score exactly 7 on the 10-ring scale.
        if(gameData.playerData.distList.Count >= 5 && ScoreData.GetScoreByDist(gameData.currenHitDistance, 10) == 7) // if score == 7
        {
            int recentSevens = 0;
            for(int i=gameData.playerData.distList.Count - 1; i>=gameData.playerData.distList.Count - 5; i-- )
            {
                if(ScoreData.GetScoreByDist((float) gameData.playerData.distList[i], 10) == 7)
                {
                    recentSevens++;
                }
            }
            
            if(recentSevens >= 5 && !DCAchievementManager.Instance.GetAchieveEntityByName("lucky_number").isComplete)
            {
                DCAchievementManager.Instance.GetAchieveEntityByName("lucky_number").Increase(1);
            }
            
        }
        
        bool bullseye = (gameData.currenHitDistance < 0.05f);
        ObscuredTypes.ObscuredInt popScore = 0;
        // Single mode scores on the 10-ring scale and dual on the 12-ring scale; any other mode
        // leaves popScore at 0.
        switch(gameData.gameMode)
        {
            case DCGameMode.single:
                 popScore = ScoreData.GetScoreByDist(gameData.currenHitDistance, 10);
                 break;
            case DCGameMode.dual:
                  popScore = ScoreData.GetScoreByDist(gameData.currenHitDistance, 12);
                  break;
        }
        if(gameData.currenHitDistance < 0.05f)
        {
            GameObjectProvider.Instance.StartupObject("bullsEyePop",null);
            DCUtility.soundPopAtOrigin("ten", false);
                }else
                {
            if(popScore >= 10)
            {
                DCUtility.soundPopAtOrigin("ten", false);
            }
            
            GameObjectProvider.Instance.StartupObject("scorePop",popScore.ToString());
        }
        
        // Hits closer than 0.2 earn arrows: under 0.05 earns 2, and from 0.05 up to 0.2 earns 1,
        // so a distance of 0.1 adds one arrow.
        if(gameData.currenHitDistance < 0.2f)
        {
            
            if(gameData.currenHitDistance < 0.05f)
            {
                gameData.PlayerRemainArrow += 2;
            }else
            {
                gameData.PlayerRemainArrow ++;
            }
            
        }
        
        // Coins grow by the shown score of this shot.
        gameData.getCoinInGame += popScore;
        
        // Missions are checked only in single mode. The shot that reaches the season's shot count
        // is flagged as the final one.
        if(DataClass.Instance.gameData.gameMode == DCGameMode.single)
        {
            if((int)DataClass.Instance.gameData.currentShotCount >= (int)DataClass.Instance.gameData.currentSingleSeason.GetOriginal().shotCount)
            {
                MissionUpdate(popScore, bullseye, true);
            }else
            {
                MissionUpdate(popScore, bullseye, false);
            }
        }
    }
    
    /// <summary>
    /// Scores an elite-target shot as ring score times a combo multiplier times a speed multiplier,
    /// and updates the best, daily and total scores, coins and achievements.
    /// </summary>
    private void ShotResultByDistEliteTarget()
    {
        GameData gameData = DataClass.Instance.gameData;
        int ringScore = ScoreData.GetScoreByDist(gameData.currenHitDistance, 12);
        
        
        // A ring score of 10 or more extends the combo, and anything lower resets it to 0.
        if(ringScore >= 10)
        {
            gameData.EliteTargetCombo++;
        }else
        {
            gameData.EliteTargetCombo = 0;
        }
        ObscuredTypes.ObscuredInt ComboMul = 1;
        
        // The combo multiplier is 1 below a combo of 2, equals the combo from 2 through 5 and is
        // capped at 5 above that.
        if(gameData.EliteTargetCombo < 2)
        {
            ComboMul = 1;
        }else if(gameData.EliteTargetCombo >=2 && gameData.EliteTargetCombo <= 5)
        {
            ComboMul = gameData.EliteTargetCombo;
        }else
        {
            ComboMul = 5;
        }
        
        ObscuredTypes.ObscuredInt QuikeMul = 1;
        ObscuredTypes.ObscuredFloat shotDuring = gameData.shotEndTime - gameData.shotStartTime;
        // Shot duration sets the speed multiplier: under 1 second gives 10, under 2 gives 4, under
        // 3 gives 2, and 3 or more gives 1.
        if(shotDuring < 1)
        {
            QuikeMul = 10;
        }
        else if(shotDuring < 2)
        {
            QuikeMul = 4;
        }else if(shotDuring < 3)
        {
            QuikeMul = 2;
        }
        
        
        // Rings below 9 score nothing; for example ring 10 with combo 3 and a 1.5-second shot
        // gives 10 × 3 × 4 = 120.
        ObscuredTypes.ObscuredInt score = (ringScore >= 9) ?  ringScore * ComboMul * QuikeMul : 0;

        gameData.EliteTargetScore += score;
        
        // Runs before the daily best is compared, so the comparison uses the daily data as this
        // call leaves it.
        DataClass.Instance.CheckPDTDayPass();
        
        // The rank view is refreshed only when it shows the daily ranking and exists.
        if(gameData.EliteTargetScore > DataClass.Instance.userData.eliteTargetGameData.DailyBestScore)
        {
            DataClass.Instance.userData.eliteTargetGameData.DailyBestScore = gameData.EliteTargetScore;
            if(SettingData.Instance.rankDisplay == PopRankType.daily && RankUI.Instance != null)
            {
                RankUI.Instance.RefreshScore();
            }
        }
        
        if(gameData.EliteTargetScore >  DataClass.Instance.userData.eliteTargetGameData.BestScore)
        {
            DataClass.Instance.userData.eliteTargetGameData.BestScore = gameData.EliteTargetScore;
            
        }
        
        DataClass.Instance.userData.eliteTargetGameData.TotalScore += score;
        ScoreboardEliteTarget eliteScore = GameObjectProvider.Instance.GetObject("scoreboardEliteTarget").GetComponent<ScoreboardEliteTarget>();
        // The bonus popup shows ring 0 for rings below 9, matching the zero score they earn.
        if(ringScore >= 9)
        {
            eliteScore.PopBonus(ringScore, gameData.EliteTargetCombo, ComboMul, shotDuring, QuikeMul);
        }else
        {
            eliteScore.PopBonus(0, gameData.EliteTargetCombo, ComboMul, shotDuring, QuikeMul);
        }
        // eliteBullseyeCount counts consecutive bullseyes, and any other hit resets it, so
        // sharpshooter needs five in a row.
        if(gameData.currenHitDistance < 0.05f) // if bullseye
        {
            gameData.eliteBullseyeCount ++;
            if(gameData.eliteBullseyeCount >= 5 && !DCAchievementManager.Instance.GetAchieveEntityByName("sharpshooter").isComplete)
            {
                DCAchievementManager.Instance.GetAchieveEntityByName("sharpshooter").Increase(1);
            }
        }else
        {
            gameData.eliteBullseyeCount = 0;
        }
        
        if(gameData.currenHitDistance < 0.05f && !DCAchievementManager.Instance.GetAchieveEntityByName("lucky_beginner").isComplete)
        {
            DCAchievementManager.Instance.GetAchieveEntityByName("lucky_beginner").Increase(1);
        }
        
        
        if(gameData.currenHitDistance < 0.05f)
        {
            GameObjectProvider.Instance.StartupObject("bullsEyePop", null);
            DCUtility.soundPopAtOrigin("ten", false);
        }else
        {
            if(ringScore >= 10)
            {
                DCUtility.soundPopAtOrigin("ten", false);
            }
            GameObjectProvider.Instance.StartupObject("scorePop", ringScore.ToString());
        }
        
        // Coins get the plain ring score, without the combo and speed multipliers.
        gameData.getCoinInGame += ringScore; // cointInGame add base score
    }

    /// <summary>
    /// Scores a hunting shot from its points: 14 or more is a bullseye, 10 to 13 earns one extra
    /// arrow and a bullseye earns two, and coins grow by the points.
    /// </summary>
    private void ShotResultByScore()
    {
        GameData gameData = DataClass.Instance.gameData;
        gameData.playerAnimalData.SetScore((float)gameData.currentHitScore);

        if(gameData.currentHitScore >= 14 && !DCAchievementManager.Instance.GetAchieveEntityByName("lucky_beginner").isComplete)
        {
            DCAchievementManager.Instance.GetAchieveEntityByName("lucky_beginner").Increase(1);
        }

        // The sharpshooter check here relies on the bullseye count kept in playerAnimalData.
        if(gameData.playerAnimalData.bullsEyeCount >= 5 && gameData.playerAnimalData.bullsEyeCount >= 5 && !DCAchievementManager.Instance.GetAchieveEntityByName("sharpshooter").isComplete)
        {
            DCAchievementManager.Instance.GetAchieveEntityByName("sharpshooter").Increase(1);
        }
        
        bool bullseye = (gameData.currentHitScore >= 14);
        if(bullseye)
        {
            GameObjectProvider.Instance.StartupObject("bullsEyePop",null);
        }else
        {
            GameObjectProvider.Instance.StartupObject("scorePop",gameData.currentHitScore.ToString());
        }
        
        if(gameData.currentHitScore >= 10)
        {
            if(gameData.currentHitScore >= 14)
            {
                 gameData.PlayerRemainArrow += 2;
            }else
            {
                gameData.PlayerRemainArrow ++;
            }
        }
		
        gameData.getCoinInGame += gameData.currentHitScore;
    }
    
    /// <summary>
    /// Offers the continue dialog only while gameContinueCount is still 0; otherwise the storyboard
    /// moves on with NEXT. The count grows in both cases.
    /// </summary>
    public void EliteGameContinue()
    {
        GameData gameData = DataClass.Instance.gameData;
        if(gameData.gameContinueCount < 1)
        {
            PrefabProvider.Instance.InstancePrefab("eliteContinueDlg",null,"UIAnchor");
            
        }else
        {
            
            GameObjectProvider.Instance.GetFSM("storyboard").SendEvent("NEXT");
            
        }
        gameData.gameContinueCount ++;
        
    }
    
    /// <summary>
    /// OverScore and TotalScore missions are checked against the player's running total on the
    /// 10-ring scale, while every other mission gets this shot's score; all get the bullseye and
    /// final flags.
    /// </summary>
    private void MissionUpdate(int score, bool bullseye, bool final)
    {
        SingleRoundData data = DataClass.Instance.gameData.currentSingleRound;
        for(int i=0; i<data.missonInfo.Count;i++)
        {
            MissionData mission = data.missonInfo[i];
            if(mission.GetOriginal().missionType == MissionType.OverScore
               || mission.GetOriginal().missionType == MissionType.TotalScore)
            {
                mission.CheckMission(DataClass.Instance.gameData.playerData.GetTotalScore(10), bullseye, true, final);
            }else
            {
               mission.CheckMission(score, bullseye, false, final); 
            }
        }
    }
    
    /// <summary>
    /// The title camera helpers do nothing when no TitleCamControl exists in the scene.
    /// </summary>
    public void TitleAnimCamStartBlur()
    {
        TitleCamControl control = Object.FindObjectOfType<TitleCamControl>();
        if(control != null)
        {
            control.StartBlur();
        }

    }
    public void TitleAnimCamEndBlur()
    {
        TitleCamControl control = Object.FindObjectOfType<TitleCamControl>();
        if(control != null)
        {
            control.EndBlur();
        }
    } 
    
    /// <summary>
    /// Enables the title camera, then asks a CamPosRotBind, if one exists, to refresh.
    /// </summary>
    public void TitleAnimTurnOn()
    {
         TitleCamControl control = Object.FindObjectOfType<TitleCamControl>();
        if(control != null)
        {
          
           control.camObject.GetComponent<Camera>().enabled = true;
           
           

        }
        
          CamPosRotBind bind = Object.FindObjectOfType<CamPosRotBind>();
    
        if(bind != null)
        {
            bind.SendMessage("Refresh",SendMessageOptions.DontRequireReceiver);
        }       
    } 
    /// <summary>
    /// Turning the title camera off also ends its blur.
    /// </summary>
    public void TitleAnimTurnOff()
    {
        TitleCamControl control = Object.FindObjectOfType<TitleCamControl>();
        if(control != null)
        {
            control.camObject.GetComponent<Camera>().enabled = false;
            control.EndBlur();
        }
       
    }                 
    
    public void TurnOnArrowAnim()
    {
        ArrowFlyAnimControl control = GameObjectProvider.Instance.GetObject("arrowFlyAnimControl").GetComponent<ArrowFlyAnimControl>();
        // Speeds up time with the target's distance: z is mapped from 60..160 onto 0..1 (clamped),
        // then onto a scale of 1..4, which doubles when flyAnimDisplay is not above 0; z = 110
        // gives 2.5, or 5 when doubled.
        Time.timeScale = Mathf.Lerp(1, 4, Mathf.InverseLerp(60, 160, DataClass.Instance.gameData.currentTarget.position.z)) * (SettingData.Instance.flyAnimDisplay > 0 ? 1 : 2);
        // The scale is set directly and pauseDepth is not changed; the value is kept in
        // timeScaleArrowMovie.
        DataClass.Instance.gameData.timeScaleArrowMovie = Time.timeScale;
        control.TurnOnFlyAnim();
    }
    public void TurnOffArrowAnim()
    {
        ArrowFlyAnimControl control = GameObjectProvider.Instance.GetObject("arrowFlyAnimControl").GetComponent<ArrowFlyAnimControl>();
        // Restores normal speed and resets the stored arrow-movie scale to match.
        Time.timeScale = 1f;
        DataClass.Instance.gameData.timeScaleArrowMovie = 1;
        control.TurnOffFlyAnim();
    }
    
    public void TurnOnBonusArrowAnim()
    {
        ArrowFlyAnimControl control = GameObjectProvider.Instance.GetObject("arrowFlyAnimControl").GetComponent<ArrowFlyAnimControl>();
        control.TurnOnBonusAnim();
    }
    /// <summary>
    /// The bonus and rival animations are both stopped with the same TurnOffFlyAnim call.
    /// </summary>
    public void TurnOffBonusArrowAnim()
    {
        ArrowFlyAnimControl control = GameObjectProvider.Instance.GetObject("arrowFlyAnimControl").GetComponent<ArrowFlyAnimControl>();
        control.TurnOffFlyAnim();
    }
    public void TurnOnRivalArrowAnim()
    {
        ArrowFlyAnimControl control = GameObjectProvider.Instance.GetObject("arrowFlyAnimControl").GetComponent<ArrowFlyAnimControl>();
        control.TurnOnRivalShotAnim();
    }
    public void TurnOffRivalArrowAnim()
    {
        ArrowFlyAnimControl control = GameObjectProvider.Instance.GetObject("arrowFlyAnimControl").GetComponent<ArrowFlyAnimControl>();
        control.TurnOffFlyAnim();
    }
    /// <summary>
    /// Deactivates every object tagged Fx, then resets the target if a TargetProvider exists.
    /// </summary>
    public void SetupTarget()
    {
        GameObject[] fx = GameObject.FindGameObjectsWithTag("Fx");
        if(fx != null)
        {
            for(int i=0; i<fx.Length; i++)
            {
                fx[i].SetActive(false);
            }
        }
        
        TargetProvider target = Object.FindObjectOfType<TargetProvider>();
        if(target != null)
        {
            target.TargetReset();
        }
    }
    
    public void SetupBonusTarget()
    {
        TargetProvider target = Object.FindObjectOfType<TargetProvider>();
        if(target != null)
        {
            target.BonusPilesReset();
        }
    }
    
    /// <summary>
    /// Starts stability detection on the current target's DetectStable component.
    /// </summary>
    public void DetectBonusTagetStable()
    {
        DataClass.Instance.gameData.currentTarget.GetComponent<DetectStable>().StartDetect();
    }
    
    /// <summary>
    /// Places the rival's arrow at a random point at the rival's fire distance, spawns it 20 units
    /// toward -z facing +z, marks it as the rival's, tracks it in arrowList, then sends RELEASE and
    /// raises OnArrowFire; nothing happens without a TargetControl.
    /// </summary>
    public void FireRivalShot()
    {
        GameData gameData = DataClass.Instance.gameData;
        
        float dist = gameData.GetCurrentRivalFireDist();
        
        TargetControl control = Object.FindObjectOfType<TargetControl>();
        if(control == null)
        {
            return;
        }
        Vector3 pos = control.GetRandScorePos(dist);
        

        GameObject arrow = Object.Instantiate(PrefabProvider.Instance.GetPrefabObject("arrow-001"), 
                               pos + Vector3.forward * -20, 
                               Quaternion.LookRotation(Vector3.forward)) as GameObject;
        
        arrow.GetComponent<ArrowMove>().isRivalArrow = true;
        Instance.AddArrow(arrow);
        DataClass.Instance.gameData.currentFiredArrowModel = arrow;
        GameObjectProvider.Instance.GetFSM("storyboard").SendEvent("RELEASE");
        DataClass.Instance.gameData.OnArrowFire.doAction();
    }
    
    public void TryShowSetInfo()
    {
        // The set info popup appears only before the first shot, while currentShotCount is 0.
        if((int)DataClass.Instance.gameData.currentShotCount == 0)
        {
            GameObjectProvider.Instance.StartupObject("setInfo", null);
        }
    }
}
