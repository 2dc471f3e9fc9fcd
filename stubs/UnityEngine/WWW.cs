// Stand-in for UnityEngine.WWW: a real HTTP request (HttpClient). A request with post data is a
// POST, else a GET. responseHeaders has upper-case names and STATUS, the status line; a status
// other than 2xx sets error to "CODE Reason", as Unity does. The request is finished before the
// constructor returns, so a coroutine waiting on it goes on at its next frame.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;

namespace UnityEngine
{
	public sealed class WWW : IDisposable
	{
		static readonly HttpClient _client = new HttpClient { Timeout = TimeSpan.FromSeconds(10) };

		public string text { get; private set; } = "";
		public string error { get; private set; }
		public Dictionary<string, string> responseHeaders { get; private set; } = new Dictionary<string, string>();

		public WWW(string url, byte[] postData, Dictionary<string, string> headers)
		{
			var request = new HttpRequestMessage(postData == null ? HttpMethod.Get : HttpMethod.Post, url);
			if (postData != null)
				request.Content = new ByteArrayContent(postData);
			foreach (KeyValuePair<string, string> h in headers)
				if (!request.Headers.TryAddWithoutValidation(h.Key, h.Value) && request.Content != null)
					request.Content.Headers.TryAddWithoutValidation(h.Key, h.Value);
			try
			{
				using (HttpResponseMessage response = _client.Send(request))
				{
					var result = new Dictionary<string, string>();
					result["STATUS"] = "HTTP/" + response.Version.ToString(2) + " " + (int)response.StatusCode + " " + response.ReasonPhrase;
					foreach (var h in response.Headers)
						result[h.Key.ToUpper()] = string.Join(", ", h.Value);
					foreach (var h in response.Content.Headers)
						result[h.Key.ToUpper()] = string.Join(", ", h.Value);
					text = new StreamReader(response.Content.ReadAsStream()).ReadToEnd();
					if (!response.IsSuccessStatusCode)
						error = (int)response.StatusCode + " " + response.ReasonPhrase;
					responseHeaders = result;
				}
			}
			catch (Exception e)
			{
				error = e.Message;
			}
		}

		public void Dispose() { }
	}
}
