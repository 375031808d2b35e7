/*
 * Destroys the object once its y relative to its parent drops below yThreshold.
 */
using UnityEngine;

public class DestroyWhenBelowY : MonoBehaviour
{
    public float yThreshold;

    void Update()
    {
        if(transform.localPosition.y < yThreshold)
        {
            Destroy(gameObject);
        }
    }
}
