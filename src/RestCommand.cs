/*
 * Command that makes one REST call per Execute. It creates a RestClient for the stored url and
 * verb, subscribes its own handlers, lets subclasses adjust the client and headers, then sends the
 * request. A non-empty response is JSON-decoded with MiniJSON and passed to _HandleResult, which
 * subclasses override; the base version does nothing. An error finishes the command as FAILED with
 * the error text.
 */
using System.Collections.Generic;

public class RestCommand : AbstractCommand
{
	protected RestClient _restClient;
	protected string _url;
	protected HttpVerb _method;

	public RestCommand (string url, HttpVerb method = HttpVerb.GET, CommandCallback resultCallbackIn = null, CommandCallback errorCallbackIn = null) : base(resultCallbackIn, errorCallbackIn)
	{
		_url = url;
		_method = method;
	}

	public override void Execute ()
	{
		Call(_url, _method);
	}

	protected void Call (string url, HttpVerb method)
	{
		_restClient = new RestClient(url, method);
		_restClient.complete += _HandleRestComplete;
		_restClient.error += _HandleRestError;

		_ModifyClient(_restClient);
		_ModifyHeaders(_restClient.headers);

		_restClient.MakeRequest();
	}

	/**
	 * Override if you want to do special header logic
	 */
	protected virtual void _ModifyHeaders (Dictionary<string, string> headers)
	{
		// Dictionary.Add throws on a key that already exists, so an override that calls this must
		// not add Accept itself.
		headers.Add ("Accept", "application/json");
	}

	protected virtual void _ModifyClient (RestClient client)
	{
		//Allow to set post data, if necessary
	}

	protected string _GetResponseHeader (string header)
	{
		return _restClient.GetResponseHeader(header);
	}

	protected virtual void _HandleRestComplete (string resultString)
	{
		object result = null;
		// A null response, as RestClient passes for a 302, reaches _HandleResult as null.
		if (!string.IsNullOrEmpty(resultString)) {
			result = MiniJSON.jsonDecode(resultString);
		}
		_HandleResult(result);
	}

	protected virtual void _HandleRestError (string result)
	{
		_CommandDone(FAILED, result);
	}

	/**
	 * Override me plz
	 */
	protected virtual void _HandleResult (object result = null)
	{
	}
}
