/*
 * Acts as a singleton front for leaderboard work, forwarding ReportScore and LoadScores to
 * whatever ILeaderboardManager is assigned to leaderboardManagerImplementation. It can also turn
 * game events into score reports. RegisterReportScoreEvent links an event name to a leaderboard id
 * and a VarManager var, and when EventManager dispatches that event, the var's current value is
 * reported. Initialize runs from Start or can be called directly, and it must succeed before any
 * of these methods do anything.
 */
using UnityEngine;
using UnityEngine.SocialPlatforms;

using System;
using System.Collections.Generic;

using Optional = System.Runtime.InteropServices.OptionalAttribute;
using DefaultParameter = System.Runtime.InteropServices.DefaultParameterValueAttribute;

public class LeaderboardManager : Singleton<LeaderboardManager>, ILeaderboardManager {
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

    /// <summary>
    /// Must be assigned before Initialize; if it is null, Initialize logs an error and leaves the
    /// manager uninitialized.
    /// </summary>
    public ILeaderboardManager leaderboardManagerImplementation;

    /// <summary>
    /// Holds one entry per registration; several entries may share an event name, each pointing to
    /// its own leaderboard or var.
    /// </summary>
    private List<ReportScoreEventStruct> _reportScoreEvents;
    private bool _initialized = false;

    void Start () {
        Initialize();
    }

    public void Initialize() {
        if (_initialized)
        {
            return;
        }
        if (leaderboardManagerImplementation != null) {
            leaderboardManagerImplementation.Initialize();
        } else {
            Debug.LogError("Tried to initialize with no current LeaderboardManagerImplementation");
            return;
        }
        DontDestroyOnLoad (this);
        _reportScoreEvents = new List<ReportScoreEventStruct> ();
        _initialized = true;
    }

    void OnDestroy () {
        // EventManager may already be gone at teardown, and the list is null if Initialize never
        // succeeded.
        if (Singleton<EventManager>.exists && _reportScoreEvents != null) {
            foreach (ReportScoreEventStruct evtStruct in _reportScoreEvents) {
                Singleton<EventManager>.Instance.RemoveEventListener (evtStruct.eventName, _HandleReportScoreEvent);
            }
        }
    }

    public void RegisterReportScoreEvent (string eventName, string leaderboardId, string scoreVarName) {
        if (!_initialized)
        {
            Debug.LogError("Tried to register a report score event without initializing LeaderboardManager!");
            return;
        }

        ReportScoreEventStruct evtStruct = new ReportScoreEventStruct ();
        evtStruct.eventName = eventName;
        evtStruct.leaderBoardId = leaderboardId;
        evtStruct.scoreVarName = scoreVarName;

        // An entry equal to an existing one makes the method return at once. A new entry whose
        // event name is already present is stored but adds no second listener, since one listener
        // serves all entries with that name.
        bool eventRegistered = false;
        foreach (ReportScoreEventStruct registeredEventStruct in _reportScoreEvents) {
            if (registeredEventStruct.Equals (evtStruct)) {
                return;
            } else if (registeredEventStruct.eventName == evtStruct.eventName) {
                eventRegistered = true;
            }
        }
        _reportScoreEvents.Add (evtStruct);

        if (!eventRegistered) {
            Singleton<EventManager>.Instance.AddEventListener (evtStruct.eventName, _HandleReportScoreEvent);
        }
    }

    public void ReportScore (string leaderboardId, long score) {
        if (!_initialized)
        {
            Debug.LogError("Tried to report score without initializing LeaderboardManager!");
            return;
        }
        if (leaderboardManagerImplementation != null) {
            leaderboardManagerImplementation.ReportScore (leaderboardId, score);
        } else {
            Debug.LogWarning ("Tried to report score of [" + score + "] to leaderboard with id [" + leaderboardId + "] with no current implementation!");
        }
    }

    public void LoadScores (string leaderboardId, Action<ScoreData[]> callback, [Optional] [DefaultParameter(UserScope.FriendsOnly)] UserScope userScope, [Optional] [DefaultParameter(TimeScope.AllTime)] TimeScope timeScope) {
        if (!_initialized)
        {
            Debug.LogError("Tried to load scores without initializing LeaderboardManager!");
            return;
        }
        if (leaderboardManagerImplementation != null) {
            leaderboardManagerImplementation.LoadScores (leaderboardId, callback, userScope, timeScope);
        } else {
            Debug.LogWarning ("Tried to load scores of leaderboard with id [" + leaderboardId + "] with no current implementation!");
        }
    }

    private void _HandleReportScoreEvent (BaseEvent evt) {
        // Reports once for every entry whose name matches the event's type, so one event can
        // update several leaderboards.
        foreach (ReportScoreEventStruct struc in _reportScoreEvents) {
            if (struc.eventName == evt.type) {
                // The var's value is converted to long; a float of 2.5 becomes 2, because Convert
                // rounds to the nearest even number.
                long score = Convert.ToInt64 (Singleton<VarManager>.Instance.GetVarGeneric(struc.scoreVarName));
                ReportScore (struc.leaderBoardId, score);
            }
        }
    }
}
