/*
 * Checks the debug tools end to end. A game is booted with the debug menu on, and the menu's
 * scenario and level buttons are compared with the active scenarios and the level list. A chosen
 * scenario and level then start a game. A separate check has the screenshot manager write its
 * file. Both start from Harness.Reset and advance frames with Harness.Run.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// The developer's tools: the debug menu and screenshots.
/// </summary>
public class DebugMenuTests
{
	/// <summary>
	/// Collects the direct children of the named object in hierarchy order. GameObject.Find returns
	/// only active objects, so the container must be shown when this runs.
	/// </summary>
	static GameObject[] Children(string container)
	{
		return GameObject.Find(container).transform.Cast<Transform>().Select(t => t.gameObject).ToArray();
	}

	[Fact]
	public void DebugMenuPicksTheNextScenarioAndLevelAndStartsAGameWithoutTutorial()
	{
		Harness.Reset();
		// A debug build: the menu var is set before the game registers its default.
		Singleton<VarManager>.Instance.RegisterVar(new VarData<bool>(VarName.DEBUG_MENU, true));
		new GameObject("InitMain").AddComponent<InitMain>();
		Harness.Run(1);
		var tutorials = Harness.Record(GameEvent.TUTORIAL_STARTED);

		Harness.Press(GameObject.Find("DebugButton"));
		Harness.Run(1);
		GameObject[] scenarioButtons = Children("ScenarioButtonsContainer");
		GameObject[] levelButtons = Children("LevelButtonsContainer");
		ScenarioVO[] active = Singleton<GameManager>.Instance.model.scenarios.Where(s => s.active).ToArray();
		Level level = Singleton<LevelManager>.Instance.levels[4];
		ScenarioVO hypotension = active.Single(s => s.name == "Patient hypotension");
		string[] scenarioTitles = scenarioButtons.Select(b => b.transform.Find("ScenarioTitleText").GetComponent<UILabel>().text).ToArray();
		string[] levelNumbers = levelButtons.Select(b => b.GetComponentInChildren<UILabel>().text).ToArray();
		// Buttons are picked by their position among the active scenarios. The title check below
		// shows that the buttons list exactly the active scenarios, in model order.
		Harness.Press(scenarioButtons[Array.IndexOf(active, hypotension)]);
		Harness.Press(levelButtons[4]);
		Singleton<EventManager>.Instance.DispatchEvent(new BaseEvent(GameEvent.NEXT));
		Harness.Run(3);

		Assert.Equal(active.Select(s => s.number + "." + s.subNumber + " " + s.name), scenarioTitles);
		Assert.Equal(Singleton<LevelManager>.Instance.levels.Select(l => (l.index + 1).ToString()), levelNumbers);
		Assert.Equal(StateNames.GAME, Singleton<StateManager>.Instance.state);
		// Picking level 4 shows up as experience equal to that level's experienceNeeded. The game
		// then runs in debug mode, and no tutorial start is recorded.
		Assert.Equal(level.experienceNeeded, Singleton<VarManager>.Instance.GetVar<int>(VarName.EXPERIENCE));
		Assert.True(Singleton<VarManager>.Instance.GetVar<bool>(VarName.DEBUG_MODE));
		Assert.Same(hypotension, Singleton<ScenarioManager>.Instance.currentScenario);
		Assert.Empty(tutorials);
	}

	[Fact]
	public void TakeScreenshotWritesThePngToTheDataFolder()
	{
		string data = Harness.Reset();
		new GameObject("GameCamera").AddComponent<Camera>().gameObject.AddComponent<ScreenshotCamera>();
		string saved = null;
		Singleton<ScreenshotManager>.Instance.screenshotSaved += path => saved = path;

		Singleton<ScreenshotManager>.Instance.TakeScreenshot();
		// A tenth of a second of frames lets the capture finish. The screenshotSaved handler gets
		// the full path under the folder Harness.Reset returned.
		Harness.Run(0.1f);

		Assert.Equal(Path.Combine(data, ScreenshotManager.DEFAULT_FILENAME + ".png"), saved);
		Assert.True(File.Exists(saved));
	}
}
