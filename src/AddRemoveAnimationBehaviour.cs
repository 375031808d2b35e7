/*
 * Fires the "ShapeEnter" animator trigger once at start, and Remove destroys the whole object.
 */
using UnityEngine;

public class AddRemoveAnimationBehaviour : MonoBehaviour
{
    void Start()
    {
        GetComponent<Animator>().SetTrigger("ShapeEnter");
    }

    public void Remove()
    {
        Destroy(gameObject);
    }
}
