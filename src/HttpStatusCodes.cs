/// <summary>
/// Holds the standard HTTP status codes 403 and 302 as strings.
/// </summary>
public class HttpStatusCodes 
{
	public const string FORBIDDEN = "403";
	public const string FOUND = "302";

	public HttpStatusCodes ()
	{
	}
}
