/*
 * These tests run achievements and leaderboards against the stubbed Social platform, where every
 * sign-in, report and load fails, and capture what the game writes to the console. The first test
 * checks that achievement progress survives a restart through the save file. To do that, it keeps
 * the data folder from the first Harness.Reset and points the second session at it. The other two
 * tests check that a leaderboard score registered for an event is reported once when that event
 * fires. They also check that, with GameCenterManager as the implementation, a failed sign-in
 * stops scores from being reported or loaded and leaves a single warning in the log.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SocialPlatforms;
using Xunit;

/// <summary>
/// Achievements and leaderboards: Game Center is not here, so the game keeps achievements locally
/// in saved vars.
/// </summary>
public class AchievementTests
{
	/// <summary>What the game writes to the console while the action runs.</summary>
	static string Log(Action action)
	{
		// Console.Out is swapped for a StringWriter and put back in finally, so the output is
		// captured even when the action throws, and later code writes to the real console again.
		TextWriter console = Console.Out;
		var log = new StringWriter();
		Console.SetOut(log);
		try
		{
			action();
		}
		finally
		{
			Console.SetOut(console);
		}
		return log.ToString();
	}

	/// <summary>A game start as far as achievements go: Game Center, the achievements, then the save data.</summary>
	static GameCenterManager StartSession(params Achievement[] achievements)
	{
		// Load runs only after the achievements are added; in that order the restart test sees
		// their saved progress put back on the new Achievement objects.
		Singleton<SaveDataManager>.Instance.Init();
		var gameCenter = new GameObject("GameCenterManager").AddComponent<GameCenterManager>();
		gameCenter.Initialize();
		foreach (Achievement achievement in achievements)
			gameCenter.AddAchievement(achievement);
		Singleton<SaveDataManager>.Instance.Load("save.wb");
		// Once WIN_SCENARIO is a save event, dispatching it writes save.wb; the first test relies
		// on this to persist the progress.
		Singleton<SaveDataManager>.Instance.RegisterSaveEvent(GameEvent.WIN_SCENARIO);
		return gameCenter;
	}

	[Fact]
	public void AchievementProgressIsSavedRestoredAfterTheSaveDataLoadsAndReset()
	{
		// Reset returns the data folder. Setting persistentDataPath to it after the second Reset
		// lets the new session read the file the first session wrote.
		string data = Harness.Reset();
		string log = Log(() =>
		{
			GameCenterManager gameCenter = StartSession(new Achievement("FIRST_CASE"), new Achievement("TEN_CASES"));
			// Progress is reported in percent and stored as a fraction: 100 gives progress 1 and
			// completed, while 40 gives 0.4 and not completed, as the asserts below read.
			gameCenter.ReportProgress("FIRST_CASE", 100);
			gameCenter.ReportProgress("TEN_CASES", 40);
			Singleton<EventManager>.Instance.DispatchEvent(new GameEvent(GameEvent.WIN_SCENARIO));
		});

		Harness.Reset();
		Application.persistentDataPath = data;
		var first = new Achievement("FIRST_CASE");
		var ten = new Achievement("TEN_CASES");
		GameCenterManager next = StartSession(first, ten);

		// The stub fails every report, so the warning is logged, yet the progress still reaches
		// the saved vars.
		Assert.Contains("Warning: There was an error in one of the GameCenter commands", log);
		Assert.Equal(1f, first.progress);
		Assert.True(first.isCompleted);
		Assert.Equal(0.4f, ten.progress, 4);
		Assert.False(ten.isCompleted);

		// The saved var is named ACHIEVEMENT_ + id + _PROGRESS. Resetting puts it back to 0 even
		// though the stub's reset answers false.
		next.ResetAchievements();

		Assert.Equal(0f, Singleton<VarManager>.Instance.GetVar<float>("ACHIEVEMENT_FIRST_CASE_PROGRESS"));
	}

	/// <summary>Notes the scores a leaderboard implementation is asked to report.</summary>
	class BoardProbe : MonoBehaviour, ILeaderboardManager
	{
		/// <summary>
		/// Each entry is "id score", in the order the reports arrive.
		/// </summary>
		public readonly List<string> reports = new List<string>();
		public void Initialize() { }
		public void ReportScore(string leaderboardId, long score) { reports.Add(leaderboardId + " " + score); }
		/// <summary>
		/// LoadScores never calls back, so this probe only observes reporting.
		/// </summary>
		public void LoadScores(string leaderboardId, Action<ScoreData[]> callback, UserScope userScope = UserScope.FriendsOnly, TimeScope timeScope = TimeScope.AllTime) { }
	}

	[Fact]
	public void EachRegisteredScoreIsReportedOnceWhenItsEventFires()
	{
		Harness.Reset();
		VarManager vars = Singleton<VarManager>.Instance;
		vars.RegisterVar(new VarData<int>(VarName.HIGHSCORE, 4200));
		vars.RegisterVar(new VarData<int>(VarName.SCORE, 310));
		var probe = new GameObject("Board").AddComponent<BoardProbe>();
		LeaderboardManager leaderboards = Singleton<LeaderboardManager>.Instance;
		leaderboards.leaderboardManagerImplementation = probe;
		leaderboards.Initialize();

		// The same event, board and var are registered twice here but reported once. The GAME_OVER
		// registration does not fire on END_GAME, so the expected order is HIGHSCORES 4200 then
		// SCORES 310.
		leaderboards.RegisterReportScoreEvent(GameEvent.END_GAME, "HIGHSCORES", VarName.HIGHSCORE);
		leaderboards.RegisterReportScoreEvent(GameEvent.END_GAME, "HIGHSCORES", VarName.HIGHSCORE);
		leaderboards.RegisterReportScoreEvent(GameEvent.END_GAME, "SCORES", VarName.SCORE);
		leaderboards.RegisterReportScoreEvent(GameEvent.GAME_OVER, "SCORES", VarName.SCORE);
		Singleton<EventManager>.Instance.DispatchEvent(new GameEvent(GameEvent.END_GAME));

		Assert.Equal(new[] { "HIGHSCORES 4200", "SCORES 310" }, probe.reports);
	}

	[Fact]
	public void WithoutGameCenterTheReportedAndLoadedScoresStopAtTheFailedSignIn()
	{
		Harness.Reset();
		Singleton<VarManager>.Instance.RegisterVar(new VarData<int>(VarName.HIGHSCORE, 4200));
		ScoreData[] loaded = null;

		string log = Log(() =>
		{
			LeaderboardManager leaderboards = Singleton<LeaderboardManager>.Instance;
			// Here the real manager talks to the stub, whose sign-in fails.
			leaderboards.leaderboardManagerImplementation = new GameObject("GameCenterManager").AddComponent<GameCenterManager>();
			leaderboards.Initialize();
			leaderboards.RegisterReportScoreEvent(GameEvent.END_GAME, "HIGHSCORES", VarName.HIGHSCORE);
			Singleton<EventManager>.Instance.DispatchEvent(new GameEvent(GameEvent.END_GAME));
			leaderboards.LoadScores("HIGHSCORES", scores => loaded = scores);
			// Advances the game by 0.1 seconds so that any deferred callback gets its chance to
			// run before the asserts.
			Harness.Run(0.1f);
		});

		// The load callback is never called. The log holds exactly one warning, not one per
		// command, for the whole report-and-load sequence.
		Assert.Null(loaded);
		Assert.Equal(new[] { "Warning: There was an error in one of the GameCenter commands." },
			log.Split('\n').Select(line => line.Trim()).Where(line => line.StartsWith("Warning: ")));
	}
}
