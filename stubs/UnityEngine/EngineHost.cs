// Stand-in for the Unity engine: the host side that the engine itself would be. It keeps the
// scene's objects, sends the engine's messages (Awake, OnEnable, Start, FixedUpdate, Update,
// OnDisable, OnDestroy, OnTriggerEnter, OnTriggerExit), runs frames, coroutines, invokes and awaited
// continuations, steps the physics and applies destroys at the end of a frame. example/ and the
// tests drive it; the game's scripts never call it.
using System;
using System.Collections;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading;

namespace UnityEngine
{
    public static class EngineHost
    {
        class Invocation
        {
            public MonoBehaviour owner;
            public string methodName;
            public double time;
            public float repeatRate;
        }

        /// <summary>
        /// Lets an awaited task resume on the frame loop, as the engine's own context does.
        /// </summary>
        class FrameContext : SynchronizationContext
        {
            readonly ConcurrentQueue<(SendOrPostCallback, object)> posted = new ConcurrentQueue<(SendOrPostCallback, object)>();

            public override void Post(SendOrPostCallback d, object state)
            {
                posted.Enqueue((d, state));
            }

            public void Run()
            {
                while (posted.TryDequeue(out (SendOrPostCallback callback, object state) p)) p.callback(p.state);
            }
        }

        internal static readonly List<GameObject> objects = new List<GameObject>();
        static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static readonly List<Invocation> invocations = new List<Invocation>();
        static readonly List<Object> destroyQueue = new List<Object>();
        static readonly HashSet<(Collider, Collider)> overlaps = new HashSet<(Collider, Collider)>();
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        static readonly FrameContext context = new FrameContext();

        /// <summary>
        /// Runs one frame: Start where due, FixedUpdate and physics, Update, awaited continuations,
        /// invokes, coroutines, then the destroys asked for.
        /// </summary>
        public static void RunFrame(float deltaTime = 1f / 60f)
        {
            Time.deltaTime = deltaTime;
            Time.now += deltaTime;
            Time.frameCount++;
            Input.NextFrame();

            List<MonoBehaviour> waiting;
            while ((waiting = Behaviours().Where(b => !b.started).ToList()).Count > 0)
            {
                foreach (MonoBehaviour b in waiting)
                {
                    b.started = true;
                    if (b.isActiveAndEnabled) Send(b, "Start");
                }
            }
            // FixedUpdate and the physics step run exactly once per frame here, using the frame's
            // deltaTime. Unity runs them on its own fixed timestep, zero or more times per frame.
            foreach (MonoBehaviour b in Behaviours()) if (b.started && b.isActiveAndEnabled) Send(b, "FixedUpdate");
            StepPhysics(deltaTime);
            // No LateUpdate follows here; Unity sends it to every behaviour after Update.
            foreach (MonoBehaviour b in Behaviours()) if (b.started && b.isActiveAndEnabled) Send(b, "Update");

            context.Run();
            foreach (Invocation i in invocations.ToList())
            {
                while (invocations.Contains(i) && Time.now >= i.time - 1e-6)
                {
                    if (i.repeatRate > 0f) i.time += i.repeatRate;
                    else invocations.Remove(i);
                    Call(i.owner, i.methodName, new object[0]);
                }
            }
            foreach (Coroutine c in coroutines.ToList())
            {
                if (!c.done && Ready(c)) Step(c);
            }

            foreach (Object o in destroyQueue.ToList()) DestroyNow(o);
            destroyQueue.Clear();
        }

        public static void RunSeconds(float seconds, float deltaTime = 1f / 60f)
        {
            for (int i = 0; i < Mathf.RoundToInt(seconds / deltaTime); i++) RunFrame(deltaTime);
        }

        /// <summary>
        /// A touch on the screen for the next frame; the mouse follows the first touch.
        /// </summary>
        public static void Touch(Vector2 position, TouchPhase phase = TouchPhase.Began, Vector2 deltaPosition = default)
        {
            Input.pendingTouches.Add(new Touch { position = position, phase = phase, deltaPosition = deltaPosition });
        }

        /// <summary>
        /// A key pressed down in the next frame.
        /// </summary>
        public static void PressKey(KeyCode key)
        {
            Input.pendingKeys.Add(key);
        }

