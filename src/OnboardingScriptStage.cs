/*
 * Describes one tutorial step as an asset: its texts in order, the level type, the allowed
 * solution indexes and the nooks to offer. A private index walks the texts, starting at -1;
 * Advance moves it on, Reset returns it to -1, and the properties read it.
 */
using UnityEngine;

[CreateAssetMenu(menuName = "Onboarding/Onboarding script stage", fileName = "New onboarding script stage")]
public class OnboardingScriptStage : ScriptableObject
{
    [TextArea]
    public string[] onboardingTexts;

    [TextArea]
    public string successText;

    [TextArea]
    public string failText;

    public LevelType levelType = LevelType.Match;

    public int[] possibleSolutions;
    public int[] nooksEnabled;

    public int rotateShapeOnTextIndex = 0;

    private int onboardingTextIndex = -1;

    [HideInInspector]
    public bool shouldRotateShape
    {
        // For example, rotateShapeOnTextIndex 2 gives true only while the third text is showing; a
        // value of 0 never triggers.
        get { return (onboardingTextIndex > 0 && onboardingTextIndex == rotateShapeOnTextIndex); }
    }

    [HideInInspector]
    public string currentOnboardingText
    {
        get { return onboardingTexts[onboardingTextIndex]; }
    }

    [HideInInspector]
    public bool hasReachedFinalState
    {
        get
        {
            return (onboardingTextIndex >= onboardingTexts.Length - 1);
        }
    }

    public void Start()
    {
        
    }

    public void Advance()
    {
        onboardingTextIndex++;
    }

    public void Reset()
    {
        onboardingTextIndex = -1;
    }
}
