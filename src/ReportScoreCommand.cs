/*
 * Posts one score to one leaderboard through Social.ReportScore as a queued command, and finishes
 * it as SUCCESS or FAILED depending on the platform's reply.
 */
using UnityEngine;

public class ReportScoreCommand : AbstractCommand {

    private long _score;
    private string _leaderboardId;

    public ReportScoreCommand (long scoreIn, string leaderboardIdIn, CommandCallback resultCallbackIn = null, CommandCallback errorCallbackIn = null) : base (resultCallbackIn, errorCallbackIn) {
        _score = scoreIn;
        _leaderboardId = leaderboardIdIn;
    }

    public override void Execute () {
        Social.ReportScore(_score, _leaderboardId, _HandleResult);
    }

    /// <summary>
    /// The bool reply maps directly to the command's outcome.
    /// </summary>
    private void _HandleResult (bool success) {
        if (success) {
            _CommandDone(SUCCESS);
        } else {
            _CommandDone(FAILED);
        }
    }
}
