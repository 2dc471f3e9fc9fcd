/*
 * Boots the whole game through InitMain, forces the next scenario with SetNextScenario and presses
 * the title's start button. Play is then driven by dispatching the same events the UI sends.
 * Results are read from vars, recorded events and the scenario manager's completed and failed
 * lists. Time moves only through Harness.Run, so every timing below is seconds of simulated
 * frames. A feedback popup sits between scenarios: closing it ends the current scenario and starts
 * the one set by SetNextScenario. That is why each check sets the next scenario just before
 * ClosePopup.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// Patient scenarios as the game runs them: booted like the player, started from the title's start
/// button, with the tutorials skipped as in debug mode.
/// </summary>
public class ScenarioTests
{
	// Experience that reaches each level the locked game plays (InitlevelsCommand).
	const int LEVEL_0 = 0, LEVEL_1 = 1;

	/// <summary>Boots to the title with this much saved experience, in debug mode.</summary>
	static void Boot(int experience, int seed = 1)
	{
		// The seed goes to Harness.Reset. Experience and debug mode are set only after a second of
		// InitMain's start-up frames.
		Harness.Reset(seed);
		new GameObject("InitMain").AddComponent<InitMain>();
		Harness.Run(1);
		Singleton<VarManager>.Instance.SetVar<int>(VarName.EXPERIENCE, experience);
		Singleton<VarManager>.Instance.SetVar<bool>(VarName.DEBUG_MODE, true);
	}

	/// <summary>The title's start button, then frames until the game runs.</summary>
	static void PressStart()
	{
		Harness.Press("StartGameButton");
		Harness.Run(0.5f);
	}

	static ScenarioManager Manager { get { return Singleton<ScenarioManager>.Instance; } }

	static ScenarioVO Scenario(int id)
	{
		return Singleton<GameManager>.Instance.model.scenarios.First(s => s.id == id);
	}

	static float Var(string name)
	{
		return Singleton<VarManager>.Instance.GetVar<float>(name);
	}

	static void Select(ActionVO action)
	{
		Singleton<EventManager>.Instance.DispatchEvent(new GameEvent(GameEvent.ACTION_SELECTED, action, null));
	}

	/// <summary>
	/// Returns the first action in the current scenario's possibilities that its controller judges
	/// correct. First throws if none is, so a scenario must be running.
	/// </summary>
	static ActionVO CorrectAction()
	{
		ScenarioController controller = Manager.currentScenarioController;
		return controller.scenario.actionPossibilities.Select(p => p.action).First(controller.IsActionCorrect);
	}

	/// <summary>
	/// Every action of every actor part that is not among the current scenario's possibilities,
	/// without duplicates, in model order. The checks below show the game counts these as wrong.
	/// </summary>
	static List<ActionVO> WrongActions()
	{
		ScenarioVO scenario = Manager.currentScenario;
		return Singleton<GameManager>.Instance.model.actors.SelectMany(a => a.parts).SelectMany(p => p.actions)
			.Where(a => !scenario.actionPossibilities.Any(p => p.action == a)).Distinct().ToList();
	}

	/// <summary>Taps the close button of an open feedback popup.</summary>
	static void ClosePopup(BaseEvent openEvent)
	{
		Harness.Run(0.1f);
		// The popup GameObject travels as the OPEN event's data. The tenth of a second before the
		// press lets the popup appear; the one after lets the close and the next scenario's start
		// go through.
		Harness.Press(((GameObject)openEvent.data).FindChildByName("CloseButton"));
		Harness.Run(0.1f);
	}

	static IEnumerable<string> LoopingSounds()
	{
		return Singleton<AudioManager>.Instance.GetComponentsInChildren<AudioSource>().Where(a => a.loop && a.isPlaying).Select(a => a.clip.name);
	}

	static GameObject Root(string name)
	{
		return Engine.RootObjects().First(g => g.name == name);
	}

	[Fact]
	public void AScenarioStartsAfterTheGameAndPlaysItsCues()
	{
		Boot(LEVEL_1);
		ScenarioVO kinkedTube = Scenario(4);
		Manager.SetNextScenario(kinkedTube);
		float startTime = -1;
		// Records when the scenario started, so the Run calls below land at fixed offsets. For
		// example, Run(startTime + 0.5 - Time.time) advances to half a second after the start.
		Singleton<EventManager>.Instance.AddEventListener(GameEvent.START_SCENARIO, e => startTime = Time.time);
		List<BaseEvent> events = Harness.Record(GameEvent.START_GAME, GameEvent.START_SCENARIO);

		PressStart();

		Assert.Equal(new[] { GameEvent.START_GAME, GameEvent.START_SCENARIO }, events.Select(e => e.type));
		Assert.Same(kinkedTube, events[1].data);
		Assert.Same(kinkedTube, Manager.currentScenario);
		Assert.Equal("ScenarioController(Clone)", Manager.currentScenarioController.gameObject.name);

		// Tube 0 -> 1 over 1 s; pressure 12 -> 4 over 6 s; limited vision 0 -> 1 over 5 s after 1 s.
		Harness.Run(startTime + 0.5f - Time.time);
		// The third argument is the number of decimal places compared. 0.5 is checked to one
		// decimal here, and the pressure to whole units below.
		Assert.Equal(0.5f, Var("INSUFFLATOR_TUBE_OBSTRUCTED"), 1);
		Assert.Equal(0f, Var("SCREEN_LIMITED_VISION"));
		Assert.Equal(string.Empty, Singleton<VarManager>.Instance.GetVar<string>(VarName.SURGEON_TEXT));
		// Limited vision changed by something else before its cue starts: the cue goes on from there.
		Singleton<VarManager>.Instance.SetVar("SCREEN_LIMITED_VISION", 0.5f);

		// At three seconds the pressure is 12 - 8 × 3/6 = 8. The vision cue starts at 1 s from the
		// 0.5 set above, so 0.5 + 0.5 × 2/5 = 0.7.
		Harness.Run(startTime + 3 - Time.time);
		Assert.Equal(8f, Var("INSUFFLATOR_PRESSURE"), 0);
		Assert.Equal(0.7f, Var("SCREEN_LIMITED_VISION"), 1);
		Assert.Equal("I am losing my working space.", Singleton<VarManager>.Instance.GetVar<string>(VarName.SURGEON_TEXT));

		Harness.Run(startTime + 7 - Time.time);
		Assert.Equal(1f, Var("INSUFFLATOR_TUBE_OBSTRUCTED"));
		Assert.Equal(4f, Var("INSUFFLATOR_PRESSURE"));
		Assert.Equal(1f, Var("SCREEN_LIMITED_VISION"));
	}

	[Fact]
	public void TheCorrectActionWinsAndClosingTheFeedbackStartsTheNextScenario()
	{
		Boot(LEVEL_1);
		ScenarioVO foggyLens = Scenario(2);
		Manager.SetNextScenario(foggyLens);
		List<BaseEvent> events = Harness.Record(GameEvent.WIN_SCENARIO, PopupEvent.OPEN, GameEvent.END_SCENARIO, GameEvent.START_SCENARIO);
		PressStart();
		Harness.Run(4.5f);
		Assert.Equal(1f, Var("SCREEN_FOGGY"));
		Assert.NotNull(Singleton<EffectManager>.Instance.GetComponent<FoggyScreenOverlayEffect>());

		// A correct action opens the positive popup before WIN_SCENARIO and does not end the
		// scenario yet; END_SCENARIO waits for the popup to close.
		Select(CorrectAction());

		Assert.Equal(new[] { GameEvent.START_SCENARIO, PopupEvent.OPEN, GameEvent.WIN_SCENARIO }, events.Select(e => e.type));
		Assert.Equal("FeedbackPopupPositive(Clone)", ((GameObject)events[1].data).name);

		ScenarioVO outOfFocus = Scenario(1);
		Manager.SetNextScenario(outOfFocus);
		ClosePopup(events[1]);

		// Closing the popup ends the old scenario and records it as completed. It also clears the
		// foggy output and overlay, then starts the scenario set just before.
		Assert.Equal(new[] { GameEvent.END_SCENARIO, GameEvent.START_SCENARIO }, events.Skip(3).Select(e => e.type));
		Assert.Same(foggyLens, events[3].data);
		Assert.Equal(new[] { foggyLens }, Manager.completedScenarios);
		Assert.Empty(Manager.failedScenarios);
		Assert.Equal(0f, Var("SCREEN_FOGGY"));
		Assert.Null(Singleton<EffectManager>.Instance.GetComponent<FoggyScreenOverlayEffect>());
		Assert.Same(outOfFocus, Manager.currentScenario);
		Assert.Same(outOfFocus, events[4].data);
	}

	[Fact]
	public void WrongActionsAreErrorsAndTheFourthOrTheSurgeonTimerFailsTheScenario()
	{
		Boot(LEVEL_1);
		ScenarioVO foggyLens = Scenario(2);
		Manager.SetNextScenario(foggyLens);
		List<BaseEvent> events = Harness.Record(GameEvent.ACTION_POSSIBLE, GameEvent.ACTION_ALREADY_DONE, GameEvent.ACTION_INCORRECT, GameEvent.FAIL_SCENARIO, PopupEvent.OPEN);
		PressStart();

		// A listed possibility that is not the correct one. The first choice reports
		// ACTION_POSSIBLE, repeating it reports ACTION_ALREADY_DONE, and neither counts as an
		// error.
		ActionVO possible = foggyLens.actionPossibilities.Select(p => p.action).First(a => a != CorrectAction());
		Select(possible);
		Select(possible);
		Assert.Equal(new[] { GameEvent.ACTION_POSSIBLE, GameEvent.ACTION_ALREADY_DONE }, events.Select(e => e.type));
		Assert.Equal(0, Singleton<VarManager>.Instance.GetVar<int>(VarName.NR_OF_ERRORS));

		List<ActionVO> wrong = WrongActions();
		// Each wrong action raises NR_OF_ERRORS by one. The fourth does not fail the scenario at
		// once.
		for (int i = 1; i <= 4; i++)
		{
			Select(wrong[i]);
			Assert.Equal(i, Singleton<VarManager>.Instance.GetVar<int>(VarName.NR_OF_ERRORS));
		}
		Assert.Equal(4, events.Count(e => e.type == GameEvent.ACTION_INCORRECT));
		Assert.DoesNotContain(events, e => e.type == GameEvent.FAIL_SCENARIO);

		// Within 2.1 s of the fourth error, the scenario fails once and the negative popup opens.
		Harness.Run(2.1f);
		BaseEvent fail = events.Single(e => e.type == GameEvent.FAIL_SCENARIO);
		Assert.Same(foggyLens, fail.data);
		BaseEvent popup = events.Single(e => e.type == PopupEvent.OPEN);
		Assert.Equal("FeedbackPopupNegative(Clone)", ((GameObject)popup.data).name);

		ScenarioVO outOfFocus = Scenario(1);
		Manager.SetNextScenario(outOfFocus);
		ClosePopup(popup);
		Assert.Equal(new[] { foggyLens }, Manager.failedScenarios);
		Assert.Same(outOfFocus, Manager.currentScenario);

		// Ten seconds without the right action.
		Harness.Run(9.5f);
		// No second failure has come 9.5 s into the new scenario, but by 10.1 s it has. The
		// surgeon timer ends the scenario in that window.
		Assert.Single(events, e => e.type == GameEvent.FAIL_SCENARIO);
		Harness.Run(0.6f);
		Assert.Same(outOfFocus, events.Last(e => e.type == GameEvent.FAIL_SCENARIO).data);
		Manager.SetNextScenario(foggyLens);
		ClosePopup(events.Last(e => e.type == PopupEvent.OPEN));
		Assert.Equal(new[] { foggyLens, outOfFocus }, Manager.failedScenarios);
		Assert.Empty(Manager.completedScenarios);

		// The last error, made at the tower with under two seconds left, fails the case once.
		Singleton<VarManager>.Instance.SetVar(VarName.PATIENT_TIME, 30f);
		Harness.Run(8.5f);
		Singleton<EventManager>.Instance.DispatchEvent(new GameEvent(GameEvent.SHOW_TOWER));
		foreach (ActionVO action in WrongActions().Take(4))
			Select(action);
		Singleton<EventManager>.Instance.DispatchEvent(new GameEvent(GameEvent.HIDE_TOWER));
		Harness.Run(2.1f);
		// Three failures in all: the two above plus exactly one here. This holds although both the
		// four errors and the timer, due about 1.5 s after the 8.5 s run, fall inside the 2.1 s
		// wait.
		Assert.Equal(3, events.Count(e => e.type == GameEvent.FAIL_SCENARIO));
	}

	[Fact]
	public void AComplicationIsWonByABCDEAndSelectionsWithoutAScenarioAreReported()
	{
		// Below the troubleshoot level no scenario runs.
		Boot(LEVEL_0);
		List<BaseEvent> events = Harness.Record(GameEvent.ACTION_NO_SCENARIO, GameEvent.ABCDE_NO_SCENARIO);
		PressStart();
		Assert.Null(Manager.currentScenario);
		ActionVO action = Singleton<GameManager>.Instance.model.actors[0].parts[0].actions[0];
		// With no scenario running, a selected action is reported as ACTION_NO_SCENARIO carrying
		// the action, and ABCDE_SELECTED as ABCDE_NO_SCENARIO.
		Select(action);
		Singleton<EventManager>.Instance.DispatchEvent(new BaseEvent(GameEvent.ABCDE_SELECTED));
		Assert.Equal(new[] { GameEvent.ACTION_NO_SCENARIO, GameEvent.ABCDE_NO_SCENARIO }, events.Select(e => e.type));
		Assert.Same(action, events[0].data);

		// Booting again starts over at level 1, with scenario 11 as a case the ABCDE choice wins.
		Boot(LEVEL_1);
		ScenarioVO desaturating = Scenario(11);
		Manager.SetNextScenario(desaturating);
		events = Harness.Record(GameEvent.ABCDE_CORRECT, GameEvent.ABCDE_INCORRECT, GameEvent.ABCDE_NO_SCENARIO, PopupEvent.OPEN);
		PressStart();

		// The positive popup opens before ABCDE_CORRECT, and closing it records the scenario as
		// completed.
		Singleton<EventManager>.Instance.DispatchEvent(new BaseEvent(GameEvent.ABCDE_SELECTED));
		Assert.Equal(new[] { PopupEvent.OPEN, GameEvent.ABCDE_CORRECT }, events.Select(e => e.type));
		Assert.Equal("FeedbackPopupPositive(Clone)", ((GameObject)events[0].data).name);
		ScenarioVO outOfFocus = Scenario(1);
		Manager.SetNextScenario(outOfFocus);
		ClosePopup(events[0]);
		Assert.Equal(new[] { desaturating }, Manager.completedScenarios);

		// In a scenario that ABCDE does not solve, the choice is reported as ABCDE_INCORRECT with
		// that scenario, and the scenario keeps running.
		Singleton<EventManager>.Instance.DispatchEvent(new BaseEvent(GameEvent.ABCDE_SELECTED));
		Assert.Equal(GameEvent.ABCDE_INCORRECT, events.Last().type);
		Assert.Same(outOfFocus, events.Last().data);
		Assert.Same(outOfFocus, Manager.currentScenario);
	}

	[Fact]
	public void TheDebugChoiceIsPickedFirstAndLaterPicksFollowTheData()
	{
		Boot(LEVEL_1);
		ScenarioVO wrongColours = Scenario(10);
		Manager.SetNextScenario(wrongColours);
		List<BaseEvent> starts = Harness.Record(GameEvent.START_SCENARIO);
		List<BaseEvent> popups = Harness.Record(PopupEvent.OPEN);
		PressStart();

		// Each round picks the correct action and closes its popup, which starts the next pick.
		// Twenty rounds give 21 starts, the first 20 of them completed.
		for (int i = 0; i < 20; i++)
		{
			Select(CorrectAction());
			ClosePopup(popups.Last());
		}

		List<ScenarioVO> picked = starts.Select(e => (ScenarioVO)e.data).ToList();
		Assert.Equal(21, picked.Count);
		Assert.Same(wrongColours, picked[0]);
		// Level 1: active ones of difficulty 1; no complication, start or tutorial scenario.
		Assert.All(picked.Skip(1), s => Assert.True(s.active && s.difficulty <= 1 && !s.isComplication && !s.onlyAtStart && !s.tutorial, s.name));
		// More than three different scenarios over 20 picks shows the later picks vary.
		Assert.True(picked.Skip(1).Distinct().Count() > 3);
		Assert.Equal(picked.Take(20), Manager.completedScenarios);
	}

	[Fact]
	public void ScreenCuesStartVisualEffectsAndAlarmCuesLoopTheirSoundUntilTheOutputIsZero()
	{
		Boot(LEVEL_1);
		Manager.SetNextScenario(Scenario(8));
		List<BaseEvent> popups = Harness.Record(PopupEvent.OPEN);
		PressStart();
		Harness.Run(1.5f);

		Assert.Contains("sfx_diathermie_alarm_2", LoopingSounds());

		// The correct action brings DIATHERMY_ALARM to zero within a tenth of a second, and at
		// zero the looping alarm sound stops.
		Select(CorrectAction());
		Harness.Run(0.1f);
		Assert.Equal(0f, Var("DIATHERMY_ALARM"));
		Assert.DoesNotContain("sfx_diathermie_alarm_2", LoopingSounds());

		Manager.SetNextScenario(Scenario(3));
		ClosePopup(popups.Last());
		Harness.Run(1.5f);
		// At 1.5 s SCREEN_TOO_DARK is partway through its cue, between 0.3 and 0.7, and the darken
		// effect's value equals it.
		DarkenScreenEffect effect = Singleton<EffectManager>.Instance.GetComponent<DarkenScreenEffect>();
		Assert.NotNull(effect);
		Assert.True(Var("SCREEN_TOO_DARK") > 0.3f && Var("SCREEN_TOO_DARK") < 0.7f);
		Assert.Equal(Var("SCREEN_TOO_DARK"), effect.value);

		// Solving the scenario sets the output to zero and removes the effect component.
		Select(CorrectAction());
		Harness.Run(0.1f);
		Assert.Equal(0f, Var("SCREEN_TOO_DARK"));
		Assert.Null(Singleton<EffectManager>.Instance.GetComponent<DarkenScreenEffect>());
	}

	[Fact]
	public void TheSurgeonVoicesWrongAndPossibleChoicesUntilTheScenarioEnds()
	{
		Boot(LEVEL_1);
		ScenarioVO diathermyOff = Scenario(7);
		Manager.SetNextScenario(diathermyOff);
		List<BaseEvent> moods = Harness.Record(GameEvent.SURGEON_TALK_NEUTRAL, GameEvent.SURGEON_TALK_START, GameEvent.SURGEON_TALK_STOP);
		List<BaseEvent> popups = Harness.Record(PopupEvent.OPEN);
		PressStart();
		Harness.Run(1.5f);

		// A wrong choice makes the surgeon say the incorrect-action text, with a neutral talk
		// event followed by a start event.
		Select(WrongActions()[0]);
		Assert.Equal(LanguageManager.Gets("FEEDBACK_ACTION_INCORRECT"), Singleton<VarManager>.Instance.GetVar<string>(VarName.SURGEON_TEXT));
		Assert.Equal(new[] { GameEvent.SURGEON_TALK_NEUTRAL, GameEvent.SURGEON_TALK_START }, moods.Select(e => e.type));

		ActionPossibilityVO possible = diathermyOff.actionPossibilities.First(p => p.action != CorrectAction());
		Select(possible.action);
		Assert.Equal(possible.feedback, Singleton<VarManager>.Instance.GetVar<string>(VarName.SURGEON_TEXT));
		// The possible choice voices that possibility's own feedback and adds two more talk
		// events, four in all.
		Assert.Equal(4, moods.Count);

		Select(CorrectAction());
		ClosePopup(popups.Last());
		// Once the scenario ends the surgeon stops talking and no feedback-priority text remains,
		// so the possibility's feedback is no longer shown.
		Assert.Equal(GameEvent.SURGEON_TALK_STOP, moods.Last().type);
		Assert.False(Singleton<SurgeonTextManager>.Instance.HasTextOfPriority(SurgeonTextManager.PRIORITY_FEEDBACK));
		Assert.NotEqual(possible.feedback, Singleton<VarManager>.Instance.GetVar<string>(VarName.SURGEON_TEXT));
	}

	[Fact]
	public void FluctuatingOutputsDriftWithinTheirRangeWhileTheGameRuns()
	{
		Boot(LEVEL_0);
		List<BaseEvent> gameOver = Harness.Record(GameEvent.GAME_OVER);
		PressStart();
		List<OutputVO> outputs = Singleton<GameManager>.Instance.model.fluctuatingOutputs;
		Assert.NotEmpty(outputs);

		// Collects each output's distinct values over ten one-second samples. Every sample must
		// lie within the output's min and max, and more than five distinct values shows it kept
		// drifting.
		var seen = outputs.ToDictionary(o => o, o => new HashSet<float>());
		for (int i = 0; i < 10; i++)
		{
			Harness.Run(1);
			foreach (OutputVO output in outputs)
			{
				float value = Var(output.type);
				Assert.InRange(value, output.minValue, output.maxValue);
				seen[output].Add(value);
			}
		}
		Assert.All(outputs, o => Assert.True(seen[o].Count > 5, o.type));

		// The patient timer runs out: game over.
		Harness.Run(6);
		Assert.Single(gameOver);
		// After game over the outputs stop; values taken at the end are unchanged three seconds
		// later.
		float[] atEnd = outputs.Select(o => Var(o.type)).ToArray();
		Harness.Run(3);
		Assert.Equal(atEnd, outputs.Select(o => Var(o.type)));
	}

	[Fact]
	public void TheTowerShowsTheActorsAndItsActionButtonsJudgeTheSelection()
	{
		Boot(LEVEL_1);
		ScenarioVO diathermyOff = Scenario(7);
		Manager.SetNextScenario(diathermyOff);
		List<BaseEvent> events = Harness.Record(GameEvent.TOWER_OPENED, GameEvent.ACTION_SELECTED, PopupEvent.OPEN);
		PressStart();
		// The roots are fetched once, before the tower is shown, and kept. Later checks read the
		// same objects whether they are active or not.
		GameObject towerTop = Root("TowerUITop"), towerBottom = Root("TowerUIBottom"), gameTop = Root("GameUITop");

		Singleton<EventManager>.Instance.DispatchEvent(new GameEvent(GameEvent.SHOW_TOWER));
		Assert.True(towerTop.activeSelf && towerBottom.activeSelf);
		Assert.False(gameTop.activeSelf);
		Assert.Equal(8, towerBottom.transform.Cast<Transform>().Count(t => t.gameObject.name.StartsWith("ActorView")));
		Assert.Contains(Singleton<VarManager>.Instance.GetVar<string>(VarName.SURGEON_TEXT), Enumerable.Range(1, 3).Select(i => LanguageManager.Gets("SURGEON_PAUSE_SCENARIO_TEXT_" + i)));
		Assert.Single(events, e => e.type == GameEvent.TOWER_OPENED);
		ActorVO diathermy = Singleton<GameManager>.Instance.model.FindActorById(14);
		Singleton<EventManager>.Instance.DispatchEvent(new GameEvent(GameEvent.SHOW_TOWER_ACTOR, diathermy));

		Singleton<EventManager>.Instance.DispatchEvent(new GameEvent(GameEvent.HIDE_TOWER));
		Assert.False(towerTop.activeSelf);
		Assert.True(gameTop.activeSelf);

		// Closed on an actor, the tower opens again on its overview.
		Singleton<EventManager>.Instance.DispatchEvent(new GameEvent(GameEvent.SHOW_TOWER));
		GameObject actors = towerBottom.FindChildByName("TowerActorsUIBottom");
		Assert.True(towerBottom.FindChildByName("TowerTowerUIBottom").activeSelf && !actors.activeSelf);
		Singleton<EventManager>.Instance.DispatchEvent(new GameEvent(GameEvent.SHOW_TOWER_ACTOR, diathermy));
		// After a tenth of a second, the carousel lists the actor's parts, and the action buttons
		// show the first part's actions.
		Harness.Run(0.1f);
		GameObject carousel = actors.FindChildByName("ActorPartButtonsContainer/Scroll View");
		Assert.Equal(diathermy.parts, carousel.GetComponentsInChildren<ActorPartButton>().Select(b => b.actorPart));
		GameObject buttons = actors.FindChildByName("ActionButtonsContainer");
		Assert.Equal(diathermy.parts[0].actions, buttons.GetComponentsInChildren<ActionButton>().Select(b => b.action));

		// The carousel is scrolled (dragged by 75 a part) to the part of the action, then its button is tapped.
		int shownPart = 0;
		System.Func<ActionVO, GameObject> tap = action =>
		{
			int part = diathermy.parts.IndexOf(action.actorPart);
			// Three drags of 25 move the carousel one part. Going from part 0 to part 2 takes 6
			// drags of +25, and going back takes 6 of -25. shownPart remembers the current part,
			// so each tap drags only the difference.
			for (int i = 0; i < 3 * System.Math.Abs(part - shownPart); i++)
				carousel.SendMessage("OnDrag", new Vector2(0, part > shownPart ? 25 : -25));
			shownPart = part;
			Harness.Run(0.1f);
			// Single throws unless exactly one shown button carries the action, so this also
			// checks that the drag brought the action's part into view.
			GameObject button = buttons.GetComponentsInChildren<ActionButton>().Single(b => b.action == action).gameObject;
			// NGUI's click without Harness.Press's frame: the blinking background is checked before its first toggle.
			button.SendMessage("OnClick");
			Assert.Same(action, events.Last(e => e.type == GameEvent.ACTION_SELECTED).data);
			return button;
		};
		ActionVO correct = CorrectAction();
		ActionVO possible = diathermyOff.actionPossibilities.Select(p => p.action).First(a => a != correct);
		// Wrong, then possible, then correct each light their own background. The correct one ends
		// the scenario, so it goes last.
		Assert.True(tap(diathermy.parts[0].actions[0]).FindChildByName("BackgroundIncorrect").activeSelf);
		Assert.True(tap(possible).FindChildByName("BackgroundPossible").activeSelf);
		Assert.True(tap(correct).FindChildByName("BackgroundCorrect").activeSelf);
		Assert.Equal(3, events.Count(e => e.type == GameEvent.ACTION_SELECTED));

		// Closing the feedback popup also closes the tower and brings back the game UI.
		ClosePopup(events.Last(e => e.type == PopupEvent.OPEN));
		Assert.False(towerTop.activeSelf);
		Assert.True(gameTop.activeSelf);
	}
}
