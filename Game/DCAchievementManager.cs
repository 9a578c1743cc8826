/*
 * Keeps the scene's list of achievements, restores their saved progress at start, and turns newly
 * completed entries into Google Play Games increments or unlocks. Entries are looked up by
 * achieveName or by either of identifierGC and identifierGPG. Completion changes are written back
 * through DCFileManager under the "achievement" key. The first instance becomes Instance, and any
 * later one destroys its own game object.
 */
using UnityEngine;
using System.Collections.Generic;

public class DCAchievementManager : MonoBehaviour {

    bool isReaded = false;

    public List<DCAchievementEntity> achieveEntity;
    public static DCAchievementManager Instance;

    void Start()
    {
        if (Instance != null)
        {
            Destroy(gameObject);
            return;
        }

        Instance = this;
        GetAchiveListData();
    }

	public void OnSocialIsLoginOK(bool isLogin)
    {
        if (isLogin)
        {
            SocialManager.Instance.LoadLeaderboard();
        }
    }

    /// <summary>
    /// Only isComplete, isHidden and currentStep come from the save. goalStep, the ids and the
    /// flags stay as set on the list, and saved names with no matching entry are dropped.
    /// </summary>
    public List<DCAchievementEntity> GetAchiveListData()
    {
        List<DCAchievementEntity> savedList = DCFileManager.readFileBody("achievement") as List<DCAchievementEntity>;

        if (savedList != null)
        {
            foreach (DCAchievementEntity saved in savedList)
            {
                DCAchievementEntity entity = GetAchieveEntityByName(saved.achieveName);
                if (entity != null)
                {
                    //이전의 업적 데이터를 불러온다.
                    entity.isComplete = saved.isComplete;
                    entity.isHidden = saved.isHidden;
                    entity.currentStep = saved.currentStep;
                }
            }

            // Points the cached "achievement" entry at the live list, so that SaveAchiveListData
            // writes the current in-memory state.
            DCFileManager.getFileData("achievement").FileBody = achieveEntity;
            return achieveEntity;
        }

        //데이터가 없으면 새로 생성한다.
        DCFileManager.InsertFileDataToCache("achievement", new DCFileData("achieve", achieveEntity));
        return achieveEntity;
    }

    //업적 리스트를 저장한다.
    public void SaveAchiveListData()
    {
        DCFileManager.writeCacheFile("achievement");
    }

    /// <summary>
    /// Matches on either identifierGC or identifierGPG, so one id can mark several entries before
    /// the single save.
    /// </summary>
    void UnlockAchievement(string id)
    {
        foreach (DCAchievementEntity achieve in achieveEntity)
        {
            if (achieve.identifierGC == id || achieve.identifierGPG == id)
                achieve.isComplete = true;
        }

        SaveAchiveListData();
    }

    void RevealAchievement(string id)
    {
        foreach (DCAchievementEntity achieve in achieveEntity)
        {
            if (achieve.identifierGC == id || achieve.identifierGPG == id)
                achieve.isHidden = false;
        }

        SaveAchiveListData();
    }

    /// <summary>
    /// 해당 업적의 step를 초기화한다
    /// </summary>
    /// <param name="id">업적의 step를 초기화할 업적의 id</param>
    public void ResetAchieveStep(string id)
    {
        foreach (DCAchievementEntity achieve in achieveEntity)
        {
            if (achieve.identifierGC == id || achieve.identifierGPG == id)
                achieve.ResetStep();
        }
    }

    /// <summary>
    /// 모든 업적의 step를 초기화한다
    /// </summary>
    public void InitAchieveStep()
    {
        foreach (DCAchievementEntity achieve in achieveEntity)
        {
            achieve.ResetStep();
        }
    }

    public DCAchievementEntity GetAchieveEntityByName(string name)
    {
        foreach (DCAchievementEntity achieve in achieveEntity)
        {
            if (achieve.achieveName == name)
            {
                return achieve;
            }
        }
        return null;
    }

    public DCAchievementEntity GetAchieveEntity(string id)
    {
        foreach (DCAchievementEntity achieve in achieveEntity)
        {
            if (achieve.identifierGC == id || achieve.identifierGPG == id)
            {
                return achieve;
            }
        }
        return null;
    }

    public void FireAchievement(bool ignoreImmediatlyFlag = false)
    {
        foreach (DCAchievementEntity achieve in achieveEntity)
        {
            FireAchievement(achieve.achieveName, ignoreImmediatlyFlag);
        }
    }

    /// <summary>
    /// Does nothing in the editor or for an unknown name. An entry that is newly complete but lacks
    /// fireImmediatly waits until a call passes ignoreImmediatlyFlag, such as
    /// FireAchievement(true), which walks every entry.
    /// </summary>
    public void FireAchievement(string name, bool ignoreImmediatlyFlag = false)
    {
        if (Application.isEditor)
            return;

        DCAchievementEntity entity = GetAchieveEntityByName(name);
        if (entity == null)
            return;

        if (entity.IsNewlyComplete())
        {
            if (ignoreImmediatlyFlag || entity.fireImmediatly)
            {
                //스탭 타입이라면 증가함수를 실행하고 그렇지 않다면 해금시스템을 실행한다
                if (entity.isStepType)
                {
                    // Step entries restart their local count and send one increment. The service's
                    // step totals come back later through SocialManager's achievement-updated
                    // handler, which overwrites currentStep and goalStep.
                    entity.ResetStep();
                    GooglePlayManager.instance.IncrementAchievementById(entity.identifierGPG, 1);
                }
                else
                {
                    // Other entries unlock on the service and are marked complete, so
                    // IsNewlyComplete stops returning true. They are saved at once.
                    GooglePlayManager.instance.UnlockAchievementById(entity.identifierGPG);
                    entity.isComplete = true;
                    SaveAchiveListData();
                }
            }
        }
    }
}
