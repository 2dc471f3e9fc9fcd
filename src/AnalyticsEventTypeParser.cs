/*
 * Stamps every event with an EventType parameter before passing it on.
 */
using UnityEngine;
using System.Collections.Generic;

public class AnalyticsEventTypeParser : AbstractAnalyticsEventParser {
	public const string KEY			= "EventType";
	public const string DESIGN		= "Design";
	public const string BUSINESS	= "Business";
	public const string QUALITY		= "Quality";

	private string _type;

	public AnalyticsEventTypeParser(string type) {
		// Any type other than BUSINESS or QUALITY, including null, falls back to DESIGN, so the
		// stored type is always one of the three constants.
		_type = DESIGN;

		if (type == BUSINESS) {
			_type = BUSINESS;
		} else if (type == QUALITY) {
			_type = QUALITY;
		}
	}

	public override Dictionary<string, string> ParseParameters(BaseEvent evt, Dictionary<string, string> parameters) {
		parameters[AnalyticsEventTypeParser.KEY] = _type;
        
        return base.ParseParameters(evt, parameters);
	}
}
