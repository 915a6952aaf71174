using System;
using Com.Services.Statistics;
using UnityEngine;

public class StatisticService : Com.SingletonMonoBehaviour<StatisticService>
{
    [SerializeField]
    private GoogleAnalyticsV4 componentAnalitycs;

    // A resume with no pause before it (the one at launch) counts from now and starts no session.
    DateTime timeOfPauseStarted = DateTime.Now;

    private void Start()
    {
        componentAnalitycs.StartSession();
    }

    /// <summary>
    /// Starts a new analytics session on resume only if the pause lasted more than 30 seconds of
    /// wall-clock time. Shorter pauses continue the current session.
    /// </summary>
    private void OnApplicationPause(bool pauseStatus)
    {
        if (pauseStatus)
        {
            timeOfPauseStarted = DateTime.Now;
        }
        else
        {
            if ((DateTime.Now - timeOfPauseStarted).TotalSeconds > 30)
            {
                componentAnalitycs.StartSession();
            }
        }
    }
}
