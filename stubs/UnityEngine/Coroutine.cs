// Stand-in for the Unity engine: what a coroutine can wait for, and the coroutine itself.
using System.Collections;

namespace UnityEngine
{
    public class YieldInstruction
    {
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    /// <summary>
    /// Unity's AsyncOperation also has progress and completed; this one only isDone.
    /// </summary>
    public class AsyncOperation : YieldInstruction
    {
        volatile bool done;

        public bool isDone
        {
            get { return done; }
            internal set { done = value; }
        }
    }

    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal string methodName;
        internal object waitFor;
        internal int frame;
        internal double wakeTime;
        internal bool done;
    }
}
