/*
 * Builds either only the managers and start-up commands the tutorials need, or the whole game
 * through InitMain. Tutorials are then driven through TutorialManager and CONTINUE_TUTORIAL
 * events. Progress is read from the surgeon text, the overlays under UI Root and recorded tutorial
 * events. UpdateCurrentTutorial chooses a tutorial for the current level and StartTutorials plays
 * it, so experience must be set before the update.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// The in-game tutorials: which one the TutorialManager picks, how it plays its steps, and what
/// the game does not count while it plays.
/// </summary>
public class TutorialTests
{
	/// <summary>The parts of GameManager.Init that the tutorials rest on, in its order.</summary>
	static void Init()
	{
		Harness.Reset();
		Singleton<LanguageManager>.Instance.LoadLanguage("en");
		Singleton<SurgeonTextManager>.Instance.Init();
		new InitResourcesCommand().Execute();
		new InitModelCommand().Execute();
		new InitVarsCommand().Execute();
		new InitlevelsCommand().Execute();
		new InitTutorialsCommand().Execute();
	}

	static TutorialManager Manager { get { return Singleton<TutorialManager>.Instance; } }

	static string SurgeonText { get { return Singleton<VarManager>.Instance.GetVar<string>(VarName.SURGEON_TEXT); } }

	static string Text(string id)
	{
		// Checks the id exists before reading it, so a missing text fails with its id as the
		// message.
		Assert.True(Singleton<LanguageManager>.Instance.HasId(id), id);
		return Singleton<LanguageManager>.Instance.GetById(id);
	}

	/// <summary>The modal overlays on the screen.</summary>
	static List<string> Overlays()
	{
		var names = new List<string>();
		foreach (Transform child in GameObject.Find("UI Root").transform)
			names.Add(child.gameObject.name);
		return names;
	}

	static void Continue()
	{
		Singleton<EventManager>.Instance.DispatchEvent(new TutorialEvent("CONTINUE_TUTORIAL"));
	}

	[Fact]
	public void GameBasicsPlaysItsStepsAtLevelZeroAndEndsAfterTheLastContinue()
	{
		Init();
		// The game scene's continue button and tutorial overlay; both hide themselves at Start.
		GameObject nextButton = GameObject.Find("TutorialNextButton");
		GameObject gameOverlay = GameObject.Find("GameTutorialOverlay");
		Harness.Run(0.1f);
		List<BaseEvent> events = Harness.Record(GameEvent.TUTORIAL_STARTED, GameEvent.TUTORIAL_COMPLETE);

		Manager.UpdateCurrentTutorial();
		Assert.True(Manager.hasActiveTutorial);
		Manager.StartTutorials();

		Assert.Equal(new[] { GameEvent.TUTORIAL_STARTED }, events.Select(e => e.type));
		Assert.Equal(0, Singleton<VarManager>.Instance.GetVar<int>(VarName.TUTORIAL_LEVEL));
		Assert.True(gameOverlay.activeSelf);
		Assert.Equal(new[] { "ModalOverlaySurgeonOnly(Clone)" }, Overlays());
		// Each of the six steps shows its numbered text over a single overlay. Pressing the next
		// button moves on, and after the sixth press the button stays hidden.
		for (int n = 1; n <= 6; n++)
		{
			Assert.Equal(Text("GAME_BASICS_TUTORIAL_" + n), SurgeonText);
			Assert.Single(Overlays());
			Assert.True(Manager.hasActiveTutorial);
			Assert.True(nextButton.activeSelf);
			Harness.Press(nextButton);
			Assert.Equal(n < 6, nextButton.activeSelf);
		}

		// Completion removes the overlay, hides the game overlay and clears the surgeon text.
		Assert.Equal(new[] { GameEvent.TUTORIAL_STARTED, GameEvent.TUTORIAL_COMPLETE }, events.Select(e => e.type));
		Assert.False(Manager.hasActiveTutorial);
		Assert.Empty(Overlays());
		Assert.False(gameOverlay.activeSelf);
		Assert.Equal(string.Empty, SurgeonText);
	}

	[Fact]
	public void AtLevelOneThatLevelsTutorialIsChosenAndPlaysOnlyOnce()
	{
		Init();
		Harness.Run(0.1f);
		// One point of experience gives virtual level 1, which picks the single-solutions tutorial
		// instead of game basics.
		Singleton<VarManager>.Instance.SetVar<int>(VarName.EXPERIENCE, 1);
		Assert.Equal(1, Singleton<VarManager>.Instance.GetVar<int>(VarName.VIRTUAL_LEVEL));

		Manager.UpdateCurrentTutorial();
		Manager.StartTutorials();
		Assert.Equal(Text("SOLVING_SINGLE_SOLUTIONS_TUTORIAL_1"), SurgeonText);
		// Five continues finish it. The next update finds no tutorial, so a finished one is not
		// chosen again.
		for (int n = 0; n < 5; n++)
			Continue();
		Assert.False(Manager.hasActiveTutorial);

		Manager.UpdateCurrentTutorial();
		Assert.False(Manager.hasActiveTutorial);
	}

	[Fact]
	public void AVarTargetIsReachedWhenTheValueRisesPastItAndAnEqualTargetFailsPastIt()
	{
		Harness.Reset();
		Singleton<VarManager>.Instance.RegisterVar(new VarData<int>(VarName.VIRTUAL_LEVEL, 0));
		var atLeastTwo = new Objective("AT_LEAST_TWO");
		atLeastTwo.AddTarget(new ObjectiveVarTarget(VarName.VIRTUAL_LEVEL, 2, ComparisonType.GREATER_THAN_OR_EQUAL));
		var exactlyTwo = new Objective("EXACTLY_TWO");
		exactlyTwo.AddTarget(new ObjectiveVarTarget(VarName.VIRTUAL_LEVEL, 2, ComparisonType.EQUAL));
		bool failed = false;
		exactlyTwo.Failed += o => failed = true;

		// The value jumps from 0 to 3 in one set. The greater-or-equal target is reached, while
		// the equal target is passed over and its objective fails.
		Singleton<VarManager>.Instance.SetVar<int>(VarName.VIRTUAL_LEVEL, 3);

		Assert.True(atLeastTwo.isCompleted);
		Assert.False(exactlyTwo.isCompleted);
		Assert.True(failed);
	}

	[Fact]
	public void WhileATutorialPlaysMistakesAreNotCounted()
	{
		Harness.Reset();
		new GameObject("InitMain").AddComponent<InitMain>();
		Harness.Run(1);
		// Experience 1 makes the level-one tutorial start with the game, before the scenario.
		Singleton<VarManager>.Instance.SetVar<int>(VarName.EXPERIENCE, 1);
		ScenarioManager scenarios = Singleton<ScenarioManager>.Instance;
		ScenarioVO foggyLens = Singleton<GameManager>.Instance.model.scenarios.First(s => s.id == 2);
		scenarios.SetNextScenario(foggyLens);
		List<BaseEvent> events = Harness.Record(GameEvent.TUTORIAL_STARTED, GameEvent.START_SCENARIO, GameEvent.ACTION_INCORRECT);

		Harness.Press("StartGameButton");
		Harness.Run(0.5f);
		Assert.Equal(new[] { GameEvent.TUTORIAL_STARTED, GameEvent.START_SCENARIO }, events.Select(e => e.type));
		Assert.Equal(Text("SOLVING_SINGLE_SOLUTIONS_TUTORIAL_1"), SurgeonText);

		ActionVO wrong = Singleton<GameManager>.Instance.model.actors.SelectMany(a => a.parts).SelectMany(p => p.actions)
			.First(a => !foggyLens.actionPossibilities.Any(p => p.action == a));
		// The wrong choice is still reported as ACTION_INCORRECT, but the error count stays at
		// zero while the tutorial plays.
		Singleton<EventManager>.Instance.DispatchEvent(new GameEvent(GameEvent.ACTION_SELECTED, wrong, null));
		Assert.Equal(GameEvent.ACTION_INCORRECT, events.Last().type);
		Assert.Equal(0, Singleton<VarManager>.Instance.GetVar<int>(VarName.NR_OF_ERRORS));
	}
}
