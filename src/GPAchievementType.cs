/** Achievement types. */
public enum GPAchievementType
{
    /** Standard. */
    TYPE_STANDARD,

    /** Incremental. */
    TYPE_INCREMENTAL
}
