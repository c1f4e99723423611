/*
 * Declares ReturnCode as a subclass of BaseReturnCode with no members of its own.
 */
namespace UnifiedNetwork
{
    public class ReturnCode : BaseReturnCode
    {
    }
}
