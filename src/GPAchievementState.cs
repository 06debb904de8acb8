/// <summary>
/// GP achievement states.
/// </summary>
public enum GPAchievementState
{
    /// <summary>
    /// The values are implicit, with STATE_UNLOCKED at 0 as the default.
    /// </summary>
    STATE_UNLOCKED,
    STATE_REVEALED,
    STATE_HIDDEN
}
