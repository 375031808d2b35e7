// Stand-in for the Unity engine: anything attached to a GameObject. A destroyed component throws
// MissingReferenceException when its object is reached, as in the engine.
using System;

namespace UnityEngine
{
    public class Component : Object
    {
        internal bool awoken;
        internal bool started;
        internal bool enableSent;

        GameObject owner;

        public GameObject gameObject
        {
            get
            {
                Reach();
                return owner;
            }
        }

        internal void Reach()
        {
            if (destroyed) throw new MissingReferenceException("The object of type '" + GetType().Name + "' has been destroyed but you are still trying to access it.");
        }

        public Transform transform
        {
            get { return gameObject.transform; }
        }

        public string tag
        {
            get { return gameObject.tag; }
            set { gameObject.tag = value; }
        }

        public override string name
        {
            get { return gameObject.name; }
            set { gameObject.name = value; }
        }

        internal virtual void Attach(GameObject owner)
        {
            this.owner = owner;
            awoken = started = enableSent = destroyed = false;
            owner.components.Add(this);
        }

        public T GetComponent<T>()
        {
            return gameObject.GetComponent<T>();
        }

        public T GetComponentInChildren<T>()
        {
            return gameObject.GetComponentInChildren<T>();
        }

        public Component[] GetComponentsInChildren(Type type)
        {
            return gameObject.GetComponentsInChildren(type);
        }
    }
}
