// A service of the SDK: a marker the service interfaces extend; it carries no members.
namespace ALLATRO.Sdk.Services
{
    public interface IG2Service
    {
    }
}
