public enum GP_GamesActivityResultCodes
{
    /*
     * Hard-coding to avoid a dependency on the internal mobile library.
     */
    RESULT_OK = -1,
    /// <summary>
    /// RESULT_OK is -1, so the default value 0 means cancelled, not success.
    /// </summary>
    RESULT_CANCELED = 0,
    RESULT_FIRST_USER = 1,


    /// <summary>
    /// The game-specific codes run upward from 10001.
    /// </summary>
    RESULT_RECONNECT_REQUIRED = 10001,
    RESULT_SIGN_IN_FAILED = 10002,
    RESULT_LICENSE_FAILED = 10003,
    RESULT_APP_MISCONFIGURED = 10004,
    RESULT_LEFT_ROOM = 10005,
    RESULT_NETWORK_FAILURE = 10006,
    /**
     * A game specific error code that indicates there
     * was a problem with the request being sent.  Care
     * should be taken by the game to retry sending this
     * request at a later time.
     */
    RESULT_SEND_REQUEST_FAILED = 10007,

	/** An invalid room state was encountered. */
	RESULT_INVALID_ROOM = 10008

}
