/// <summary>
/// The values are implicit 0 to 3 in listed order; an unset field reads as STATE_UNCONFIGURED.
/// </summary>
public enum GPConnectionState
{
    /** Constant representing the state "unconfigured". The client was not configured. */
    STATE_UNCONFIGURED,

    /** Constant representing the state "disconnected". The client is in a disconnected state. */
    STATE_DISCONNECTED,

    /** Constant representing the state "connecting". The client is currently trying to connect. */
    STATE_CONNECTING,

    /** Constant representing the state "connected". The client is connected. */
    STATE_CONNECTED

}