        /// <summary>
        /// Clears the scene and the game's static fields, as the engine does when play starts
        /// again.
        /// </summary>
        public static void Reset()
        {
            foreach (GameObject go in objects)
            {
                go.destroyed = true;
                foreach (Component c in go.components) c.destroyed = true;
            }
            objects.Clear();
            coroutines.Clear();
            invocations.Clear();
            destroyQueue.Clear();
            overlaps.Clear();
            Time.now = 0;
            Time.frameCount = 0;
            Input.NextFrame();
            foreach (Assembly a in AppDomain.CurrentDomain.GetAssemblies().Where(a => a.GetReferencedAssemblies().Any(n => n.Name == "UnityEngine")))
            {
                foreach (Type t in a.GetTypes().Where(t => t.IsSubclassOf(typeof(Object))))
                {
                    foreach (FieldInfo f in t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        if (!f.IsInitOnly && !f.IsLiteral) f.SetValue(null, f.FieldType.IsValueType ? Activator.CreateInstance(f.FieldType) : null);
                    }
                }
            }
        }

        static List<MonoBehaviour> Behaviours()
        {
            return objects.Where(go => go.activeInHierarchy).SelectMany(go => go.components).OfType<MonoBehaviour>().Where(b => b.enabled && !b.destroyed).ToList();
        }

        internal static IEnumerable<GameObject> Tree(GameObject root)
        {
            yield return root;
            foreach (Transform child in root.transform)
            {
                if (child.gameObject.activeSelf)
                {
                    foreach (GameObject go in Tree(child.gameObject)) yield return go;
                }
            }
        }

        internal static void ActiveChanged(GameObject root, bool nowActive)
        {
            List<GameObject> tree = Tree(root).ToList();
            if (nowActive)
            {
                Wake(tree.SelectMany(go => go.components).ToList());
                return;
            }
            foreach (Component c in tree.SelectMany(go => go.components).ToList())
            {
                if (c is Behaviour b) Disable(b);
            }
            coroutines.RemoveAll(c => tree.Contains(c.owner.gameObject));
        }

        /// <summary>
        /// Awake for every component given, then OnEnable.
        /// </summary>
        internal static void Wake(List<Component> all)
        {
            foreach (Component c in all)
            {
                if (!c.awoken && c.gameObject.activeInHierarchy)
                {
                    c.awoken = true;
                    Send(c, "Awake");
                }
            }
            foreach (Component c in all)
            {
                if (c is Behaviour b) Enable(b);
            }
        }

        internal static void Enable(Behaviour b)
        {
            if (b.awoken && !b.enableSent && b.isActiveAndEnabled)
            {
                b.enableSent = true;
                Send(b, "OnEnable");
            }
        }

        internal static void Disable(Behaviour b)
        {
            if (b.enableSent)
            {
                b.enableSent = false;
                Send(b, "OnDisable");
            }
        }

        static MethodInfo Method(Type type, string name)
        {
            if (!methods.TryGetValue((type, name), out MethodInfo m))
            {
                for (Type t = type; t != null && m == null; t = t.BaseType)
                {
                    m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly).FirstOrDefault(x => x.Name == name);
                }
                methods[(type, name)] = m;
            }
            return m;
        }

        static void Send(Component c, string message, params object[] args)
        {
            if (c is MonoBehaviour && Method(c.GetType(), message) != null) Call(c, message, args);
        }

        /// <summary>
        /// Calls a method by name; an exception is logged and the frame goes on, as in the engine.
        /// </summary>
        internal static object Call(Component c, string methodName, object[] args)
        {
            SynchronizationContext.SetSynchronizationContext(context);
            MethodInfo m = Method(c.GetType(), methodName);
            if (m == null)
            {
                Debug.LogError("Trying to call method " + c.GetType().Name + "." + methodName + " that could not be found.");
                return null;
            }
            try
            {
                return m.Invoke(c, m.GetParameters().Length == args.Length ? args : null);
            }
            catch (TargetInvocationException e)
            {
                Debug.LogError(e.InnerException);
                return null;
            }
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string methodName)
        {
            if (!owner.gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the game object '" + owner.name + "' is inactive!");
                return null;
            }
            Coroutine c = new Coroutine { owner = owner, routine = routine, methodName = methodName };
            coroutines.Add(c);
            Step(c);
            return c;
        }

