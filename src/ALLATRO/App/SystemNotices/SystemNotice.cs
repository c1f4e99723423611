namespace ALLATRO.App.SystemNotices
{
	/// <summary>
	/// A system notice. GameConnector only names it in an unused listener; nothing reads one.
	/// </summary>
	public class SystemNotice
	{
	}
}
