/*
 * Drives a GameScene through its game states, score changes and level-type announcements, and
 * checks what the UIManager shows. Each test builds its own scene. Components that react to it are
 * added and configured before Start, and RunFrame advances the engine host so frame-driven
 * counters and animations can move.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class GameUITest : SceneTest
{
    [Fact]
    public void ScreensFollowTheGameState()
    {
        GameScene s = new GameScene().Start();
        UIManager ui = s.ui;
        Image[] screens = { ui.mainMenu, ui.gameUI, ui.unscaledGameUI, ui.onboardingUI, ui.gameOverUI, ui.pauseMenu };
        // Reads each screen's own activeSelf flag, not its hierarchy state, afresh on every call
        // and in the order of the array above.
        System.Func<bool[]> shown = () => screens.Select(i => i.gameObject.activeSelf).ToArray();

        s.game.SetGameState(GameManager.GameState.Menu);
        // Menu leaves every screen active. In every state below, the main menu, game-over and
        // pause screens stay on, and only the game, unscaled game and onboarding screens switch.
        Assert.Equal(new[] { true, true, true, true, true, true }, shown());
        s.game.SetGameState(GameManager.GameState.Onboarding);
        Assert.Equal(new[] { true, false, false, true, true, true }, shown());
        s.game.SetGameState(GameManager.GameState.Level);
        Assert.Equal(new[] { true, true, true, false, true, true }, shown());
        s.game.SetGameState(GameManager.GameState.Paused);
        Assert.Equal(new[] { true, false, false, false, true, true }, shown());
        // Hides the game-over screen by hand, so the next assertion shows that entering GameOver
        // turns it back on.
        ui.gameOverUI.gameObject.SetActive(false);
        s.game.SetGameState(GameManager.GameState.GameOver);
        Assert.Equal(new[] { true, false, false, false, true, true }, shown());
        Assert.Equal(GameManager.GameState.GameOver, s.game.gameState);
    }

    [Fact]
    public void ScoreCountsUpAndHighscoreFollows()
    {
        // Seeds a saved best of 1000 before the scene starts, so the later score of 1500 beats it.
        PlayerPrefs.SetInt("PersonalBest", 1000);
        GameScene s = new GameScene();
        Image badge = Scene.Add<SwapSpritesOnHighScore>("Badge", s.ui.gameUI.transform).GetComponent<Image>();
        badge.GetComponent<SwapSpritesOnHighScore>().normalSprite = Scene.Asset<Sprite>("normal");
        badge.GetComponent<SwapSpritesOnHighScore>().highscoreSprite = Scene.Asset<Sprite>("best");
        ScoreFeedbackController feedback = Scene.Add("ScoreLabel", s.ui.gameUI.transform, typeof(RectTransform), typeof(ScoreFeedbackController)).GetComponent<ScoreFeedbackController>();
        feedback.digitOffsetPx = 20f;
        UIAnimationSetter pulse = Scene.Add<UIAnimationSetter>("Pulse", s.ui.gameUI.transform);
        pulse.animationTrigger = UIAnimationSetter.AnimationTrigger.OnScoreChange;
        pulse.animationState = UIAnimationSetter.AnimationState.Bulge;
        s.Start();
        Scene.Add("OldSlot", s.ui.boosterUIContainer);

        s.game.NewGame();
        EngineHost.RunFrame();
        // Two score texts and one high-score text: the scores start at 0 while the high score
        // shows the saved 1000.
        Assert.Equal(new[] { "0", "0", "1000" }, s.ui.scoreTexts.Concat(s.ui.highscoreTexts).Select(t => t.text));
        Assert.Equal(0, s.ui.boosterUIContainer.childCount);
        Assert.False(s.announcer.gameObject.activeSelf);
        Assert.Equal("normal", badge.sprite.name);

        s.game.AddScore(1500);
        List<string> shown = new List<string>();
        // Samples the first score text over 120 frames. It must pass through 1001, so it counts
        // rather than jumps, and it must not show 1500 within the first three frames.
        for (int i = 0; i < 120; i++)
        {
            EngineHost.RunFrame();
            shown.Add(s.ui.scoreTexts[0].text);
        }
        Assert.Contains("1001", shown);
        Assert.DoesNotContain("1500", shown.Take(3));
        // The second score text and the high-score text show 1500, and 1500 is saved as the new
        // best.
        Assert.Equal("1500", s.ui.scoreTexts[1].text);
        Assert.Equal("1500", s.ui.highscoreTexts[0].text);
        Assert.Equal(1500, PlayerPrefs.GetInt("PersonalBest"));
        Assert.Equal("best", badge.sprite.name);
        // The expected -60 is three times the 20 px digitOffsetPx.
        Assert.Equal(-60f, ((RectTransform)feedback.transform).anchoredPosition.x);
        Assert.Equal("Bulge", pulse.GetComponent<Animator>().state);

        // A new game puts the normal badge sprite back but keeps the best of 1500.
        s.game.NewGame();
        Assert.Equal("normal", badge.sprite.name);
        Assert.Equal("1500", s.ui.highscoreTexts[0].text);
        // No assertion follows. The test passes only if scoring in a fresh scene does not throw
        // after the old scene was destroyed and a frame has run.
        Object.Destroy(s.root);
        EngineHost.RunFrame();
        new GameScene().Start().game.AddScore(2000);
    }

    [Fact]
    public void LevelTypeIsAnnouncedAndHidden()
    {
        GameScene s = new GameScene();
        UIAnimationSetter pop = Scene.Add<UIAnimationSetter>("Pop", s.ui.levelTypeChangeUIController.transform);
        pop.animationTrigger = UIAnimationSetter.AnimationTrigger.OnLevelTypeChangeAnnounce;
        pop.animationState = UIAnimationSetter.AnimationState.ExpandAndFade;
        s.Start();

        s.ui.ShowLevelText(LevelType.Join);
        Assert.Equal("Join", s.ui.levelTypeChangeUIController.levelTypeText.text);
        Assert.True(s.ui.levelTypeChangeUIController.gameObject.activeInHierarchy);
        Assert.Equal("ExpandAndFade", pop.GetComponent<Animator>().state);

        s.ui.HideLevelText();
        Assert.False(s.ui.levelTypeChangeUIController.gameObject.activeSelf);
    }
}
