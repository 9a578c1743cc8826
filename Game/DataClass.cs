/*
 * Keeps one shared data object for the game: the saved user record, the live per-game state and
 * app settings, and the rules that judge each shot and round. OnEnable loads and reconciles the
 * save file. DataInit then builds the master season lists and extends the saved record to match
 * them. During play, ResetRoundData and ResetShotEnvData prepare state, ShotArrow and the Judge
 * methods turn shot counters into continue, win or fail codes, and EndRound or EndDualSet record
 * the outcome, award achievements and save. An offset to the PDT clock, refreshed through NTPTime,
 * drives the daily reset of the rank cache and the daily best score.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;


using System;
using CodeStage.AntiCheat.ObscuredTypes;

public class DataClass : MonoBehaviour {
   

	/// <summary>
	/// Set only by the first copy that survives Awake; every other member reaches shared state
	/// through it or through the fields below.
	/// </summary>
	public static DataClass Instance;
    public Font unicodeFont;
	/// <summary>
	/// Loaded and possibly merged in OnEnable, and written back by SaveUserData.
	/// </summary>
	public UserData userData;//유저데이터 저장용
	public GameData gameData;//게임중 사용하는 상시변수 저장용.
    public AppData appData;

    /// <summary>
    /// Subtracting this from DateTime.Now gives the PDT clock. OnEnable seeds it from the local
    /// clock, and a successful NTP reply replaces it.
    /// </summary>
    public TimeSpan timeDiffToPDT;

    public RankCache rankCache;

    /// <summary>
    /// A copy is destroyed if an instance already exists, or if no object tagged "StartScene" is
    /// present. Only a copy created in the start scene while no other exists becomes Instance.
    /// </summary>
    void Awake()
    {
        
        //이미 있는 DataClass를 찾으면 자신은 삭제 후 종료.
        if (Instance != null || GameObject.FindGameObjectWithTag("StartScene") == null)
        {
            Destroy(this.gameObject);
            return;
        }


        Instance = this;

    }

    //계산된 Enlarger 실행 가능여부 계산.
    public bool IsEnlargerBonusTime()
    {
        return userData.IsEnlargerBonusTime();
    }
	/// <summary>
	/// The order matters here. The four MakeList calls must run before the record loops below,
	/// because those loops size the saved lists against the master lists.
	/// </summary>
	public void DataInit(){
        
        UpdateDiffToPDTTime();

        ItemOriginalData.MakeList ();
		SingleSeasonOrigianlData.MakeList ();
		DualSeasonOrigianlData.MakeList ();
		HuntingSeasonOriginalData.MakeList ();

        //Set first play time
        if (userData.firstPlayTime == 0)
        {
            // Stored once, as an OLE Automation date. A later call keeps the first value, because
            // the value is no longer zero.
            userData.firstPlayTime = System.DateTime.Now.ToOADate();
        }
        if (rankCache == null)
        {
            rankCache = new RankCache();
        }

        //출석정보 재설정
        userData.UpdateAttendance ();

		//기록 저장실 표시데이터 초기화.
        //Single Season Data
        if (userData.recordData.singleSeasonInfo == null || userData.recordData.singleSeasonInfo.Count < SingleSeasonOrigianlData.list.Count)
        {
            if (userData.recordData.singleSeasonInfo == null)
            {
                userData.recordData.singleSeasonInfo = new List<SingleSeasonData>();
            }

            int startIndex = userData.recordData.singleSeasonInfo.Count;

            for (int i = startIndex; i < SingleSeasonOrigianlData.list.Count; i++)
            {
                userData.recordData.singleSeasonInfo.Add(new SingleSeasonData(SingleSeasonOrigianlData.list[i]));
                // Only the first appended season is unlocked here, and only if the season before
                // it is unlocked and its last round is unlocked with a best score above zero.
                // Later appended seasons keep whatever unlock state their constructor gives them.
                if (i == startIndex && startIndex > 0)
                {
                    //i - 1 이 클리어 한 이력이 있다면
                    SingleSeasonData temp = userData.recordData.singleSeasonInfo[startIndex - 1];
                    if (temp.isUnlock && temp.roundInfo[temp.roundInfo.Count - 1].isUnlock && temp.roundInfo[temp.roundInfo.Count - 1].bestScore > 0)
                    {
                        userData.recordData.singleSeasonInfo[startIndex].isUnlock = true;
                    }
                }
            }
        }

        //Dual Season Data
        if (userData.recordData.dualSeasonInfo == null || userData.recordData.dualSeasonInfo.Count < DualSeasonOrigianlData.list.Count)
        {
            if (userData.recordData.dualSeasonInfo == null)
            {
                userData.recordData.dualSeasonInfo = new List<DualSeasonData>();
            }

            int startIndex = userData.recordData.dualSeasonInfo.Count;

            for (int i = startIndex; i < DualSeasonOrigianlData.list.Count; i++)
            {
                userData.recordData.dualSeasonInfo.Add(new DualSeasonData(DualSeasonOrigianlData.list[i]));
                if (i == startIndex && startIndex > 0)
                {
                    //i - 1 이 클리어 한 이력이 있다면
                    DualSeasonData temp = userData.recordData.dualSeasonInfo[startIndex - 1];
                    if (temp.isUnlock && temp.roundInfo[temp.roundInfo.Count - 1].isUnlocked && temp.roundInfo[temp.roundInfo.Count - 1].bestScore > 0)
                    {
                        userData.recordData.dualSeasonInfo[startIndex].isUnlock = true;
                    }
                }
            }
        }
        //Hunting season data
        if (userData.recordData.huntingSeasonInfo == null || userData.recordData.huntingSeasonInfo.Count < HuntingSeasonOriginalData.list.Count)
        {
            if (userData.recordData.huntingSeasonInfo == null)
            {
                userData.recordData.huntingSeasonInfo = new List<HuntingSeasonData>();
            }

            int startIndex = userData.recordData.huntingSeasonInfo.Count;

            for (int i = startIndex; i < HuntingSeasonOriginalData.list.Count; i++)
            {
                userData.recordData.huntingSeasonInfo.Add(new HuntingSeasonData(HuntingSeasonOriginalData.list[i]));
                if (i == startIndex && startIndex > 0)
                {
                    //i - 1 이 클리어 한 이력이 있다면
                    HuntingSeasonData temp = userData.recordData.huntingSeasonInfo[startIndex - 1];
                    if (temp.isUnlock && temp.roundInfo[temp.roundInfo.Count - 1].isUnlock && temp.roundInfo[temp.roundInfo.Count - 1].bestScore > 0)
                    {
                        userData.recordData.huntingSeasonInfo[startIndex].isUnlock = true;
                    }
                }
            }
        }
    }

    public void UpdateDiffToPDTTime()
    {
        // The request returns at once. The offset changes later, when NTPTime invokes the
        // callback.
        NTPTime.Instance.GetWWWTime(UpdateDiffToPDTTimeExecute);
    }

    /// <summary>
    /// On failure the previous offset, possibly the local estimate from OnEnable, stays in use.
    /// </summary>
    void UpdateDiffToPDTTimeExecute(bool isSuccess, DateTime serverTime)
    {
        if (isSuccess)
        {
            // The server time is shifted back seven hours and converted to UTC. The offset is the
            // local clock minus that result.
            DateTime UTCFromServer = TimeZoneInfo.ConvertTimeToUtc(serverTime.AddHours(-7) );

            timeDiffToPDT = DateTime.Now - UTCFromServer;
        }
    }

    /// <summary>
    /// If the network time is not ready, the check is deferred to a coroutine running on
    /// GameControl. Otherwise it runs at once.
    /// </summary>
    public void CheckPDTDayPass()
    {
        if (!NTPTime.Instance.isReady)
        {
            GameControl.Instance.StartCoroutine( CoCheckLastAttendanceDatePDT());
        }
        else
        {
            CheckAndUpdatePDTDatePass();
        }
    }

    void CheckAndUpdatePDTDatePass()
    {
        DateTime lastAttendanceDateTime = DateTime.FromOADate(userData.lastAttendanceDatePDT);

        //서버시간 - 7 == 현재 태평양시각. 이상한 방식이지만 오늘 00 00 을 구하는 방식.
        DateTime pdtNow = DateTime.Now - Instance.timeDiffToPDT;
        // Drops the time of day, so the comparison is midnight to midnight. For example, with the
        // last date stored as the 10th at 00:00 and the PDT clock at the 11th 02:00, the
        // difference is 1 day and a reset happens.
        DateTime currentDateTime = new DateTime(pdtNow.Year, pdtNow.Month, pdtNow.Day);
        TimeSpan sinceLastAttendance = currentDateTime - lastAttendanceDateTime;

        // A negative difference, such as after the clock moves backwards, also counts as a new
        // day. The stored date is rewritten in both cases.
        if (sinceLastAttendance.Days >= 1 || sinceLastAttendance.Days < 0)
        {
            userData.lastAttendanceDatePDT = currentDateTime.ToOADate();

            //랭킹 정보는 오늘 정보만 저장. 하루 지나면 초기화.
            rankCache.ClearRankData(3);

            //데일리 최고점수 초기화.
            userData.eliteTargetGameData.DailyBestScore = 0;
        }
    }

    

    /// <summary>
    /// Waits at most 10 seconds of accumulated frame time for NTPTime, then runs the check anyway
    /// with whatever offset is current.
    /// </summary>
    IEnumerator CoCheckLastAttendanceDatePDT()
    {
        // Zero means no date has been stored yet. Only the daily best score is reset, and
        // lastAttendanceDatePDT stays zero.
        if (userData.lastAttendanceDatePDT == 0)
        {
            userData.eliteTargetGameData.DailyBestScore = 0;
        }
        else
        {
            float time = 0f;
            float timeOut = 10f;
            while (NTPTime.Instance.isReady == false)
            {
                time += Time.deltaTime;
                if (time > timeOut)
                {
                    break;
                }

                yield return null;
            }

            CheckAndUpdatePDTDatePass();
        }
    }

	public void UpdateAttendance(){
		userData.UpdateAttendance ();
	}

	/// <summary>
	/// The version is stamped as 4 before writing, which matches the highest version OnEnable
	/// accepts without showing the mismatch dialog.
	/// </summary>
	public void SaveUserData(){

        //버전정보 갱신.
        userData.version = 4;
        DCFileManager.writeCacheFile ("userData");
	}

	public void ResetSetData(){
		gameData.playerData.ResetScore (3, false);
		gameData.rivalData.ResetScore(3, false);
		gameData.currentShotCount = 0;

	}

	public void ResetFriendTurnData(){
		Instance.gameData.currentFriendTurn = 0;
	}

	/// <summary>
	/// Arrow budgets are set per mode. Single and hunting use the season's arrowCount plus the
	/// ExtendArrow option, dual uses a fixed 20, and friend and elite use very large counts. Only
	/// single mode resets mission counters.
	/// </summary>
	public void ResetRoundData(){
       
        switch (gameData.gameMode)
        {
            case DCGameMode.single:
                gameData.playerData.ResetScore((int)gameData.currentSingleSeason.GetOriginal().shotCount, true);  
                gameData.playerRemainArrow = (int)gameData.currentSingleSeason.GetOriginal().arrowCount + gameData.GetFinalOptionAmt(ItemOptionType.ExtendArrow);
                MissionInit();
                GameControl.Instance.ClearArrow();
                break;
            case DCGameMode.dual:
                gameData.playerData.ResetScore((int)gameData.currentDualSeason.GetOriginal().shotCount, true);
                gameData.rivalData.ResetScore((int)gameData.currentDualSeason.GetOriginal().shotCount, true);
                gameData.playerRemainArrow = 20;
                break;
            case DCGameMode.hunting:
                gameData.playerAnimalData.ResetScore((int)gameData.currentHuntingSeason.GetOriginal().shotCount, true);
                gameData.playerRemainArrow = (int)gameData.currentHuntingSeason.GetOriginal().arrowCount + gameData.GetFinalOptionAmt(ItemOptionType.ExtendArrow) ;
                GameControl.Instance.ClearArrow();
                break;
            case DCGameMode.friend:
                gameData.ResetFriendScore();
                gameData.playerRemainArrow = 10000;
                GameControl.Instance.ClearArrow();
                break;
            case DCGameMode.elite:
                gameData.playerRemainArrow = 2000000000;
                gameData.EliteTargetCombo = 0;
                gameData.EliteTargetScore = 0;

                gameData.eliteBullseyeCount = 0;
                gameData.gameContinueCount = 0;
                GameControl.Instance.ClearArrow();
               break;
        }
		// Both consume checks run at every round reset, so an equipped consumable arrow is
		// switched back to aw01 before the round starts.
		ConsumeArrowEachShot ();
		ConsumeArrowEndRound ();

        gameData.totalBreakPilesNum = 0;
        gameData.getCoinInGame = 0;

        // Shot, friend-turn and set counters are cleared last, for every mode. Unknown modes still
        // reach this point with unchanged scores.
        gameData.currentShotCount = 0;

        gameData.currentFriendTurn = 0;
		gameData.currentSetCount = 0;
        
	}

    void MissionInit()
    {
        for (int i = 0;  i < gameData.currentSingleRound.missonInfo.Count; i++)
        {
            gameData.currentSingleRound.missonInfo[i].ResetCount();
        }
    }

    /// <summary>
    /// Looks at no more than the first 7 table entries and returns true if any of them is set. An
    /// empty table returns false.
    /// </summary>
    public bool IsAttRewardExist()
    {
        bool isExist = false;
        for (int i = 0 ; i < Mathf.Min(7, userData.attRewardGetTable.Length) ; i++)
        {
            if (userData.attRewardGetTable[i])
            {
                isExist = true;
            }
        }
        return isExist;
    }
	/// <summary>
	/// Runs before each shot. It resets the wind and broken-pile count, restarts the target's
	/// TargetMover if it has one, and lets the target and its children rescale through
	/// UpdateTargetScale.
	/// </summary>
	public void ResetShotEnvData(){
        gameData.ResetWindStrength();
        gameData.BreakPilesNum = 0;
        //Target 에 MOVE 스크립트가 할당되어 있다면 다시 시작.
        TargetMover temp = gameData.currentTarget.GetComponent<TargetMover>();
        if (temp != null)
        {
            temp.StartMove();
        }

       
        // DontRequireReceiver keeps objects without an UpdateTargetScale handler from raising an
        // error.
        gameData.currentTarget.gameObject.BroadcastMessage("UpdateTargetScale", SendMessageOptions.DontRequireReceiver);

        InGameMenu tempObject = GameObject.FindObjectOfType<InGameMenu>();
        if (tempObject != null)
        {
            tempObject.Refresh();
        }

        // In friend mode, listeners are also told that the turn changed.
        if (gameData.gameMode == DCGameMode.friend)
        {
            gameData.OnFriendTurnUpdate.doAction();
        }
		
	}

	public void ShotArrow(){
		// Uses the PlayerRemainArrow property, while the Judge methods read the playerRemainArrow
		// field.
		gameData.PlayerRemainArrow -= 1;
		gameData.currentShotCount += 1;
		
	}

	/// <summary>
	/// Elite mode counts shots but does not spend arrows.
	/// </summary>
	public void ShotArrowElitTarget(){
		gameData.currentShotCount ++;
    }

	public void FriendGameNextTurn(){
		gameData.currentFriendTurn++;
	}


	/// <summary>
	/// Every friend has taken a turn, so one shot is counted for the whole group and turns restart
	/// at zero.
	/// </summary>
	public void AllFriendShoted(){
		gameData.currentShotCount ++;
		ResetFriendTurnData();
       
	}

	//라운드에서 보너스 게임이 체크되었는가.
	public int judgeShotBonusResult(){


		// Returns 0 until 3 shots have been taken. After that it returns 2 if fewer than 10 piles
		// were broken in total, otherwise 1. For example, 3 shots with 12 piles gives 1.
		if(gameData.currentShotCount < 3 ){
			//0을 리턴하면 반복.
			return 0;
		}else if (gameData.totalBreakPilesNum < 10) {
			//2를 리턴하면 실패, 씬 이동.
			return 2;
		}

		//보너스 게임을 완료. 씬 이동.
		return 1;

	}

	/// <summary>
	/// Dispatches on the game mode. A mode outside the five handled returns 0.
	/// </summary>
	public int JudgeShotResult(){

		switch(gameData.gameMode){
			case DCGameMode.single:
				return JudgeShotSingle();
			case DCGameMode.dual:
				return JudgeShotDual();
			case DCGameMode.hunting:
				return JudgeShotHunting();
			case DCGameMode.friend:
				return JudgeShotFriend();
			case DCGameMode.elite:
				return JudgeShotEliteTarget();
		}


	    return 0;

	}

	int JudgeShotSingle(){
		// Nothing is decided until the shot count reaches the season's shotCount. Before that,
		// running out of arrows returns 1, otherwise 0.
		if(gameData.currentShotCount >= gameData.currentSingleSeason.GetOriginal().shotCount){
			// GetTotalScore(10) is compared with the round's target score. Meeting it counts as
			// success, and falling short after all shots returns 3.
			if(gameData.playerData.GetTotalScore(10) >= gameData.GetTargetScore()){
				//Success
                {
                    //강궁 탈성 체크 
                    int orbitAnalysisDist = Mathf.CeilToInt(gameData.currentTarget.position.z - gameData.GetFinalOptionAmt(ItemOptionType.Range));
                    if (orbitAnalysisDist >= 10 && DCAchievementManager.Instance.GetAchieveEntityByName("orbit_analysis").isComplete == false)
                    {
                        DCAchievementManager.Instance.GetAchieveEntityByName("orbit_analysis").Increase(1);
                    }

                    //명궁 달성 체크
                    if (orbitAnalysisDist >= 20 && DCAchievementManager.Instance.GetAchieveEntityByName("hawk_eye").isComplete == false)
                    {
                        DCAchievementManager.Instance.GetAchieveEntityByName("hawk_eye").Increase(1);
                    }

                    //신궁 달성 체크
                    if (orbitAnalysisDist >= 30 && DCAchievementManager.Instance.GetAchieveEntityByName("archer_miracle").isComplete == false)
                    {
                        DCAchievementManager.Instance.GetAchieveEntityByName("archer_miracle").Increase(1);
                    }


                    // Only clearing the last round of a season (round index roundSize - 1 or
                    // higher) counts toward a season achievement. Seasons 0 to 4 map to season_1
                    // to season_5, and other season numbers award nothing.
                    if (gameData.currentRoundNum >= (int)gameData.currentSingleSeason.GetOriginal().roundSize - 1)
                    {
                        //시즌 클리어 됐을 경우.
                        switch (gameData.currentSeasonNum)
                        {
                            case 0:
                                
                                if (DCAchievementManager.Instance.GetAchieveEntityByName("season_1").isComplete == false)
                                {
                                    DCAchievementManager.Instance.GetAchieveEntityByName("season_1").Increase(1);

                                    break;
                                }
                                break;
                            case 1:
                                

                                if (DCAchievementManager.Instance.GetAchieveEntityByName("season_2").isComplete == false)
                                {
                                    DCAchievementManager.Instance.GetAchieveEntityByName("season_2").Increase(1);

                                    break;
                                }
                                break;
                            case 2:
                               

                                if (DCAchievementManager.Instance.GetAchieveEntityByName("season_3").isComplete == false)
                                {
                                    DCAchievementManager.Instance.GetAchieveEntityByName("season_3").Increase(1);

                                    break;
                                }
                                break;
                            case 3:
                                

                                if (DCAchievementManager.Instance.GetAchieveEntityByName("season_4").isComplete == false)
                                {
                                    DCAchievementManager.Instance.GetAchieveEntityByName("season_4").Increase(1);

                                    break;
                                }
                                break;
                            case 4:
                               

                                if (DCAchievementManager.Instance.GetAchieveEntityByName("season_5").isComplete == false)
                                {
                                    DCAchievementManager.Instance.GetAchieveEntityByName("season_5").Increase(1);

                                    break;
                                }
                                break;
                        }

                    }


                }
				
                
				return SingleResult.Achive;
			}else{
				//Clear, but failed in score
				return 3;
			}
            
			
		}else{
			if(gameData.playerRemainArrow <= 0){
				//Failed game
				return 1;
			}else{
				//Keep Playing
				return 0;
			}
		}
	}

	int JudgeShotDual(){
		// Set points come from EndDualSet, where a set win gives 2 and a tie gives 1 to each side.
		// The first side to reach 4 wins, so two set wins without a loss is enough.
		if(gameData.playerData.setScore >= 4 && gameData.rivalData.setScore < 4){
			{
                //강궁 탈성 체크 
                int orbitAnalysisDist = Mathf.CeilToInt(gameData.currentTarget.position.z - gameData.GetFinalOptionAmt(ItemOptionType.Range));
                if (orbitAnalysisDist >= 10 && DCAchievementManager.Instance.GetAchieveEntityByName("orbit_analysis").isComplete == false)
                {
                    DCAchievementManager.Instance.GetAchieveEntityByName("orbit_analysis").Increase(1);
                }

                //명궁 달성 체크
                if (orbitAnalysisDist >= 20 && DCAchievementManager.Instance.GetAchieveEntityByName("hawk_eye").isComplete == false)
                {
                    DCAchievementManager.Instance.GetAchieveEntityByName("hawk_eye").Increase(1);
                }

                //신궁 달성 체크
                if (orbitAnalysisDist >= 30 && DCAchievementManager.Instance.GetAchieveEntityByName("archer_miracle").isComplete == false)
                {
                    DCAchievementManager.Instance.GetAchieveEntityByName("archer_miracle").Increase(1);
                }

                if (DCAchievementManager.Instance.GetAchieveEntityByName("first_win").isComplete == false)
				{
					DCAchievementManager.Instance.GetAchieveEntityByName("first_win").Increase(1);
				}

				// The season's last round won on set points.
				if(gameData.currentRoundNum >= (int)gameData.currentDualSeason.GetOriginal().roundSize -1 && DCAchievementManager.Instance.GetAchieveEntityByName("beating_rivalry").isComplete == false)
				{
					DCAchievementManager.Instance.GetAchieveEntityByName("beating_rivalry").Increase(1);
				}

				return GameResult.Win;
			}
			
		}


		// If neither side has 4 points yet, play continues until 4 sets are counted. After that,
		// the player wins when GetDist(2) for the player is no greater than the rival's.
		if(gameData.playerData.setScore < 4 && gameData.rivalData.setScore >= 4){
			//Failed game
			return 2;
		}else{
			if(gameData.currentSetCount < 4){
				//Keep Playing
				return 0;
			}else{
				if(gameData.playerData.GetDist(2) <= gameData.rivalData.GetDist(2)){
					//Victory
					return GameResult.Win;
				}else{
					//Defeat
					return 2;

				}
				
			}
		}


	}

	int JudgeShotHunting(){
		// Same flow as single mode, using the hunting season's shotCount and the animal score.
		// There are no season achievements here.
		if(gameData.currentShotCount >= gameData.currentHuntingSeason.GetOriginal().shotCount ){
			if(gameData.playerAnimalData.GetTotalScore(10) >= gameData.GetTargetScore() ){
				//Success
                {
                    //강궁 탈성 체크 
                    int orbitAnalysisDist = Mathf.CeilToInt(gameData.currentTarget.position.z - gameData.GetFinalOptionAmt(ItemOptionType.Range));
                    if (orbitAnalysisDist >= 10 && DCAchievementManager.Instance.GetAchieveEntityByName("orbit_analysis").isComplete == false)
                    {
                        DCAchievementManager.Instance.GetAchieveEntityByName("orbit_analysis").Increase(1);
                    }

                    //명궁 달성 체크
                    if (orbitAnalysisDist >= 20 && DCAchievementManager.Instance.GetAchieveEntityByName("hawk_eye").isComplete == false)
                    {
                        DCAchievementManager.Instance.GetAchieveEntityByName("hawk_eye").Increase(1);
                    }

                    //신궁 달성 체크
                    if (orbitAnalysisDist >= 30 && DCAchievementManager.Instance.GetAchieveEntityByName("archer_miracle").isComplete == false)
                    {
                        DCAchievementManager.Instance.GetAchieveEntityByName("archer_miracle").Increase(1);
                    }
                }
                
				return HuntingResult.Achive;
			}else{
				//Clear, but failed in score
				return 3;
			}
			
		}else{
			if(gameData.playerRemainArrow <= 0 ){
				//Failed game
				return 1;
			}else{
				//Keep Playing
				return 0;
			}
		}
	}

	/// <summary>
	/// maxTurn is friendVsType + 2, and the last turn index is maxTurn - 1. For example,
	/// friendVsType 0 gives turns 0 and 1. On the last turn the method returns 2 once 4 or more
	/// shots are counted, otherwise 1.
	/// </summary>
	public int JudgeShotFriend(){
		int maxTurn = Instance.gameData.friendVsType + 2;

		if(gameData.currentShotCount >= 4 && gameData.currentFriendTurn >= maxTurn - 1){
			return 2;
			}else if(gameData.currentFriendTurn >= maxTurn - 1){
			return 1;
		}

		return 0;
	
	}

    /// <summary>
    /// Returns 1 once the current set has 3 shots, otherwise 0.
    /// </summary>
    public int JudgeDualSet(){
    
        if (gameData.currentShotCount >= 3)
        {
		    return 1;
	    }

	    return 0;
    
    }

	public int JudgeShotEliteTarget(){
		GameData tempData = Instance.gameData;

		// The hit distance is scored on a scale set by the argument 12. Any score of 9 or above
		// returns 0, and anything lower returns 1.
		int score = ScoreData.GetScoreByDist (tempData.currenHitDistance, 12);

		//9 is bulleye
		if (score >= 9) {
			return 0;
		} else {
			return 1;
		}
	}
    void OnEnable()
    {
        // A first estimate of the offset from the local clock alone, used until a network reply
        // replaces it.
        timeDiffToPDT = DateTime.Now - TimeZoneInfo.ConvertTimeToUtc( DateTime.Now.AddHours(-7));

        gameData.rankLoadFlag = 0;
        // When the internal path equals the persistent data path, only the normal save is read.
        // Otherwise the inner copy is read too and merged: coins are added together, and if the
        // inner copy has the higher total season score it replaces the record while the combined
        // coin count is kept.
        if (DCFileManager.internalPath.Equals( Application.persistentDataPath) )
        {
            //삭제된 게 아님. 그냥 초기화.
            userData = DCFileManager.readFileBody("userData") as UserData;
        }
        else
        {
            //internal 데이터가 null 이 아님. 내부 데이터 읽어서 값 가져옴.
            userData = DCFileManager.readFileBody("userData") as UserData;
            UserData innerData = DCFileManager.readInnerFileBody("userData") as UserData;

            userData.CoinNum += innerData.CoinNum;

            
            if (userData.recordData.GetTotalAllSasonScore() < innerData.recordData.GetTotalAllSasonScore())
            {
                int tempCoinNum = userData.CoinNum;
                DCFileData dfd = DCFileManager.getFileData("userData");
                dfd.FileBody = innerData;
                userData = dfd.FileBody as UserData;
                userData.CoinNum = tempCoinNum;
            }


            // Rewrites the inner file through writeInitInnerFile only when it held coins, after
            // those coins were added to the record.
            if (innerData.CoinNum > 0)
            {
                DCFileManager.writeInitInnerFile("userData");
            }
        }

        // Saves at version 4 or below are upgraded through VersionMatch. A newer save leaves
        // userData as loaded and shows a dialog instead.
        if (userData.version <= 4)
        {
            userData.VersionMatch();
        }
        else
        {
            var dialog = AndroidDialog.Create("Version Error", "Save file version mismatch.\n Please upgrade this game");
            dialog.ActionComplete += OnDialogClose;
        }
    }

    /// <summary>
    /// Choosing NO quits the application, and YES only logs. Other results do nothing.
    /// </summary>
    void OnDialogClose(AndroidDialogResult result)
    {

        switch (result)
        {
            case AndroidDialogResult.YES:
                Debug.Log("+++ DataClass  OnDialogClose");
                break;
            case AndroidDialogResult.NO:
                UnityEngine.Application.Quit();
                break;
        }
       
    }


	public void NextSingleRound(){
		gameData.NextSingleRound();
	}

	public void NextDualRound(){
		gameData.NextDualRound();
	}
    
	public void NextHuntingRound(){
		gameData.NextHuntingRound();
	}

	/// <summary>
	/// The list is rebuilt from scratch in a fixed order, so index 0 holds BullsShot and index 5
	/// holds AimTimeExtend.
	/// </summary>
	public void UpdateFinalOption(){
		

		gameData.finalOption = new List<ItemOptionData>();
		
		//0 : More Score
		//1 : Larger Arrow
		//2 : More Range
		//3 : Mitigate Shake
		//4 : Wind Resist
		//5 : Extend Sight

		
		gameData.finalOption.Add( userData.GetFinalItemOptionAmount(ItemOptionType.BullsShot) );
		gameData.finalOption.Add( userData.GetFinalItemOptionAmount(ItemOptionType.ExtendArrow) );
		gameData.finalOption.Add( userData.GetFinalItemOptionAmount(ItemOptionType.Range) );
		gameData.finalOption.Add( userData.GetFinalItemOptionAmount(ItemOptionType.ShakeDecrease) );
		gameData.finalOption.Add( userData.GetFinalItemOptionAmount(ItemOptionType.WindDecrease) );
		gameData.finalOption.Add( userData.GetFinalItemOptionAmount(ItemOptionType.AimTimeExtend) );

	}

	//라운드가 끝났을 때 작동.
	public void ConsumeArrowEndRound(){
	
		// aw02 to aw06 last one round. When one of them is equipped it is unequipped in favour of
		// aw01 and removed from purchasedItem. A missing arrow or aw01 itself changes nothing.
		ItemOriginalData tempData = userData.GetEquippedItem (ItemType.arrow);
		
		if (tempData == null || tempData.id == "aw01") {
			return;
		} else {
			//다시 기본 화살로.
			switch (tempData.id){
			case "aw02" :
			case "aw03" :
			case "aw04" :
			case "aw05" :		
			case "aw06" :
				userData.EquipItem("aw01");
				userData.purchasedItem.Remove(tempData.id);


                break;
			}
		}
	}

	//대략 화살 한 발 쏠때마다. 
	public void ConsumeArrowEachShot(){
		// Only aw07 is consumed here. After the switch back to aw01, options are rebuilt and
		// OnItemEquipChange fires so listeners see the new equipment.
		ItemOriginalData tempData = userData.GetEquippedItem (ItemType.arrow);
		
		if (tempData == null || tempData.id == "aw01") {
			return;
		} else {
			//다시 기본 화살로.
			switch (tempData.id){
			case "aw07" :
				userData.EquipItem("aw01");
				userData.purchasedItem.Remove(tempData.id);
				Instance.UpdateFinalOption();
				Instance.gameData.OnItemEquipChange.doAction();
				
				break;
			}
		}
	}

	//보너스 라운드가 끝나서 난이도가 라운드가 한 단계 높아질 때. 난이도 조정.
	public bool TryRoundLevelUp(){

        // Shows a full-screen ad before handing the level-up decision to gameData.
        Adunion4Unity.Instance.ShowFullScreenAd("24");

		return gameData.TryRoundLevelUp();
	}

	//듀얼 게임에서 어느 플레이어가 세트를 가지고 갔는지 체크함.
	public void EndDualSet()
	{
		// A set winner code of 0 (tie) gives each side 1 point, and codes 1 and 2 give 2 points to
		// the player or the rival. Any other code adds nothing.
		switch(gameData.GetDualSetWinner()){
		case 0 : 
			gameData.playerData.setScore += 1;
			gameData.rivalData.setScore += 1;
			break;
		case 1 : 
			gameData.playerData.setScore += 2;
			break;
		case 2 : 
			gameData.rivalData.setScore += 2;
			break;
		}


		// Every ScoreboardDualUI in the scene is refreshed, so the new set points show before the
		// per-set totals are reset.
		ScoreboardDualUI[] temp = GameObject.FindObjectsOfType<ScoreboardDualUI> ();
		for (int i = 0; i < temp.Length; i++) {
			temp[i].UpdateSetScore();
		}

		//세트마다 초기화.
		gameData.playerData.UpdateAllSetTotalScore (12);
		gameData.rivalData.UpdateAllSetTotalScore(12);
	}

	//라운드 끝내는데 쓰이는 함수.
	//싱글, 헌팅 : 라운드 정보 내에 cleared 값 갱신.
	//듀얼 : 이긴 횟수 갱신.
	//코인 정보 반영
	public void EndRound(bool isCleared)
	{
        // Counts every ended round, cleared or not.
        gameData.rankLoadFlag++;
        switch (isCleared)
        {
            case true :                
                switch (gameData.gameMode)
                {
                    case DCGameMode.single :
                            // Bonus rounds award pile achievements at 20 and 30 broken piles.
                            // Reaching 30 also meets the 20 threshold, so both can be counted in
                            // the same round.
                            if (IsBonusRound())
                            {

                                if (gameData.totalBreakPilesNum >= 20 && DCAchievementManager.Instance.GetAchieveEntityByName("piles_of_cans").isComplete == false)
                                {
                                    DCAchievementManager.Instance.GetAchieveEntityByName("piles_of_cans").Increase(1);
                                }

                                if (gameData.totalBreakPilesNum >= 30 && DCAchievementManager.Instance.GetAchieveEntityByName("piles_of_cans2").isComplete == false)
                                {
                                    DCAchievementManager.Instance.GetAchieveEntityByName("piles_of_cans2").Increase(1);
                                }
                            }

		                    gameData.currentSingleRound.clearCount ++;
		                    break;
                    case DCGameMode.dual : 
		                    gameData.currentDualRound.winNumber ++;
		                    break;
                    case DCGameMode.hunting :
                            if (IsBonusRound())
                            {
                                if (gameData.totalBreakPilesNum >= 20 && DCAchievementManager.Instance.GetAchieveEntityByName("piles_of_cans").isComplete == false)
                                {
                                    DCAchievementManager.Instance.GetAchieveEntityByName("piles_of_cans").Increase(1);
                                }

                                if (gameData.totalBreakPilesNum >= 30 && DCAchievementManager.Instance.GetAchieveEntityByName("piles_of_cans2").isComplete == false)
                                {
                                    DCAchievementManager.Instance.GetAchieveEntityByName("piles_of_cans2").Increase(1);
                                }
                            }
		                    // The round's bullseye count is kept until HuntingMissionReset sets it
		                    // back to zero.
		                    gameData.currentHuntingRound.lastBullseyeCount = gameData.playerAnimalData.bullsEyeCount;
		                    gameData.currentHuntingRound.clearCount ++;
		                    break;
	                //Elite Target 에서는 사용되는 계산 방식과 선택지가 다르다.
                    case DCGameMode.elite :
 		                    break;


                }
                break;
            case false :
                break;
            
        }

        // Runs for every outcome, including failures. The best score is updated, coins earned in
        // this game are added, and the record is saved.
        gameData.SetRoundBestScore();
        userData.CoinNum += gameData.getCoinInGame;
		 
		Instance.SaveUserData();
		

    }

	//활성화 된 게임 모드가 보너스 라운드에 도달했나.
	public bool IsBonusRound(){
		
		switch(gameData.gameMode){
		case DCGameMode.single : 
		case DCGameMode.hunting : 
			// Every fifth round, counting from 1, is a bonus round. For example, round indices 4
			// and 9 qualify, while index 5 does not. Other modes are never bonus rounds.
			if( (gameData.currentRoundNum + 1) % 5 == 0 ){
				return true;
			}
			break;
		
		}
		return false;	
	}

    public bool IsMoveTargetRound()
    {
        switch (gameData.gameMode)
        {
            case DCGameMode.single:
                // Indexes roundStat with currentRoundNum, so the round number must be inside the
                // season's round range.
                return gameData.currentSingleSeason.GetOriginal().roundStat[gameData.currentRoundNum].isMovingTarget;
            case DCGameMode.dual:
                return gameData.currentDualSeason.GetOriginal().roundStat[gameData.currentRoundNum].isMovingTarget;
            case DCGameMode.hunting:
                return gameData.currentHuntingSeason.GetOriginal().roundStat[gameData.currentRoundNum].isMovingTarget;
            case DCGameMode.friend:
                return Instance.userData.friendGameData.movementFlag;
            case DCGameMode.elite:
                // Elite mode moves the target when the shot count is 4, 9, 14 and so on. Zero
                // shots never moves it.
                return gameData.currentShotCount > 0 && (gameData.currentShotCount + 1) % 5 == 0;
            default:
                return false;
        }
       
    }

    public TargetMoveStat GetTargetMoveStat()
    {
        switch (gameData.gameMode)
        {
            case DCGameMode.single:
                return gameData.currentSingleSeason.GetOriginal().targetMoveStat;
            case DCGameMode.dual:
                return gameData.currentDualSeason.GetOriginal().targetMoveStat;
            case DCGameMode.hunting:
                return gameData.currentHuntingSeason.GetOriginal().targetMoveStat;
            case DCGameMode.friend:
                return Instance.appData.friendTargetMoveStat;
            case DCGameMode.elite:
                return Instance.appData.eliteTargetMoveStat;
        }

        // Reached only for modes outside the five handled, and callers then receive null.
        return null;
    }

	public void DuelSetCountIncrease(){
		gameData.currentSetCount ++;
	}

	public void StartScoreBonusTime()
	{
		gameData.playerData.isBonusStarted = 	true;
	}

	/// <summary>
	/// True only while no ad has been viewed and the enlarger bonus is not active.
	/// </summary>
	public bool IsEnlargerAdPopTime(){
		if (gameData.AdViewFlag == false && IsEnlargerBonusTime() == false)
		{
			return true;
		}else{
			return false;
		}
	}

	public void SetAdViewFlag(bool flag){
		gameData.AdViewFlag = flag;
	}

	//게임 시작 시 애널리틱 전송.
	public void SendSingleAnalytic(){
		// Season numbers are sent counted from 1.
		GPAnalyticsManager.Instance.SendEvent("play", "singleGame", "season " + (Instance.gameData.currentSingleSeason.seasonNumber + 1) );
	}

	public void SendDuelAnalytic(){
		GPAnalyticsManager.Instance.SendEvent("play", "duelGame", "season " + (Instance.gameData.currentDualSeason.seasonNumber + 1) );
	}

	public void SendHuntingAnalystic(){
		GPAnalyticsManager.Instance.SendEvent("play", "huntingGame", "season " + (Instance.gameData.currentHuntingSeason.seasonNumber + 1) );
	}

	public void SendFriendAnalystic(){
		// The label number is friendVsType + 2, the same value JudgeShotFriend uses as maxTurn.
		GPAnalyticsManager.Instance.SendEvent("play", "friendVsGame", "vs " + (Instance.gameData.friendVsType + 2) );
	}

	public void SendEliteTargetAnalystic(){
		GPAnalyticsManager.Instance.SendEvent("play", "eliteTargetGame", string.Empty );
	}

    //새로운 라운드 시작시 Hunting 미션 초기화.
	public void HuntingMissionReset(){
		Instance.gameData.currentHuntingRound.lastBullseyeCount = 0;
	}
}
