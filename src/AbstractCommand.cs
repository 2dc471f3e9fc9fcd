/*
 * Base for commands that report completion through two events. Subclasses override Execute, may
 * run coroutines through StartCoroutine, and finish by calling _CommandDone, which raises
 * resultCallback for SUCCESS or errorCallback for FAILED with the given data. Every command runs
 * its coroutines on one helper component held in a static field.
 */
using UnityEngine;
using System.Collections.Generic;

public class AbstractCommand : ICommand {
	private static MonoBehaviour			_coroutineHelper;

	public const string						SUCCESS		= "Success";
	public const string						FAILED		= "Failed";

	public AbstractCommand(CommandCallback resultCallbackIn = null, CommandCallback errorCallbackIn = null) {
		resultCallback += resultCallbackIn;
		errorCallback += errorCallbackIn;
	}

	protected void StartCoroutine(System.Collections.IEnumerator routine) {
		coroutineHelper.StartCoroutine(routine);
	}

	public MonoBehaviour coroutineHelper {
		get {
			// The helper object is built on first use and survives scene loads, so later commands
			// reuse it.
			if (_coroutineHelper == null) {
				var tempObj = new GameObject();
				tempObj.name = "_AbstractCommandCoroutineHelper";
				_coroutineHelper = (MonoBehaviour) tempObj.AddComponent(typeof(CoroutineHelper));
				GameObject.DontDestroyOnLoad(tempObj);
			}

			return _coroutineHelper;
		}
	}

	public virtual void Execute() {
	}

	public event CommandCallback resultCallback;
	public event CommandCallback errorCallback;

	protected void _CommandDone(string status, object data = null) {
		// A status other than SUCCESS or FAILED raises neither event, and a status whose event has
		// no handlers is dropped.
		if (status == SUCCESS && resultCallback != null) {
			resultCallback(data);
		} else if (status == FAILED && errorCallback != null) {
			errorCallback(data);
		}
	}
}
