// Stand-in for Firebase Analytics (an analytics service, not rebuilt): while collection is
// enabled it prints each event with its parameters, and each screen, instead of sending them.
using System;
using System.Linq;

namespace Firebase.Analytics
{
    public static class FirebaseAnalytics
    {
        public const string EventTutorialBegin = "tutorial_begin";
        public const string EventTutorialComplete = "tutorial_complete";

        static bool collectionEnabled = true;

        public static void SetAnalyticsCollectionEnabled(bool enabled)
        {
            collectionEnabled = enabled;
        }

        public static void LogEvent(string name, params Parameter[] parameters)
        {
            if (collectionEnabled)
                Console.WriteLine("analytics: " + name + string.Concat(parameters.Select(p => " " + p.name + "=" + p.value)));
        }

        public static void SetCurrentScreen(string screenName, string screenClass)
        {
            if (collectionEnabled)
                Console.WriteLine("analytics screen: " + screenName + " (" + screenClass + ")");
        }
    }
}
