using System;
using UnityEngine;

/// <summary>
/// Plays the tutorial on the console: the host's part of the engine, with the player's input read
/// from standard input (next, tap N, skip, pause, resume).
/// </summary>
public static class Program
{
    public static void Main()
    {
        TutorialScene scene = TutorialScene.Build();
        scene.root.SetActive(true);
        // The first frames start every script and let Firebase become ready.
        scene.Run(0.5f);

        OnboardingManager.OnOnboardingComplete += script => Console.WriteLine("tutorial complete");
        scene.gameManager.SetGameState(GameManager.GameState.Onboarding);
        scene.onboarding.StartOnboarding(scene.script);
        scene.Run(4f);

        string line;
        while ((line = Console.ReadLine()) != null)
        {
            string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            if (words.Length == 0) continue;
            switch (words[0])
            {
                case "next":
                    if (scene.onboardingUI.nextButton.gameObject.activeInHierarchy) scene.onboarding.AdvanceOnboarding();
                    break;
                case "tap":
                    int index;
                    if (words.Length > 1 && int.TryParse(words[1], out index) && index >= 0 && index < scene.rotators.rotators.Length) scene.Tap(index);
                    else Console.WriteLine("tap takes a rotator from 0 to " + (scene.rotators.rotators.Length - 1));
                    break;
                case "skip":
                    scene.onboarding.Skip();
                    break;
                case "pause":
                    scene.gameManager.SetGameState(GameManager.GameState.Paused);
                    break;
                case "resume":
                    scene.gameManager.SetGameState(GameManager.GameState.Onboarding);
                    break;
                default:
                    Console.WriteLine("commands: next, tap N, skip, pause, resume");
                    break;
            }
            scene.Run(4f);
        }
    }
}
