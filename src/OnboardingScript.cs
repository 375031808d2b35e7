/*
 * Holds an ordered array of stage assets with stage as a cursor into it. CurrentStage indexes the
 * array directly, so callers check IsCompleted once stage may have reached the array length.
 */
using UnityEngine;

[CreateAssetMenu(menuName = "Onboarding/Onboarding script", fileName = "New onboarding script")]
public class OnboardingScript : ScriptableObject
{
    public OnboardingScriptStage[] script;
    public int stage = 0;

    public OnboardingScript Assign()
    {
        stage = 0;
        return this;
    }

    public OnboardingScriptStage CurrentStage()
    {
        return script[stage];
    }

    public bool IsCompleted()
    {
        return stage >= script.Length;
    }

    public void ResetScript()
    {
        foreach (OnboardingScriptStage stage in script)
        {
            stage.Reset();
        }
    }
}
