/** Sort order values. */
public enum GP_TBM_MatchesSortOrder
{

    /** Sort results with the most recently changed matches at the beginning. */
    SORT_ORDER_MOST_RECENT_FIRST = 0,

    /** Sort results according to result of "social aggregation", where your friends who played this game recently
    are used to create a sort order that is somewhat personalized for the player.  The effect is that
    the list appears "in order of interestingness", where you are more likely to see matches that
    interest you at the beginning of the list.  A match is more interesting if it includes opponents
    closer to you in your social network and is more recent. */
    SORT_ORDER_SOCIAL_AGGREGATION = 1

}
