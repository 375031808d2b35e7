/*
 * Drives the in-game screens from GameManager, BoosterController and ComboController events: it
 * switches panels by game state, counts score and high score texts up to new values, keeps one
 * booster icon per type in a grid, and announces new boosters with the last combo bar color. Awake
 * sets Instance and subscribes, Start builds the sprite maps, and each new game recreates the
 * booster dictionary, so UpdateBoosterUI relies on a new game having started first.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public class UIManager : MonoBehaviour
{
    public delegate void UIEventHandler();
    /// <summary>
    /// Raised at the end of each UpdateBoosterUI call, after the icons are laid out.
    /// </summary>
    public static event UIEventHandler OnBoosterUIUpdate;

    public static UIManager Instance;

    public Image pauseMenu;
    public Image gameUI;
    public Image unscaledGameUI;
    public Image gameOverUI;
    public Image mainMenu;
    public Image onboardingUI;

    public int boostersPerRow = 4;

    public Transform boosterUIContainer;
    public GameObject boosterUITemplate;

    Color comboBarColor;

    public RewardAnnouncer announcer;

    public Sprite lifeSprite;
    public Sprite lifeSpriteBig;
    public Sprite luckSprite;
    public Sprite luckSpriteBig;
    public Sprite timeSprite;
    public Sprite timeSpriteBig;
    public Sprite lessOptionsSprite;
    public Sprite lessOptionsSpriteBig;
    public Sprite nookedSprite;
    public Sprite nookedSpriteBig;
    public Sprite pointsSpriteBig;
    public Sprite shieldSpriteBig;
    public Sprite shieldSprite;

    public LevelTypeChangeUIController levelTypeChangeUIController;

    public Text[] scoreTexts;
    public Text[] highscoreTexts;

    /// <summary>
    /// The small map has no Points entry, so Points boosters get no row icon, while the big map
    /// used by announcements has one.
    /// </summary>
    Dictionary<Booster.BoosterType, Sprite> boosterSpriteMap;
    Dictionary<Booster.BoosterType, Sprite> boosterSpriteMapBig;
    /// <summary>
    /// One instantiated icon per booster type; several boosters of one type share it.
    /// </summary>
    Dictionary<Booster.BoosterType, GameObject> boosterUIDict;

    /// <summary>
    /// Kept so a new score change can stop a count that is still running.
    /// </summary>
    private Coroutine ScoreCounterRoutine;
    private Coroutine HighscoreCounterRoutine;

    void Awake() {
        Instance = this;

        GameManager.OnNewGame += Init;
        GameManager.OnGameStateChange += FollowGameState;
        GameManager.OnScoreChange += FollowScoreChange;

        BoosterController.OnBoosterChange += FollowBoosterChange;
        ComboController.OnComboBarUIChange += FollowComboBarUIChange;
    }

    void OnDestroy()
    {
        GameManager.OnNewGame -= Init;
        GameManager.OnGameStateChange -= FollowGameState;
        GameManager.OnScoreChange -= FollowScoreChange;

        BoosterController.OnBoosterChange -= FollowBoosterChange;
        ComboController.OnComboBarUIChange -= FollowComboBarUIChange;
    }

    private void Start()
    {
        boosterSpriteMap = new Dictionary<Booster.BoosterType, Sprite>
        {
            { Booster.BoosterType.Life, lifeSprite },
            { Booster.BoosterType.Luck, luckSprite },
            { Booster.BoosterType.Timestop, timeSprite },
            { Booster.BoosterType.LessOptions, lessOptionsSprite },
            { Booster.BoosterType.NookedUp, nookedSprite },
            { Booster.BoosterType.Shield, shieldSprite },
        };

        boosterSpriteMapBig = new Dictionary<Booster.BoosterType, Sprite>
        {
            { Booster.BoosterType.Life, lifeSpriteBig },
            { Booster.BoosterType.Luck, luckSpriteBig },
            { Booster.BoosterType.Timestop, timeSpriteBig },
            { Booster.BoosterType.LessOptions, lessOptionsSpriteBig },
            { Booster.BoosterType.NookedUp, nookedSpriteBig },
            { Booster.BoosterType.Points, pointsSpriteBig },
            { Booster.BoosterType.Shield, shieldSpriteBig }
        };
    }

    void Init(string message, GameManager.GameData eventData) {
        //Clear booster UIs
        foreach (Transform child in boosterUIContainer)
        {
            // Destroying every child clears icons left from the previous game before the
            // dictionary is replaced.
            Destroy(child.gameObject);
        }

        boosterUIDict = new Dictionary<Booster.BoosterType, GameObject>();

        announcer.Hide();
        onboardingUI.gameObject.SetActive(false);
        gameUI.gameObject.SetActive(true);
    }


    void FollowScoreChange(string message, GameManager.GameData eventData) {

        // Running counts are stopped first; the new count starts from whatever number is currently
        // shown.
        if(ScoreCounterRoutine != null)
        {
            StopCoroutine(ScoreCounterRoutine);
        }

        if (HighscoreCounterRoutine != null)
        {
            StopCoroutine(HighscoreCounterRoutine);
        }

        int currScore;
        int currHighscore;
        // Start values come from the first score and high score texts; if either is not a number,
        // no text is updated at all.
        if (int.TryParse(scoreTexts[0].text, out currScore) && int.TryParse(highscoreTexts[0].text, out currHighscore))
        {
            int scoreToAdd = eventData.score - currScore;
            int highscoreToAdd = eventData.highscore - currHighscore;

            // Only increases are animated; decreases, no change and the ScoreInit message write
            // the value at once. Example: showing 40, a new score of 1540 starts a count of 1500.
            if (scoreToAdd > 0 && message != "ScoreInit")
            {
                ScoreCounterRoutine = StartCoroutine(ScoreCounter(currScore, scoreToAdd, scoreTexts));
            }
            else
            {
                foreach(Text currText in scoreTexts)
                {
                    currText.text = eventData.score.ToString();
                }
            }

            if (highscoreToAdd > 0 && message != "ScoreInit")
            {
                HighscoreCounterRoutine = StartCoroutine(ScoreCounter(currHighscore, highscoreToAdd, highscoreTexts));
            }
            else
            {
                foreach (Text currText in highscoreTexts)
                {
                    currText.text = eventData.highscore.ToString();
                }
            }
        }
    }

    IEnumerator ScoreCounter(int startScore, int scoreToAdd, Text[] texts)
    {
        var score = startScore;
        // The first step is 1; after that the step is 1000, 100 or 10 while more than that
        // remains, else 1, so it never exceeds what remains and the count lands exactly on the
        // target.
        var increment = 1;

        while (scoreToAdd > 0)
        {
            score += increment;

            foreach (Text currText in texts)
            {
                currText.text = score.ToString();
            }

            scoreToAdd -= increment;

            // Counting 1500 up from 40 shows 41, 1041, then hundreds to 1441, tens to 1531, then
            // ones to 1540.
            if (scoreToAdd > 1000)
            {
                increment = 1000;
            }
            else if (scoreToAdd > 100)
            {
                increment = 100;

            }
            else if (scoreToAdd > 10)
            {
                increment = 10;
            }
            else
            {
                increment = 1;
            }

            // Waits shrink as more remains: 0.05s divided by the points left, for example 0.0001s
            // with 500 left.
            float waitTime = 0.05f / scoreToAdd;

            yield return new WaitForSeconds(waitTime);
        }
    }

    private void FollowComboBarUIChange(ComboController.ComboProgressBar bar)
    {
        // Only the latest bar color is kept; it is passed to the next booster announcement.
        comboBarColor = bar.bar.color;
    }

    private void FollowBoosterChange(List<Booster> boosters)
    {
        foreach (Booster b in boosters)
        {
            // Announcing sets the announced flag, so each booster is announced once across
            // repeated change events.
            if (!b.announced)
            {
                AnnounceBooster(b);
            }
        }
      
    }

    public void UpdateBoosterUI(List<Booster> boosters)
    {
        //Remove Booster UI Elements that are not used anymore
        List<Booster.BoosterType> currBoosterTypes = boosterUIDict.Keys.ToList();
        // Icons whose type no longer appears in the list are destroyed and dropped from the
        // dictionary first.
        List<Booster.BoosterType> boosterTypesInQue = boosters.Select(b => b.type).ToList();
        foreach (Booster.BoosterType currBooster in currBoosterTypes)
        {
            if (!boosterTypesInQue.Contains(currBooster))
            {
                Destroy(boosterUIDict[currBooster].gameObject);
                boosterUIDict.Remove(currBooster);
            }
        }

        foreach (Booster b in boosters)
        {
            if (boosterSpriteMap.ContainsKey(b.type))
            {
                //Add missing booster UIs
                if (!boosterUIDict.ContainsKey(b.type))
                {
                    // The template needs an Image as its first child and a Text as its second,
                    // which the next lines fill in.
                    boosterUIDict.Add(b.type, Instantiate(boosterUITemplate, boosterUIContainer));
                }

                //Update Sprite and value text
                boosterUIDict[b.type].transform.GetChild(0).GetComponent<Image>().sprite = boosterSpriteMap[b.type];
                boosterUIDict[b.type].transform.GetChild(1).GetComponent<Text>().text = b.charge.ToString();

                //Arrange positions
                boosterUIDict[b.type].transform.localPosition = new Vector3(90 * (boosters.IndexOf(b) % boostersPerRow), boosters.IndexOf(b) < boostersPerRow ? 0 : -80, 0);
            }

        }

        if(OnBoosterUIUpdate != null)
        {
            OnBoosterUIUpdate.Invoke(); 
        }
    }

    public void ShowLevelText(LevelType levelType)
    {
        levelTypeChangeUIController.Announce(levelType);
    }

    public void HideLevelText()
    {
        levelTypeChangeUIController.Hide();
    }

    private void FollowGameState(GameManager.GameState state) {
        // States only switch panels on; mainMenu, gameOverUI and pauseMenu are never hidden here,
        // and Start does nothing.
        switch (state) {
            case GameManager.GameState.Start:
                break;
            case GameManager.GameState.Menu:
                mainMenu.gameObject.SetActive(true);
                break;
            case GameManager.GameState.Level:
                onboardingUI.gameObject.SetActive(false);
                gameUI.gameObject.SetActive(true);
                unscaledGameUI.gameObject.SetActive(true);
                break;
            case GameManager.GameState.Onboarding:
                gameUI.gameObject.SetActive(false);
                unscaledGameUI.gameObject.SetActive(false);
                onboardingUI.gameObject.SetActive(true);
                break;
            case GameManager.GameState.GameOver:
                gameOverUI.gameObject.SetActive(true);
                gameUI.gameObject.SetActive(false);
                unscaledGameUI.gameObject.SetActive(false);
                break;
            case GameManager.GameState.Paused:
                pauseMenu.gameObject.SetActive(true);
                gameUI.gameObject.SetActive(false);
                unscaledGameUI.gameObject.SetActive(false);
                onboardingUI.gameObject.SetActive(false);
                break;
            default:
                break;

        }
    }

    void AnnounceBooster(Booster b) {

        // Every announced type needs an entry in the big sprite map, or the dictionary lookup
        // throws; the text shows the charge last added, not the total.
        announcer.Announce(b.achievementName, b.chargeLastAdded.ToString(), b.confirmText, boosterSpriteMapBig[b.type], comboBarColor);
        b.announced = true;
    }
}
