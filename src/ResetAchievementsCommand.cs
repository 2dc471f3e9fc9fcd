/*
 * Clears every Game Center achievement for the player as a queued command, logging the outcome and
 * finishing as SUCCESS or FAILED.
 */
using UnityEngine;
using UnityEngine.SocialPlatforms.GameCenter;

public class ResetAchievementsCommand : AbstractCommand {

    public ResetAchievementsCommand (CommandCallback resultCallbackIn = null, CommandCallback errorCallbackIn = null) : base (resultCallbackIn, errorCallbackIn) {

    }

    public override void Execute () {
        // Uses the Game Center platform call rather than Social, so this command only works with
        // Game Center.
        GameCenterPlatform.ResetAllAchievements(_HandleResult);
    }

    private void _HandleResult (bool success) {
        Debug.Log(success ? "GameCenter Achievements Reset done." : "GameCenter Achievements Reset failed.");
        if (success) {
            _CommandDone(SUCCESS);
        } else {
            _CommandDone(FAILED);
        }
    }
}
