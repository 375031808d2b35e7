using UnityEngine;

/// <summary>
/// Fades the main camera's background between the light and the dark colour.
/// </summary>
public class EnterTheDarkMode : MonoBehaviour
{
    public enum Mode { LIGHT, DARK }

    public Color lightColor = Color.white;
    public Color darkColor = Color.black;

    private Color fromColor;
    private Color toColor;
    private float fadeTime;
    private float fadeTimeElapsed;
    private bool fading;

    public void SetMode(Mode mode, float seconds)
    {
        fromColor = Camera.main.backgroundColor;
        toColor = mode == Mode.DARK ? darkColor : lightColor;
        fadeTime = seconds;
        fadeTimeElapsed = 0f;
        fading = true;
    }

    void Update()
    {
        if (fading)
        {
            fadeTimeElapsed += Time.deltaTime;
            // A fade of 0 seconds lands on the colour at once.
            float progress = fadeTime > 0f ? fadeTimeElapsed / fadeTime : 1f;
            Camera.main.backgroundColor = Color.Lerp(fromColor, toColor, progress);
            fading = progress < 1f;
        }
    }
}
