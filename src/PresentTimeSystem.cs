/*
 * Counts down to the next gift over an eight-hour span of 28800 seconds and keeps the count across
 * sessions through PlayerPrefs. Awake loads the saved flag and counters, calls checkTime to get
 * the time since the last session, and subtracts that time. Update then ticks the timer and the
 * hours, minutes and seconds fields each frame until giftReady becomes 1. The static giftReady is
 * shared with other classes, and resetTimer starts a new cycle. Pause and quit store the current
 * time and counters so the next Awake, or a resume, can subtract the time the game was away.
 */
using UnityEngine;
using UnityEngine.UI;

public class PresentTimeSystem : MonoBehaviour
{
    /// <summary>
    /// These display counters are kept apart from timer. Only timer decides readiness; these only
    /// feed the hour, minute and second strings.
    /// </summary>
    float hours;
    float minutes;
    float seconds;

    public string hour;
    public string minute;
    public string second;

    /// <summary>
    /// Seconds left until the gift. Readiness is set once this drops below zero.
    /// </summary>
    float timer;

    /// <summary>
    /// Time since the last session, filled by checkTime. It stays zero when no LastSession was
    /// saved.
    /// </summary>
    System.TimeSpan ts;

    // 0 = NOT READY; 1 = READY; //0..1
    // How many hours between giving gifts is determined by the timer variable - 28800 seconds(8 hours)
    public static int giftReady;

    void Awake()
    {
        // Check for giftReady value saved in PlayerPrefs
        if (PlayerPrefs.HasKey("giftReady"))
        {
            giftReady = PlayerPrefs.GetInt("giftReady");
        }
        else
        {
            giftReady = 0;
        }
        
        // Calculate time between game play sessions - so the countdown stays the same when the game is closed and reopened.
        checkTime();

        // Calculate remaining time - taking into consideration time between game play sessions. If timer has reached 0, timer is 0 and if giftReady integer is not 1 then giftReady = 1 and save PlayerPrefs
        if (PlayerPrefs.HasKey("timer"))
        {
            hours = PlayerPrefs.GetFloat("hours");
            hours -= ts.Hours;

            minutes = PlayerPrefs.GetFloat("minutes");
            minutes -= ts.Minutes;

            seconds = PlayerPrefs.GetFloat("seconds");
            seconds -= ts.Seconds;
            // A field run below zero borrows from the next, as Update does.
            if (seconds < 0)
            {
                minutes--;
                seconds += 60;
            }
            if (minutes < 0)
            {
                hours--;
                minutes += 60;
            }

            // Example: a saved 28800 with a gap of 3 h 20 m 5 s gives 28800 - 10800 - 1200 - 5 =
            // 16795 seconds left.
            timer = PlayerPrefs.GetFloat("timer");
            timer -= ts.Days * 24 * 60 * 60;
            timer -= ts.Hours * 60 * 60;
            timer -= ts.Minutes * 60;
            timer -= ts.Seconds;

            // A gap longer than the remaining time makes the gift ready at once, and the flag is
            // stored so it survives another restart.
            if (timer < 0)
            {
                giftReady = 1;
                PlayerPrefs.SetInt("giftReady", giftReady);
            }
        }
        else
        {
            // if PlayerPrefs timer is not found - Set timer to 8 hours, gift is not ready and timer wasn't stopped
            resetTimer();
        }
    }

    void Update ()
    {
        // Countdown stops after gift is ready to be received
        if (giftReady != 1)
        {
            // Countdown
            timer -= Time.deltaTime;

            // Check if timer has reached 0 - (giftReady is not yet integer 1 and timer was not stopped)
            if (timer < 0)
            {
                // This is set and saved on the first frame the timer passes zero. The outer check
                // then stops the countdown on later frames.
                giftReady = 1;
                PlayerPrefs.SetInt("giftReady", giftReady);
            }

            // Display time format/// 08:00:00 hours:minutes:seconds
            seconds -= Time.deltaTime;
            // Display seconds
            if (seconds < 10)
            {
                second = "0" + ((int)seconds).ToString();
            }
            else
            {
                second = ((int)seconds).ToString();
            }
            // Display minutes
            if (seconds < 0)
            {
                // When seconds run below zero, one minute is borrowed and adds 60 seconds, keeping
                // the overshoot. The same carry moves from minutes to hours below.
                minutes--;
                seconds += 60;
            }
            if (minutes < 10)
            {
                minute = "0" + ((int)minutes).ToString();
            }
            else
            {
                minute = ((int)minutes).ToString();
            }
            // Display hours
            if (minutes < 0)
            {
                hours--;
                minutes += 60;
            }
            if (hours < 10 && hours > 0)
            {
                hour = "0" + ((int)hours).ToString();
            }
            // Hours at or under zero show as 00.
            if (hours < 0 || hours == 0)
            {
                hour = "00";
            }
        }
    }

    // Resets timer and saves PlayerPrefs
    public void resetTimer()
    {
        hours = 8;
        minutes = 0;
        seconds = 0;
        // 28800 seconds is eight hours, matching hours = 8.
        timer = 28800;
        giftReady = 0;
        PlayerPrefs.SetInt("giftReady", giftReady);
        // Saved at once so a restart before the next pause or quit still finds the new cycle.
        saveTime();
    }
    // PlayerPrefs save
    public void saveTime()
    {
        PlayerPrefs.SetFloat("hours", hours);
        PlayerPrefs.SetFloat("minutes", minutes);
        PlayerPrefs.SetFloat("seconds", seconds);
        PlayerPrefs.SetFloat("timer", timer);
    }
    // Calculate time (ts) between last game play session and most current one
    public void checkTime()
    {
        if (PlayerPrefs.HasKey("LastSession"))
        {
            
            // Parses the string written by DateTime.Now.ToString, so both ends use the same
            // current-culture format.
            ts = System.DateTime.Now - System.DateTime.Parse(PlayerPrefs.GetString("LastSession"));
        }
        // Overwritten right after reading, so each session measures only from the previous one.
        PlayerPrefs.SetString("LastSession", System.DateTime.Now.ToString());
    }

    void OnApplicationPause(bool pause)
    {
        if (pause)
        {
            // Time and counters are stored on pause as well as on quit, so the next Awake can
            // subtract the time spent away.
            PlayerPrefs.SetString("LastSession", System.DateTime.Now.ToString());
            saveTime();
        }
        else
        {
            // On resume the counters are saved and Awake subtracts the time spent away, as after
            // a restart.
            saveTime();
            Awake();
        }
    }

    void OnApplicationQuit()
    {
        PlayerPrefs.SetString("LastSession", System.DateTime.Now.ToString());
        saveTime();
    }
}
