/*
 * Every second, grants a life for each whole 30 minutes since the stored start time. OnTimer then
 * gets either "Full" or the mm:ss left until the next life.
 */
using System;
using UnityEngine;

public class Strength : MonoBehaviour
{
    public static Strength instance;
    public event Action<string> OnTimer;
    private const int interval = 1800;

    void Awake()
    {
        instance = this;
        InvokeRepeating("Timer", 0, 1);
    }

    // A life each time an interval ends; the start of the interval is kept in PlayerPrefs.
    void Timer()
    {
        long now = DateTime.Now.Ticks;
        long intervalTicks = interval * TimeSpan.TicksPerSecond;
        long start = long.Parse(PlayerPrefs.GetString("StrengthTime", now.ToString()));
        // Example: with start 65 minutes ago, lives is 2 and start moves on 60 minutes. If lives
        // are still below max, the text reads 25:00 (1800 - 300 seconds).
        long lives = (now - start) / intervalTicks;
        DataManager.ChangeStrengthCount((int)lives);
        start += lives * intervalTicks;
        string text = "Full";
        if (DataManager.GetStrengthCount() >= DataManager.GetSteengthMax())
        {
            // While lives are full, start follows now, so time spent full earns no life later.
            start = now;
        }
        else
        {
            int seconds = interval - (int)((now - start) / TimeSpan.TicksPerSecond);
            text = string.Format("{0:D2}:{1:D2}", seconds / 60, seconds % 60);
        }
        PlayerPrefs.SetString("StrengthTime", start.ToString());
        if (OnTimer != null)
        {
            OnTimer(text);
        }
    }
}
