/// <summary>
/// The values do not follow position: SERVICE_UPDATING is 18 and SERVICE_INVALID is 9.
/// </summary>
public enum GP_PlayServicesStatus
{
    /**
     * Success. Google Play Services is available.
     */
    SUCCESS = 0,

    /**
     * Google Play Services is missing.
     */
    SERVICE_MISSING = 1,

    /**
     * Google Play Services is currently updating, hence not available.
     */
    SERVICE_UPDATING = 18,

    /**
     * Google Play Services is out of date. Update is required to get access to the service.
     */
    SERVICE_VERSION_UPDATE_REQUIRED = 2,

    /**
     * Google Play Services has been disabled on this device.
     */
    SERVICE_DISABLED = 3,

    /**
     * The version of the Google Play Services installed on this device is not authentic.
     */
    SERVICE_INVALID = 9
}
