using System;
using System.IO;
using Firebase.Analytics;
using UnityEngine;

/// <summary>
/// Each test starts on an empty scene with its own PlayerPrefs file, and reads what the game
/// printed (sounds, analytics events, logs) from Output.
/// </summary>
public abstract class SceneTest : IDisposable
{
    readonly TextWriter console = Console.Out;
    readonly StringWriter output = new StringWriter();
    readonly string folder = Path.Combine(Path.GetTempPath(), "scene-test-" + Guid.NewGuid().ToString("N"));

    protected SceneTest()
    {
        EngineHost.Reset();
        PlayerPrefs.filePath = Path.Combine(folder, "PlayerPrefs.json");
        FirebaseAnalytics.SetAnalyticsCollectionEnabled(true);
        Console.SetOut(output);
    }

    protected string Output
    {
        get { return output.ToString(); }
    }

    public void Dispose()
    {
        Console.SetOut(console);
        if (Directory.Exists(folder)) Directory.Delete(folder, true);
    }
}
