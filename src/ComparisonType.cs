/// <summary>
/// Comparison kinds whose values step by five, from EQUAL at 0 up to GREATER_THAN_OR_EQUAL at 25.
/// </summary>
public enum ComparisonType
{
	EQUAL					= 0,
	NOT_EQUAL				= EQUAL + 5,
	LESS_THAN				= NOT_EQUAL + 5,
	LESS_THAN_OR_EQUAL		= LESS_THAN + 5,
	GREATER_THAN			= LESS_THAN_OR_EQUAL + 5,
	GREATER_THAN_OR_EQUAL	= GREATER_THAN + 5
}
