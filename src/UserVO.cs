using nl.boon.core.dev;
using nl.boon.core.data;
using nl.boon.core.vo;
using nl.boon.core.model;

/// <summary>
/// Keeps the type name set by BaseVO, which is empty.
/// </summary>
public class UserVO : BaseVO
{
	public string username;
}
