/*
 * Reports this screen's name and class to Firebase Analytics every time its object is enabled, and
 * for the first screen also in Awake.
 */
using UnityEngine;
using Firebase.Analytics;

public class AnalyticsSetScreenName : MonoBehaviour
{
    public string screenName;
    public string screenClass;
    public bool firstScreen;

    void Awake()
    {
        if (firstScreen)
        {
            FirebaseAnalytics.SetCurrentScreen(screenName, screenClass);
        }
    }

    void OnEnable()
    {
        FirebaseAnalytics.SetCurrentScreen(screenName, screenClass);
    }
}
