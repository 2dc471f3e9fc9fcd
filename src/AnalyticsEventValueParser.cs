/*
 * Copies the parameter named by valueKey into the fixed eventValue key, keeping the original, and
 * writes nothing when that parameter is missing.
 */
using UnityEngine;
using System.Collections.Generic;

public class AnalyticsEventValueParser : AbstractAnalyticsEventParser {
	public const string KEY = "eventValue";

	private string _valueKey;

	public AnalyticsEventValueParser(string valueKey) {
		_valueKey = valueKey;
	}

	public override Dictionary<string, string> ParseParameters(BaseEvent evt, Dictionary<string, string> parameters) {
		if (parameters.ContainsKey(_valueKey)) {
			parameters[AnalyticsEventValueParser.KEY] = parameters[_valueKey];
		}

		return base.ParseParameters(evt, parameters);
	}
}
