/*
 * Fades each child line to backgroundColor if it lies past the divider in both x and z, and to
 * foregroundColor otherwise.
 */
using UnityEngine;

public class DashColorController : MonoBehaviour
{
    public Color foregroundColor;
    public Color backgroundColor;
    public GameObject divider;
    public float speed = 0.5f;
    private Component[] dashes;
    float progress = 0;
    Color endColor;

    // Start is called before the first frame update
    void Start()
    {
        dashes = gameObject.GetComponentsInChildren(typeof(LineRenderer));
        endColor = foregroundColor;
    }

    // Update is called once per frame
    void Update()
    {
        if (dashes != null && progress < 1)
        {
            foreach (LineRenderer line in dashes)
            {
                if (line.transform.position.x > divider.transform.position.x && line.transform.position.z > divider.transform.position.z)
                {
                    endColor = backgroundColor;
                }
                else
                {
                    endColor = foregroundColor;
                }
                // Because each step lerps from the current color with a growing t, the fade speeds
                // up toward its end.
                line.startColor = Color.Lerp(line.startColor, endColor, progress);
                line.endColor = Color.Lerp(line.endColor, endColor, progress);
            }
            // This is frame-time based: with speed 0.5, progress reaches 1 after about 2 seconds
            // and fading stops.
            progress += Time.deltaTime * speed;
        }
    }
}
