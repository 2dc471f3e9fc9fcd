using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// The game as the player goes through it: the title, a game from its start to its end, the score
/// screen, the pause menu, the locked game's popups and the progress kept from one start to the
/// next. Every test boots like the player (an InitMain object, frames) and taps named objects.
/// </summary>
public class GameFlowTests
{
	const string POPUP_LAYER = "PopupUI(Clone)/PopupLayer";

	static VarManager Vars { get { return Singleton<VarManager>.Instance; } }

	static ScenarioManager Scenarios { get { return Singleton<ScenarioManager>.Instance; } }

	static string Text(string id) { return Singleton<LanguageManager>.Instance.GetById(id); }

	static string Label(string path) { return GameObject.Find(path).GetComponent<UILabel>().text; }

	static float Var(string name) { return Vars.GetVar<float>(name); }

	/// <summary>An object at the top of the scene, active or not (GameObject.Find sees only active ones).</summary>
	static GameObject Root(string name) { return Engine.RootObjects().Single(g => g.name == name); }

	/// <summary>Starts the game on the current data folder: an InitMain object, a second of frames.</summary>
	static void StartUp()
	{
		new GameObject("InitMain").AddComponent<InitMain>();
		Harness.Run(1);
	}

	/// <summary>A start with a new data folder, on the title with this progress.</summary>
	static void Boot(int experience = 0)
	{
		Harness.Reset();
		StartUp();
		Vars.SetVar(VarName.EXPERIENCE, experience);
	}

	static void PressStart()
	{
		Harness.Press("StartGameButton");
		Harness.Run(0.5f);
	}

	/// <summary>Taps the continue button until the tutorial of the level has played.</summary>
	static void FinishTutorial()
	{
		for (int i = 0; i < 10 && Singleton<TutorialManager>.Instance.hasActiveTutorial; i++)
			Harness.Press("TutorialNextButton");
		Assert.False(Singleton<TutorialManager>.Instance.hasActiveTutorial);
	}

	/// <summary>Lets the timer run out: what is left of it is less than a frame.</summary>
	static void RunOut(string timer)
	{
		Vars.SetVar(timer, 0.01f);
		Harness.Run(0.1f);
	}

	static string[] OpenPopups()
	{
		return GameObject.Find(POPUP_LAYER).transform.Cast<Transform>().Select(t => t.gameObject.name).Where(n => n != "ModalLayer(Clone)").ToArray();
	}

	static GameObject Popup(string name)
	{
		return GameObject.Find(POPUP_LAYER).transform.Cast<Transform>().Single(t => t.gameObject.name == name + "(Clone)").gameObject;
	}

	/// <summary>A tap on a button of an open popup, once the popup has had a frame to wire it.</summary>
	static void Tap(string popup, string button)
	{
		Harness.Run(0.1f);
		Harness.Press(Popup(popup).FindChildByName(button));
		Harness.Run(0.1f);
	}

	/// <summary>Whether the object has a child of that name (without making one, as Find does on a placeholder).</summary>
	static bool HasChild(string path, string child)
	{
		return GameObject.Find(path).transform.Cast<Transform>().Any(t => t.gameObject.name == child);
	}

	static int Blocks()
	{
		return GameObject.Find("BlockContainer").GetComponentsInChildren<Block>().Length;
	}

	static ScenarioVO Scenario(int id)
	{
		return Singleton<GameManager>.Instance.model.scenarios.First(s => s.id == id);
	}

	/// <summary>The choice the tower's action button sends.</summary>
	static void Select(ActionVO action)
	{
		Singleton<EventManager>.Instance.DispatchEvent(new GameEvent(GameEvent.ACTION_SELECTED, action, null));
	}

	/// <summary>Picks the right action for the current scenario and closes the feedback; next comes the given scenario, if any.</summary>
	static void Solve(ScenarioVO next = null)
	{
		ScenarioController controller = Scenarios.currentScenarioController;
		Select(controller.scenario.actionPossibilities.Select(p => p.action).First(controller.IsActionCorrect));
		if (next != null)
			Scenarios.SetNextScenario(next);
		Tap("FeedbackPopupPositive", "CloseButton");
	}

