/*
 * Plain data holder for a transition's duration, elapsed time, progress and target.
 */
using UnityEngine;

public class Transition
{
    public enum TransitionTarget {Frame, ComboBars};

    public float time, timeElapsed, progress;
    public TransitionTarget target;
}
