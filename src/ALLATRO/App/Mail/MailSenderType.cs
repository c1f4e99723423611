/*
 * Who sent a mail; SYSTEM is zero, so it is the default.
 */
namespace ALLATRO.App.Mail
{
    public enum MailSenderType
    {
        SYSTEM,
        PLAYER
    }
}
