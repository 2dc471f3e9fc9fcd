/*
 * Wraps Social.LoadAchievements as a queued command that hands the loaded achievements to the
 * caller's callback.
 */
using UnityEngine;
using UnityEngine.SocialPlatforms;

public class LoadAchievementsCommand : AbstractCommand {

    private System.Action<IAchievement[]> _callback;

    public LoadAchievementsCommand (System.Action<IAchievement[]> callbackIn, CommandCallback resultCallbackIn = null, CommandCallback errorCallbackIn = null) : base (resultCallbackIn, errorCallbackIn) {
        _callback = callbackIn;
    }

    public override void Execute () {
        Social.LoadAchievements(_HandleResult);
    }

    /// <summary>
    /// Runs the caller's callback first and then marks the command successful; this command never
    /// reports failure.
    /// </summary>
    private void _HandleResult (IAchievement[] achievements) {
        _callback(achievements);
        _CommandDone(SUCCESS);
    }
}
