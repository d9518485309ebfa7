/*
 * Shows a once-per-second HH:MM:SS countdown of the 24 hours since the day and time stored in
 * PlayerPrefs, and stops and hides itself once more than 86400 seconds have passed.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class ShowUnlimitedTime : MonoBehaviour {

    public Text time;

    private void OnEnable() {
        InvokeRepeating("ShowTimer", 0f, 1f);
    }

    void ShowTimer() {
        int days = DateTime.Now.DayOfYear - PlayerPrefs.GetInt("UnLimitLife_Day");
        if (days < 0) {
            // Across a new year, adds the previous year's day count (365 or 366).
            days += new DateTime(DateTime.Now.Year - 1, 12, 31).DayOfYear;
        }
        int seconds = days * 24 * 60 * 60 + (DateTime.Now.Hour - PlayerPrefs.GetInt("UnLimitLife_Hour")) * 60 * 60 + (DateTime.Now.Minute - PlayerPrefs.GetInt("UnLimitLife_Minute")) * 60 + (DateTime.Now.Second - PlayerPrefs.GetInt("UnLimitLife_Second"));
        if (seconds > 86400) {
            CancelInvoke("ShowTimer");
            gameObject.SetActive(false);
        }

        // Remaining seconds, e.g. 3600 elapsed gives 82800, shown as 23:00:00.
        seconds = 86400 - seconds;

        int h = seconds / 3600;
        int m = seconds % 3600 / 60;
        int s = seconds % 60;
        string hh = string.Format("{0:D2}", h);
        string mm = string.Format("{0:D2}", m);
        string ss = string.Format("{0:D2}", s);

        time.text = hh + ":" + mm + ":" + ss;
    }
}
