/*
 * Mail categories, plain or feedback; NORMAL is the zero default.
 */
namespace ALLATRO.App.Mail
{
    public enum MailType
    {
        NORMAL,
        FEEDBACK
    }
}
