/*
 * Once at start, clamps the object's y down to the top of the screen safe area and keeps x.
 */
using UnityEngine;
using UnityEngine.UI;

public class AdjustGUIToSafeArea : MonoBehaviour
{
    void Start()
    {
        if (transform.position.y > Screen.safeArea.max.y)
        {
            transform.position = new Vector2(transform.position.x, Screen.safeArea.max.y);
        }
    }
}
