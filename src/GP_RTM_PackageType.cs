/// <summary>
/// The numbers 0 and 1 match Reliable and Unreliable in GP_RTM_MessageType.
/// </summary>
public enum GP_RTM_PackageType
{
    /**
		 * Reliable messages are guaranteed to be delivered in-order
		 * to the destination.  This has a higher latency and so should
		 * be used sparingly.
		 *
		 * This should be used for key/state updates or turn updates that
		 * can not be missed.
		 */
    RELIABLE = 0,


    /**
		 * Unreliable messages offer best-effort delivery with lowest-latency.
		 * They may or may not arrive at the destination, so they should only
		 * be used when performance is more important than accuracy.
		 *
		 * For example, sending position updates in a racing game, where it is more
		 * important to know where your opponent is as quickly as possible, rather
		 * than to be guaranteed to know where they were at all points of the race.
		 */
    UNRELIABLE = 1


}
