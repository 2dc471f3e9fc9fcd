/*
 * Routes leaderboard and achievement calls to Game Center by wrapping each request in a command
 * object and adding it to a CommandQueue, while mirroring achievement progress into a child
 * LocalAchievementManager. Initialize must run once before any other public method, because it
 * builds the queue, the leaderboard cache and the local manager that those methods use.
 * Authentication is the first command queued, and its result is broadcast through EventManager.
 * Score-load results come back through the private handlers, which only log.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.SocialPlatforms;
using UnityEngine.SocialPlatforms.GameCenter;

using Optional = System.Runtime.InteropServices.OptionalAttribute;
using DefaultParameter = System.Runtime.InteropServices.DefaultParameterValueAttribute;

/// <summary>
/// Each interface's gameObject and transform are implemented explicitly and return the component's
/// own, so one MonoBehaviour satisfies both interfaces.
/// </summary>
public class GameCenterManager : MonoBehaviour, ILeaderboardManager, IAchievementManager {
    public const string USER_AUTHENTICATED = "GAMECENTER_USER_AUTHENTICATED";
    UnityEngine.GameObject ILeaderboardManager.gameObject {
        get {
            return this.gameObject;
        }
    }
    UnityEngine.Transform ILeaderboardManager.transform {
        get {
            return this.transform;
        }
    }
    UnityEngine.GameObject IAchievementManager.gameObject {
        get {
            return this.gameObject;
        }
    }
    UnityEngine.Transform IAchievementManager.transform {
        get {
            return this.transform;
        }
    }

    /// <summary>
    /// Set only when authentication hands back a non-null user; otherwise it stays null.
    /// </summary>
    private ILocalUser _currentUser;
    /// <summary>
    /// Leaderboard objects cached by a key of id plus scope names; see _GetLeaderboard.
    /// </summary>
    private Dictionary<string, ILeaderboard> _leaderboards;
    private CommandQueue _commandQueue;
    private IAchievementManager _localAchievementManager;
    /// <summary>
    /// Guards Initialize, so a second call returns before it can create a second queue or local
    /// manager.
    /// </summary>
    private bool _initialized = false;

    public void Initialize () {
        if (_initialized)
        {
            return;
        }
        DontDestroyOnLoad(this);
        _leaderboards = new Dictionary<string, ILeaderboard> ();
        _commandQueue = new CommandQueue (true, null, _HandleError);
        _commandQueue.Start();
        // Queued before anything else, so authentication is the first command the queue holds.
        _commandQueue.AddCommand(new AuthenticateLocalUserCommand(_HandleAuthenticated));
        _localAchievementManager = WBTools.CreateMonoBehaviourObject<LocalAchievementManager>();
        _localAchievementManager.transform.parent = transform;
        _localAchievementManager.Initialize();
        _initialized = true;
    }

    void OnDestroy () {
        _commandQueue.Stop();
    }

    #region LeaderboardManager

    public void ReportScore (string leaderboardId, long score) {
        _commandQueue.AddCommand(new ReportScoreCommand(score, leaderboardId));
    }

    /// <summary>
    /// The Optional and DefaultParameter attributes let callers omit userScope and timeScope, which
    /// then default to FriendsOnly and AllTime.
    /// </summary>
    public void LoadScores (string leaderboardId, System.Action<ScoreData[]> callback, [Optional] [DefaultParameter(UserScope.FriendsOnly)] UserScope userScope, [Optional] [DefaultParameter(TimeScope.AllTime)] TimeScope timeScope) {
        ILeaderboard leaderboard = _GetLeaderboard(leaderboardId, userScope, timeScope);
        // The caller's callback goes to the command; the two handlers passed here only log success
        // or failure.
        _commandQueue.AddCommand(new LeaderboardLoadScoresCommand(leaderboard, callback, _HandleLeaderboardScoresLoaded, _HandleLeaderboardScoresLoadFailed));
    }

    #endregion

    #region AchievementManager

    /// <summary>
    /// Progress goes to Game Center through the queue and also to the local manager, which stores
    /// it as a fraction of 100.
    /// </summary>
    public void ReportProgress (string achievementId, double percentCompleted) {
        _commandQueue.AddCommand(new ReportProgressCommand(achievementId, percentCompleted));
        _localAchievementManager.ReportProgress(achievementId, percentCompleted);
    }

    public void LoadAchievements(System.Action<IAchievement[]> callback) {
        _commandQueue.AddCommand(new LoadAchievementsCommand(callback));
    }

    /// <summary>
    /// Achievements are registered only locally; nothing is sent to Game Center here.
    /// </summary>
    public void AddAchievement(Achievement achievement) {
        _localAchievementManager.AddAchievement(achievement);
    }

    /// <summary>
    /// Clears progress both on Game Center and in the local vars.
    /// </summary>
    public void ResetAchievements() {
        _commandQueue.AddCommand(new ResetAchievementsCommand());
        _localAchievementManager.ResetAchievements();
    }

    #endregion
    /// <summary>
    /// Builds the key by plain concatenation: id high with FriendsOnly and AllTime gives
    /// highFriendsOnlyAllTime. The leaderboard is created only on the first request for that key.
    /// </summary>
    private ILeaderboard _GetLeaderboard (string leaderboardId, UserScope userScope, TimeScope timeScope) {
        string leaderboardString = leaderboardId + userScope.ToString() + timeScope.ToString();
        if (!_leaderboards.ContainsKey (leaderboardString)) {
            _leaderboards[leaderboardString] = _InitializeLeaderboard (leaderboardId, userScope, timeScope);
        }
        return _leaderboards[leaderboardString];
    }

    private ILeaderboard _InitializeLeaderboard (string leaderboardId, UserScope userScope, TimeScope timeScope) {
        ILeaderboard leaderboard = Social.CreateLeaderboard();
        leaderboard.id = leaderboardId;
        leaderboard.userScope = userScope;
        leaderboard.timeScope = timeScope;
        return leaderboard;
    }

    private void _HandleError (object result) {
        Debug.LogWarning("There was an error in one of the GameCenter commands" + (result == null ? "." : ": " + result.ToString()));
    }

    /// <summary>
    /// The completion banner is always enabled, but USER_AUTHENTICATED is dispatched with the user
    /// only when result is non-null.
    /// </summary>
    private void _HandleAuthenticated (object result) {
        Debug.Log("GameCenter Authenticated");
        GameCenterPlatform.ShowDefaultAchievementCompletionBanner(true);
        if (result != null) {
            _currentUser = (ILocalUser)result;
            Singleton<EventManager>.Instance.DispatchEvent(new BaseEvent(USER_AUTHENTICATED, _currentUser));
        }
    }

    /// <summary>
    /// Expects result to be the loaded ILeaderboard and logs each of its scores.
    /// </summary>
    private void _HandleLeaderboardScoresLoaded (object result) {
        ILeaderboard loadedLeaderboard = (ILeaderboard)result;
        Debug.Log("Scores loaded for leaderboard with id [" + loadedLeaderboard.id + "]");
        Debug.Log("Received " + loadedLeaderboard.scores.Length + " scores:");
        foreach (IScore score in loadedLeaderboard.scores) {
            Debug.Log (score);
        }
    }

    private void _HandleLeaderboardScoresLoadFailed (object result) {
        ILeaderboard loadedLeaderboard = (ILeaderboard)result;
        Debug.LogWarning ("Scores load failed for leaderboard with id [" + loadedLeaderboard.id + "]");
    }
}
