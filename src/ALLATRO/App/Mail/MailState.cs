/*
 * Mail progress states; NOT_OPEN equals NEW, so both are zero and compare equal.
 */
namespace ALLATRO.App.Mail
{
    public enum MailState
    {
        NEW,
        NOT_OPEN = NEW,
        OPENED,
        REWARD_RECEIVED
    }
}
