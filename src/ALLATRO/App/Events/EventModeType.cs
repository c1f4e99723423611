/*
 * Areas an event can target; NONE is the zero default.
 */
namespace ALLATRO.App.Events
{
    public enum EventModeType
    {
        NONE,
        SHOP,
        CAMPAIGN
    }
}
