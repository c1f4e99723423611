/*
 * Kinds of effect an event applies; NONE is the zero default.
 */
namespace ALLATRO.App.Events
{
    public enum EventDataType
    {
        NONE,
        DISCOUNT,
        BONUS,
        ACTIVATE,
        DEACTIVATE
    }
}
