/// <summary>
/// Turns a relative path into a full URL by prefixing SettingsManager's endpoint, as in endpoint
/// plus /security/salt, before LapcholRestCommand applies its https rewrite.
/// </summary>
public class LapcholBaseCommand : LapcholRestCommand
{
    public LapcholBaseCommand(string url, HttpVerb method = HttpVerb.GET, CommandCallback resultCallbackIn = null, CommandCallback errorCallbackIn = null)
	        : base(_GET_ENDPOINT(url), method, resultCallbackIn, errorCallbackIn) { 
	}
	
	private static string _GET_ENDPOINT(string url)
	{
        return Singleton<SettingsManager>.Instance.endpoint + url;
	}
}
