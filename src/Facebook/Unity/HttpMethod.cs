/*
 * HTTP verbs a request can use; GET is zero and the default.
 */
namespace Facebook.Unity
{
    public enum HttpMethod
    {
        GET, 
        POST, 
        DELETE
    }
}
