/*
 * Holds a shape prefab with its id and the rotation index and angles that a level uses as its
 * solution.
 */
using UnityEngine;

public class Shape
{
    public int id;

    public GameObject shape;

    public int rotationId;
    public Vector3 rotation;
}
