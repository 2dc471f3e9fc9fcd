// Stand-in for the iTween plug-in: tweens that run over the engine's frames (linear easing), with callbacks by name.
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
	// Easing is linear here; the names are kept for the callers.
	public enum EaseType { linear, easeOutBack }

	// "value", "move", "scale", "rotate" or "audio"
	string _type;
	Hashtable _args;
	float _time = 1;
	float _delay;
	float _elapsed;
	bool _started;
	bool _stopped;

	// ValueTo: float end points.
	object _from;
	object _to;
	// MoveTo / ScaleTo / RotateTo.
	Vector3 _fromVector;
	Vector3 _toVector;
	bool _isLocal;
	// AudioTo.
	AudioSource _audioSource;
	float _fromVolume, _toVolume;

	public static Hashtable Hash(params object[] args)
	{
		Hashtable hashtable = new Hashtable(args.Length / 2);
		for (int i = 0; i + 1 < args.Length; i += 2)
			hashtable[args[i]] = args[i + 1];
		return hashtable;
	}

	public static void ValueTo(GameObject target, Hashtable args) { Launch(target, args, "value"); }
	public static void MoveTo(GameObject target, Hashtable args) { Launch(target, args, "move"); }
	public static void ScaleTo(GameObject target, Hashtable args) { Launch(target, args, "scale"); }
	public static void RotateTo(GameObject target, Hashtable args) { Launch(target, args, "rotate"); }
	public static void AudioTo(GameObject target, Hashtable args) { Launch(target, args, "audio"); }

	/// <summary>Removes every tween on the target, without callbacks.</summary>
	public static void Stop(GameObject target)
	{
		if (target == null)
			return;
		foreach (iTween tween in target.GetComponents<iTween>())
			tween.Dispose();
	}

	static void Launch(GameObject target, Hashtable args, string type)
	{
		if (target == null)
			return;
		// Keys are matched case-insensitively, as iTween does.
		Hashtable clean = new Hashtable();
		foreach (DictionaryEntry entry in args)
			clean[entry.Key.ToString().ToLowerInvariant()] = entry.Value;

		// A new tween of the same kind (other than a value tween) replaces the one running on the target.
		if (type != "value")
		{
			foreach (iTween other in target.GetComponents<iTween>())
				if (other._type == type && !other._stopped)
					other.Dispose();
		}

		iTween tween = target.AddComponent<iTween>();
		tween._type = type;
		tween._args = clean;
		if (clean.Contains("time"))
			tween._time = ToFloat(clean["time"]);
		if (clean.Contains("delay"))
			tween._delay = ToFloat(clean["delay"]);
		tween._isLocal = clean.Contains("islocal") && (bool)clean["islocal"];
	}

	static float ToFloat(object value)
	{
		return Convert.ToSingle(value, System.Globalization.CultureInfo.InvariantCulture);
	}

	void Dispose()
	{
		_stopped = true;
		Destroy(this);
	}

	void Update()
	{
		if (_stopped || _args == null)
			return;
		_elapsed += Time.deltaTime;
		if (_elapsed < _delay)
			return;
		if (!_started)
		{
			_started = true;
			Begin();
			Callback("onstart");
			if (_stopped)
				return;
		}
		float percentage = _time <= 0 ? 1 : Mathf.Clamp01((_elapsed - _delay) / _time);
		Apply(percentage);
		if (_stopped)
			return;
		if (percentage >= 1)
		{
			_stopped = true;
			Callback("oncomplete");
			Destroy(this);
		}
	}

	/// <summary>Reads the start values when the delay is over.</summary>
	void Begin()
	{
		Transform t = transform;
		switch (_type)
		{
			case "value":
				_to = _args["to"];
				_from = _args.Contains("from") ? _args["from"] : _to;
				break;
			case "move":
				_fromVector = _isLocal ? t.localPosition : t.position;
				_toVector = _args.Contains("position") ? (Vector3)_args["position"] : _fromVector;
				break;
			case "scale":
				_fromVector = t.localScale;
				_toVector = _args.Contains("scale") ? (Vector3)_args["scale"] : _fromVector;
				break;
			case "rotate":
				_fromVector = t.localEulerAngles;
				_toVector = _args.Contains("rotation") ? (Vector3)_args["rotation"] : _fromVector;
				// The shorter way round, as iTween turns.
				_toVector = new Vector3(_fromVector.x + DeltaAngle(_fromVector.x, _toVector.x),
					_fromVector.y + DeltaAngle(_fromVector.y, _toVector.y),
					_fromVector.z + DeltaAngle(_fromVector.z, _toVector.z));
				break;
			case "audio":
				_audioSource = GetComponent<AudioSource>();
				if (_audioSource == null)
					return;
				_fromVolume = _audioSource.volume;
				_toVolume = _args.Contains("volume") ? ToFloat(_args["volume"]) : _fromVolume;
				break;
		}
	}

	void Apply(float percentage)
	{
		Transform t = transform;
		switch (_type)
		{
			case "value":
				Callback("onupdate", CurrentValue(percentage));
				return;
			case "move":
				if (_isLocal)
					t.localPosition = Vector3.Lerp(_fromVector, _toVector, percentage);
				else
					t.position = Vector3.Lerp(_fromVector, _toVector, percentage);
				break;
			case "scale":
				t.localScale = Vector3.Lerp(_fromVector, _toVector, percentage);
				break;
			case "rotate":
				t.localEulerAngles = Vector3.Lerp(_fromVector, _toVector, percentage);
				break;
			case "audio":
				if (_audioSource != null)
					_audioSource.volume = _fromVolume + (_toVolume - _fromVolume) * percentage;
				break;
		}
		Callback("onupdate");
	}

	object CurrentValue(float percentage)
	{
		float from = _from == null ? 0 : ToFloat(_from);
		float to = _to == null ? from : ToFloat(_to);
		return from + (to - from) * percentage;
	}

	static float DeltaAngle(float current, float target)
	{
		float delta = (target - current) % 360;
		if (delta > 180)
			delta -= 360;
		else if (delta < -180)
			delta += 360;
		return delta;
	}

	/// <summary>Calls the method named by args[key] on the key's target (default: this object), with its params.</summary>
	void Callback(string key, object value = null)
	{
		string method = _args[key] as string;
		if (string.IsNullOrEmpty(method))
			return;
		GameObject target = gameObject;
		if (_args.Contains(key + "target"))
			target = _args[key + "target"] as GameObject;
		if (target == null)
			return;
		if (value == null)
			value = _args[key + "params"];
		target.SendMessage(method, value);
	}
}
