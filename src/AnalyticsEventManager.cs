/*
 * Gates Firebase Analytics events behind a player setting stored under "AnalyticsEnabled". Start
 * loads the setting, begins the asynchronous Firebase dependency check and, if enabled, runs a
 * queue coroutine. Until the check succeeds, events without parameters wait in the queue, and the
 * coroutine flushes it and then stops. Other code reaches the manager through Instance.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Firebase;
using Firebase.Analytics;

public class AnalyticsEventManager : MonoBehaviour
{

    public static AnalyticsEventManager Instance;
    [SerializeField] bool firebaseReady;
    /// <summary>
    /// 1 means enabled and 0 disabled; 1 is the default when nothing is stored.
    /// </summary>
    [SerializeField] int analyticsEnabled = 1;
    private List<string> eventQueue;
    public Toggle dataToggle;

    void Awake()
    {
        Instance = this;
        eventQueue = new List<string>();
    }

    void Start()
    {
        analyticsEnabled = PlayerPrefs.GetInt("AnalyticsEnabled", 1);
        InitializeFirebaseDependencies();
        SetAnalyticsEnabled();
    }

    /// <summary>
    /// Start doesn't wait for this, so events can arrive before firebaseReady is set. If the check
    /// fails, firebaseReady stays false and queued events stay queued.
    /// </summary>
    private async void InitializeFirebaseDependencies()
    {
        var dependencyStatus = await FirebaseApp.CheckAndFixDependenciesAsync();
        if (dependencyStatus == DependencyStatus.Available)
        {
            firebaseReady = true;
        }
        else
        {
            Debug.LogError(System.String.Format(
                "Could not resolve all Firebase dependencies: {0}", dependencyStatus));
        }
    }

    void SetAnalyticsEnabled()
    {
        if (analyticsEnabled == 1)
        {
            dataToggle.isOn = true;
            StartCoroutine(ManageQueue(1));
        }
        else
        {
            dataToggle.isOn = false;
            FirebaseAnalytics.SetAnalyticsCollectionEnabled(false);
        }
    }

    IEnumerator ManageQueue(float updateRate)
    {
        // While Firebase isn't ready this only waits. Once ready, it sends and clears the queue,
        // finds it empty on the next pass and ends.
        while (true)
        {
            if (firebaseReady && eventQueue.Count > 0)
            {
                foreach (string eventName in eventQueue)
                {
                    Dispatch(eventName);
                }
                eventQueue.Clear();
            }
            else if (firebaseReady)
            {
                yield break;
            }
            yield return new WaitForSeconds(updateRate);
        }
    }

    public void Dispatch(string eventName)
    {
        if (analyticsEnabled == 1)
        {
            if (firebaseReady)
            {
                FirebaseAnalytics.LogEvent(eventName);
            }
            else
            {
                eventQueue.Add(eventName);
            }
        }
    }

    /// <summary>
    /// Unlike the other overload, events with parameters are dropped rather than queued while
    /// Firebase isn't ready.
    /// </summary>
    public void Dispatch(string eventName, params Parameter[] parameters)
    {
        if (analyticsEnabled == 1)
        {
            if (firebaseReady)
            {
                FirebaseAnalytics.LogEvent(eventName, parameters);
            }
        }
    }

    public void SetAnalyticsState(bool state)
    {
        if (state)
        {
            analyticsEnabled = 1;
            FirebaseAnalytics.SetAnalyticsCollectionEnabled(true);
            Dispatch("analytics_state_changed", new Parameter[]
            {
                new Parameter("state", 1)
            });
            // Events queued from now on need the queue, which Start runs only when enabled.
            StartCoroutine(ManageQueue(1));
        } else
        {
            // This goes out before analyticsEnabled becomes 0, because Dispatch ignores every
            // event once it is 0.
            Dispatch("analytics_state_changed", new Parameter[]
            {
                new Parameter("state", 0)
            });
            analyticsEnabled = 0;
            FirebaseAnalytics.SetAnalyticsCollectionEnabled(false);
        }

        if (dataToggle.isOn != state)
        {
            dataToggle.isOn = state;
        }
        PlayerPrefs.SetInt("AnalyticsEnabled", analyticsEnabled);
    }

}