	/// <summary>Four actions that do not belong to the current scenario fail it; closes the feedback.</summary>
	static void Fail()
	{
		ScenarioVO scenario = Scenarios.currentScenario;
		foreach (ActionVO wrong in Singleton<GameManager>.Instance.model.actors.SelectMany(a => a.parts).SelectMany(p => p.actions)
			.Where(a => !scenario.actionPossibilities.Any(p => p.action == a)).Take(4))
			Select(wrong);
		Harness.Run(2.1f);
		Tap("FeedbackPopupNegative", "CloseButton");
	}

	/// <summary>Taps a block and then the neighbour it swaps with into a row of three.</summary>
	static void MakeAMatch()
	{
		Grid grid = Object.FindObjectOfType<Game>().grid;
		int w = grid.levelWidth, h = grid.levelHeight;
		var t = new int[w, h];
		for (int x = 0; x < w; x++)
			for (int y = 0; y < h; y++)
				t[x, y] = grid.getBlock(x, y).type;
		System.Func<bool> run = () => Enumerable.Range(0, w * h).Any(i =>
		{
			int x = i % w, y = i / w;
			return (x >= 2 && t[x, y] == t[x - 1, y] && t[x, y] == t[x - 2, y]) || (y >= 2 && t[x, y] == t[x, y - 1] && t[x, y] == t[x, y - 2]);
		});
		for (int x = 0; x < w; x++)
			for (int y = 0; y < h; y++)
				foreach (var (nx, ny) in new[] { (x + 1, y), (x, y + 1) })
				{
					if (nx >= w || ny >= h)
						continue;
					(t[x, y], t[nx, ny]) = (t[nx, ny], t[x, y]);
					bool match = run();
					(t[x, y], t[nx, ny]) = (t[nx, ny], t[x, y]);
					if (!match)
						continue;
					Harness.Press(grid.getBlock(x, y).gameObject);
					Harness.Press(grid.getBlock(nx, ny).gameObject);
					return;
				}
		Assert.Fail("no swap makes a match");
	}

	[Fact]
	public void TheTitleNamesTheLevelAndOffersTheCodeWhileLocked()
	{
		Harness.Reset();
		StartUp();
		Transform gui = GameObject.Find("UI Root/GUI").transform;
		GameObject submitCode = gui.Find("SubmitCodeButton").gameObject, info = gui.Find("InfoButton").gameObject;

		Assert.Equal(StateNames.TITLE, Application.loadedLevelName);
		Assert.Equal(Text("LEVEL_NAME_0"), Label("LevelName"));
		Assert.True(submitCode.activeSelf);
		Assert.False(info.activeSelf);
	}

	[Fact]
	public void StartLoadsTheLevelFillsTheBoardPlaysTheLevelsTutorialAndThenTheClocksRun()
	{
		Boot(1);
		List<BaseEvent> events = Harness.Record(GameEvent.TUTORIAL_STARTED, GameEvent.START_GAME, GameEvent.START_SCENARIO, GameEvent.TUTORIAL_COMPLETE);

		PressStart();
		Harness.Run(1);

		Assert.Equal((StateNames.GAME, StateNames.GAME), (Application.loadedLevelName, Singleton<StateManager>.Instance.state));
		Assert.Equal(49, Blocks());
		Assert.Equal(new[] { GameEvent.TUTORIAL_STARTED, GameEvent.START_GAME, GameEvent.START_SCENARIO }, events.Select(e => e.type));
		Assert.Equal(Text("SOLVING_SINGLE_SOLUTIONS_TUTORIAL_1"), Vars.GetVar<string>(VarName.SURGEON_TEXT));
		Assert.NotNull(Scenarios.currentScenario);
		Assert.Equal((60f, 15f), (Var(VarName.TIME), Var(VarName.PATIENT_TIME)));

		FinishTutorial();
		Assert.Equal(GameEvent.TUTORIAL_COMPLETE, events.Last().type);
		Harness.Run(2);
		Assert.InRange(Var(VarName.TIME), 57.9f, 58f);
		Assert.InRange(Var(VarName.PATIENT_TIME), 12.9f, 13f);
	}

