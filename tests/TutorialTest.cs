/*
 * Plays the onboarding tutorial in a TutorialScene by tapping rotator indices and advancing steps,
 * then reads the shown texts back from the captured output. xUnit runs the constructor afresh for
 * every test. It builds and starts the scene, subscribes to the completion event and lets the
 * scene settle. Next and Tap each run extra time so that the resulting step, feedback pause or
 * animation can finish before the assertions.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class TutorialTest : SceneTest
{
    readonly TutorialScene scene;
    int completed;

    public TutorialTest()
    {
        scene = TutorialScene.Build();
        scene.root.SetActive(true);
        scene.Run(0.5f);
        OnboardingManager.OnOnboardingComplete += script => completed++;
        scene.gameManager.SetGameState(GameManager.GameState.Onboarding);
        scene.onboarding.StartOnboarding(scene.script);
        scene.Run(1f);
    }

    void Next()
    {
        scene.onboarding.AdvanceOnboarding();
        scene.Run(1f);
    }

    void Tap(int index, float seconds = 4f)
    {
        scene.Tap(index);
        // The default four seconds covers the answer feedback and the next step. Passing less
        // stops inside the feedback.
        scene.Run(seconds);
    }

    string[] Texts
    {
        // Keeps only the output lines written as text and drops their six-character prefix.
        get { return Output.Split('\n').Where(l => l.StartsWith("text: ")).Select(l => l.Substring(6).Trim()).ToArray(); }
    }

    [Fact]
    public void RightAnswersRunToTheEnd()
    {
        // A tap on the intro step brings no praise.
        Tap(0);
        Assert.DoesNotContain("Well done!", Texts);
        Next();
        Next();
        Tap(0);
        Tap(3);
        Next();
        Tap(5);

        Assert.Equal(new[] { "This is your shape.", "The cube below holds it too.", "Watch it turn, then tap the turn that matches.", "Well done!",
            "Now find the turn yourself.", "Well done!", "Two parts this time.", "Tap the turn that joins them.", "Well done!" }, Texts);
        Assert.Equal(1, completed);
        Assert.Equal("", scene.onboardingUI.descriptionText.text);
        Assert.Contains("analytics: tutorial_begin tutorial_name=Tutorial", Output);
        Assert.Contains("analytics: tutorial_complete tutorial_name=Tutorial", Output);
        Assert.Contains("sound: rotate-start", Output);
        Assert.Equal("TokenSolution(Clone)", scene.onboarding.solutionContainer.GetComponentInChildren<ShapeSpawner>().transform.GetChild(0).name);

        // After the scene is destroyed, a rebuilt tutorial starts again at its first text.
        Object.Destroy(scene.root);
        EngineHost.RunFrame();
        TutorialScene again = TutorialScene.Build();
        again.root.SetActive(true);
        again.Run(0.5f);
        again.onboarding.StartOnboarding(again.script);
        again.Run(1f);
        Assert.Equal("This is your shape.", Texts.Last());
    }

    [Fact]
    public void WrongAnswerBringsTheSameLevelBack()
    {
        Next();
        Next();
        Transform container = scene.taskShapeContainer.transform.GetChild(0);
        // One second stops inside the wrong-answer feedback, while every rotator is still enabled.
        Tap(3, 1f);
        Assert.Equal("Not quite. Look again.", Texts.Last());
        Assert.All(scene.rotators.rotators, r => Assert.True(r.enabled));
        scene.Run(2f);

        Assert.Equal("Watch it turn, then tap the turn that matches.", Texts.Last());
        // The same task container comes back, so the level is retried and not rebuilt, and only
        // rotators 0 and 3 are enabled again.
        Assert.Same(container, scene.taskShapeContainer.transform.GetChild(0));
        Assert.Equal(new[] { true, false, false, true, false, false, false }, scene.rotators.rotators.Select(r => r.enabled));
        Tap(0);
        Assert.Equal("Now find the turn yourself.", Texts.Last());
    }

    [Fact]
    public void TurnRunsAgainAfterAWrongAnswer()
    {
        Next();
        Next();
        scene.Run(0.5f);
        Transform cube = scene.taskShapeContainer.GetComponentInChildren<SolutionCubeRotator>().transform;
        Assert.InRange(Quaternion.Angle(cube.rotation, Quaternion.Euler(TutorialScene.Rotations[0])), 0f, 0.5f);
        Tap(3, 1f);
        // The cube is reset by hand and frames run until the prompt returns. An angle between 5
        // and 85 degrees 0.1 s later shows that the turn toward Rotations[0] plays again before it
        // settles within half a degree.
        cube.rotation = Quaternion.identity;
        while (Texts.Last() != "Watch it turn, then tap the turn that matches.") scene.Run(1f / 60f);
        scene.Run(0.1f);

        Assert.InRange(Quaternion.Angle(cube.rotation, Quaternion.Euler(TutorialScene.Rotations[0])), 5f, 85f);
        scene.Run(1f);
        Assert.InRange(Quaternion.Angle(cube.rotation, Quaternion.Euler(TutorialScene.Rotations[0])), 0f, 0.5f);
    }

    [Fact]
    public void SkipDuringThePauseAfterAnAnswerEndsIt()
    {
        Next();
        Next();
        Tap(0, 1f);
        Assert.Equal("Well done!", Texts.Last());
        // Skipping while the praise is shown ends the tutorial: it completes once, goes Idle,
        // clears the text and logs the skip.
        scene.onboarding.Skip();
        scene.Run(5f);

        Assert.Equal(1, completed);
        Assert.Equal(OnboardingManager.LevelState.Idle, scene.onboarding.levelState);
        Assert.Equal("", scene.onboardingUI.descriptionText.text);
        Assert.Contains("analytics: tutorial_skipped tutorial_name=Tutorial", Output);
    }

    [Fact]
    public void PauseHoldsATransitionAndResumeFinishesIt()
    {
        Next();
        Next();
        scene.Tap(0);
        scene.Run(0.1f);
        // Pausing 0.1 s after a right answer holds the transition, so three paused seconds still
        // show no praise. Resuming then shows the praise within a second.
        scene.gameManager.SetGameState(GameManager.GameState.Paused);
        scene.Run(3f);
        Assert.Equal(OnboardingManager.LevelState.Paused, scene.onboarding.levelState);
        Assert.NotEqual("Well done!", Texts.Last());

        scene.gameManager.SetGameState(GameManager.GameState.Onboarding);
        scene.Run(1f);
        Assert.Equal("Well done!", Texts.Last());
    }
}
