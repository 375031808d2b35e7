/*
 * Controls which rotator colliders can be tapped and which vertex highlights loop. ShowOptions
 * disables every collider and stops every highlight, then turns on only the listed indexes, which
 * refer to the same slot in rotators and vertices.
 */
using UnityEngine;

public class RotatorController : MonoBehaviour
{
    public BoxCollider[] rotators;
    public VertexColorManager[] vertices;
    public GameObject[] nookMarkers;

    public void ShowOptions(int[] indices)
    {
        BlockAllRotators();
        DeactivateAllVertices();

        for (int i = 0; i < indices.Length; i++)
        {
            // Each array is checked on its own, so an index past the end of one array is simply
            // skipped for that array.
            if (indices[i] < vertices.Length)
            {
                vertices[indices[i]].PlayAnimationLoop();
            }

            if (indices[i] < rotators.Length)
            {
                rotators[indices[i]].enabled = true;
            }
        }
    }

    public void UnblockAllRotators()
    {
        for (int i = 0; i < rotators.Length; i++)
        {
            rotators[i].enabled = true;
        }
    }

    void BlockAllRotators()
    {
        for (int i = 0; i < rotators.Length; i++)
        {
            rotators[i].enabled = false;
        }
    }

    public void ActivateAllVertices()
    {
        for (int i = 0; i < vertices.Length; i++)
        {
            vertices[i].PlayAnimationLoop();
        }
    }

    public void DeactivateAllVertices()
    {
        for (int i = 0; i < vertices.Length; i++)
        {
            vertices[i].StopNextLoop();
        }
    }

    public void TriggerTapAnimation(int index)
    {
        Animator animator = nookMarkers[index].GetComponent<Animator>();
        if (animator != null) animator.SetTrigger("Click");
    }
}
