/*
 * Posts this device's unique identifier to the user's devices path and succeeds only when the
 * server answers with boolean true.
 */
using System.Collections;
using UnityEngine;

public class LinkCurrentDeviceToUserCommand : LapcholBaseCommand
{
    public LinkCurrentDeviceToUserCommand (string userId, CommandCallback resultCallbackIn = null, CommandCallback errorCallbackIn = null)
        : base ("/api/users/" + userId + "/devices", HttpVerb.POST, resultCallbackIn, errorCallbackIn)
    {

    }

    protected override void _ModifyClient(RestClient client)
    {
        base._ModifyClient (client);

        Hashtable hash = new Hashtable ();
        hash.Add ("uuid", SystemInfo.deviceUniqueIdentifier);

        client.postData = MiniJSON.jsonEncode (hash);
    }

    /// <summary>
    /// This replaces the base routing entirely. A false result fails, and any non-bool makes the
    /// cast throw, which the catch turns into a failure carrying the raw result.
    /// </summary>
    protected override void _HandleResult(object result)
    {
        try {
            bool resultBool = (bool) result;
            if (resultBool) {
                _CommandDone(SUCCESS, resultBool);
            } else {
                _CommandDone(FAILED, result);
            }
        } catch {
            _CommandDone(FAILED, result);
        }
    }

}
