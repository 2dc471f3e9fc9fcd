using System.Collections.Generic;

/**
 * Bundles up data about a rest client request and it's response which is
 * returned with the REST_CLIENT_REQUEST and REST_CLIENT_RESPONSE events
 */
public class HttpRequestData 
{
	public HttpVerb method;
	public string endpoint;
	public Dictionary<string, string> requestHeaders;
	public string postData;

	public Dictionary<string, string> responseHeaders;
	public string responseData;
	public string error;
	
	public HttpRequestData ()
	{
	}
}
