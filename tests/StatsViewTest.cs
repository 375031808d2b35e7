/*
 * Checks that StatsViewManager fills its four texts from saved PlayerPrefs each time it is
 * enabled.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class StatsViewTest : SceneTest
{
    [Fact]
    public void ShowsSavedStatsOnEnableAndZeroAveragesWithNoGames()
    {
        GameObject root = Scene.Root("Stats");
        StatsViewManager stats = Scene.Add<StatsViewManager>("StatsView", root.transform);
        stats.personalBest = Scene.Add<Text>("Best", stats.transform);
        stats.gamesPlayed = Scene.Add<Text>("Games", stats.transform);
        stats.averageScore = Scene.Add<Text>("AverageScore", stats.transform);
        stats.averageTimePerLevel = Scene.Add<Text>("AverageTime", stats.transform);

        root.SetActive(true);
        // With nothing saved, every value shows 0 and the time shows 0s, so the averages do not
        // divide by zero games or levels.
        Assert.Equal(new[] { "0", "0", "0", "0s" }, new[] { stats.personalBest.text, stats.gamesPlayed.text, stats.averageScore.text, stats.averageTimePerLevel.text });

        PlayerPrefs.SetInt("PersonalBest", 120);
        PlayerPrefs.SetInt("GamesPlayed", 4);
        PlayerPrefs.SetInt("LifetimeScore", 250);
        PlayerPrefs.SetInt("TotalCompletedLevels", 8);
        PlayerPrefs.SetFloat("TotalCompletedLevelTime", 30f);
        // Turning the object off and on makes it read the new values.
        stats.gameObject.SetActive(false);
        stats.gameObject.SetActive(true);
        // The averages are 250 / 4 = 62.5 points and 30 / 8 = 3.75 seconds, which is shown as 3.8s
        // with one decimal.
        Assert.Equal(new[] { "120", "4", "62.5", "3.8s" }, new[] { stats.personalBest.text, stats.gamesPlayed.text, stats.averageScore.text, stats.averageTimePerLevel.text });
    }
}
