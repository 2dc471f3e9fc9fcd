/*
 * Contract for an analytics service that is initialized, then logs events by id, with or without
 * string key-value parameters.
 */
using UnityEngine;
using System.Collections.Generic;

public interface IAnalyticsManager 
{
	void Initialize();

	void LogEvent( string analyticsEventId );

	void LogEvent( string analyticsEventId, Dictionary<string,string> parameters );

	GameObject gameObject { get; }

	Transform transform { get; }
}
