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
    Vector3 lastMousePosition;
    RaycastHit hit;
    Rigidbody rb;

    void Start()
    {
        rb = GetComponent<Rigidbody>();
    }

    // Presses and releases last one frame, so they are read here and not in the physics step.
    void Update()
    {
        MouseButtonDown();
        MouseButtonUp();
    }

    void FixedUpdate()
    {
        if (Input.GetMouseButton(0) && isMouseDown)
        {
            // Without a touch, as with a mouse, the drag is the move since the last step.
            Vector2 finger0DeltaPos = Input.touchCount > 0 ? Input.GetTouch(0).deltaPosition : (Vector2)(Input.mousePosition - lastMousePosition);
            lastMousePosition = Input.mousePosition;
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
            if (Physics.Raycast(objectCam.ScreenPointToRay(Input.mousePosition), out hit)
                && hit.collider.tag == OBJECT_TAG && transform == hit.collider.transform)
            {
                isRotating = true;
                isMouseDown = true;
                lastMousePosition = Input.mousePosition;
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
