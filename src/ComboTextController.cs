/*
 * Alternates the Text's color between color1 and color2 every flipSpeed seconds, starting at
 * color1.
 */
using UnityEngine;
using UnityEngine.UI;

public class ComboTextController : MonoBehaviour
{
    public Color color1;
    public Color color2;
    public float flipSpeed;
    Text text;

    void Start()
    {
        text = GetComponent<Text>();
        text.color = color1;
        InvokeRepeating("FlipColor", 0f, flipSpeed);
    }

    void FlipColor()
    {
        // Any color other than color1, including one set elsewhere, flips back to color1.
        if (text.color == color1)
        {
            text.color = color2;
        }
        else
        {
            text.color = color1;
        }
    }
}
