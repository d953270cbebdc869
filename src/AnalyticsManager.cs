/*
 * Sends gameplay events, screen views, purchases and user details to Unity Analytics and, when an
 * instance exists, to Google Analytics, through one shared manager instance.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Analytics;
using WelbeVel.Common;


/// <summary>	Manager for analytics. </summary>
///
/// <seealso cref="T:WelbeVel.Common.Singleton`1"/>
public class AnalyticsManager : Singleton<AnalyticsManager>
{
    public AnalyticsManager() { }

    public void CreateEvent(string Category, string Name)
    {
        if (GoogleAnalyticsV4.instance != null)
        {
            GoogleAnalyticsV4.instance.LogEvent(
            Category,
            Name,
            string.Empty,
            0
            );
        }

        // Unity Analytics gets the event even without Google; the category is both the event name
        // and the only key, so ("Menu", "Open") sends event Menu with {Menu: Open}.
        Analytics.CustomEvent(Category, new Dictionary<string, object> { { Category, Name } });
    }

    public void Transaction(string productID, decimal amount, string currency)
    {
        Analytics.Transaction(productID, amount, currency);
    }

    /// <summary>
    /// Despite the overload name, this only records the user's gender.
    /// </summary>
    public void Transaction(Gender gender)
    {
        Analytics.SetUserGender(gender);
    }

    /// <summary>	Sets user birth year. </summary>
    ///
    /// <param name="birthYear">	The birth year. </param>

    public void SetUserBirthYear(int birthYear)
    {
        Analytics.SetUserBirthYear(birthYear);
    }

    /// <summary>
    /// Screen views go only to Google Analytics and are dropped when its instance is missing.
    /// </summary>
    public void CreateScreen(string Name)
    {
        if (GoogleAnalyticsV4.instance != null)
        {
            GoogleAnalyticsV4.instance.LogScreen(Name);
        }
    }

}