        static void Step(Coroutine c)
        {
            bool more;
            try
            {
                more = c.routine.MoveNext();
            }
            catch (Exception e)
            {
                Debug.LogError(e);
                more = false;
            }
            if (!more || c.done)
            {
                c.done = true;
                coroutines.Remove(c);
                return;
            }
            c.waitFor = c.routine.Current;
            c.frame = Time.frameCount;
            if (c.waitFor is WaitForSeconds w) c.wakeTime = Time.now + w.seconds - 1e-6;
        }

        static bool Ready(Coroutine c)
        {
            switch (c.waitFor)
            {
                case WaitForSeconds _: return Time.frameCount > c.frame && Time.now >= c.wakeTime;
                case AsyncOperation op: return op.isDone;
                // Any other yielded value, a Coroutine included, resumes on the next frame here.
                // In Unity, a coroutine that yields another coroutine waits until that one ends.
                default: return Time.frameCount > c.frame;
            }
        }

        internal static void StopCoroutines(MonoBehaviour owner, string methodName, Coroutine only)
        {
            foreach (Coroutine c in coroutines.Where(c => c.owner == owner && (only == null || c == only) && (methodName == null || c.methodName == methodName)).ToList())
            {
                c.done = true;
                coroutines.Remove(c);
            }
        }

        internal static void Invoke(MonoBehaviour owner, string methodName, float time, float repeatRate)
        {
            invocations.Add(new Invocation { owner = owner, methodName = methodName, time = Time.now + time, repeatRate = repeatRate });
        }

        internal static void QueueDestroy(Object o)
        {
            if ((object)o != null && !destroyQueue.Contains(o)) destroyQueue.Add(o);
        }

        static void DestroyNow(Object o)
        {
            if (o.destroyed) return;
            GameObject go = o as GameObject;
            if (go == null)
            {
                // A destroyed component is only marked destroyed here. It gets no OnDisable or
                // OnDestroy and stays in its object's component list, whereas Unity sends both
                // messages to a destroyed MonoBehaviour and removes it.
                o.destroyed = true;
                return;
            }
            go.SetActive(false);
            List<GameObject> tree = new List<GameObject>();
            Collect(go, tree);
            foreach (Component c in tree.SelectMany(g => g.components).ToList())
            {
                if (c.awoken) Send(c, "OnDestroy");
            }
            go.transform.SetParent(null, false);
            foreach (GameObject g in tree)
            {
                g.destroyed = true;
                foreach (Component c in g.components) c.destroyed = true;
                objects.Remove(g);
            }
            invocations.RemoveAll(i => i.owner.destroyed);
        }

        static void Collect(GameObject go, List<GameObject> tree)
        {
            tree.Add(go);
            foreach (Transform child in go.transform) Collect(child.gameObject, tree);
        }

        static void StepPhysics(float deltaTime)
        {
            foreach (GameObject go in objects.Where(go => go.activeInHierarchy).ToList())
            {
                foreach (Component c in go.components)
                {
                    if (c is Rigidbody rb) rb.Step(deltaTime);
                    if (c is Rigidbody2D rb2) rb2.Step(deltaTime);
                }
            }

            List<Collider> colliders = Colliders().ToList();
            HashSet<(Collider, Collider)> now = new HashSet<(Collider, Collider)>();
            for (int i = 0; i < colliders.Count; i++)
            {
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    // Any two enabled colliders on different objects whose world-aligned boxes
                    // touch count as overlapping and get trigger messages. Unity needs one of them
                    // to be a trigger with a Rigidbody involved, and it tests their real shapes.
                    if (colliders[i].gameObject != colliders[j].gameObject && colliders[i].bounds.Intersects(colliders[j].bounds)) now.Add((colliders[i], colliders[j]));
                }
            }
            foreach ((Collider a, Collider b) in now.Where(p => !overlaps.Contains(p))) Trigger("OnTriggerEnter", a, b);
            foreach ((Collider a, Collider b) in overlaps.Where(p => !now.Contains(p)).ToList()) Trigger("OnTriggerExit", a, b);
            overlaps.Clear();
            overlaps.UnionWith(now);
        }

        static void Trigger(string message, Collider a, Collider b)
        {
            foreach (Component c in a.gameObject.components.ToList()) Send(c, message, b);
            foreach (Component c in b.gameObject.components.ToList()) Send(c, message, a);
        }

        internal static IEnumerable<Collider> Colliders()
        {
            return objects.Where(go => go.activeInHierarchy).SelectMany(go => go.components).OfType<Collider>().Where(c => c.enabled && !c.destroyed);
        }
    }
}
