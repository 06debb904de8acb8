/* Message types. */
public enum GP_RTM_MessageType
{

    /** Reliable message. */
    Reliable = 0,

    /** Unreliable message. */
    Unreliable = 1

}
