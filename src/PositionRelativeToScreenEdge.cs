/*
 * Sets this object's z to the world z of the main camera's bottom-left screen corner plus
 * marginLeft. It keeps x and y, and it runs at Start and in edit mode.
 */
using UnityEngine;

[ExecuteInEditMode]
public class PositionRelativeToScreenEdge : MonoBehaviour
{
    public float marginLeft;

    void Start()
    {
        SetPosition();
    }

    public void SetPosition()
    {
        Vector3 screenLeft = Camera.main.ScreenToWorldPoint(new Vector3(0f, 0f, 0f));

        transform.position = new Vector3(transform.position.x, transform.position.y, screenLeft.z + marginLeft);
    }
}
