/*
 * Tests the combo controller with its color, text and sound listeners, the countdown timer, and
 * the sound player's stored mute setting. Every component is added and wired before
 * GameScene.Start, so their Start methods see the assigned fields. Time is advanced with
 * EngineHost frames. Sounds and analytics events are checked as lines in the captured Output.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class ComboTimerSoundTest : SceneTest
{
    [Fact]
    public void ComboFillsBarsAfterOneAnother()
    {
        GameScene s = new GameScene();
        ComboController combo = s.combo;
        ComboFeedbackColorManager feedback = Scene.Add("Feedback", s.root.transform, typeof(Image), typeof(ComboFeedbackColorManager)).GetComponent<ComboFeedbackColorManager>();
        feedback.combo = combo;
        // One color per combo stage; at the maximum level the second color is still shown.
        feedback.levelColors = new[] { new Color(1f, 0f, 0f), new Color(0f, 1f, 0f) };
        ComboTextController flipping = Scene.Add("Flip", s.root.transform, typeof(Text), typeof(ComboTextController)).GetComponent<ComboTextController>();
        flipping.color1 = new Color(1f, 1f, 1f);
        flipping.color2 = new Color(0f, 0f, 0f);
        flipping.flipSpeed = 0.5f;
        // The effect controller sits on the combo text's own object and copies that text into
        // effectText.
        ComboTextEffectController effect = combo.comboText.gameObject.AddComponent<ComboTextEffectController>();
        effect.effectText = Scene.Add<Text>("EffectText", s.root.transform);
        effect.effectAnimator = Scene.Add<Animator>("EffectAnimator", s.root.transform);
        // The combo text starts hidden; EnableComboText shows it later.
        combo.comboText.gameObject.SetActive(false);
        List<ComboController.ComboProgressBar> reported = new List<ComboController.ComboProgressBar>();
        // Records every bar the controller reports; reported[1] below must be the bar that is
        // current after the first stage change.
        ComboController.OnComboBarUIChange += bar => reported.Add(bar);
        s.Start();

        // Trace: three level-ups stay in stage 0, with bar level 3 and multiplier 4. The fourth
        // moves to stage 1, restarts the bar at level 1 and gives multiplier 5.
        for (int i = 0; i < 3; i++) combo.LevelUp();
        Assert.Equal(new[] { 0, 3, 4, 3 }, new[] { combo.comboLevelStage, combo.GetCurrentComboBar().level, combo.multiplier, combo.currentLevel });
        combo.LevelUp();
        Assert.Equal(new[] { 1, 1, 5, 4 }, new[] { combo.comboLevelStage, combo.GetCurrentComboBar().level, combo.multiplier, combo.CurrentComboLevel });
        Assert.Same(combo.GetCurrentComboBar(), reported[1]);
        Assert.Equal(new Color(0f, 1f, 0f), feedback.GetComponent<Image>().color);
        // One sound per level-up: combo-1, then combo-2, then combo-2 again with the pitch raised
        // by 0.05 each time.
        Assert.Equal(new[] { "sound: combo-1", "sound: combo-2", "sound: combo-2 (pitch 1.05)", "sound: combo-2 (pitch 1.1)" }, Regex.Matches(Output, "sound: combo.*").Select(m => m.Value.Trim()));

        // UpdateCombo with 0.5 moves each bar halfway from 0 toward its target of 1, 0.25 and 0.
        // SetProgressBarsToTargetPositions then jumps straight to the targets.
        combo.UpdateCombo(0.5f);
        Assert.Equal(new[] { 0.5f, 0.125f, 0f }, combo.comboProgressUIBars.Select(b => b.fillAmount));
        combo.SetProgressBarsToTargetPositions();
        Assert.Equal(new[] { 1f, 0.25f, 0f }, combo.comboProgressUIBars.Select(b => b.fillAmount));
        // Eight more level-ups reach 12 without hitting the maximum. Two more reach it, after
        // which CurrentComboLevel stops at 13 while currentLevel counts on to 14.
        for (int i = 0; i < 8; i++) combo.LevelUp();
        Assert.False(combo.maximumLevelReached);
        combo.LevelUp();
        combo.LevelUp();
        Assert.True(combo.maximumLevelReached);
        Assert.Equal(13, combo.CurrentComboLevel);
        Assert.Equal(14, combo.currentLevel);
        Assert.Equal(new Color(0f, 1f, 0f), feedback.GetComponent<Image>().color);

        combo.EnableComboText();
        Assert.Equal("x15", combo.comboText.text);
        Assert.Equal("x15", effect.effectText.text);
        Assert.Equal("ExpandAndFade", effect.effectAnimator.trigger);
        // The combo text is still visible at 0.9 s and hidden by 1.1 s.
        EngineHost.RunSeconds(0.9f);
        Assert.True(combo.comboText.gameObject.activeSelf);
        EngineHost.RunSeconds(0.2f);
        Assert.False(combo.comboText.gameObject.activeSelf);

        // ResetLevel returns to stage 0, multiplier 1 and level 0, clears the maximum flag and
        // reports the current bar again.
        combo.ResetLevel();
        Assert.Equal(new[] { 0, 1, 0, 0 }, new[] { combo.comboLevelStage, combo.multiplier, combo.currentLevel, combo.CurrentComboLevel });
        Assert.False(combo.maximumLevelReached);
        Assert.Same(combo.GetCurrentComboBar(), reported.Last());

        Text text = flipping.GetComponent<Text>();
        Color before = text.color;
        // With flipSpeed 0.5, the text color has changed after 0.5 s and is back where it started
        // after 1 s.
        EngineHost.RunSeconds(0.5f);
        Assert.NotEqual(before, text.color);
        EngineHost.RunSeconds(0.5f);
        Assert.Equal(before, text.color);
        // Destroy takes effect at the end of the frame. The level-up after it must then run
        // without the feedback listener and not throw.
        Object.Destroy(feedback.gameObject);
        EngineHost.RunFrame();
        combo.LevelUp();
    }

    [Fact]
    public void TimerRunsDownAndTicks()
    {
        GameScene s = new GameScene();
        TimerController timer = Scene.Add<TimerController>("Timer", s.root.transform);
        timer.timerText = Scene.Add<Text>("TimerText", timer.transform);
        timer.progressBar = Scene.Add("TimerBar", timer.transform, typeof(Image), typeof(Animator)).GetComponent<Image>();
        Animator bar = timer.progressBar.GetComponent<Animator>();
        s.Start();
        // Runs 60 frames per simulated second (4.9 s is 294 frames) and calls UpdateTime after
        // each frame.
        System.Action<float> run = seconds =>
        {
            for (int i = 0; i < Mathf.RoundToInt(seconds * 60f); i++)
            {
                EngineHost.RunFrame();
                timer.UpdateTime();
            }
        };

        // Trace with 10 s: after 4.9 s, 5.1 s remain, the text starts with 05: and the bar has no
        // animation state. After 0.6 s more, 4.5 s remain, the bar fades in and its fill is time /
        // 4.5.
        timer.TimerStart(10f);
        run(4.9f);
        Assert.Null(bar.state);
        Assert.Equal("05:", timer.timerText.text.Substring(0, 3));
        run(0.6f);
        Assert.Equal("FadeIn", bar.state);
        Assert.Equal(timer.time / 4.5f, timer.progressBar.fillAmount, 4);
        // At 8.95 s elapsed, about 1.05 s remain. Four timer ticks have sounded, and the text
        // reads 01: followed by three digits starting with 0.
        run(3.45f);
        Assert.Equal(4, Regex.Matches(Output, "sound: timer").Count);
        Assert.Matches("^01:0[0-9]{2}$", timer.timerText.text);

        // While paused for 1 s the time does not change. 0.5 s after resuming it has dropped by
        // more than 0.4, which leaves room for frame rounding.
        timer.TimerPause();
        float held = timer.time;
        run(1f);
        Assert.Equal(held, timer.time);
        timer.TimerResume();
        run(0.5f);
        Assert.True(timer.time < held - 0.4f);
        timer.TimerStop();
        Assert.Equal("FadeOut", bar.state);
    }

    [Fact]
    public void SoundSettingsAreKept()
    {
        GameScene s = new GameScene();
        // SetSoundEnabled reports to analytics, so the scene needs a manager with its toggle; the
        // extra frame lets the manager start.
        AnalyticsEventManager analytics = Scene.Add<AnalyticsEventManager>("Analytics", s.root.transform);
        analytics.dataToggle = Scene.Add<Toggle>("DataToggle", analytics.transform);
        s.Start();
        EngineHost.RunFrame();
        SoundPlayer sound = s.sound;

        sound.Play("reward");
        // An unknown name plays nothing and logs nothing.
        sound.Play("no-such-sound");
        Assert.Equal("sound: reward", Output.Trim());
        sound.SetSoundEnabled(false);
        sound.Play("reward");
        // While muted, neither the reward nor the combo bar sound plays; the only new line is the
        // analytics event.
        sound.PlayComboBarLevel(1);
        Assert.Equal(new[] { "sound: reward", "analytics: sound_state_changed state=0" }, Output.Trim().Split('\n').Select(l => l.Trim()));
        Assert.False(sound.soundToggle.isOn);
        // Mute is stored as SoundMute 1, which the player on the next start reads.
        Assert.Equal(1, PlayerPrefs.GetInt("SoundMute"));

        // A new root plays the next app start: the new player comes up muted, with its toggle off.
        GameObject next = Scene.Root("NextStart");
        SoundPlayer restarted = Scene.Add("Sound", next.transform, typeof(AudioSource), typeof(SoundPlayer)).GetComponent<SoundPlayer>();
        restarted.soundToggle = Scene.Add<Toggle>("SoundToggle", restarted.transform);
        next.SetActive(true);
        EngineHost.RunFrame();
        Assert.True(restarted.mute);
        Assert.False(restarted.soundToggle.isOn);
        // The clip is given after start, and the player stays silent while muted.
        restarted.reward = sound.reward;
        restarted.Play("reward");
        Assert.Single(Regex.Matches(Output, "sound: reward"));

        // ToggleMute unmutes, so the reward plays again, and it stores SoundMute 0.
        restarted.ToggleMute();
        restarted.Play("reward");
        Assert.Equal(2, Regex.Matches(Output, "sound: reward").Count);
        Assert.Equal(0, PlayerPrefs.GetInt("SoundMute"));
    }
}
