// Stand-in for the push-notification SDK: only the two nested types that OneSignalPlatform names.
public class OneSignal
{
    public enum LOG_LEVEL
    {
        NONE,
        ERROR,
        WARN,
        INFO,
        DEBUG
    }

    public delegate void NotificationReceived(string message);
}
