/// <summary>
/// Direction values: DESCENDING -1, NONE 0, ASCENDING 1, and FREE at 2, outside that signed range.
/// </summary>
public enum ValueDirection
{
	DESCENDING	= -1,
	NONE		= 0,
	ASCENDING	= 1,
	FREE		= 2
}
