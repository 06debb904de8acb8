/** Possible turn-states for a local player in a match.  Use this to determine
 *  the appropriate action to take at a given point in the match.
 */
public enum GP_TBM_MatchTurnStatus
{

    /** You are invited to play, but have not yet accepted the match. */
    MATCH_TURN_STATUS_INVITED = 0,    

    /** It is currently your turn to take action in the match. */
    MATCH_TURN_STATUS_MY_TURN = 1,
        
    /** You are waiting for one more more of the remaining opponents to take action. */
    MATCH_TURN_STATUS_THEIR_TURN = 2,
    
    /** A terminal state.  If the match is in this state, it is no longer actionable, and
     * subsequent requests will fail. */            
    MATCH_TURN_STATUS_COMPLETE = 3
    
}
