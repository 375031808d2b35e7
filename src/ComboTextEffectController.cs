/*
 * On each enable, copies this Text into the effect text and plays "ExpandAndFade", so the text
 * must be set before enabling.
 */
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(Text))]
public class ComboTextEffectController : MonoBehaviour
{
    public Animator effectAnimator;
    public Text effectText;

    Text text;

    void Awake()
    {
        text = GetComponent<Text>();
    }

    void OnEnable()
    {
        effectText.text = text.text;
        effectAnimator.SetTrigger("ExpandAndFade");
    }
}
