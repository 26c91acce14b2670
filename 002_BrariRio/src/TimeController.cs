using UnityEngine;

/// <summary>
/// The boot object's clock. While the game runs it counts the passing seconds into war points and
/// device production, as UserInformation.initialTime counts the seconds the game was closed at
/// login, and keeps UserInformation.lastLoginDay at the last second counted, so that the next
/// login counts from there.
/// </summary>
public class TimeController : MonoBehaviour
{
    /// <summary>
    /// One war point comes back every five minutes.
    /// </summary>
    public const int ADD_WP_SECONDS = 300;

    private float _countedTime;

    private void Start()
    {
        _countedTime = Time.realtimeSinceStartup;
    }

    /// <summary>
    /// Real time, so a paused or slowed battle does not stop the refill.
    /// </summary>
    private void Update()
    {
        int seconds = (int)(Time.realtimeSinceStartup - _countedTime);
        if (seconds > 0)
        {
            _countedTime += seconds;
            UserInformation.initialTime(seconds);
            UserInformation.lastLoginDay = System.DateTime.Now.Ticks;
        }
    }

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
