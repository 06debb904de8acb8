/** How data is grouped by timespan. */
public enum GPBoardTimeSpan
{

    /** Time span for all time. */
    ALL_TIME = 2,

    /** Time span for the current week. */
    WEEK = 1,

    /** Time span for the current day. */
    TODAY = 0

}
