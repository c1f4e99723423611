// A service of the SDK (missing from the first commit, written for this build): a marker the service interfaces extend; it carries no members.
namespace ALLATRO.Sdk.Services
{
    public interface IG2Service
    {
    }
}
