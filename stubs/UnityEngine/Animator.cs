// Stand-in for the Unity engine: no animation runs; the animator remembers the state last played
// and the trigger last set.
namespace UnityEngine
{
    public class Animator : Behaviour
    {
        public string state { get; private set; }
        public string trigger { get; private set; }

        public void Play(string stateName, int layer = -1, float normalizedTime = 0f)
        {
            state = stateName;
        }

        public void SetTrigger(string name)
        {
            trigger = name;
        }
    }
}
