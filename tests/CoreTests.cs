/*
 * These tests exercise the pieces the rest of the game is built on, mostly through the Singleton
 * managers after a Harness.Reset. State changes are watched through probe controllers or recorded
 * events. Var changes are watched through listeners that consume events. The model is decoded from
 * inline JSON and checked for linked objects. The language file and the level thresholds are read
 * through their managers. The WSSE password hashing and header are recomputed independently with
 * SHA-512 and SHA-1. The surgeon text manager's priorities are checked last.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using UnityEngine;
using Xunit;

/// <summary>
/// The core pieces the whole game rests on: states, vars and events, the model, language, levels,
/// REST signing and the surgeon text.
/// </summary>
public class CoreTests
{
	/// <summary>A state controller that notes what its flow controller tells it.</summary>
	class ProbeState : StateController
	{
		/// <summary>
		/// Records each call with the arguments it got, so a test can compare the exact sequence.
		/// </summary>
		public readonly List<string> calls = new List<string>();
		public override void Enable(string prevStateName, object data = null) { calls.Add("enable " + prevStateName + " " + data); }
		public override void Disable(string prevStateName) { calls.Add("disable " + prevStateName); }
	}

	[Fact]
	public void StateManagerReachesTheRegisteredControllerThroughItsFlowController()
	{
		Harness.Reset();
		Singleton<StateManager>.Instance.Init();
		var flow = new GameObject("flow").AddComponent<StateManagerFlowController>();
		var title = flow.gameObject.AddComponent<ProbeState>();
		var game = flow.gameObject.AddComponent<ProbeState>();
		flow.AddStateController(StateNames.TITLE, title);
		flow.AddStateController(StateNames.GAME, game);

		// The first state has no previous name, hence "enable  first" with two spaces. The change
		// to GAME disables the title controller with TITLE and enables GAME with TITLE and the
		// data "second".
		Singleton<StateManager>.Instance.ChangeState(StateNames.TITLE, "first");
		Singleton<StateManager>.Instance.ChangeState(StateNames.GAME, "second");

		Assert.Equal(new[] { "enable  first", "disable " + StateNames.TITLE }, title.calls);
		Assert.Equal(new[] { "enable " + StateNames.TITLE + " second" }, game.calls);
	}

	[Fact]
	public void StateMachineFlowControllerSwitchesSubStates()
	{
		Harness.Reset();
		var flow = new GameObject("flow").AddComponent<StateMachineFlowController>();
		var game = flow.gameObject.AddComponent<GameController>();
		flow.AddStateController(GameStateNames.GAME, game);
		// Added again, and for a second state, the controller stays.
		flow.AddStateController(GameStateNames.GAME, game);
		flow.AddStateController(new[] { GameStateNames.GAME, "SHARED" }, game);
		flow.AddStateController("SHARED", flow.gameObject.AddComponent<GameController>());
		flow.AddStateController(GameStateNames.TOWER, flow.gameObject.AddComponent<GameController>());
		// Sub-state changes show up as events named by the state followed by "enable" or
		// "disable".
		List<BaseEvent> events = Harness.Record(GameStateNames.GAME + "enable", GameStateNames.GAME + "disable", GameStateNames.TOWER + "enable");

		flow.stateMachine.ChangeState(GameStateNames.GAME);
		flow.stateMachine.ChangeState(GameStateNames.TOWER);

		// GAME was registered twice and under SHARED as well, yet it is enabled once. Leaving it
		// fires its disable before TOWER's enable.
		Assert.Equal(new[] { GameStateNames.GAME + "enable", GameStateNames.GAME + "disable", GameStateNames.TOWER + "enable" }, events.Select(e => e.type));
	}

	[Fact]
	public void VarChangesReachListenersUntilConsumedOrRemoved()
	{
		Harness.Reset();
		VarManager vars = Singleton<VarManager>.Instance;
		vars.RegisterVar(new VarData<int>(VarName.SCORE, 5));
		var heard = new List<int>();
		// The payload is the changed VarData, read here through its val.
		DelegateEventHandler first = e => heard.Add(((VarEvent<int>)e).varData.val);
		// Consuming stops the event, so the later listener never adds -1.
		DelegateEventHandler consumer = e => e.Consume();
		DelegateEventHandler last = e => heard.Add(-1);
		EventManager events = Singleton<EventManager>.Instance;
		events.AddEventListener(VarName.SCORE, first);
		events.AddEventListener(VarName.SCORE, consumer);
		events.AddEventListener(VarName.SCORE, last);

		// 7 and then 7 + 3 = 10 reach the first listener.
		vars.SetVar(VarName.SCORE, 7);
		vars.AddToVar(VarName.SCORE, 3);
		// Once the first listener is removed, the reset back to the registered 5 is heard by
		// nobody who records.
		events.RemoveEventListener(VarName.SCORE, first);
		vars.ResetVar(VarName.SCORE);

		Assert.Equal(new[] { 7, 10 }, heard);
		Assert.Equal(5, vars.GetVar<int>(VarName.SCORE));
	}

	/// <summary>
	/// Scenario cues, action possibilities and relevant actors name other objects only by type or
	/// id; building the model must replace them with the actor's own objects.
	/// </summary>
	const string ModelJson = @"{""objects"":[{""explicitType"":""nl.boon.braretec_lapchol.model.MainVO"",
		""actor"":[{""explicitType"":""ActorVO"",""id"":13,""name"":""INSUFFLATOR"",
			""outputs"":[{""explicitType"":""OutputVO"",""type"":""INSUFFLATOR_PRESSURE"",""defaultValue"":12,""minValue"":10,""maxValue"":14,""allowFluctuation"":true},
				{""explicitType"":""OutputVO"",""type"":""INSUFFLATOR_HISSING"",""defaultValue"":0}],
			""parts"":[{""explicitType"":""ActorPartVO"",""id"":45,""name"":""VALVE"",""actions"":[{""explicitType"":""ActionVO"",""id"":47,""name"":""OPEN_VALVE""}]}]}],
		""scenario"":[{""explicitType"":""ScenarioVO"",""id"":1,""name"":""LEAK"",
			""cues"":[{""explicitType"":""CueVO"",""output"":{""explicitType"":""OutputVO"",""type"":""INSUFFLATOR_HISSING""},""endValue"":1}],
			""actionPossibilities"":[{""explicitType"":""ActionPossibilityVO"",""relevance"":2,""action"":{""explicitType"":""ActionVO"",""id"":47}}],
			""relevantActors"":[{""explicitType"":""ActorVO"",""id"":13}]}]}]}";

	[Fact]
	public void ModelIsBuiltFromJsonAndMergedById()
	{
		var json = (Hashtable)MiniJSON.jsonDecode(ModelJson);
		var main = (MainVO)JsonUtil.FromJson((Hashtable)((ArrayList)json["objects"])[0]);
		// GameModel links the scenario to the actor's outputs, actions and parts, and collects
		// only outputs with allowFluctuation true.
		var model = new GameModel(main);

		ScenarioVO scenario = model.scenarios.Single();
		ActorVO insufflator = model.FindActorById(13);
		// The cue's output is matched by its type, INSUFFLATOR_HISSING, and is the insufflator's
		// second output.
		Assert.Same(insufflator.outputs[1], scenario.cues[0].output);
		Assert.Same(insufflator.parts[0].actions[0], scenario.actionPossibilities[0].action);
		Assert.Same(insufflator.parts[0], scenario.actionPossibilities[0].action.actorPart);
		Assert.Same(insufflator, scenario.relevantActors.Single());
		Assert.Equal("INSUFFLATOR_PRESSURE", model.fluctuatingOutputs.Single().type);

		Hashtable written = JsonUtil.ToJson(scenario.cues[0].output);
		// The short explicitType "OutputVO" is written back with the same package prefix as the
		// main object's full type name.
		Assert.Equal("nl.boon.braretec_lapchol.model.OutputVO", written["explicitType"]);
		Assert.Equal("INSUFFLATOR_HISSING", written["type"]);
	}

	[Fact]
	public void LanguageFileFillsReplacementsAndMarksUnknownIds()
	{
		Harness.Reset();
		LanguageManager language = Singleton<LanguageManager>.Instance;
		language.LoadLanguage("en");

		// The %errorCount% placeholder in the text is filled with "3", and no percent sign is
		// left.
		string text = language.GetById("FEEDBACK_POSITIVE_TEXT", new Dictionary<string, string> { { "errorCount", "3" } });

		Assert.Contains("3", text);
		Assert.DoesNotContain("%", text);
		// An unknown id comes back wrapped in percent signs, so missing texts stay visible.
		Assert.Equal("%NO_SUCH_TEXT%", language.GetById("NO_SUCH_TEXT"));
	}

	[Fact]
	public void LevelsFollowExperienceAndStopAtTheLockedMaximum()
	{
		Harness.Reset();
		VarManager vars = Singleton<VarManager>.Instance;
		vars.RegisterVar(new VarData<bool>(VarName.LOCKED, true));
		vars.RegisterVar(new VarData<int>(VarName.EXPERIENCE, 0));
		vars.RegisterVar(new VarData<int>(VarName.LEVEL, 0));
		vars.RegisterVar(new VarData<int>(VarName.VIRTUAL_LEVEL, 0));
		new InitlevelsCommand().Execute();
		Harness.Run(0.1f);

		vars.SetVar(VarName.EXPERIENCE, 1);
		Assert.Equal(1, vars.GetVar<int>(VarName.LEVEL));
		Assert.Equal(1, vars.GetVar<int>(VarName.VIRTUAL_LEVEL));

		// 26 experience gives level 4, but while LOCKED is true the virtual level stops at
		// LOCKED_MAX_LEVEL.
		vars.SetVar(VarName.EXPERIENCE, 26);
		Assert.Equal(4, vars.GetVar<int>(VarName.LEVEL));
		Assert.Equal(LevelManager.LOCKED_MAX_LEVEL, vars.GetVar<int>(VarName.VIRTUAL_LEVEL));
	}

	[Fact]
	public void RestSigningMatchesAnIndependentDigest()
	{
		// The reference hash is SHA-512 of password{salt}, then 4999 more rounds of SHA-512 over
		// the previous hash followed by the salted password, in Base64.
		byte[] password = Encoding.UTF8.GetBytes("secret{salt}");
		byte[] hash = SHA512.HashData(password);
		for (int i = 1; i < 5000; i++)
			hash = SHA512.HashData(hash.Concat(password).ToArray());
		Assert.Equal(Convert.ToBase64String(hash), WSSEUtil.HashPassword("secret", "salt"));

		// The WSSE UsernameToken digest is Base64(SHA-1(nonce + created + password)), where the
		// nonce is the header's Nonce decoded from Base64.
		string header = new WsseToken("user", "pw").getWsseHeader();
		// Takes the text between name=" and the next quote.
		Func<string, string> field = name => header.Split(name + "=\"")[1].Split('"')[0];
		string nonce = Encoding.UTF8.GetString(Convert.FromBase64String(field("Nonce")));
		string digest = Convert.ToBase64String(SHA1.HashData(Encoding.UTF8.GetBytes(nonce + field("Created") + "pw")));
		Assert.Equal("user", field("UsernameToken Username"));
		Assert.Equal(digest, field("PasswordDigest"));
	}

	[Fact]
	public void SurgeonTextShowsTheHighestPriorityAndFallsBack()
	{
		Harness.Reset();
		Singleton<VarManager>.Instance.RegisterVar(new VarData<string>(VarName.SURGEON_TEXT, ""));
		Singleton<SurgeonTextManager>.Instance.Init();
		Harness.Run(0.1f);
		EventManager events = Singleton<EventManager>.Instance;

		events.DispatchEvent(new SurgeonSpeechEvent("SURGEON_SPEECH", SurgeonTextManager.PRIORITY_CUE, "cue"));
		events.DispatchEvent(new SurgeonSpeechEvent("SURGEON_SPEECH", SurgeonTextManager.PRIORITY_PAUSE, "pause"));
		// PRIORITY_PAUSE outranks PRIORITY_CUE, so the pause text replaces the cue text.
		Assert.Equal("pause", Singleton<VarManager>.Instance.GetVar<string>(VarName.SURGEON_TEXT));

		// Empty text at a priority withdraws that entry, and the next priority down, the cue,
		// shows again.
		events.DispatchEvent(new SurgeonSpeechEvent("SURGEON_SPEECH", SurgeonTextManager.PRIORITY_PAUSE, ""));
		Assert.Equal("cue", Singleton<VarManager>.Instance.GetVar<string>(VarName.SURGEON_TEXT));

		// After a reset the same text is shown again.
		Singleton<SurgeonTextManager>.Instance.Reset();
		events.DispatchEvent(new SurgeonSpeechEvent("SURGEON_SPEECH", SurgeonTextManager.PRIORITY_CUE, "cue"));
		Assert.Equal("cue", Singleton<VarManager>.Instance.GetVar<string>(VarName.SURGEON_TEXT));
	}
}