	[Fact]
	public void WhenTheTimeRunsOutTheBoardClearsForTheScoreAndWhenThePatientTimeRunsOutItIsGameOver()
	{
		Boot();
		PressStart();
		FinishTutorial();
		Harness.Run(1);
		List<BaseEvent> events = Harness.Record(GameEvent.FINISH, GameEvent.GAME_OVER, GameEvent.END_GAME);
		Assert.Equal(49, Blocks());

		RunOut(VarName.TIME);
		Assert.Equal(new[] { GameEvent.FINISH }, events.Select(e => e.type));
		Assert.True(Vars.GetVar<bool>(VarName.GAME_OVER));
		Assert.True(HasChild("GameUIBottom", "GameFinishMessage(Clone)"));
		Harness.Run(2);
		Assert.Equal(0, Blocks());
		Harness.Run(3);
		Assert.Equal(StateNames.SCORE, Application.loadedLevelName);
		Assert.Equal(GameEvent.END_GAME, events.Last().type);

		Boot();
		PressStart();
		FinishTutorial();
		Harness.Run(1);
		events = Harness.Record(GameEvent.FINISH, GameEvent.GAME_OVER, GameEvent.START_GAME);

		RunOut(VarName.PATIENT_TIME);
		Assert.Equal(new[] { GameEvent.FINISH, GameEvent.GAME_OVER }, events.Select(e => e.type));
		Assert.True(HasChild("GameUIBottom", "GameOverMessage(Clone)"));
		Assert.False(HasChild("GameUIBottom", "GameFinishMessage(Clone)"));
		float time = Var(VarName.TIME);
		Harness.Run(3);
		Assert.Equal(new[] { "GameOverPopup(Clone)" }, OpenPopups());
		Assert.Equal(time, Var(VarName.TIME));
		// The blocks have fallen off the board.
		Assert.Equal(49, Blocks());
		Assert.All(GameObject.Find("BlockContainer").GetComponentsInChildren<Block>(), b => Assert.True(b.transform.localPosition.y < 0));

		// Its retry button starts a new game.
		Tap("GameOverPopup", "RetryButton");
		Harness.Run(0.5f);
		Assert.Equal(GameEvent.START_GAME, events.Last().type);
		Assert.Empty(OpenPopups());
		Assert.False(Vars.GetVar<bool>(VarName.GAME_OVER));
		Assert.InRange(Var(VarName.PATIENT_TIME), 14, 15);
	}

