/*
 * Sends achievement progress through Social.ReportProgress as a queued command and ends it as
 * SUCCESS or FAILED from the platform's result.
 */
using UnityEngine;

public class ReportProgressCommand : AbstractCommand {

    private string _achievementId;
    private double _progress;

    /// <summary>
    /// progressIn is passed on unchanged as the percent value the caller gave.
    /// </summary>
    public ReportProgressCommand (string achievementIdIn, double progressIn, CommandCallback resultCallbackIn = null, CommandCallback errorCallbackIn = null) : base (resultCallbackIn, errorCallbackIn) {
        _achievementId = achievementIdIn;
        _progress = progressIn;
    }

    public override void Execute () {
        Social.ReportProgress(_achievementId, _progress, _HandleResult);
    }

    private void _HandleResult (bool success) {
        if (success) {
            _CommandDone(SUCCESS);
        } else {
            _CommandDone(FAILED);
        }
    }
}
