// The game's own SystemNotice (missing from the first commit): a notice the server pushes. Nothing in the code builds
// or reads one; GameConnector only names the type.
namespace ALLATRO.App.SystemNotices
{
	public class SystemNotice
	{
	}
}
