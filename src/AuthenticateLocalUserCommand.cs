using UnityEngine;

/// <summary>
/// Authenticates the local Social user; the result callback gets the user.
/// </summary>
public class AuthenticateLocalUserCommand : AbstractCommand {

    public AuthenticateLocalUserCommand (CommandCallback resultCallbackIn = null, CommandCallback errorCallbackIn = null) : base (resultCallbackIn, errorCallbackIn) {
    }

    public override void Execute () {
        Social.localUser.Authenticate(_HandleResult);
    }

    private void _HandleResult (bool success) {
        if (success) {
            _CommandDone(SUCCESS, Social.localUser);
        } else {
            _CommandDone(FAILED);
        }
    }
}
