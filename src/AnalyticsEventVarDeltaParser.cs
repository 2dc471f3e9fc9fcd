/*
 * Reports how much an int or float var changed since the previous parse, starting from its value
 * when the parser was built. Each parse reads the var, writes the difference as a string and
 * stores the new value as the next baseline.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class AnalyticsEventVarDeltaParser : AbstractAnalyticsEventParser {
	private string		_parameterName;
	private string		_varName;
	private Type		_varType;
	private int			_previousVarIntValue;
	private float		_previousVarFloatValue;
	private bool		_usable;

	public AnalyticsEventVarDeltaParser(string parameterName, string varName) {
		_parameterName = parameterName;
		_varName = varName;
		_varType = Singleton<VarManager>.Instance.GetType(_varName);

		if (_varType == typeof(int)) {
			_previousVarIntValue = Singleton<VarManager>.Instance.GetVar<int>(_varName);
		} else if (_varType == typeof(float)) {
			_previousVarFloatValue = Singleton<VarManager>.Instance.GetVar<float>(_varName);
		} else {
			// Any other type leaves the parser unusable, so ParseParameters returns the parameters
			// untouched.
			Debug.LogError("AnalyticsEventVarDeltaParser requires var of type int or type float.");
			_usable = false;
			return;
		}
		
		_usable = true;
	}

	public override Dictionary<string, string> ParseParameters(BaseEvent evt, Dictionary<string, string> parameters) {
		if (_usable) {
			var result = string.Empty;

			if (_varType == typeof(int)) {
				var newVarValue = Singleton<VarManager>.Instance.GetVar<int>(_varName);
				// For a var that went from 10 to 14 the parameter is "4", and the next parse
				// measures from 14.
				result = (newVarValue - _previousVarIntValue).ToString();
				_previousVarIntValue = newVarValue;
			} else if (_varType == typeof(float)) {
				var newVarValue = Singleton<VarManager>.Instance.GetVar<float>(_varName);
				result = (newVarValue - _previousVarFloatValue).ToString();
				_previousVarFloatValue = newVarValue;
			}

			if (result != string.Empty) {
				parameters[_parameterName] = result;
			}
		}

		return parameters;
	}
}
