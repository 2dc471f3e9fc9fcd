using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Xunit;

/// <summary>
/// Test helpers: a clean engine with its own data folder, frames, and a recorder of game events.
/// </summary>
static class Harness
{
	/// <summary>Destroys everything, restarts the clock, points the data folder at a new empty folder
	/// and the web server at a loopback port where nothing listens.</summary>
	public static string Reset(int seed = 1)
	{
		Engine.Reset();
		UnityEngine.Random.seed = seed;
		string data = Path.Combine(Path.GetTempPath(), "game-tests", Guid.NewGuid().ToString("N"));
		Application.persistentDataPath = data;
		// No test calls the address the game names: tests with the server stand-in point it there.
		Singleton<SettingsManager>.Instance.endpoint = ServerProcess.FreeUrl();
		return data;
	}

	/// <summary>Runs frames of 1/30 s for that many seconds.</summary>
	public static void Run(float seconds)
	{
		Engine.Run(seconds);
	}

	/// <summary>What the player's press does for a tap on the object: NGUI's OnPress(true),
	/// OnPress(false) and OnClick, Unity's OnMouseDown, then one frame.</summary>
	public static void Press(GameObject target)
	{
		Assert.True(target != null, "nothing to press");
		target.SendMessage("OnPress", true);
		target.SendMessage("OnPress", false);
		target.SendMessage("OnClick");
		target.SendMessage("OnMouseDown");
		Engine.Step(1 / 30f);
	}

	/// <summary>A press on the object of that name or path (GameObject.Find), as the player's press PATH.</summary>
	public static void Press(string path)
	{
		Press(GameObject.Find(path));
	}

	/// <summary>Records every event of the given types that reaches the EventManager.</summary>
	public static List<BaseEvent> Record(params string[] types)
	{
		var events = new List<BaseEvent>();
		foreach (string type in types)
			Singleton<EventManager>.Instance.AddEventListener(type, e => events.Add(e));
		return events;
	}
}
