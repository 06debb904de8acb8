/** Quest sort orders. */
public enum GP_QuestSortOrder
{
    /** Recently updated quests first. */
    SORT_ORDER_RECENTLY_UPDATED_FIRST = 0,

    /** Quests ending soon first. */
    SORT_ORDER_ENDING_SOON_FIRST = 1

}
