using UnityEngine;

/// <summary>
/// One puzzle: the task and solution shapes and the rotation that solves it.
/// </summary>
public class Level
{
    public LevelType levelType;
    public GameObject taskShape;
    public GameObject solutionShape;
    public int solutionId;
    public Vector3 solutionRotation;
    public ShapeType shapeType;
    public bool levelDone;
    public bool levelStarted;

    public Level(LevelType type)
    {
        levelType = type;
    }
}
