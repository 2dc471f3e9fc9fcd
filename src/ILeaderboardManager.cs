/*
 * Contract for a leaderboard service: initialize it, report long scores by leaderboard id, and
 * load ScoreData arrays into a callback, by default friends-only and all-time.
 */
using UnityEngine;
using UnityEngine.SocialPlatforms;

public interface ILeaderboardManager 
{
	void Initialize();

	void ReportScore( string leaderboardId, long score );

	void LoadScores( string leaderboardId, System.Action<ScoreData[]> callback, UserScope userScope = UserScope.FriendsOnly, TimeScope timeScope = TimeScope.AllTime );

	GameObject gameObject { get; }

	Transform transform { get; }
}
