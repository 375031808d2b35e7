/*
 * Sizes this RectTransform to a square whose side is the screen distance between two objects plus
 * dpi × modifier. Start clears overrideDPI, so the first sizing always uses Screen.dpi.
 */
using UnityEngine;

[ExecuteInEditMode]
public class SizeRelativeToGameObjectDistance : MonoBehaviour
{
    public GameObject obj1;
    public GameObject obj2;

    public float modifier;
    public bool overrideDPI;
    public float dpi;

	void Start()
	{
        overrideDPI = false;
		SetSize();
	}

	public void SetSize(string message = "", GameManager.GameData eventData = null)
    {
        Vector3 pos1 = Camera.main.WorldToScreenPoint(obj1.transform.position);
        Vector3 pos2 = Camera.main.WorldToScreenPoint(obj2.transform.position);
        
        // With overrideDPI set, the last stored dpi is kept; otherwise Screen.dpi is read and
        // stored.
        dpi = overrideDPI ? dpi : Screen.dpi;

        // For example, objects 300 px apart at 160 dpi with a modifier of 0.5 give 380 px per
        // side.
        float distance = Vector3.Distance(pos1, pos2) + (dpi * modifier);
        
        this.gameObject.GetComponent<RectTransform>().sizeDelta = new Vector2(distance, distance);
    }
}
