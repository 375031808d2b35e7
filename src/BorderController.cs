/*
 * Draws this border as a continuous line when the main camera sees it first on the Frame layer,
 * and as a dashed line when another Frame collider is in front. While the object is enabled, a
 * coroutine casts a ray every 0.02 seconds through the collider's center. It swaps the child line
 * prefab only when the result changes.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class BorderController : MonoBehaviour
{
    public GameObject continuousLine;
    public GameObject dashedLine;
    private Collider borderCollider;
    public bool dashState;

    void Awake()
    {
        borderCollider = gameObject.GetComponent<BoxCollider>();
    }

    void Start()
    {
        SetDashState(dashState);
    }

    IEnumerator UpdateBorder(float updateRate)
    {
        while (true)
        {
            if (gameObject.activeInHierarchy)
            {
                UpdateLineType();
            }
            yield return new WaitForSeconds(updateRate);
        }
    }

    void UpdateLineType()
    {
        Vector3 positionOnScreen = Camera.main.WorldToScreenPoint(borderCollider.bounds.center);
        LayerMask mask = LayerMask.GetMask("Frame");
        RaycastHit hitInfo;
        // The first hit within 50 units decides; if nothing is hit, the current line stays.
        if (Physics.Raycast(Camera.main.ScreenPointToRay(positionOnScreen), out hitInfo, 50f, mask))
        {
            if (hitInfo.collider == borderCollider && dashState == true)
            {
                SetDashState(false);
            }
            else if (hitInfo.collider != borderCollider && dashState == false)
            {
                SetDashState(true);
            }
        }
    }

    void SetDashState(bool state)
    {
        // Destroy takes effect at the end of the frame, so the old line still exists during this
        // frame.
        DestroyChildren();
        if (state == true)
        {
            Instantiate(dashedLine, transform);
        }
        else
        {
            Instantiate(continuousLine, transform);
        }
        dashState = state;
    }

    void DestroyChildren()
    {
        foreach (Transform child in transform)
        {
            Destroy(child.gameObject);
        }
    }

    void OnDisable()
    {
        // The string form stops only coroutines started with the string overload, which is why
        // OnEnable uses it.
        StopCoroutine("UpdateBorder");
    }

    void OnEnable()
    {
        StartCoroutine("UpdateBorder", 0.02f);
    }
}
