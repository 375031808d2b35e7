/*
 * Moves this object to the screen point of another object's position as seen by the main camera,
 * both at Start and in edit mode.
 */
using UnityEngine;

[ExecuteInEditMode]
public class PositionRelativeToGameObject : MonoBehaviour
{
    public GameObject obj;

    void Start()
    {
        SetPosition();
    }

    public void SetPosition()
    {
        transform.position = Camera.main.WorldToScreenPoint(obj.transform.position);
    }
}
