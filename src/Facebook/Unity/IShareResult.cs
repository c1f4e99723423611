/*
 * Share result exposing the id of the created post.
 */
namespace Facebook.Unity
{
    public interface IShareResult : IResult
    {
        string PostId
        {
            get;
        }
    }
}
