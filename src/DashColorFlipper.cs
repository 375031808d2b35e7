/*
 * Fades its line toward backColor on entering a trigger on an object named "Divider", and back to
 * foreColor on leaving it. Each change restarts the fade from the line's current color.
 */
using UnityEngine;

public class DashColorFlipper : MonoBehaviour
{
    private LineRenderer rend;
    public float speed = 0.1f;
    public Color foreColor;
    public Color backColor;
    float progress;
    Color fromColor;
    Color toColor;

    // Start is called before the first frame update
    void Start()
    {
        rend = gameObject.GetComponent<LineRenderer>();
        fromColor = rend.startColor;
        // The first fade goes from the line's initial color to foreColor.
        toColor = foreColor;
    }

    // Update is called once per frame
    void Update()
    {
        if (progress < 1)
        {
            // Progress moves per frame, not per second, so speed 0.1 finishes in ten frames.
            progress += speed;
            rend.startColor = Color.Lerp(fromColor, toColor, progress);
            rend.endColor = Color.Lerp(fromColor, toColor, progress);
        }
    }

    private void OnTriggerEnter(Collider c)
    {
        if (c.gameObject.name == "Divider")
        {
            fromColor = rend.startColor;
            toColor = backColor;
            progress = 0;
        }
    }

    private void OnTriggerExit(Collider c)
    {
        if (c.gameObject.name == "Divider")
        {
            fromColor = rend.startColor;
            toColor = foreColor;
            progress = 0;
        }
    }
}
