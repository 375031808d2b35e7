/*
 * Shows tutorial text by listening to OnboardingManager's static events. A stage change shows the
 * stage's current text and shows the next button until the last text; success and failure show the
 * stage's fixed texts; completion clears the text and hides the button.
 */
using UnityEngine;
using UnityEngine.UI;

public class OnboardingUIManager : MonoBehaviour {

    public Text descriptionText;
    public Button nextButton;

    // Use this for initialization
    void Start ()
    {
        // Static events outlive the scene, so the handlers are removed again in OnDestroy.
        OnboardingManager.OnOnboardingComplete += ClearOnboardingUI;
        OnboardingManager.OnOnboardingScriptStageChange += FollowOnboardingStageChange;
        OnboardingManager.OnOnboardingLevelSuccess += OnOnboardingSuccess;
        OnboardingManager.OnOnboardingLevelFail += OnOnboardingFail;
    }

    void OnDestroy()
    {
        OnboardingManager.OnOnboardingComplete -= ClearOnboardingUI;
        OnboardingManager.OnOnboardingScriptStageChange -= FollowOnboardingStageChange;
        OnboardingManager.OnOnboardingLevelSuccess -= OnOnboardingSuccess;
        OnboardingManager.OnOnboardingLevelFail -= OnOnboardingFail;
    }

    void ClearOnboardingUI(OnboardingScript script)
    {
        descriptionText.text = "";
        nextButton.gameObject.SetActive(false);
    }

    void FollowOnboardingStageChange(OnboardingScript script)
    {
        OnboardingScriptStage stage = script.CurrentStage();

        string description = stage.currentOnboardingText;

        // The button is hidden on the final text, which is when the manager starts accepting taps
        // on rotators.
        nextButton.gameObject.SetActive(!stage.hasReachedFinalState);
        descriptionText.text = description;
    }

    void OnOnboardingSuccess(OnboardingScript script)
    {
        // Success is raised before the manager increments stage, so this reads the text of the
        // stage just solved.
        descriptionText.text = script.CurrentStage().successText;
    }

    void OnOnboardingFail(OnboardingScript script)
    {
        descriptionText.text = script.CurrentStage().failText;
    }
}
