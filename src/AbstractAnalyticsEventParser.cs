using System.Collections.Generic;

/// <summary>
/// Base of the analytics event parsers: keeps the event, its id and its parameters as they are.
/// </summary>
public abstract class AbstractAnalyticsEventParser : IAnalyticsEventParser {
	public virtual bool CancelEvent(BaseEvent evt, string id, Dictionary<string, string> parameters) {
		return false;
	}

	public virtual string ParseId(BaseEvent evt, string id) {
		return id;
	}

	public virtual Dictionary<string, string> ParseParameters(BaseEvent evt, Dictionary<string, string> parameters) {
		return parameters;
	}
}
