/*
 * Replaces a numeric parameter with a text bucket of width valueInterval, such as "10 - 20", then
 * hands the dictionary to the base parser.
 */
using UnityEngine;
using System.Collections.Generic;

public class AnalyticsEventRangeParser : AbstractAnalyticsEventParser {
	private string		_parameterName;
	private string		_valueParameterKey;
	private float		_valueInterval;
	private bool		_keepOriginal;

	public AnalyticsEventRangeParser(string parameterName, string valueParameterKey, float valueInterval, bool keepOriginal = false) {
		_parameterName = parameterName;
		_valueParameterKey = valueParameterKey;
		_valueInterval = valueInterval;
		_keepOriginal = keepOriginal;
	}

	public override Dictionary<string, string> ParseParameters(BaseEvent evt, Dictionary<string, string> parameters) {
		if (parameters.ContainsKey(_valueParameterKey)) {
			float value = System.Convert.ToSingle(parameters[_valueParameterKey]);
			// For value 15 and interval 10, floor and ceiling give 1 and 2, so the range is "10 -
			// 20"; for exactly 20 both are 2, and the check below makes it "20 - 30".
			float startInterval = Mathf.Floor(value / _valueInterval);
			float endInterval = Mathf.Ceil(value / _valueInterval);

			// If startInterval and endInterval are equal, override
			// and set endInterval to one above startInterval.
			if (startInterval >= endInterval) {
				endInterval = startInterval + 1;
			}

			// Negative values clamp to the first bucket: -5 with interval 10 gives start -1 and
			// end 0, which become 0 and 1, or "0 - 10".
			if (startInterval < 0) {
				startInterval = 0;
			}

			if (endInterval <= 0) {
				endInterval = 1;
			}

			string intervalStart = (startInterval > 0) ? (startInterval * _valueInterval).ToString() : "0";
			string intervalEnd = (endInterval * _valueInterval).ToString();

			string rangeValue = intervalStart + " - " + intervalEnd;
			
			if (!_keepOriginal) {
				parameters.Remove(_valueParameterKey);
			}

			parameters[_parameterName] = rangeValue;
		}

		return base.ParseParameters(evt, parameters);
	}
}
