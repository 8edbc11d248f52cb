using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System;

public class TimeCounter : MonoBehaviour
{
    public TimeSpan time;
    public Text timerText;

    // Start is called before the first frame update
    void Start()
    {
        ResetTime();
        StartTime();
    }

    public void ResetTime()
    {
        time = new TimeSpan();
    }

    public void StartTime()
    {
        StartCoroutine(timerTick());
    }

    public void StopTimer()
    {
        // Stops every coroutine on this component, which here is only the tick loop.
        StopAllCoroutines();
    }

    /// <summary>
    /// Counts real-time seconds, unaffected by timeScale; mm wraps after 59 minutes.
    /// </summary>
    private IEnumerator timerTick()
    {
        while (true)
        {
            // Change this value to adjust the delay before the function repeats, in seconds
            yield return new WaitForSecondsRealtime(1f);

            // Add one second to the time
            time = time.Add(new TimeSpan(0, 0, 1));

            // Update the timer text
            // Format is MM:SS, like 01:15 (1 minute, 15 seconds)
            timerText.text = time.ToString(@"mm\:ss");
        }
    }
}