	[Fact]
	public void TheScoreScreenCountsTheGameAddsExperienceForSolvedCasesAndLeadsToANewGameOrTheTitle()
	{
		Boot(1);
		Vars.SetVar(VarName.HIGHSCORE, 1000);
		Scenarios.SetNextScenario(Scenario(13));
		PressStart();
		Assert.True(Scenario(13).tutorial);
		Solve(Scenario(2));
		Solve(Scenario(1));
		FinishTutorial();
		Fail();
		RunOut(VarName.TIME);
		Harness.Run(5);
		Assert.Equal(StateNames.SCORE, Application.loadedLevelName);

		// The score counts up; the tutorial case earns neither points nor experience: 1 + 1 of the 6
		// that level 2 needs.
		Assert.Equal("0", Label("ScoreText"));
		Harness.Run(6);
		Assert.Equal("5000", Label("ScoreText"));
		Assert.Equal(Text("SCORE_STATE_FEEDBACK_1"), Label("ScoreTitle"));
		Assert.Equal(5000, Vars.GetVar<int>(VarName.HIGHSCORE));
		Assert.Equal(2, Vars.GetVar<int>(VarName.EXPERIENCE));
		Assert.Equal("4", Label("ScenariosSolvedCountText"));
		Assert.False(Root("LevelUpMessage").activeSelf);
		Assert.Equal(Scenario(1).explanation, Label("ScenarioExplanationText"));
		Assert.Equal(new Vector3(150, -300, 0), GameObject.Find("RetryButton").transform.localPosition);

		List<BaseEvent> starts = Harness.Record(GameEvent.START_GAME);
		Harness.Press("RetryButton");
		Harness.Run(0.5f);
		Assert.Single(starts);
		Assert.Equal(StateNames.GAME, Application.loadedLevelName);

		// Five cases solved: the experience stops at level 2's 6, which is reached.
		for (int i = 0; i < 5; i++)
			Solve();
		RunOut(VarName.TIME);
		Harness.Run(11);
		Assert.Equal(("25000", 25000), (Label("ScoreText"), Vars.GetVar<int>(VarName.HIGHSCORE)));
		Assert.Equal(Text("SCORE_STATE_FEEDBACK_2"), Label("ScoreTitle"));
		Assert.Equal(6, Vars.GetVar<int>(VarName.EXPERIENCE));
		Assert.True(Root("LevelUpMessage").activeSelf);
		Assert.Equal(Text("LEVEL_NAME_2"), Root("LevelUpMessage").FindChildByName("LevelName").GetComponent<UILabel>().text);
		Assert.Equal(Text("SCORE_STATE_NO_FAILED_SCENARIOS_MESSAGE"), Label("ScenarioExplanationText"));

		Harness.Press("QuitButton");
		Harness.Run(0.5f);
		Assert.Equal(StateNames.TITLE, Application.loadedLevelName);
		Assert.Equal(Text("LEVEL_NAME_2"), Label("LevelName"));
	}

	[Fact]
	public void ALockedPlayerAboveTheOpenLevelsPlaysFromTheLockedPopupAndEarnsNothing()
	{
		Boot(6);
		PressStart();
		GameObject locked = Popup("LockedPopupGame");
		Assert.Equal(StateNames.TITLE, Application.loadedLevelName);
		Assert.Equal((true, false, false), (locked.FindChildByName("PlayButton").activeSelf, locked.FindChildByName("RetryButton").activeSelf, locked.FindChildByName("CloseButton").activeSelf));

		// Play gives a game at the open level.
		Scenarios.SetNextScenario(Scenario(2));
		Tap("LockedPopupGame", "PlayButton");
		Harness.Run(0.5f);
		Assert.Equal(StateNames.GAME, Application.loadedLevelName);
		Assert.Equal(Text("SOLVING_SINGLE_SOLUTIONS_TUTORIAL_1"), Vars.GetVar<string>(VarName.SURGEON_TEXT));
		FinishTutorial();
		Solve(Scenario(1));
		RunOut(VarName.TIME);
		Harness.Run(10);

		Assert.Equal(StateNames.SCORE, Application.loadedLevelName);
		Assert.Equal(new[] { Scenario(2) }, Scenarios.completedScenarios);
		Assert.Equal(6, Vars.GetVar<int>(VarName.EXPERIENCE));
		Assert.False(Root("LevelUpMessage").activeSelf);

		Harness.Press("RetryButton");
		locked = Popup("LockedPopupGame");
		Assert.Equal((false, true, true), (locked.FindChildByName("PlayButton").activeSelf, locked.FindChildByName("RetryButton").activeSelf, locked.FindChildByName("CloseButton").activeSelf));
		Tap("LockedPopupGame", "RetryButton");
		Harness.Run(0.5f);
		Assert.Equal(StateNames.GAME, Application.loadedLevelName);
		Assert.Empty(OpenPopups());
	}

