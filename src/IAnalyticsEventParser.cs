/*
 * Hooks on a BaseEvent and its id that return a bool for whether to cancel it, a rewritten id and
 * rewritten string parameters.
 */
using System.Collections.Generic;

public interface IAnalyticsEventParser {
    bool CancelEvent(BaseEvent evt, string id, Dictionary<string, string> parameters);

    string ParseId(BaseEvent evt, string id);

    Dictionary<string, string> ParseParameters(BaseEvent evt, Dictionary<string, string> parameters);
}
