/*
 * Hides its own object closeAfterSeconds after each enable, through a delayed Invoke.
 */
using UnityEngine;

public class PopUpCard : MonoBehaviour
{
    public float closeAfterSeconds;

    void OnEnable()
    {
        Invoke("Disable", closeAfterSeconds);
    }

    void Disable()
    {
        this.gameObject.SetActive(false);
    }
}
