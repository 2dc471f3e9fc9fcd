/// <summary>
/// Holds an identifier set once at construction and exposed read-only.
/// </summary>
public class DataItem
{
	private string _id;

	public DataItem (string idIn)
	{
		_id = idIn;
	}

	public string id {
		get{ return _id; }
	}
}
