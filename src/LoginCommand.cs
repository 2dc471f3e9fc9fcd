/*
 * Logs in with two requests. Execute first fetches the user's salt; the salt handler then stores
 * WSSE credentials, appends the user id to the URL and runs the real GET, whose parsed result is
 * passed on as a UserVO.
 */
using System;
using System.Collections;

public class LoginCommand : LapcholBaseCommand
{
    private string _username;
    private string _password;

    public LoginCommand (string username, string password, CommandCallback resultCallbackIn = null, CommandCallback errorCallbackIn = null)
        : base ("/api/users/", HttpVerb.GET, resultCallbackIn, errorCallbackIn)
    {
        _username = username;
        _password = password;
    }

    public override void Execute()
    {
        new GetUserSaltCommand(_username, _HandleUserSaltRetreived, _HandleUserSaltRetreiveError).Execute();
    }

	protected override void _HandleResultParsed(object result)
	{
        UserVO userVo = (UserVO) result;
		_CommandDone(SUCCESS, userVo);
	}

    private void _HandleUserSaltRetreived(object result)
    {
        Hashtable hash = (Hashtable) result;
        _username = (string) hash["username"];
        // Credentials must be set before base.Execute so that LapcholRestCommand attaches WSSE
        // headers to the user request.
        LapcholRestCommand.SetUsernameAndPassword(_username, _password, (string) hash["salt"]);
        // For example, /api/users/ plus id 42 gives /api/users/42.
        _url += Convert.ToString(hash["id"]);
        base.Execute();
    }

    private void _HandleUserSaltRetreiveError(object data)
    {
        _CommandDone(FAILED, data);
    }
}
