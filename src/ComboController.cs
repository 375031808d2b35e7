/*
 * Tracks a combo as a chain of progress bars that fill one stage after another. Awake builds one
 * ComboProgressBar per UI image. Each LevelUp raises the multiplier and fills the current stage's
 * bar, moving on to the next stage once that bar is full. ResetLevel empties all of them.
 * UpdateCombo or SetProgressBarsToTargetPositions draws the fill, and two static events tell
 * listeners about changes.
 */
using UnityEngine;
using UnityEngine.UI;

public class ComboController : MonoBehaviour
{

    public delegate void ComboUIEventHandler(ComboProgressBar currentBar);
    public static event ComboUIEventHandler OnComboBarUIChange;
    public delegate void ComboLevelEventHandler();
    public static event ComboLevelEventHandler OnComboBarStageChange;

    public class ComboProgressBar
    {
        public int level;
        public int maxLevels;
        public Image bar;
        public float transitionSpeed;
        public float transitionProgress = 1f;
        public bool achievementAwarded;
    }

    public Image[] comboProgressUIBars;
    private ComboProgressBar[] comboProgressBars;
    public float transitionSpeed = 0.25f;
    public float transitionProgress = 1f;
    public float maxLevels = 6f;
    public int currentLevel = 0;
    public int comboLevelStage = 0;
    public int multiplier = 1;
    /// <summary>
    /// Bar i holds comboLevelStages[i] levels, so there can be at most five UI bars. With all five,
    /// a full combo takes 3+4+6+8+10 = 31 level-ups.
    /// </summary>
    private int[] comboLevelStages = new int[] { 3, 4, 6, 8, 10 };
    public Text comboText;
    public float comboTextLifetime = 1f;

    public bool maximumLevelReached;
    public bool boosterScheduled;

    public int CurrentComboLevel
    {
        get { return GetCurrentComboLevel(); }
    }

    void Awake()
    {
        comboProgressBars = new ComboProgressBar[comboProgressUIBars.Length];

        for (int i=0; i < comboProgressBars.Length; i++)
        {
            comboProgressBars[i] = new ComboProgressBar()
            {
                maxLevels = comboLevelStages[i],
                bar = comboProgressUIBars[i],
                transitionSpeed = transitionSpeed
            };
        }
        // Only handlers subscribed before this Awake receive the stage 0 bar here.
        if (OnComboBarUIChange != null)
        {
            OnComboBarUIChange(comboProgressBars[comboLevelStage]);
        }
    }

    public void UpdateCombo(float progress)
    {
        for (int i = 0; i < comboProgressBars.Length; i++)
        {
            // Moves the fill toward level/maxLevels by the given fraction; level 2 of 4 aims at
            // 0.5, and progress 1 lands on it.
            comboProgressBars[i].bar.fillAmount = Mathf.Lerp(comboProgressBars[i].bar.fillAmount, (float)comboProgressBars[i].level / comboProgressBars[i].maxLevels, progress);
        }
    }

    public void LevelUp()
    {
        ComboProgressBar currentBar = GetCurrentComboBar();
        multiplier += 1;
        currentLevel += 1;
        SoundPlayer.Instance.PlayComboBarLevel(currentLevel);
        // With stages 3 and 4, level-ups one to three fill bar 0 to 3/3, and the fourth moves to
        // stage 1 and sets bar 1 to 1.
        if (currentBar.level < currentBar.maxLevels)
        {
            currentBar.level += 1;
            currentBar.transitionProgress = 0f;
            // Only a full bar at the last stage sets the flag.
            if (currentBar.level >= currentBar.maxLevels && comboLevelStage >= comboProgressBars.Length - 1)
            {
                maximumLevelReached = true;
            }
        }
        else
        {
            ComboStageUp();
        }
        if (OnComboBarStageChange != null)
        {
            OnComboBarStageChange();
        }
    }

    void ComboStageUp()
    {
        // At the last stage nothing changes here, so from then on only multiplier and currentLevel
        // keep growing.
        if (comboLevelStage < comboProgressBars.Length - 1)
        {
            comboLevelStage += 1;
            // comboLevelStage has already risen, so this is the new stage's bar, and it takes the
            // level.
            ComboProgressBar prevBar = GetCurrentComboBar();
            prevBar.level += 1;
            prevBar.transitionProgress = 0f;
            if (OnComboBarUIChange != null)
            {
                OnComboBarUIChange(comboProgressBars[comboLevelStage]);
            }
        }
    }

    public void ResetLevel()
    {
        comboLevelStage = 0;
        multiplier = 1;
        currentLevel = 0;
        transitionProgress = 0f;
        maximumLevelReached = false;

        for (int i = comboProgressBars.Length - 1; i >= 0; i--)
        {
            comboProgressBars[i].level = 0;
            comboProgressBars[i].transitionProgress = 0f;
            comboProgressBars[i].achievementAwarded = false;
        }

        if (OnComboBarUIChange != null)
        {
            OnComboBarUIChange(comboProgressBars[comboLevelStage]);
        }
    }
    private int GetCurrentComboLevel()
    {
        // The sum matches currentLevel until the last bar is full, and it stops growing after
        // that.
        int level = 0;
        foreach (ComboProgressBar bar in comboProgressBars)
        {
            level += bar.level;
        }
        return level;
    }

    public void SetProgressBarsToTargetPositions()
    {
        for (int i = 0; i < comboProgressBars.Length; i++)
        {
            comboProgressBars[i].bar.fillAmount = Mathf.Lerp(comboProgressBars[i].bar.fillAmount, (float)comboProgressBars[i].level / comboProgressBars[i].maxLevels, 1f);
        }
    }

    public void EnableComboText()
    {
        comboText.text = "x" + multiplier.ToString();
        comboText.gameObject.SetActive(true);
        // The string must match DisableComboText. The text hides after comboTextLifetime seconds.
        Invoke("DisableComboText", comboTextLifetime);
    }

    public void DisableComboText()
    {
        comboText.gameObject.SetActive(false);
    }

    public ComboProgressBar GetCurrentComboBar()
    {
        return comboProgressBars[comboLevelStage];
    }
}
