/*
 * Treats the event's data as a var name and writes up to three parameters: the name, the var's
 * current value looked up with the suffix appended, and both joined by an underscore. Each output
 * is skipped when its parameter name is empty.
 */
using UnityEngine;
using System.Collections.Generic;

public class AnalyticsEventDataVarNameParser : AbstractAnalyticsEventParser {
	private string		_varNameParameterName;
	private string		_varValueParameterName;
	private string		_combinedParameterName;
	private string		_varSuffix;

	public AnalyticsEventDataVarNameParser(string varNameParameterName = "", string varValueParameterName = "", string varSuffix = "", string combinedParameterName = "") {
		_varNameParameterName = varNameParameterName;
		_varValueParameterName = varValueParameterName;
		_varSuffix = varSuffix;
		_combinedParameterName = combinedParameterName;
	}

	public override Dictionary<string, string> ParseParameters(BaseEvent evt, Dictionary<string, string> parameters) {
		string varName = (string) evt.data;

		if (_varNameParameterName != string.Empty) {
			parameters[_varNameParameterName] = varName;
		}

		if (_varValueParameterName != string.Empty) {
			parameters[_varValueParameterName] = Singleton<VarManager>.Instance.GetVarGeneric(varName + _varSuffix).ToString();
		}

		// The combined value reads back the other two entries, so it needs both of their names
		// set; for name "hp" and value 3 it becomes "hp_3".
		if (_combinedParameterName != string.Empty && _varNameParameterName != string.Empty && _varValueParameterName != string.Empty) {
			parameters[_combinedParameterName] = parameters[_varNameParameterName] + "_" + parameters[_varValueParameterName];
		}

		return parameters;
	}
}
