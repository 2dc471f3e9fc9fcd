using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json.Nodes;
using UnityEngine;
using Xunit;

/// <summary>
/// A played game as one statistics session: recorded by the StatisticManager, saved and posted by
/// the StatisticsService to the server stand-in, and kept until the server has it.
/// </summary>
public class StatisticTests
{
	static string SaveFile { get { return Application.persistentDataPath + "/statistic_sessions.gs"; } }

	/// <summary>Boots the game like the player, pointed at this endpoint, at level 0: its first game levels up.</summary>
	static void Boot(string endpoint)
	{
		Singleton<SettingsManager>.Instance.endpoint = endpoint;
		new GameObject("InitMain").AddComponent<InitMain>();
		Harness.Run(1);
		Singleton<VarManager>.Instance.SetVar<bool>(VarName.DEBUG_MODE, true);
	}

	/// <summary>What NGUI sends for a tap, then a few frames.</summary>
	static void Press(GameObject target)
	{
		Harness.Press(target);
		Harness.Run(0.5f);
	}

	/// <summary>
	/// Starts a game with scenario 4, opens the tower, picks the correct action, closes its
	/// feedback and the tower, and lets the clock run out to the score screen (END_GAME). Returns
	/// the lines saved at END_GAME.
	/// </summary>
	static string[] Play()
	{
		Singleton<ScenarioManager>.Instance.SetNextScenario(Singleton<GameManager>.Instance.model.scenarios.First(s => s.id == 4));
		string[] saved = null;
		Singleton<EventManager>.Instance.AddEventListener(GameEvent.END_GAME, e => saved = File.ReadAllLines(SaveFile));
		Press(GameObject.Find("StartGameButton"));
		Singleton<EventManager>.Instance.DispatchEvent(new GameEvent(GameEvent.SHOW_TOWER));
		ScenarioController controller = Singleton<ScenarioManager>.Instance.currentScenarioController;
		ActionVO action = controller.scenario.actionPossibilities.Select(p => p.action).First(controller.IsActionCorrect);
		List<BaseEvent> popups = Harness.Record(PopupEvent.OPEN);
		Singleton<EventManager>.Instance.DispatchEvent(new GameEvent(GameEvent.ACTION_SELECTED, action, null));
		Harness.Run(0.1f);
		Press(((GameObject)popups.Last().data).FindChildByName("CloseButton"));
		Singleton<EventManager>.Instance.DispatchEvent(new GameEvent(GameEvent.HIDE_TOWER));
		Singleton<VarManager>.Instance.SetVar<float>(VarName.TIME, 0);
		Harness.Run(6);
		return saved;
	}

	[Fact]
	public void APlayedGameIsOneSessionSavedThenPostedAndRemoved()
	{
		Harness.Reset();
		using var server = new ServerProcess();
		Boot(server.url);

		string[] saved = Play();
		ServerProcess.Await(() => File.ReadAllLines(SaveFile).Length == 0);

		Assert.True(JsonNode.DeepEquals(JsonNode.Parse(Assert.Single(saved)), Assert.Single(JsonNode.Parse(server.sessions).AsArray())));
		// The statistic VOs have no parameterless constructor for JsonUtil.FromJson: read as JSON.
		var session = (Hashtable)((ArrayList)MiniJSON.jsonDecode(server.sessions))[0];
		Assert.Equal((GameEvent.END_GAME, "1.1", 5000.0, 0.0), ((string)session["endType"], (string)session["versionNumber"], (double)session["score"], (double)session["currentLevel"]));
		Assert.Equal(1, Singleton<VarManager>.Instance.GetVar<int>(VarName.LEVEL));
		Assert.InRange((double)session["timePlayed"], 1, 10);
		List<Hashtable> statistics = ((ArrayList)session["statistics"]).Cast<Hashtable>().ToList();
		List<string> types = statistics.Select(s => (string)s["type"]).ToList();
		Assert.Equal(new[] { GameEvent.START_SCENARIO, GameEvent.TOWER_OPENED, GameEvent.ACTION_CORRECT }, types.Take(3));
		Assert.Contains(GameEvent.END_SCENARIO, types);
		Assert.All(statistics.Take(3), s => Assert.Equal((4.0, "Kinked insufflation tube"), ((double)s["scenarioId"], (string)s["scenarioName"])));
		Assert.All(new[] { statistics[0], statistics[2] }, s => Assert.Equal("ActionStatisticVO INSUFFLATOR/Insufflation tube/Unkink the insufflation tube",
			s["explicitType"] + " " + s["actor"] + "/" + s["part"] + "/" + s["action"]));
	}

	[Fact]
	public void AGameOverSessionHoldsThePointsOfTheCollapseThatWasStillRunning()
	{
		Harness.Reset();
		using var server = new ServerProcess();
		Boot(server.url);
		Press(GameObject.Find("StartGameButton"));
		Harness.Run(2);
		var (first, second) = BoardTests.FindSwap(Object.FindObjectOfType<Game>().grid, true);

		Harness.Press(first.gameObject);
		Harness.Press(second.gameObject);
		Singleton<VarManager>.Instance.SetVar<float>(VarName.PATIENT_TIME, 0.001f);
		Harness.Run(3);
		ServerProcess.Await(() => File.ReadAllLines(SaveFile).Length == 0);

		var session = (Hashtable)((ArrayList)MiniJSON.jsonDecode(server.sessions))[0];
		Assert.Equal(GameEvent.GAME_OVER, session["endType"]);
		Assert.InRange(Singleton<VarManager>.Instance.GetVar<int>(VarName.SCORE), 100, 10000);
		Assert.Equal(Singleton<VarManager>.Instance.GetVar<int>(VarName.SCORE), (double)session["score"]);
	}

	[Fact]
	public void ASessionNotPostedStaysSavedAndIsPostedOnTheNextStart()
	{
		string data = Harness.Reset();
		Boot(ServerProcess.FreeUrl());
		List<BaseEvent> responses = Harness.Record(RestClient.RESPONSE);
		Play();
		ServerProcess.Await(() => responses.Count == 1);
		Assert.NotNull(((HttpRequestData)responses[0].data).error);
		string[] saved = File.ReadAllLines(SaveFile);
		Assert.Single(saved);

		Harness.Reset();
		Application.persistentDataPath = data;
		using var server = new ServerProcess();
		Boot(server.url);
		ServerProcess.Await(() => File.ReadAllLines(SaveFile).Length == 0);

		Assert.True(JsonNode.DeepEquals(JsonNode.Parse(saved[0]), Assert.Single(JsonNode.Parse(server.sessions).AsArray())));
	}
}
