/*
 * Saves a screenshot each time the trigger key is pressed.
 */
using UnityEngine;

public class CaptureScreenshot : MonoBehaviour
{
    public int screenshotId;
    public KeyCode triggerKey;
    public string additionalInfo;

    private void Update()
    {
        if (Input.GetKeyDown(triggerKey))
        {
            // The path is relative: additionalInfo "menu" and id 3 give screenshot_menu_3.png, and
            // the id then rises so the next press uses a new name.
            ScreenCapture.CaptureScreenshot("Screenshots/screenshot_" + additionalInfo + "_" + screenshotId.ToString() + ".png");
            screenshotId++;
        }
    }
}
