/*
 * Tracks achievement progress locally as float vars in VarManager, named ACHIEVEMENT_ plus the id
 * plus _PROGRESS and holding a fraction from 0 to 1, and registers them with SaveDataManager so
 * they are saved. Achievements must be added before save data finishes loading. When loading
 * finishes, each var's value is copied onto its Achievement, and a value of 1 or more marks it
 * completed. GameCenterManager uses this class as a local mirror.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.SocialPlatforms;
using UnityEngine.SocialPlatforms.GameCenter;

public class LocalAchievementManager : MonoBehaviour, IAchievementManager {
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

    private List<Achievement> _achievements;
    private bool _initialized = false;

    public void Initialize () {
        if (_initialized)
        {
            return;
        }
        DontDestroyOnLoad(this);
        _achievements = new List<Achievement>();

        //If loading has already been completed, note during subsequent runs where we already loaded save data.
        if (Singleton<SaveDataManager>.Instance.hasLoaded) {
            _HandleSaveDataLoadCompleted();
        }
        // Subscribing after the direct call covers later loads as well as one that has already
        // finished.
        Singleton<SaveDataManager>.Instance.LoadCompleted += _HandleSaveDataLoadCompleted;
        _initialized = true;
    }

    void OnDestroy () {
        if (Singleton<SaveDataManager>.exists) {
            Singleton<SaveDataManager>.Instance.LoadCompleted -= _HandleSaveDataLoadCompleted;
        }
    }

    public void ReportProgress (string achievementId, double percentCompleted) {
        string varName = "ACHIEVEMENT_" + achievementId + "_PROGRESS";
        // Stores the percent as a fraction, so 75 becomes 0.75.
        Singleton<VarManager>.Instance.SetVar(varName, (float)percentCompleted / 100f);
    }

    public void LoadAchievements (System.Action<IAchievement[]> callback) {
        //Currently not supported for local achievement tracking.
        callback(new IAchievement[0]);
    }

    //*** Must be registered before SaveDataManager LoadCompleted event is dispatched ***
    public void AddAchievement (Achievement achievement) {
        // Adding the same achievement again does nothing, so its vars are registered only once.
        if (!_achievements.Contains(achievement)) {
            _achievements.Add(achievement);
            string varName = "ACHIEVEMENT_" + achievement.id + "_PROGRESS";
            Singleton<VarManager>.Instance.RegisterVar(new VarData<float>(varName, 0));
            Singleton<SaveDataManager>.Instance.RegisterVar(varName);
            //Register objective vars for saving.
            foreach (ObjectiveTarget target in achievement.targets) {
                // Only var-based objective targets have a var to save; other target kinds are
                // skipped.
                if (target is ObjectiveVarTarget) {
                    Singleton<SaveDataManager>.Instance.RegisterVar((target as ObjectiveVarTarget).varName);
                }
            }
        }
    }

    /// <summary>
    /// Resets only the vars; the progress and isCompleted fields already on each Achievement keep
    /// their values until the next load copies them over.
    /// </summary>
    public void ResetAchievements () {
        foreach (Achievement achievement in _achievements) {
            string varName = "ACHIEVEMENT_" + achievement.id + "_PROGRESS";
            Singleton<VarManager>.Instance.ResetVar(varName);
            foreach (ObjectiveTarget target in achievement.targets) {
                if (target is ObjectiveVarTarget) {
                    Singleton<VarManager>.Instance.ResetVar((target as ObjectiveVarTarget).varName);
                }
            }
        }
    }

    private void _HandleSaveDataLoadCompleted () {
        foreach (Achievement achievement in _achievements) {
            string varName = "ACHIEVEMENT_" + achievement.id + "_PROGRESS";
            float progress = Singleton<VarManager>.Instance.GetVar<float>(varName);
            achievement.progress = progress;
            // Completion is only ever set here and never cleared.
            if (achievement.progress >= 1)
            {
                achievement.isCompleted = true;
            }
        }
    }
}
