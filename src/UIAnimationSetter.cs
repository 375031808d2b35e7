/*
 * Plays a named Animator state on its object when a chosen event fires, then cascades the call to
 * direct children carrying this component, which pass it on in turn. The trigger enum picks which
 * static event Start subscribes to, or OnEnabled to play on every enable; None plays only when
 * called directly or by a parent.
 */
using UnityEngine;

[RequireComponent(typeof(Animator))]
public class UIAnimationSetter : MonoBehaviour
{
    public enum AnimationTrigger
    {
        None,
        OnScoreChange,
        OnComboBarStageChange,
        OnRewardAnnounce,
        OnLevelTypeChangeAnnounce,
        OnEnabled
    }
    public enum AnimationState
    {
        Idle,
        ExpandAndFade,
        ExpandAndFadeFromCurrentSize,
        ExpandFadeAndRotate,
        Bulge,
        ShapeEnter,
        NinetyBulge
    }

    Animator animator;

    public AnimationState animationState;
    public AnimationTrigger animationTrigger;

    void Awake()
    {
        // Set in Awake, which runs before OnEnable, so an OnEnabled trigger already has the
        // animator.
        animator = GetComponent<Animator>();
    }

    void Start()
    {
        switch (animationTrigger)
        {
            case AnimationTrigger.OnScoreChange:
                GameManager.OnScoreChange += Trigger;
                break;
            case AnimationTrigger.OnComboBarStageChange:
                ComboController.OnComboBarStageChange += Trigger;
                break;
            case AnimationTrigger.OnRewardAnnounce:
                RewardAnnouncer.OnRewardAnnounce += Trigger;
                break;
            case AnimationTrigger.OnLevelTypeChangeAnnounce:
                LevelTypeChangeUIController.OnLevelTypeChangeAnnounce += Trigger;
                break;
        }
    }

    void OnDestroy()
    {
        // Unsubscribes from all four events whatever trigger was chosen; removing a handler that
        // was never added does nothing.
        GameManager.OnScoreChange -= Trigger;
        ComboController.OnComboBarStageChange -= Trigger;
        RewardAnnouncer.OnRewardAnnounce -= Trigger;
        LevelTypeChangeUIController.OnLevelTypeChangeAnnounce -= Trigger;
    }

    public void Trigger(string message, GameManager.GameData eventData)
    {
        if (gameObject.activeInHierarchy)
        {
            // The Animator needs a state named exactly like the enum member, such as Bulge.
            animator.Play(animationState.ToString());

            //Trigger all sub UI Animators
            foreach (Transform child in transform)
            {
                // Children play their own animationState, whatever trigger they were set to.
                var compAnimator = child.gameObject.GetComponent<UIAnimationSetter>();
                if (compAnimator != null)
                {
                    compAnimator.Trigger();
                }
            }
        }
    }

    public void Trigger()
    {
        if (gameObject.activeInHierarchy)
        {
            // Same cascade as the event overload, without event arguments.
            animator.Play(animationState.ToString());

            //Trigger all sub UI Animators
            foreach (Transform child in transform)
            {
                var compAnimator = child.gameObject.GetComponent<UIAnimationSetter>();
                if (compAnimator != null)
                {
                    compAnimator.Trigger();
                }
            }
        }
    }

    private void OnEnable()
    {
        if (animationTrigger == AnimationTrigger.OnEnabled)
        {
            Trigger();
        }
    }
}
