/*
 * Result of creating a group, exposing the group's id.
 */
namespace Facebook.Unity
{
    public interface IGroupCreateResult : IResult
    {
        string GroupId
        {
            get;
        }
    }
}
