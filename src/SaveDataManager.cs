using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

/// <summary>
/// Keeps the registered vars in a file in the persistent data folder, one "name=value" line per
/// var. The file is written whenever a registered save event fires and read back by Load.
/// </summary>
public class SaveDataManager : Singleton<SaveDataManager>
{
	public event Action LoadCompleted;

	private List<string> _vars = new List<string>();
	private List<string> _saveEvents = new List<string>();
	private string _fileName;
	private bool _hasLoaded = false;

	public bool hasLoaded
	{
		get { return _hasLoaded; }
	}

	/// <summary>
	/// Starts with no registered vars.
	/// </summary>
	public void Init()
	{
		_vars.Clear();
	}

	public void RegisterVar(string varName)
	{
		if (!_vars.Contains(varName)) {
			_vars.Add(varName);
		}
	}

	/// <summary>
	/// eventName is a game event or a var name (var changes are sent with the var name as type).
	/// </summary>
	public void RegisterSaveEvent(string eventName)
	{
		if (!_saveEvents.Contains(eventName)) {
			_saveEvents.Add(eventName);
			Singleton<EventManager>.Instance.AddEventListener(eventName, _HandleSaveEvent);
		}
	}

	/// <summary>
	/// Reads the file into the VarManager, each value converted to its var's registered type, and
	/// names the file later saves go to. A missing or damaged file changes no var and returns false.
	/// </summary>
	public bool Load(string fileName)
	{
		_fileName = fileName;
		Dictionary<string, object> values = new Dictionary<string, object>();
		try {
			foreach (string line in File.ReadAllLines(_GetPath())) {
				int separator = line.IndexOf('=');
				string varName = line.Substring(0, separator);
				string val = line.Substring(separator + 1);
				if (_vars.Contains(varName) && Singleton<VarManager>.Instance.HasVar(varName)) {
					// Converting here first means a bad value fails the load before any var is set.
					values[varName] = Convert.ChangeType(val, Singleton<VarManager>.Instance.GetType(varName));
				}
			}
		} catch (Exception e) {
			Debug.LogWarning("SaveDataManager: No save data loaded from " + fileName + ": " + e.Message);
			return false;
		}

		foreach (KeyValuePair<string, object> pair in values) {
			Singleton<VarManager>.Instance.SetVarGeneric(pair.Key, pair.Value);
		}

		_hasLoaded = true;
		if (LoadCompleted != null) {
			LoadCompleted();
		}
		return true;
	}

	private void _Save()
	{
		List<string> lines = new List<string>();
		foreach (string varName in _vars) {
			if (Singleton<VarManager>.Instance.HasVar(varName)) {
				lines.Add(varName + "=" + Singleton<VarManager>.Instance.GetVarString(varName));
			}
		}
		File.WriteAllLines(_GetPath(), lines.ToArray());
	}

	private string _GetPath()
	{
		return Path.Combine(Application.persistentDataPath, _fileName);
	}

	/// <summary>
	/// Saves go to the file of the last Load; before any Load there is no file to write.
	/// </summary>
	private void _HandleSaveEvent(BaseEvent evt)
	{
		if (_fileName != null) {
			_Save();
		}
	}

	private void OnDestroy()
	{
		if (Singleton<EventManager>.exists) {
			foreach (string eventName in _saveEvents) {
				Singleton<EventManager>.Instance.RemoveEventListener(eventName, _HandleSaveEvent);
			}
		}
	}
}
