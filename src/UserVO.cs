
/// <summary>
/// Value object carrying only a username beyond the base fields.
/// </summary>
public class UserVO : BaseVO
{
	public string username;
}
