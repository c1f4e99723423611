/*
 * Login result exposing the access token obtained.
 */
namespace Facebook.Unity
{
    public interface ILoginResult : IResult
    {
        AccessToken AccessToken
        {
            get;
        }
    }
}