	[Fact]
	public void ThePauseMenuStopsTheClocksAndResumesRestartsOrQuitsToTheTitle()
	{
		Boot(1);
		PressStart();
		FinishTutorial();
		List<BaseEvent> events = Harness.Record(GameEvent.START_GAME, GameEvent.QUIT_GAME);

		Harness.Press("PauseButton");
		Assert.True(Vars.GetVar<bool>(VarName.PAUSE));
		Assert.Equal(new[] { "PausePopup(Clone)" }, OpenPopups());
		float time = Var(VarName.TIME), patientTime = Var(VarName.PATIENT_TIME);
		Harness.Run(1);
		Assert.Equal((time, patientTime), (Var(VarName.TIME), Var(VarName.PATIENT_TIME)));

		Tap("PausePopup", "ResumeButton");
		Harness.Run(1);
		Assert.Empty(OpenPopups());
		Assert.False(Vars.GetVar<bool>(VarName.PAUSE));
		Assert.True(Var(VarName.TIME) < time && Var(VarName.PATIENT_TIME) < patientTime);

		// Restart: a new game with full clocks; its tutorial has already played.
		Harness.Press("PauseButton");
		Tap("PausePopup", "RestartButton");
		Harness.Run(0.5f);
		Assert.Equal(new[] { GameEvent.START_GAME }, events.Select(e => e.type));
		Assert.Empty(OpenPopups());
		Assert.False(Vars.GetVar<bool>(VarName.PAUSE));
		Assert.InRange(Var(VarName.TIME), 59, 60);

		Harness.Press("PauseButton");
		Tap("PausePopup", "QuitButton");
		Assert.Equal(GameEvent.QUIT_GAME, events.Last().type);
		Harness.Run(0.5f);
		Assert.Equal(StateNames.TITLE, Application.loadedLevelName);
		Assert.Empty(OpenPopups());
		Assert.False(Vars.GetVar<bool>(VarName.PAUSE));
	}

	[Fact]
	public void SubmitCodeLeadsThroughTheLockedMenuToTheUnlockPopupAndItsInfoOpensTheInfoAddress()
	{
		Boot();
		Harness.Press("UI Root/GUI/SubmitCodeButton");
		Assert.Equal(new[] { "LockedPopupMenu(Clone)" }, OpenPopups());
		Tap("LockedPopupMenu", "InfoButton");
		Assert.Equal(Singleton<SettingsManager>.Instance.moreInfoURL, Application.lastOpenedURL);

		Tap("LockedPopupMenu", "UnlockButton");
		Assert.Equal(new[] { "UnlockPopup(Clone)" }, OpenPopups());
		Tap("UnlockPopup", "CloseButton");
		Assert.Empty(OpenPopups());
		Assert.True(Vars.GetVar<bool>(VarName.LOCKED));
	}

	[Fact]
	public void TheFirstGamesExperienceAndHighscoreAreThereOnTheNextStart()
	{
		string data = Harness.Reset();
		StartUp();
		PressStart();
		FinishTutorial();
		Harness.Run(1);
		MakeAMatch();
		Harness.Run(2);
		int score = Vars.GetVar<int>(VarName.SCORE);
		Assert.True(score >= 100);
		RunOut(VarName.TIME);
		Harness.Run(10);
		// A first game earns the way to level 1.
		Assert.Equal(StateNames.SCORE, Application.loadedLevelName);
		Assert.True(Root("LevelUpMessage").activeSelf);
		Assert.False(Root("ScenariosSolvedContainer").activeSelf);

		Engine.Reset();
		Application.persistentDataPath = data;
		Singleton<SettingsManager>.Instance.endpoint = ServerProcess.FreeUrl();
		StartUp();

		Assert.Equal((1, score, true), (Vars.GetVar<int>(VarName.EXPERIENCE), Vars.GetVar<int>(VarName.HIGHSCORE), Vars.GetVar<bool>(VarName.LOCKED)));
		Assert.Equal(Text("LEVEL_NAME_1"), Label("LevelName"));
		// The next game is one of level 1, with its tutorial.
		PressStart();
		Assert.Equal(1, Vars.GetVar<int>(VarName.LEVEL));
		Assert.Equal(Text("SOLVING_SINGLE_SOLUTIONS_TUTORIAL_1"), Vars.GetVar<string>(VarName.SURGEON_TEXT));
	}
}
