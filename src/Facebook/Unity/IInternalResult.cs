/*
 * Internal result that also exposes a callback id.
 */
namespace Facebook.Unity
{
    internal interface IInternalResult : IResult
    {
        string CallbackId
        {
            get;
        }
    }
}
