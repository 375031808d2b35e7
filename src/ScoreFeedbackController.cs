/*
 * Shifts this UI element left as the tracked score gains digits, listening to
 * GameManager.OnScoreChange from Start until OnDestroy.
 */
using UnityEngine;

public class ScoreFeedbackController : MonoBehaviour
{
    private RectTransform rectTransform;

    public enum ScoreType { score, highscore };

    public float digitOffsetPx;
    public ScoreType updateWhat;

    void Start()
    {
        rectTransform = this.transform as RectTransform;

        GameManager.OnScoreChange += AdjustPosition;
    }

    void OnDestroy()
    {
        GameManager.OnScoreChange -= AdjustPosition;
    }

    void AdjustPosition(string message, GameManager.GameData eventData)
    {
        if (message == "ScoreChange")
        {
            int number = 0;

            switch (updateWhat)
            {
                case ScoreType.score:
                    number = eventData.score;
                    break;

                case ScoreType.highscore:
                    number = eventData.highscore;
                    break;
            }

            // The offset is (digits − 1) × digitOffsetPx to the left; for example, 250 with
            // digitOffsetPx 20 gives x = −40, and y is kept.
            rectTransform.anchoredPosition = new Vector2(-(number.ToString().Length - 1) * digitOffsetPx, rectTransform.anchoredPosition.y);
        }
    }
}
