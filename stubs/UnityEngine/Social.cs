// Stand-in for Unity's Social API and Game Center: there is no Game Center here. The local user
// is not authenticated, and reports, loads and resets answer with failure, so the game's own
// fallback paths run.
using System;

namespace UnityEngine.SocialPlatforms
{
	public enum UserScope { Global, FriendsOnly }
	public enum TimeScope { Today, Week, AllTime }

	public interface IUserProfile
	{
		string userName { get; }
	}

	public interface ILocalUser : IUserProfile
	{
		bool authenticated { get; }
		void Authenticate(Action<bool> callback);
	}

	public interface IScore
	{
		long value { get; }
		string formattedValue { get; }
		string userID { get; }
	}

	public interface IAchievement
	{
		string id { get; }
		double percentCompleted { get; }
	}

	public interface ILeaderboard
	{
		string id { get; set; }
		UserScope userScope { get; set; }
		TimeScope timeScope { get; set; }
		IScore[] scores { get; }
		void LoadScores(Action<bool> callback);
	}

	class LocalUser : ILocalUser
	{
		public string userName { get { return ""; } }
		public bool authenticated { get { return false; } }
		/// <summary>
		/// Authenticate always answers false at once, without trying to sign in; Unity's passes on
		/// the result from the active social platform.
		/// </summary>
		public void Authenticate(Action<bool> callback) { callback(false); }
	}

	class Leaderboard : ILeaderboard
	{
		public string id { get; set; }
		public UserScope userScope { get; set; }
		public TimeScope timeScope { get; set; }
		public IScore[] scores { get { return new IScore[0]; } }
		/// <summary>
		/// Loading always reports failure and scores stays empty, whatever id and scopes are set;
		/// Unity asks the active platform instead.
		/// </summary>
		public void LoadScores(Action<bool> callback) { callback(false); }
	}
}

namespace UnityEngine.SocialPlatforms.GameCenter
{
	public class GameCenterPlatform
	{
		public static void ResetAllAchievements(Action<bool> callback) { callback(false); }
		public static void ShowDefaultAchievementCompletionBanner(bool value) { }
	}
}

namespace UnityEngine
{
	using UnityEngine.SocialPlatforms;

	public static class Social
	{
		public static ILocalUser localUser { get; } = new LocalUser();
		public static ILeaderboard CreateLeaderboard() { return new Leaderboard(); }
		public static void LoadAchievements(Action<IAchievement[]> callback) { callback(new IAchievement[0]); }
		public static void ReportProgress(string achievementID, double progress, Action<bool> callback) { callback(false); }
		public static void ReportScore(long score, string board, Action<bool> callback) { callback(false); }
	}
}
