// The start of the game, doing the engine's part and no more: it makes the "init" scene with an
// InitMain object, runs frames of 1/30 s, turns taps and drags into the messages NGUI and
// FingerGestures send, and reads commands, one a line, from standard input:
//   wait SECONDS | press PATH-or-#id | drag #id DX DY | show | quit
// Options: --data DIR (the data folder), --endpoint URL (the game's web server; by default the
// server stand-in's address on this machine, so no run calls the address the code names).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;

static class Program
{
	const float Frame = 1 / 30f;
	static readonly Dictionary<GameObject, int> _ids = new Dictionary<GameObject, int>();

	static int Main(string[] args)
	{
		Singleton<SettingsManager>.Instance.endpoint = "http://127.0.0.1:5005";
		for (int i = 0; i + 1 < args.Length; i += 2)
		{
			if (args[i] == "--data")
				Application.persistentDataPath = args[i + 1];
			else if (args[i] == "--endpoint")
				Singleton<SettingsManager>.Instance.endpoint = args[i + 1];
		}
		Application.LoadLevel("init");
		Engine.Step(Frame);
		new GameObject("InitMain").AddComponent<InitMain>();
		Engine.Step(Frame);

		string line;
		while ((line = Console.ReadLine()) != null)
		{
			string[] words = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
			if (words.Length == 0)
				continue;
			Console.WriteLine("> " + line.Trim());
			switch (words[0])
			{
				case "wait":
					Engine.Run(float.Parse(words[1], CultureInfo.InvariantCulture));
					break;
				case "press":
					Press(Target(words[1]));
					break;
				case "drag":
					GameObject dragged = Target(words[1]);
					if (dragged != null)
					{
						dragged.SendMessage("OnMouseDown");
						FingerGestures.FireDrag(dragged, new Vector2(float.Parse(words[2], CultureInfo.InvariantCulture), float.Parse(words[3], CultureInfo.InvariantCulture)));
						Engine.Step(Frame);
					}
					break;
				case "show":
					foreach (GameObject root in Engine.RootObjects())
						Show(root, 0);
					break;
				case "quit":
					Engine.Broadcast("OnApplicationQuit");
					return 0;
				default:
					Console.WriteLine("unknown command: " + words[0]);
					break;
			}
		}
		Engine.Broadcast("OnApplicationQuit");
		return 0;
	}

	/// <summary>An object by #id from show, or by name or path.</summary>
	static GameObject Target(string path)
	{
		if (!path.StartsWith("#"))
			return GameObject.Find(path);
		int id = int.Parse(path.Substring(1));
		GameObject found = _ids.FirstOrDefault(kv => kv.Value == id && kv.Key != null).Key;
		if (found == null)
			Console.WriteLine("no object " + path);
		return found;
	}

	/// <summary>What NGUI and Unity send for a tap on the object.</summary>
	static void Press(GameObject target)
	{
		if (target == null)
			return;
		target.SendMessage("OnPress", true);
		target.SendMessage("OnPress", false);
		target.SendMessage("OnClick");
		target.SendMessage("OnMouseDown");
		Engine.Step(Frame);
	}

	static void Show(GameObject go, int depth)
	{
		if (!go.activeSelf)
			return;
		if (!_ids.TryGetValue(go, out int id))
			_ids[go] = id = _ids.Count + 1;
		UILabel label = go.GetComponents<UILabel>().FirstOrDefault();
		Console.WriteLine(new string(' ', depth * 2) + "#" + id + " " + go.name + (label != null && !string.IsNullOrEmpty(label.text) ? " \"" + label.text.Replace("\n", " ") + "\"" : ""));
		foreach (Transform child in go.transform)
			Show(child.gameObject, depth + 1);
	}
}
