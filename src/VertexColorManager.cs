/*
 * Plays an Animator state on its object, either looping or once, and while playing writes the
 * public color field into the material's _Color every frame; Awake seeds color from the material.
 */
using UnityEngine;

public class VertexColorManager : MonoBehaviour
{
    public Color color;

    Renderer rend;
    Animator anim;

    bool animationPlaying = false;
    bool stopNextLoop = false;

    private void Awake()
    {
        rend = GetComponent<Renderer>();
        anim = GetComponent<Animator>();
        color = rend.material.color;
    }

    private void Update()
    {
        if (animationPlaying)
        {
            rend.material.SetColor("_Color", color);
        }
    }

    public void PlayAnimationLoop()
    {
        gameObject.SetActive(true);
        // Layer -1 with normalized time 0 restarts the state from its beginning.
        anim.Play("IndicateUI", -1, 0);
        stopNextLoop = false;
        animationPlaying = true;
    }

    public void PlayAnimationOneShot()
    {
        gameObject.SetActive(true);
        anim.SetTrigger("Click");
        stopNextLoop = true;
        animationPlaying = true;
    }

    public void OnAnimationFinished()
    {
        // Only a one-shot, or a loop told to stop, deactivates the object when finished; a plain
        // loop keeps running.
        if (stopNextLoop)
        {
            animationPlaying = false;
            gameObject.SetActive(false);
        }
    }

    public void StopNextLoop()
    {
        stopNextLoop = true;
    }
}
