using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// Holds the game state, the score and the shapes; other classes follow it through its events.
/// </summary>
public class GameManager : MonoBehaviour
{
    public enum GameState { Start, Menu, Level, Onboarding, GameOver, Paused }

    public class GameData
    {
        public int score;
        public int highscore;
    }

    public delegate void GameStateEventHandler(GameState state);
    public static event GameStateEventHandler OnGameStateChange;
    public delegate void GameDataEventHandler(string message, GameData eventData);
    public static event GameDataEventHandler OnNewGame;
    public static event GameDataEventHandler OnScoreChange;
    public static event GameDataEventHandler OnHighscoreChange;

    public static GameManager Instance;

    public GameState gameState = GameState.Start;
    public GameData gameData = new GameData();

    public List<ShapeDataObj> shapeData;
    /// <summary>
    /// Indexed by ShapeDataObj.shapeIdx.
    /// </summary>
    public GameObject[] shapes;
    /// <summary>
    /// Indexed by rotation index.
    /// </summary>
    public Vector3[] rotations;

    void Awake()
    {
        Instance = this;
    }

    public void SetGameState(GameState state)
    {
        gameState = state;
        if (OnGameStateChange != null) OnGameStateChange(state);
    }

    public void NewGame()
    {
        // Read under the key StatsViewManager shows as the personal best.
        gameData = new GameData() { score = 0, highscore = PlayerPrefs.GetInt("PersonalBest", 0) };

        if (OnNewGame != null) OnNewGame("NewGame", gameData);
        if (OnScoreChange != null) OnScoreChange("ScoreInit", gameData);
    }

    public void AddScore(int points)
    {
        gameData.score += points;

        if (gameData.score > gameData.highscore)
        {
            gameData.highscore = gameData.score;
            PlayerPrefs.SetInt("PersonalBest", gameData.highscore);
            if (OnHighscoreChange != null) OnHighscoreChange("HighscoreChange", gameData);
        }

        if (OnScoreChange != null) OnScoreChange("ScoreChange", gameData);
    }

    /// <summary>
    /// A random shape of the type and difficulty that can be shown at rotationIdx; null when none
    /// fits.
    /// </summary>
    public Shape GetShape(ShapeType type, Difficulty difficulty, int rotationIdx)
    {
        List<ShapeDataObj> fitting = shapeData.Where(s => s.type == type && s.difficulty == difficulty && s.availableRotations.Contains(rotationIdx)).ToList();
        if (fitting.Count == 0) return null;

        ShapeDataObj data = fitting[Random.Range(0, fitting.Count)];

        return new Shape() { id = data.shapeIdx, shape = shapes[data.shapeIdx], rotationId = rotationIdx, rotation = rotations[rotationIdx] };
    }
}
