using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Shows the name of the level type that comes next.
/// </summary>
public class LevelTypeChangeUIController : MonoBehaviour
{
    public delegate void LevelTypeChangeEventHandler();
    public static event LevelTypeChangeEventHandler OnLevelTypeChangeAnnounce;

    public Text levelTypeText;

    public void Announce(LevelType levelType)
    {
        levelTypeText.text = levelType.ToString();
        gameObject.SetActive(true);

        if (OnLevelTypeChangeAnnounce != null) OnLevelTypeChangeAnnounce();
    }

    public void Hide()
    {
        gameObject.SetActive(false);
    }
}
