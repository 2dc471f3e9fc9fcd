using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using UnityEngine;

public class RestClient 
{
	public const string REQUEST = "REST_CLIENT_REQUEST";
	public const string RESPONSE = "REST_CLIENT_RESPONSE";

	public Action<string> complete;
	public Action<string> error;
	public string postData;

	private HttpVerb _method;
	private string _endpoint;
	private WWW _www;

	//data used when dispatching our request/response api events
	private HttpRequestData requestData;

	public Dictionary<string, string> headers {get; private set;}

	public RestClient(string endpointIn, HttpVerb methodIn, string postDataIn = "")
	{
		_endpoint = endpointIn;
		_method = methodIn;
		postData = postDataIn;

		// Every request tunnels its verb through the override header and is sent as JSON.
		headers = new Dictionary<string, string>();
		headers.Add("X-HTTP-Method-Override", _method.ToString());
		headers.Add("Content-Type", "application/json");
	}

	public string GetResponseHeader (string header)
	{
		// Header names are looked up in upper case, to match the keys WWW stores.
		header = header.ToUpper();
		if (_www == null || _www.responseHeaders == null || !_www.responseHeaders.ContainsKey(header)) {
			return null;
		}
		return _www.responseHeaders[header];
	}

	public void MakeRequest()
	{
		byte[] postBytes = null;
		if (!string.IsNullOrEmpty(postData)) {
			postBytes = Encoding.UTF8.GetBytes(postData);
		}
		// WWW sends a POST when postBytes is non-null, and a GET otherwise.
		_www = new WWW(_endpoint, postBytes, headers);

		requestData = new HttpRequestData();
		requestData.endpoint = _endpoint;
		requestData.method = _method;
		requestData.requestHeaders = headers;
		requestData.postData = postData;
		// The REQUEST event fires after the request has already started.
		Singleton<EventManager>.Instance.DispatchEvent(new BaseEvent(RestClient.REQUEST, requestData));

		// WWW has to be polled from a coroutine, so CoroutineHelper runs the wait.
		Singleton<CoroutineHelper>.Instance.StartCoroutine(_WaitForRequest(_www));
	}

	private IEnumerator _WaitForRequest(WWW www)
	{
		yield return www;

		requestData.responseHeaders = www.responseHeaders;

		// A 302 is checked before the error text, so it always ends as complete(null).
		if (requestData.responseHeaders.ContainsKey(HttpHeaders.STATUS) && requestData.responseHeaders[HttpHeaders.STATUS] == "HTTP/1.1 302 Found") {
			//If a session is invalidated the backend seems to return a 302 w/ no standard error
			//Plus the response is null with no error.  We'll return a null result and let the user
			//of this rest client do anything else if necessary.  We just return complete with null data
			_OnComplete(null);
		} else if (!string.IsNullOrEmpty(www.error)) {
			Debug.Log ("Response Error: " + www.error);
			requestData.error = www.error;
			_OnError(www.error);
		} else {
			string responseValue = www.text;
			requestData.responseData = responseValue;

			_OnComplete(responseValue);
		}

		// RESPONSE fires after the complete or error callback, whatever the outcome.
		Singleton<EventManager>.Instance.DispatchEvent(new BaseEvent(RestClient.RESPONSE, requestData));
	}

	private void _OnComplete (string responseValue)
	{
		if (complete != null) {
			complete(responseValue);
		}
	}

	private void _OnError (string errorMessage)
	{
		if (error != null) {
			error(errorMessage);
		}
	}
}
