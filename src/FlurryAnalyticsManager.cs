/*
 * Analytics manager component holding an apiKey and two ignore lists: Initialize checks the key
 * and keeps the object across scene loads, and LogEvent screens event ids and parameter keys
 * against the lists.
 */
using UnityEngine;
using System.Collections.Generic;

public class FlurryAnalyticsManager : MonoBehaviour, IAnalyticsManager
{
	public string				apiKey				= string.Empty;
	public string[]				ignoreEvents;
	public string[]				ignoreParameters;

	private bool				_initialized;

	/// <summary>
	/// Explicit interface members expose the component's own gameObject and transform through
	/// IAnalyticsManager.
	/// </summary>
	GameObject IAnalyticsManager.gameObject			{ get { return base.gameObject; } }
	Transform IAnalyticsManager.transform			{ get { return base.transform; } }

	public void Initialize() {
		// Once initialization succeeds, later calls return here; an empty key logs an error and
		// leaves it uninitialized, so a later call can try again.
		if (_initialized) {
			return;
		}

		if (string.IsNullOrEmpty(this.apiKey)) {
			Debug.LogError("Flurry apiKey can not be empty");
			return;
		}
		
		DontDestroyOnLoad(this);

		_initialized = true;
	}

	private void OnDestroy() {
		if (!_initialized) {
			return;
		}
    }

	public void LogEvent(string analyticsEventId) {
    }

	public void LogEvent(string analyticsEventId, Dictionary<string, string> parameters) {
		int count, i;

		if (ignoreEvents != null) {
			count = ignoreEvents.Length;
			for (i = 0; i < count; i++) {
				if (StringUtil.WildcardMatch(analyticsEventId, ignoreEvents[i], false)) {
					return;
				}
			}
		}

		var parms = parameters;
		if (ignoreParameters != null) {
			// Filtering builds a new dictionary and leaves the caller's parameters unchanged; with
			// no ignore list the original dictionary is used.
			parms = new Dictionary<string, string>();
			count = ignoreParameters.Length;
			foreach (var key in parameters.Keys) {
				var ignore = false;

				for (i = 0; i < count; i++) {
					if (key == ignoreParameters[i]) {
						ignore = true;
						break;
					}
				}

				if (!ignore) {
					parms.Add(key, parameters[key]);
				}
			}
		}
    }
}
