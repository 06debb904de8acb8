/**
 * Quest states.
 */
public enum GP_QuestState
{
    /// <summary>
    /// Numbering starts at 1, so the default value 0 matches no quest state.
    /// </summary>
    STATE_UPCOMING = 1,
    /** The quest is currently open, but the player hasn't accepted it yet. */
    STATE_OPEN = 2,
    /** The player has accepted the quest and can make progress towards completing it. */
    STATE_ACCEPTED = 3,
    /** The player has completed all of the requirements of the quest and should receive their reward if
	 * they haven't already. */
    STATE_COMPLETED = 4,
    /** The quest has expired without being completed. */
    STATE_EXPIRED = 5,
    /** The quest has failed by exceeding the amount of progress towards a quest allotted when the quest
	 * was beginning. */
    STATE_FAILED = 6

}
