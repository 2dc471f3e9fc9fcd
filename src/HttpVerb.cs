/// <summary>
/// The five HTTP request methods, with implicit values from GET as 0 through PATCH as 4.
/// </summary>
public enum HttpVerb
{
    GET,
    POST,
    PUT,
    DELETE,
    PATCH
}
