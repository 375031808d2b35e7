/*
 * A button that turns the solution cube to its set x and y angles and then raises a static event
 * that all such buttons share.
 */
using UnityEngine;

public class CubeButtonBehaviour : MonoBehaviour
{

    public delegate void SolutionChoiceHandler();
    public static event SolutionChoiceHandler OnPlayerChoice;

    public float rotateX;
    public float rotateY;
    SolutionCubeRotator cube;

    void Start()
    {
        // An object tagged "SolutionCube" with a SolutionCubeRotator must exist when Start runs.
        cube = GameObject.FindGameObjectWithTag("SolutionCube").GetComponent<SolutionCubeRotator>();
    }

    public void OnClick()
    {
        cube.SetAngle(new Vector3(rotateX, rotateY, 0));
        // The angle is set first.
        if (OnPlayerChoice != null) OnPlayerChoice();
    }
}
