using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// The game's REST commands against the server stand-in: how answers are sorted into results and
/// failures, and the unlock popup's account check, which the server always refuses.
/// </summary>
public class RestTests
{
	/// <summary>Executes a command and waits for its answer.</summary>
	static (object result, object error) Send(Func<CommandCallback, CommandCallback, ICommand> make)
	{
		object result = null, error = null;
		bool done = false;
		make(r => { result = r; done = true; }, e => { error = e; done = true; }).Execute();
		ServerProcess.Await(() => done);
		return (result, error);
	}

	/// <summary>What NGUI and Unity send for a tap, as the player does.</summary>
	static void Press(string path)
	{
		Harness.Press(path);
		Harness.Run(0.5f);
	}

	[Fact]
	public void AnswersAreSortedIntoVOsAndFailures()
	{
		Harness.Reset();
		using var server = new ServerProcess();
		Singleton<SettingsManager>.Instance.endpoint = server.url;

		// An error object is a failure with its message.
		Assert.Equal((null, "No username given"), Send((r, e) => new GetUserSaltCommand("", r, e)));
		// A false answer is a failure.
		Assert.Equal((null, false), Send((r, e) => new PostStatisticSessionCommand("\"not a session\"", r, e)));

		string session = MiniJSON.jsonEncode(JsonUtil.ToJson(new StatisticSessionVO { score = 7, endType = GameEvent.END_GAME }));
		Assert.Equal((true, null), Send((r, e) => new PostStatisticSessionCommand(session, r, e)));
		// A list answer becomes a list of VOs.
		var (list, error) = Send((r, e) => new LapcholBaseCommand("/statistics/sessions", HttpVerb.GET, r, e));
		Assert.Null(error);
		StatisticSessionVO posted = Assert.IsType<StatisticSessionVO>(Assert.Single((ArrayList)list));
		Assert.Equal((7, GameEvent.END_GAME), (posted.score, posted.endType));
	}

	[Fact]
	public void UnlockSendsTheSignedUserRequestAndStaysLockedWhenRefused()
	{
		Harness.Reset();
		using var server = new ServerProcess();
		Singleton<SettingsManager>.Instance.endpoint = server.url;
		new GameObject("InitMain").AddComponent<InitMain>();
		Harness.Run(1);
		Press("UI Root/GUI/SubmitCodeButton");
		Press("UnlockButton");
		GameObject popup = UnityEngine.Object.FindObjectOfType<UnlockPopup>().gameObject;
		popup.transform.Find("UsernameField").GetComponent<UIInput>().value = "doctor";
		popup.transform.Find("PasswordField").GetComponent<UIInput>().value = "secret";
		List<BaseEvent> requests = Harness.Record(RestClient.REQUEST);
		List<BaseEvent> responses = Harness.Record(RestClient.RESPONSE);

		// A device whose clock shows hours and minutes apart with a dot.
		var culture = System.Globalization.CultureInfo.CurrentCulture;
		System.Globalization.CultureInfo.CurrentCulture = new System.Globalization.CultureInfo("fi-FI");
		try { Harness.Press(popup.transform.Find("SubmitButton").gameObject); }
		finally { System.Globalization.CultureInfo.CurrentCulture = culture; }
		Assert.False(popup.transform.Find("SubmitButton").GetComponent<UIButton>().isEnabled);
		ServerProcess.Await(() => responses.Count == 2);
		Harness.Run(0.5f);

		var sent = requests.Select(e => (HttpRequestData)e.data).ToList();
		Assert.Equal(new[] { server.url + "/security/salt", server.url + "/api/users/1" }, sent.Select(r => r.endpoint));
		Assert.Contains("Username=\"doctor\"", sent[1].requestHeaders["X-WSSE"]);
		Assert.Matches("Created=\"\\d{4}-\\d\\d-\\d\\dT\\d\\d:\\d\\d:\\d\\dZ\"", sent[1].requestHeaders["X-WSSE"]);
		Assert.Equal(SystemInfo.deviceUniqueIdentifier, sent[1].requestHeaders["X-Device-UUID"]);
		Assert.Contains("403", ((HttpRequestData)responses[1].data).responseHeaders[HttpHeaders.STATUS]);
		Assert.Equal(Singleton<LanguageManager>.Instance.GetById("LOGIN_ERROR"), popup.transform.Find("ErrorMessage").GetComponent<UILabel>().text);
		Assert.True(popup.transform.Find("SubmitButton").GetComponent<UIButton>().isEnabled);
		Assert.True(popup.transform.Find("CloseButton").GetComponent<UIButton>().isEnabled);
		Assert.True(Singleton<VarManager>.Instance.GetVar<bool>(VarName.LOCKED));
	}
}
