public class TimeController
{
    /// <summary>
    /// One war point comes back every five minutes.
    /// </summary>
    public const int ADD_WP_SECONDS = 300;

    /// <summary>
    /// "mm:ss", or "hh:mm:ss" when showHour is set: 3725 gives "62:05" or "01:02:05".
    /// </summary>
    public static string GetTimeTextBySeconds(int seconds, bool showHour)
    {
        if (showHour)
        {
            return string.Format("{0:00}:{1:00}:{2:00}", seconds / 3600, seconds % 3600 / 60, seconds % 60);
        }
        return string.Format("{0:00}:{1:00}", seconds / 60, seconds % 60);
    }
}
