/*
 * Repeat patterns for a time schedule; NONE is the zero default.
 */
namespace ALLATRO.App.Common.TimeSchedules
{
    public enum TimeType
    {
        NONE,
        ONETIME,
        EVERY_DAY,
        EVERY_WEEK,
        EVERY_MONTH
    }
}
