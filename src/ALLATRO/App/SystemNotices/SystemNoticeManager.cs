// The game's own SystemNoticeManager (missing from the first commit): GameConnector holds one but never builds it.
namespace ALLATRO.App.SystemNotices
{
	public class SystemNoticeManager
	{
	}
}
