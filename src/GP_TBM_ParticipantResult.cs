/** The match result value. */ 			
public enum GP_TBM_ParticipantResult
{

    /// <summary>
    /// Unset is -1, so a zero-initialized value reads as MATCH_RESULT_WIN. Assign this member
    /// explicitly to mark a result as not yet known.
    /// </summary>
    MATCH_RESULT_UNINITIALIZED = -1,

    /** Victory.
     * If multiple participants have this value, they tied for first place.
     */
    MATCH_RESULT_WIN = 0,

    /** Defeat.
     * If multiple participants have this value, they are equals who lost to
     * whichever opponent has achieved the highest placing total (these are not
     * "ties" exactly, more like mutual second-place finishes).
     */
    MATCH_RESULT_LOSS = 1,

    /** Tie.
     * Rank has no particular meaning beyond ordering and all tied
     * participants should be considered equals who came in last.
     */
    MATCH_RESULT_TIE = 2,

    /** Not ranked.
     * All participants with this value are tied for last place against
     * all participants who lost with a ranking value.
     */
    MATCH_RESULT_NONE = 3,

    /** Forfeit.
     * This ranking indicates the participant left the match at some point
     * and all participants with this ranking are tied for last place
     */
    MATCH_RESULT_DISCONNECT = 4,

    MATCH_RESULT_DISAGREED = 5

}
