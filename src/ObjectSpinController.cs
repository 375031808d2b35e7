using UnityEngine;

/// <summary>
/// Spins a tagged menu object by dragging; physics torque keeps it turning after release until
/// friction slows it.
/// </summary>
public class ObjectSpinController : MonoBehaviour
{
    const string OBJECT_TAG = "MenuLetter";
    public Camera objectCam;
    [SerializeField] public float speedRotation = .03f;
    public bool isRotating = false;

    bool isMouseDown = false;
    RaycastHit hit;
    Rigidbody rb;

    void Start()
    {
        rb = GetComponent<Rigidbody>();
    }

    void FixedUpdate()
    {
        MouseButtonDown();
        MouseButtonUp();

        if (Input.GetMouseButton(0) && isMouseDown)
        {
            Vector2 finger0DeltaPos = Input.GetTouch(0).deltaPosition;
            // Horizontal drag sets the torque; dragging right turns the object the other way round
            // its up axis.
            rb.AddTorque(transform.up * -finger0DeltaPos.x * speedRotation);
        }
        else if (isRotating)
        {
            // Below this angular speed the spin counts as finished, so idle rotation in
            // RandomObjectRotation can take over again.
            if (rb.angularVelocity.magnitude < 0.05f)
            {
                isRotating = false;
            }
        }
    }

    void MouseButtonDown()
    {
        if (Input.GetMouseButtonDown(0))
        {
            hit = new RaycastHit();
            if (Physics.Raycast(objectCam.ScreenPointToRay(Input.GetTouch(0).position), out hit)
                && hit.collider.tag == OBJECT_TAG && transform == hit.collider.transform)
            {
                isRotating = true;
                isMouseDown = true;
            }
        }
    }

    void MouseButtonUp()
    {
        if (Input.GetMouseButtonUp(0))
        {
            isMouseDown = false;
        }
    }
}
