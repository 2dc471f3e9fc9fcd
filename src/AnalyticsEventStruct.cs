/// <summary>
/// Groups an event name, an analytics event id and an array of IAnalyticsEventParser instances.
/// </summary>
public struct AnalyticsEventStruct
{
	public string					eventName;
	public string					analyticsEventId;
	public IAnalyticsEventParser[]	analyticsEventParsers;
}
