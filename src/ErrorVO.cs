/// <summary>
/// Value object carrying an error message and a fixed explicit type name.
/// </summary>
public class ErrorVO : BaseVO
{
	public string message; 
	
	public ErrorVO ()
	{
		_explicitType = "nl.boon.general.model.ErrorVO";
	}
}
