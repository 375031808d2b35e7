/*
 * Each time the stats view is enabled, reads lifetime totals from PlayerPrefs and writes the best
 * score, the game count and two averages into its Text fields.
 */
using UnityEngine;
using UnityEngine.UI;

public class StatsViewManager : MonoBehaviour
{
    public Text personalBest;
    public Text gamesPlayed;
    public Text averageScore;
    public Text averageTimePerLevel;


    private void OnEnable() {
        int pb = PlayerPrefs.GetInt("PersonalBest", 0);
        int gp = PlayerPrefs.GetInt("GamesPlayed", 0);
        int ls = PlayerPrefs.GetInt("LifetimeScore", 0);
        int tcl = PlayerPrefs.GetInt("TotalCompletedLevels", 0);
        float tclt = PlayerPrefs.GetFloat("TotalCompletedLevelTime");
        // Zero counts give 0 instead of dividing by zero; 250 points over 4 games shows 62.5.
        float avgscore = (gp > 0 ? ls / (float)gp : 0);
        float avgtime = (tcl > 0 ? tclt / tcl : 0);

        personalBest.text = pb.ToString();
        gamesPlayed.text = gp.ToString();
        averageScore.text = avgscore.ToString("0.#");
        averageTimePerLevel.text = avgtime.ToString("0.#") +"s";
    }
}
