/*
 * Payment result that carries a long error code.
 */
namespace Facebook.Unity
{
    public interface IPayResult : IResult
    {
        long ErrorCode
        {
            get;
        }
    }
}
