/** Game invitation types. */
public enum GP_InvitationType
{

    /** Invitation to a real-time match. */
    INVITATION_TYPE_REAL_TIME = 0,

    /** Invitation to a turn-based match. */
    INVITATION_TYPE_TURN_BASED = 1

}
