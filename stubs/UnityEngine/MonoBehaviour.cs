// Stand-in for the Unity engine: the base of the game's scripts. Its coroutines and invokes run on
// EngineHost's frame loop.
using System.Collections;

namespace UnityEngine
{
    public class MonoBehaviour : Behaviour
    {
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            return EngineHost.StartCoroutine(this, routine, null);
        }

        public Coroutine StartCoroutine(string methodName, object value = null)
        {
            object[] args = value == null ? new object[0] : new object[] { value };
            return EngineHost.StartCoroutine(this, (IEnumerator)EngineHost.Call(this, methodName, args), methodName);
        }

        public void StopCoroutine(string methodName)
        {
            EngineHost.StopCoroutines(this, methodName, null);
        }

        public void StopCoroutine(Coroutine routine)
        {
            EngineHost.StopCoroutines(this, null, routine);
        }

        public void StopAllCoroutines()
        {
            EngineHost.StopCoroutines(this, null, null);
        }

        public void Invoke(string methodName, float time)
        {
            EngineHost.Invoke(this, methodName, time, 0f);
        }

        public void InvokeRepeating(string methodName, float time, float repeatRate)
        {
            EngineHost.Invoke(this, methodName, time, repeatRate);
        }
    }
}
