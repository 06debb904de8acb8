/** Possible states of a match. */
public enum GP_TBM_MatchStatus
{

    /** Still waiting for auto-matching to pair you up with suitable opponents. */
    MATCH_STATUS_AUTO_MATCHING = 0,

    /** You and all the invited/auto-matched opponents have joined, and game play is proceeding normally. */
    MATCH_STATUS_ACTIVE = 1,

    /** The match is complete. */
    MATCH_STATUS_COMPLETE = 2,

    /** The match expired because it ran out of time before all participants completed it. */
    MATCH_STATUS_EXPIRED = 3,

    /** The match was cancelled by the player. */
    MATCH_STATUS_CANCELED = 4

}
