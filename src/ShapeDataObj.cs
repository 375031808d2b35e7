/*
 * Asset that describes a shape's index, type and difficulty along with its allowed rotation
 * indexes. The constructor fills that list with the seven values 0 to 6.
 */
using System.Collections.Generic;
using UnityEngine;

[CreateAssetMenu(menuName = "Shapes/Shape Data Object", fileName = "New shape data object")]
public class ShapeDataObj : ScriptableObject
{
    public int shapeIdx;

    public ShapeType type = ShapeType.Classic;
    public Difficulty difficulty;

    public List<int> availableRotations;

    public ShapeDataObj()
    {
        ResetAvailableRotations();
    }

    public void ResetAvailableRotations()
    {
        availableRotations = new List<int>() { 0, 1, 2, 3, 4, 5, 6 };
    }
}
