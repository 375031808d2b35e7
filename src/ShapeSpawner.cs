/*
 * Instantiates a shape prefab under itself. When rotatable, it either rotates its parent at once
 * or hands the angle to a SolutionCubeRotator, which Update then drives over transitionTime. The
 * transition runs only after StartTransition, or its delayed form, resets progress to 0, and it
 * stops once progress passes 1.
 */
using UnityEngine;

public class ShapeSpawner : MonoBehaviour
{
    GameObject shape;

    public bool isRotatable;

    Animator anim;

    /// <summary>
    /// Starting above 1 keeps Update idle until StartTransition is called.
    /// </summary>
    private float transitionProgress = 1.1f;
    public bool animateRotation;
    public SolutionCubeRotator rotator;
    private float transitionTimeElapsed;
    public float transitionTime;

    public float transitionDelay;

	void Awake()
	{
		anim = GetComponent<Animator>();
	}

	public void ClearShape()
    {
        if (shape != null)
            Destroy(shape);
    }

    public void SpawnShape(GameObject s, Vector3 r)
    {
        if(anim != null)
            anim.SetTrigger("ShapeEnter");

        shape = Instantiate(s, transform);

        if (isRotatable)
        {
            SoundPlayer.Instance.Play("shape-change");

            if(!animateRotation)
                transform.parent.Rotate(r);
            else
                rotator.SetAngle(r);
        }
    }

    public void StartTransition()
    {
        transitionProgress = 0f;
        transitionTimeElapsed = 0f;
    }

    public void StartTransitionDelayed()
    {
        Invoke("StartTransition", transitionDelay);
    }

    private void Update()
    {
        if (animateRotation && transitionProgress <= 1f)
        {
            transitionTimeElapsed += Time.deltaTime;
            transitionProgress = transitionTimeElapsed / transitionTime;

            rotator.UpdateTransition(transitionProgress);
        }
    }
}
