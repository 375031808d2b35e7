/*
 * RandomColor picks a colour from the list other than the one it returned last time, then
 * remembers the new pick for the next call.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class ShapeColorManager : MonoBehaviour
{
    public List<Color> colors;

    private Color currentColor;

    public Color RandomColor
    {
        get { return GetRandomColor(currentColor); }
    }

    Color GetRandomColor(Color excludeColor)
    {
        List<Color> newColors = colors.Where(c => c != excludeColor).ToList();

        currentColor = newColors[Random.Range(0, newColors.Count)];

        return currentColor;
    }
}
