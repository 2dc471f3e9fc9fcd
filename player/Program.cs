// The start of the game, doing the engine's part and no more: it makes the "init" scene with an
// InitMain object, runs frames of 1/30 s, turns taps and drags into the messages NGUI and
// FingerGestures send, and reads commands, one a line, from standard input:
//   wait SECONDS | press PATH-or-#id | drag #id DX DY | type PATH TEXT | send EVENT [ACTOR] |
//   var NAME | show | quit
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
					if (Takes(words, "wait SECONDS", 1))
						Engine.Run(Number(words[1]));
					break;
				case "press":
					if (Takes(words, "press PATH-or-#id"))
						Press(Target(string.Join(" ", words.Skip(1))));
					break;
				case "drag":
					GameObject dragged = Takes(words, "drag #id DX DY", 2, 3) ? Target(words[1]) : null;
					if (dragged != null)
					{
						var delta = new Vector2(Number(words[2]), Number(words[3]));
						dragged.SendMessage("OnMouseDown");
						dragged.SendMessage("OnDrag", delta);
						FingerGestures.FireDrag(dragged, delta);
						Engine.Step(Frame);
					}
					break;
				case "type":
					GameObject field = Takes(words, "type PATH TEXT") ? Target(words[1]) : null;
					if (field != null)
						field.GetComponent<UIInput>().value = line.Trim().Substring(words[0].Length + 1 + words[1].Length).TrimStart();
					break;
				case "send":
					if (Takes(words, "send EVENT [ACTOR]"))
						Send(words[1], words.Length > 2 ? words[2] : null);
					break;
				case "var":
					if (Takes(words, "var NAME"))
						Console.WriteLine(Singleton<VarManager>.Instance.HasVar(words[1]) ? words[1] + " = " + Singleton<VarManager>.Instance.GetVarString(words[1]) : "no var " + words[1]);
					break;
				case "show":
					foreach (GameObject root in Engine.RootObjects())
						Show(root, 0);
					break;
				case "quit":
					while (Engine.waitingForWeb)
						Engine.Step(Frame);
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

	/// <summary>Whether the command has the arguments its usage names, those at the given places
	/// numbers; if not, it prints the usage.</summary>
	static bool Takes(string[] words, string usage, params int[] numbers)
	{
		int needed = usage.Split(' ').Count(w => !w.StartsWith("["));
		if (words.Length >= needed && numbers.All(i => float.IsFinite(Number(words[i]))))
			return true;
		Console.WriteLine("usage: " + usage);
		return false;
	}

	static float Number(string word)
	{
		return float.TryParse(word, NumberStyles.Float, CultureInfo.InvariantCulture, out float number) ? number : float.NaN;
	}

	/// <summary>An active object by #id from show, or by name or path. A user can't reach a hidden one.</summary>
	static GameObject Target(string path)
	{
		GameObject found;
		if (!path.StartsWith("#"))
			found = GameObject.Find(path);
		else
			found = _ids.FirstOrDefault(kv => path == "#" + kv.Value && kv.Key != null).Key;
		if (found == null)
			Console.WriteLine("no object " + path);
		else if (!found.activeInHierarchy)
		{
			Console.WriteLine(path + " is hidden");
			return null;
		}
		return found;
	}

	/// <summary>What NGUI and Unity send for a tap on the object. NGUI refuses a disabled button,
	/// and the modal layer of an open popup covers everything outside the popup layer.</summary>
	static void Press(GameObject target)
	{
		if (target == null)
			return;
		UIButton button = target.GetComponents<UIButton>().FirstOrDefault();
		if (button != null && !button.isEnabled)
		{
			Console.WriteLine("the button is disabled");
			return;
		}
		if (Covered(target.transform))
			return;
		target.SendMessage("OnPress", true);
		target.SendMessage("OnPress", false);
		target.SendMessage("OnClick");
		target.SendMessage("OnMouseDown");
		Engine.Step(Frame);
	}

	/// <summary>Whether the modal layer of an open popup covers the object (a scene button when
	/// null): it covers everything outside the popup layer.</summary>
	static bool Covered(Transform target)
	{
		while (target != null && target.gameObject.name != "PopupLayer")
			target = target.parent;
		if (Singleton<PopupManager>.Instance.openPopupCount == 0 || target != null)
			return false;
		Console.WriteLine("a popup covers it");
		return true;
	}

	/// <summary>What a scene's UIEventButton sends, or with an actor, what the tower's ActorButton sends.</summary>
	static void Send(string type, string actor)
	{
		if (Covered(null))
			return;
		if (actor == null && GameEvent.AVAILABLE_VALUES.Contains(type))
			Singleton<EventManager>.Instance.DispatchEvent(new BaseEvent(type));
		else if (type == GameEvent.SHOW_TOWER_ACTOR && actor != null && ActorNames.actorIdsByName.ContainsKey(actor))
			Singleton<EventManager>.Instance.DispatchEvent(new GameEvent(GameEvent.SHOW_TOWER_ACTOR, Singleton<GameManager>.Instance.model.FindActorById(ActorNames.actorIdsByName[actor]), null));
		else
		{
			Console.WriteLine("no scene button sends " + type + (actor != null ? " " + actor : ""));
			return;
		}
		Engine.Step(Frame);
	}

	static void Show(GameObject go, int depth)
	{
		if (!go.activeSelf)
			return;
		if (!_ids.TryGetValue(go, out int id))
			_ids[go] = id = _ids.Count + 1;
		UILabel label = go.GetComponents<UILabel>().FirstOrDefault();
		Block block = go.GetComponents<Block>().FirstOrDefault();
		string playing = string.Join(", ", go.GetComponents<AudioSource>().Where(a => a.isPlaying).Select(a => a.clip.name));
		Console.WriteLine(new string(' ', depth * 2) + "#" + id + " " + go.name + (label != null && !string.IsNullOrEmpty(label.text) ? " \"" + label.text.Replace("\n", " ") + "\"" : "")
			+ (block != null ? " (" + block.x + "," + block.y + ")" : "") + (playing != "" ? " playing " + playing : ""));
		foreach (Transform child in go.transform)
			Show(child.gameObject, depth + 1);
	}
}
