/*
 * Plain data for one shape: its index, name, prefab, difficulty and the rotation indexes it
 * allows.
 */
using System.Collections.Generic;
using UnityEngine;

public class ShapeData
{
    public int index;

    public string name;

    public List<int> availableRotations;

    public GameObject shape;

    public float difficulty;
}
