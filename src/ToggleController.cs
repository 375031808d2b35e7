using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(Toggle))]
public class ToggleController : MonoBehaviour
{


    [SerializeField]
    private Toggle tog;
    public Image offImage;

    // Start is called before the first frame update
    void Start()
    {
        tog = GetComponent<Toggle>();

        ManageBackground();
    }

    //Manage  on off image sprites
    public void ManageBackground()
    {
        // The off image shows only while the toggle is off; this must be called again whenever the
        // toggle changes.
        offImage.enabled = !tog.isOn;
    }
}
