/*
 * Cancels events by a var's current value, compared as a string with each listed value: a match
 * cancels only when exclude is set, and no match cancels only when it is not.
 */
using UnityEngine;
using System.Collections.Generic;

public class AnalyticsEventVarValueSetParser : AbstractAnalyticsEventParser {
	private string _varName;
	private string[] _possibleValues;
	private bool _exclude;

	public AnalyticsEventVarValueSetParser(string varName, string[] possibleValues, bool exclude = false) {
		_varName = varName;
		_possibleValues = possibleValues;
		_exclude = exclude;
	}

	public override bool CancelEvent(BaseEvent evt, string id, Dictionary<string, string> parameters) {
		// An empty list never matches, so the event is cancelled unless exclude is set.
		int count = _possibleValues.Length;
		string varValue = Singleton<VarManager>.Instance.GetVarGeneric(_varName).ToString();
		
		for (int i = 0; i < count; i++) {
			if (varValue == _possibleValues[i]) {
				return _exclude;
			}
		}

		return !_exclude;
	}
}
