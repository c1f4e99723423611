namespace ALLATRO.App.SystemNotices
{
	/// <summary>
	/// The system notice channel. GameConnector holds a field of this type but never builds one.
	/// </summary>
	public class SystemNoticeManager
	{
	}
}
