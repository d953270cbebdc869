// Stand-in for UnityEngine.Social: the platform's sign-in is refused, so its achievements UI
// never opens. The stand-in counts the requests.
namespace UnityEngine
{
    public static class Social
    {
        /// <summary>How often the game asked for the achievements UI (the stand-in's own record).</summary>
        public static int AchievementsUIRequests { get; private set; }

        public static void ShowAchievementsUI()
        {
            AchievementsUIRequests++;
            Debug.Log("ShowAchievementsUI: the user is not authenticated");
        }

        internal static void Reset()
        {
            AchievementsUIRequests = 0;
        }
    }
}
