/*
 * Requests a user's salt by posting the username as a JSON object to the salt path under the
 * configured endpoint. Whatever LapcholRestCommand's result handling produces is passed to the
 * success callback unchanged.
 */
using System.Collections;

public class GetUserSaltCommand : LapcholBaseCommand
{
	string _username;
    public GetUserSaltCommand(string username, CommandCallback resultCallbackIn = null, CommandCallback errorCallbackIn = null)
        : base("/security/salt", HttpVerb.POST, resultCallbackIn, errorCallbackIn) 
    {
        _username = username;
    }

    protected override void _ModifyClient (RestClient client)
    {
        base._ModifyClient (client);

        Hashtable hash = new Hashtable ();
        hash.Add ("username", _username);

        client.postData = MiniJSON.jsonEncode (hash);
    }

	protected override void _HandleResultParsed(object result)
	{
		_CommandDone(SUCCESS, result);
	}
}
