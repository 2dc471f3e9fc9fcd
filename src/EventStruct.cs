/*
 * Bundles effect data, an untyped event payload and a list of strings naming states to exclude.
 */
using System.Collections.Generic;

public struct EventStruct
{
	public EffectData			effectData;
	public object				eventData;
	public List<string>			excludeStates;
}
