/*
 * Event direction, input or output; NONE is the zero default.
 */
namespace ALLATRO.App.Events
{
    public enum EventType
    {
        NONE,
        INPUT,
        OUTPUT
    }
}
