// Stand-in for UnityEngine.Analytics, a service: it sends nothing and keeps what it was sent.
using System.Collections.Generic;

namespace UnityEngine.Analytics
{
    public enum Gender
    {
        Female = 1,
    }

    public enum AnalyticsResult
    {
        Ok = 0,
    }

    public static class Analytics
    {
        /// <summary>What the game sent, one line per call.</summary>
        public static List<string> Sent { get; } = new List<string>();

        public static AnalyticsResult CustomEvent(string customEventName, IDictionary<string, object> eventData)
        {
            var parameters = new List<string>();
            foreach (var pair in eventData) parameters.Add(pair.Key + "=" + pair.Value);
            Sent.Add("CustomEvent " + customEventName + " " + string.Join(",", parameters));
            // This stub always returns Ok, while Unity can return other results, such as
            // NotInitialized or TooManyItems.
            return AnalyticsResult.Ok;
        }

        public static AnalyticsResult Transaction(string productId, decimal amount, string currency)
        {
            Sent.Add("Transaction " + productId + " " + amount + " " + currency);
            return AnalyticsResult.Ok;
        }

        public static AnalyticsResult SetUserGender(Gender gender)
        {
            Sent.Add("SetUserGender " + gender);
            return AnalyticsResult.Ok;
        }

        public static AnalyticsResult SetUserBirthYear(int birthYear)
        {
            Sent.Add("SetUserBirthYear " + birthYear);
            return AnalyticsResult.Ok;
        }

        internal static void Reset()
        {
            Sent.Clear();
        }
    }
}
