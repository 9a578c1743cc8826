// Stands in for the Android Native plug-in's Google Play Games part: SA_Singleton, the connection
// (signed in as soon as the game asks to connect), achievements
// (unlock, increment, reveal, with ActionAchievementUpdated), leaderboards that keep submitted
// scores and rank the player from them, and the player. Answers come at once, on the caller's
// frame. Service data lives on the singletons, so clearing the scene starts a fresh service.
using System;
using System.Collections.Generic;
using UnityEngine;

public class SA_Singleton<T> : MonoBehaviour where T : MonoBehaviour
{
    static T _instance;
    public static T instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new GameObject(typeof(T).Name).AddComponent<T>();
                DontDestroyOnLoad(_instance.gameObject);
            }
            return _instance;
        }
    }
}

public enum GPConnectionState { STATE_DISCONNECTED, STATE_CONNECTED }

public class GooglePlayResult
{
    public bool isSuccess;
    public GooglePlayResult(bool isSuccess) { this.isSuccess = isSuccess; }
}

public class GP_AchievementResult : GooglePlayResult
{
    public string achievementId;
    public GP_AchievementResult(string achievementId, bool isSuccess) : base(isSuccess) { this.achievementId = achievementId; }
}

public class GooglePlayConnection : SA_Singleton<GooglePlayConnection>
{
    public static Action<GooglePlayResult> ActionConnectionResultReceived = delegate { };
    GPConnectionState current;

    static GooglePlayConnection() { Engine.OnReset += () => { ActionConnectionResultReceived = delegate { }; }; }

    public static GPConnectionState state { get { return instance.current; } }

    public void Connect()
    {
        current = GPConnectionState.STATE_CONNECTED;
        GooglePlayManager.instance.player = new GooglePlayerTemplate("Player");
        ActionConnectionResultReceived(new GooglePlayResult(true));
    }

    internal static bool Connected { get { return state == GPConnectionState.STATE_CONNECTED; } }
}

public class GooglePlayerTemplate
{
    public string name;
    public GooglePlayerTemplate(string name) { this.name = name; }
}

public enum GPAchievementState { STATE_UNLOCKED, STATE_REVEALED, STATE_HIDDEN }

public class GPAchievement
{
    public string id;
    public GPAchievementState state;
    public int currentSteps, totalSteps;
    public GPAchievement(string id, int totalSteps, GPAchievementState state)
    {
        this.id = id;
        this.totalSteps = totalSteps;
        this.state = state;
    }
}

public class GooglePlayManager : SA_Singleton<GooglePlayManager>
{
    public static Action<GP_AchievementResult> ActionAchievementUpdated = delegate { };
    public static Action<GooglePlayResult> ActionAchievementsLoaded = delegate { };
    public static Action<GooglePlayResult> ActionLeaderboardsLoaded = delegate { };

    static GooglePlayManager()
    {
        Engine.OnReset += () =>
        {
            ActionAchievementUpdated = delegate { };
            ActionAchievementsLoaded = ActionLeaderboardsLoaded = delegate { };
        };
    }

    public GooglePlayerTemplate player;
    /// <summary>The service's achievements. The host may add them as the Play console defines
    /// them; an id the service has not seen is added revealed, with one step.</summary>
    public readonly List<GPAchievement> achievements = new List<GPAchievement>();
    /// <summary>Leaderboard id -> player name -> best score.</summary>
    public readonly Dictionary<string, Dictionary<string, long>> leaderboards = new Dictionary<string, Dictionary<string, long>>();

    public GPAchievement GetAchievement(string achievementId)
    {
        GPAchievement a = achievements.Find(x => x.id == achievementId);
        if (a == null)
        {
            a = new GPAchievement(achievementId, 1, GPAchievementState.STATE_REVEALED);
            achievements.Add(a);
        }
        return a;
    }

    public void UnlockAchievementById(string achievementId)
    {
        UpdateAchievement(achievementId, a => { a.currentSteps = a.totalSteps; a.state = GPAchievementState.STATE_UNLOCKED; });
    }

    public void IncrementAchievementById(string achievementId, int numsteps)
    {
        UpdateAchievement(achievementId, a =>
        {
            a.currentSteps = Math.Min(a.totalSteps, a.currentSteps + numsteps);
            if (a.currentSteps >= a.totalSteps)
                a.state = GPAchievementState.STATE_UNLOCKED;
        });
    }

    public void RevealAchievementById(string achievementId)
    {
        UpdateAchievement(achievementId, a => { if (a.state == GPAchievementState.STATE_HIDDEN) a.state = GPAchievementState.STATE_REVEALED; });
    }

    void UpdateAchievement(string achievementId, Action<GPAchievement> change)
    {
        if (GooglePlayConnection.Connected)
            change(GetAchievement(achievementId));
        ActionAchievementUpdated(new GP_AchievementResult(achievementId, GooglePlayConnection.Connected));
    }

    public void LoadAchievements() { ActionAchievementsLoaded(new GooglePlayResult(GooglePlayConnection.Connected)); }

    public void LoadLeaderBoards() { ActionLeaderboardsLoaded(new GooglePlayResult(GooglePlayConnection.Connected)); }

    /// <summary>Keeps the best score per player; playerId null is the signed-in player (the host
    /// passes other names to fill the board). Ignored while not connected.</summary>
    public void SubmitScoreById(string leaderboardId, long score, string playerId = null)
    {
        if (playerId == null && !GooglePlayConnection.Connected)
            return;
        playerId = playerId ?? player.name;
        Dictionary<string, long> board;
        if (!leaderboards.TryGetValue(leaderboardId, out board))
            leaderboards[leaderboardId] = board = new Dictionary<string, long>();
        long old;
        if (!board.TryGetValue(playerId, out old) || score > old)
            board[playerId] = score;
    }

    /// <summary>The signed-in player's rank on the board (1 = best), or -1 when not connected or
    /// the player has no score there.</summary>
    public int GetPlayerRank(string leaderboardId)
    {
        Dictionary<string, long> board;
        long mine;
        if (!GooglePlayConnection.Connected || !leaderboards.TryGetValue(leaderboardId, out board) || !board.TryGetValue(player.name, out mine))
            return -1;
        int rank = 1;
        foreach (long s in board.Values)
            if (s > mine)
                rank++;
        return rank;
    }

    public void ShowAchievementsUI() { AN_Log.Add("achievements UI"); }
    public void ShowLeaderBoardsUI() { AN_Log.Add("leaderboards UI"); }
    public void ShowLeaderBoardById(string leaderboardId) { AN_Log.Add("leaderboard UI " + leaderboardId); }
}
