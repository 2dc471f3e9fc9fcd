/*
 * Wraps ILeaderboard.LoadScores in a command. Execute starts the load. On success each IScore is
 * copied into a ScoreData, the array goes to the callback, and the command finishes as SUCCESS. On
 * failure only FAILED is reported, and the callback is never called.
 */
using UnityEngine;
using UnityEngine.SocialPlatforms;

/// <summary>
/// Loads a leaderboard's scores and hands them on as ScoreData; both callbacks get the leaderboard.
/// </summary>
public class LeaderboardLoadScoresCommand : AbstractCommand {

    private ILeaderboard _leaderboard;
    private System.Action<ScoreData[]> _callback;

    public LeaderboardLoadScoresCommand (ILeaderboard leaderboardIn, System.Action<ScoreData[]> callbackIn, CommandCallback resultCallbackIn = null, CommandCallback errorCallbackIn = null) : base (resultCallbackIn, errorCallbackIn) {
        _leaderboard = leaderboardIn;
        _callback = callbackIn;
    }

    public override void Execute () {
        _leaderboard.LoadScores(_HandleResult);
    }

    private void _HandleResult (bool success) {
        if (success) {
            IScore[] scores = _leaderboard.scores;
            ScoreData[] scoreData = new ScoreData[scores.Length];
            for (int i = 0; i < scores.Length; i++) {
                scoreData[i] = new ScoreData();
                // value is a long, so a score above int.MaxValue wraps when cast to int.
                scoreData[i].score = (int)scores[i].value;
                scoreData[i].formattedScore = scores[i].formattedValue;
                scoreData[i].userName = scores[i].userID;
            }
            // The data callback runs before _CommandDone, so the scores are delivered before any
            // result callback fires.
            _callback(scoreData);
            _CommandDone(SUCCESS, _leaderboard);
        } else {
            _CommandDone(FAILED, _leaderboard);
        }
    }
}
