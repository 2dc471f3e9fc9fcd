// Stand-in for Unity's services: Time, Debug, Application (levels, data folder, OpenURL),
// PlayerPrefs (kept in a file in the data folder), Screen and SystemInfo.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	public static class Time
	{
		public static float deltaTime { get; internal set; }
		public static float time { get; internal set; }
	}

	public static class Debug
	{
		public static void Log(object message) { Console.WriteLine(message); }
		public static void LogWarning(object message) { Console.WriteLine("Warning: " + message); }
		public static void LogError(object message) { Console.WriteLine("Error: " + message); }
		/// <summary>
		/// Only the first line of the stack trace is printed; Unity logs the whole trace.
		/// </summary>
		public static void LogException(Exception e) { Console.WriteLine("Exception: " + e.GetType().Name + ": " + e.Message + " " + e.StackTrace?.Split('\n')[0].Trim()); }
	}

	public static class Application
	{
		static readonly List<string> _levels = new List<string>();
		static string _dataPath;

		public static string loadedLevelName { get; private set; } = "";

		/// <summary>The data folder; tests and the player set it. By default a folder under the temp folder.</summary>
		public static string persistentDataPath
		{
			get
			{
				if (_dataPath == null)
					persistentDataPath = Path.Combine(Path.GetTempPath(), "game-data");
				return _dataPath;
			}
			set
			{
				_dataPath = value;
				Directory.CreateDirectory(value);
				PlayerPrefs.Unload();
			}
		}

		/// <summary>Stand-in only: the last address OpenURL was asked to open.</summary>
		public static string lastOpenedURL { get; private set; }

		public static void LoadLevel(string name)
		{
			Engine.LoadLevel(name);
		}

		public static AsyncOperation LoadLevelAsync(string levelName)
		{
			// The level loads at once, before the operation is returned; Unity loads it in the
			// background over later frames.
			Engine.LoadLevel(levelName);
			return Engine.pendingLoad = new AsyncOperation();
		}

		public static void OpenURL(string url)
		{
			lastOpenedURL = url;
			Debug.Log("Application.OpenURL: " + url);
		}

		internal static int SetLoadedLevel(string name)
		{
			loadedLevelName = name;
			if (!_levels.Contains(name))
				_levels.Add(name);
			return _levels.IndexOf(name);
		}

		internal static void Reset()
		{
			loadedLevelName = "";
			lastOpenedURL = null;
			PlayerPrefs.Unload();
		}
	}

	public static class PlayerPrefs
	{
		static Dictionary<string, string> _values;

		static string file { get { return Path.Combine(Application.persistentDataPath, "playerprefs.txt"); } }

		static Dictionary<string, string> values
		{
			get
			{
				if (_values == null)
				{
					_values = new Dictionary<string, string>();
					if (File.Exists(file))
						foreach (string line in File.ReadAllLines(file))
						{
							int tab = line.IndexOf('\t');
							if (tab > 0)
								_values[Uri.UnescapeDataString(line.Substring(0, tab))] = Uri.UnescapeDataString(line.Substring(tab + 1));
						}
				}
				return _values;
			}
		}

		internal static void Unload() { _values = null; }

		public static bool HasKey(string key) { return values.ContainsKey(key); }
		public static string GetString(string key) { return values.TryGetValue(key, out string v) ? v : ""; }
		public static void SetString(string key, string value) { values[key] = value; }

		public static void Save()
		{
			File.WriteAllLines(file, values.Select(kv => Uri.EscapeDataString(kv.Key) + "\t" + Uri.EscapeDataString(kv.Value)));
		}
	}

	public static class Screen
	{
		/// <summary>
		/// The screen is always 1024 by 768 here; Unity reports the real window or display size.
		/// </summary>
		public static int width { get { return 1024; } }
		public static int height { get { return 768; } }
	}

	public static class SystemInfo
	{
		/// <summary>A fixed id per data folder, made on first use.</summary>
		public static string deviceUniqueIdentifier
		{
			get
			{
				string file = Path.Combine(Application.persistentDataPath, "device-id.txt");
				if (!File.Exists(file))
					File.WriteAllText(file, Guid.NewGuid().ToString("N"));
				return File.ReadAllText(file).Trim();
			}
		}
	}
}
