/// <summary>
/// Arithmetic operator kinds spaced five apart: ADD 0, SUBTRACT 5, MULTIPLY 10, DIVIDE 15.
/// </summary>
public enum Operator
{
	ADD			= 0,
	SUBTRACT	= ADD + 5,
	MULTIPLY	= SUBTRACT + 5,
	DIVIDE		= MULTIPLY + 5,
}
