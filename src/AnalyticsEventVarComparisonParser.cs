/*
 * Compares a var's current value with a fixed target at parse time and writes "True" or "False"
 * under the configured parameter name. The var's type, read once in the constructor, picks how
 * both sides are converted: ints and floats give less, greater or equal, while bools and strings
 * give only equal or not equal.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class AnalyticsEventVarComparisonParser : AbstractAnalyticsEventParser {
	private string		_parameterName;
	private string		_varName;
	private Type		_varType;
	private object		_targetValue;
	private ComparisonType	_comparisonType;

	public AnalyticsEventVarComparisonParser(string parameterName, string varName, object targetValue, ComparisonType comparisonType = ComparisonType.EQUAL) {
		_parameterName = parameterName;
		_varName = varName;
		// The type is captured once here and is not looked up again on later parses.
		_varType = Singleton<VarManager>.Instance.GetType(_varName);
		_targetValue = targetValue;
		_comparisonType = comparisonType;
	}

	public override Dictionary<string, string> ParseParameters(BaseEvent evt, Dictionary<string, string> parameters) {
		// result starts as EQUAL and is never null, so a var of any other type is treated as equal
		// to the target, and EQUAL, GREATER_THAN_OR_EQUAL and LESS_THAN_OR_EQUAL then succeed.
		ComparisonType? result = ComparisonType.EQUAL;

		if (_varType == typeof(int)) {
			var val1 = Singleton<VarManager>.Instance.GetVar<int>(_varName);
			var val2 = System.Convert.ToInt32(_targetValue);

			if (val1 < val2) {
				result = ComparisonType.LESS_THAN;
			} else if (val1 > val2) {
				result = ComparisonType.GREATER_THAN;
			} else {
				result = ComparisonType.EQUAL;
			}
		} else if (_varType == typeof(float)) {
			var val1 = Singleton<VarManager>.Instance.GetVar<float>(_varName);
			var val2 = System.Convert.ToSingle(_targetValue);

			if (val1 < val2) {
				result = ComparisonType.LESS_THAN;
			} else if (val1 > val2) {
				result = ComparisonType.GREATER_THAN;
			} else {
				result = ComparisonType.EQUAL;
			}
		} else if (_varType == typeof(bool)) {
			var val1 = Singleton<VarManager>.Instance.GetVar<bool>(_varName);
			var val2 = System.Convert.ToBoolean(_targetValue);

			if (val1 == val2) {
				result = ComparisonType.EQUAL;
			} else {
				result = ComparisonType.NOT_EQUAL;
			}
		} else if (_varType == typeof(string)) {
			var val1 = Singleton<VarManager>.Instance.GetVar<string>(_varName);
			var val2 = System.Convert.ToString(_targetValue);

			if (val1 == val2) {
				result = ComparisonType.EQUAL;
			} else {
				result = ComparisonType.NOT_EQUAL;
			}
		}

		if (result != null) {
			bool success = false;

			// A loose comparison passes on either of its strict results; for an int var at 5
			// against target 3 the result is GREATER_THAN, so GREATER_THAN_OR_EQUAL and NOT_EQUAL
			// succeed but EQUAL fails.
			if (_comparisonType == result.Value) {
				success = true;
			} else if (_comparisonType == ComparisonType.GREATER_THAN_OR_EQUAL && (result.Value == ComparisonType.EQUAL || result.Value == ComparisonType.GREATER_THAN)) {
				success = true;
			} else if (_comparisonType == ComparisonType.LESS_THAN_OR_EQUAL && (result.Value == ComparisonType.EQUAL || result.Value == ComparisonType.LESS_THAN)) {
				success = true;
			} else if (_comparisonType == ComparisonType.NOT_EQUAL && result.Value != ComparisonType.EQUAL) {
				success = true;
			}

			parameters[_parameterName] = success.ToString();
		}

		return parameters;
	}
}
