// Stand-in for the Unity UI: the controls the scripts read; the host clicks them by calling the
// method a scene would bind.
namespace UnityEngine.UI
{
    public class Button : MonoBehaviour
    {
    }

    public class Toggle : MonoBehaviour
    {
        public bool isOn = true;
    }

    public class InputField : MonoBehaviour
    {
        public string text = "";
    }
}
