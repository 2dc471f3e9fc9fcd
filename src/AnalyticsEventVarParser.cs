/*
 * Reads a var's current value as a string and can append it to the event id, write it as a
 * parameter, or both.
 */
using UnityEngine;
using System.Collections.Generic;

public class AnalyticsEventVarParser : AbstractAnalyticsEventParser {
	private string _parameterName;
	private string _varName;
	private bool _addToEventId;

	public AnalyticsEventVarParser(string parameterName, string varName, bool addToEventId = false) {
		_parameterName = parameterName;
		_varName = varName;
		_addToEventId = addToEventId;
	}

	public override string ParseId(BaseEvent evt, string id) {
		// Appended with no separator: id "level" and var value 3 give "level3".
		if (_addToEventId) {
			id += Singleton<VarManager>.Instance.GetVarGeneric(_varName).ToString();
		}

		return base.ParseId(evt, id);
	}

	public override Dictionary<string, string> ParseParameters( BaseEvent evt, Dictionary<string, string> parameters ) {
		// An empty or null parameter name skips the write, while the id suffix can still be added.
		if (!string.IsNullOrEmpty(_parameterName)) {
			parameters[_parameterName] = Singleton<VarManager>.Instance.GetVarGeneric(_varName).ToString();
		}
		return parameters;
	}
}
