public class HttpHeaders
{
	//Response headers (from the server)
	public const string STATUS = "STATUS";

	public HttpHeaders ()
	{
	}
}
