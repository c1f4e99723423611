/*
 * Notice levels for system notices; NONE is the zero default.
 */
namespace ALLATRO.App.SystemNotices
{
    public enum SystemNoticeType
    {
        NONE,
        NORMAL,
        SPECIAL,
        IMPORTANT
    }
}
