/// <summary>
/// Posts an already serialized statistics session JSON string, unchanged, as the body to the
/// sessions path. It replaces the base routing, so only a boolean true response succeeds; false, or
/// any other value whose bool cast throws and is caught, fails with the raw result.
/// </summary>
public class PostStatisticSessionCommand : LapcholBaseCommand
{
    private string _statisticSessionJson;

    public PostStatisticSessionCommand (string statisticSessionJson, CommandCallback resultCallbackIn = null, CommandCallback errorCallbackIn = null)
        : base ("/statistics/sessions", HttpVerb.POST, resultCallbackIn, errorCallbackIn)
    {
        _statisticSessionJson = statisticSessionJson;
    }

    protected override void _ModifyClient (RestClient client)
    {
        base._ModifyClient (client);
        client.postData = _statisticSessionJson;
    }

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
