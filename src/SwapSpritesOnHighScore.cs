/*
 * Switches an Image between two sprites on GameManager events: normal when a new game starts,
 * highscore when the high score changes, so the highscore look stays until the next game.
 */
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(Image))]
public class SwapSpritesOnHighScore : MonoBehaviour
{
    Image image;
    public Sprite normalSprite;
    public Sprite highscoreSprite;

    // Start is called before the first frame update
    void Start()
    {
        // Cached before subscribing, since either handler writes to it.
        image = GetComponent<Image>();

        // Subscribed in Start and removed in OnDestroy.
        GameManager.OnNewGame += OnNewGame;
        GameManager.OnHighscoreChange += OnHighscoreChange;
    }

    void OnDestroy()
    {
        GameManager.OnNewGame -= OnNewGame;
        GameManager.OnHighscoreChange -= OnHighscoreChange;
    }

    void OnNewGame(string message, GameManager.GameData data) {
        SetSprite(normalSprite);
    }

    void OnHighscoreChange(string message, GameManager.GameData data) {
        SetSprite(highscoreSprite);
    }

    void SetSprite(Sprite s) {
        image.sprite = s;
    }
}
