/*
 * Turns its object toward a stored target Euler angle, driven by a progress value the caller
 * supplies each step, and plays a start and a stop sound once per rotation through SoundPlayer.
 */
using UnityEngine;

public class SolutionCubeRotator : MonoBehaviour
{

    private Vector3 targetAngle;
    private bool isRotating = false;

    public void UpdateTransition(float progress)
    {
        if (Quaternion.Angle(transform.rotation, Quaternion.Euler(targetAngle)) > 0f)
        {
            // Lerps from the current rotation, not a fixed start, so steps compound: two calls at
            // 0.5 leave a quarter of the angle still to go.
            transform.rotation = Quaternion.Lerp(transform.rotation, Quaternion.Euler(targetAngle), progress);

            // Play START sound if not started yet
            if (!isRotating)
            {
                isRotating = true;
                SoundPlayer.Instance.Play("rotate-start");
            }
        }

        // Play STOP sound if not played yet
        if (progress >= 1 && isRotating)
        {
            isRotating = false;
            SoundPlayer.Instance.Play("rotate-stop");
        }
    }

    public void SetAngle(Vector3 angle)
    {
        targetAngle = angle;
    }

    public void Reset()
    {
        targetAngle = Vector3.zero;
    }

    public void ResetRotation() {
        transform.eulerAngles = targetAngle;
    }
}
