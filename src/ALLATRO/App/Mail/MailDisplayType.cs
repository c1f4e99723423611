/*
 * Ways a mail can be shown; NORMAL is zero and the default.
 */
namespace ALLATRO.App.Mail
{
    public enum MailDisplayType
    {
        NORMAL,
        POPUP
    }
}
