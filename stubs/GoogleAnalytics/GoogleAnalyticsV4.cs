// Stand-in for the Google Analytics plug-in's component, a service: it sends nothing and keeps the
// screens and events that it was given.
using System.Collections.Generic;
using UnityEngine;

public class GoogleAnalyticsV4 : MonoBehaviour
{
    public static GoogleAnalyticsV4 instance;

    /// <summary>What the game logged, one line per call.</summary>
    public readonly List<string> Logged = new List<string>();

    void Awake()
    {
        instance = this;
    }

    public void LogScreen(string title)
    {
        Logged.Add("Screen " + title);
    }

    public void LogEvent(string eventCategory, string eventAction, string eventLabel, long value)
    {
        Logged.Add("Event " + eventCategory + " " + eventAction + " " + eventLabel + " " + value);
    }
}
