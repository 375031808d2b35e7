// Stand-in for the Unity engine (not the engine itself): the base of every engine object. A
// destroyed object compares equal to null, and Instantiate copies a hierarchy, as in the engine.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed;

        public virtual string name { get; set; } = "";

        public static void Destroy(Object obj)
        {
            EngineHost.QueueDestroy(obj);
        }

        /// <summary>
        /// Copies the original's hierarchy under parent, keeping local positions; fields and arrays
        /// that referred inside the original refer to the copies.
        /// </summary>
        public static T Instantiate<T>(T original, Transform parent) where T : Object
        {
            // An original that is neither a GameObject nor a Component, such as a Material, fails
            // this cast here, whereas Unity clones such objects too.
            GameObject source = original as GameObject ?? ((Component)(Object)original).gameObject;
            Dictionary<Object, Object> copies = new Dictionary<Object, Object>();
            GameObject copy = CopyTree(source, copies);
            foreach (Object o in copies.Values)
            {
                if (o is Component c) Repoint(c, copies);
            }
            copy.name = source.name + "(Clone)";
            copy.transform.SetParent(parent, false);
            copy.SetActive(source.activeSelf);
            return (T)copies[original];
        }

        static GameObject CopyTree(GameObject source, Dictionary<Object, Object> copies)
        {
            GameObject copy = new GameObject(source.name, source.transform is RectTransform);
            copy.tag = source.tag;
            copy.layer = source.layer;
            copy.SetActive(false);
            copies[source] = copy;
            copies[source.transform] = copy.transform;
            copy.transform.CopyFrom(source.transform);
            foreach (Component c in source.components)
            {
                if (c is Transform) continue;
                // MemberwiseClone copies every field, private and unserialized ones included,
                // whereas Unity copies only serialized fields and leaves the others at their
                // initial values.
                Component cc = (Component)c.MemberwiseClone();
                cc.Attach(copy);
                copies[c] = cc;
            }
            foreach (Transform child in source.transform)
            {
                GameObject childCopy = CopyTree(child.gameObject, copies);
                childCopy.transform.SetParent(copy.transform, false);
                childCopy.SetActive(child.gameObject.activeSelf);
            }
            return copy;
        }

        static void Repoint(Component c, Dictionary<Object, Object> copies)
        {
            for (Type t = c.GetType(); t != typeof(Component); t = t.BaseType)
            {
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    object value = f.GetValue(c);
                    if (value is Object o && copies.TryGetValue(o, out Object copy))
                    {
                        f.SetValue(c, copy);
                    }
                    else if (value is IList list && typeof(Object).IsAssignableFrom(ElementType(f.FieldType)))
                    {
                        IList repointed = value is Array a ? (IList)a.Clone() : (IList)Activator.CreateInstance(value.GetType(), list);
                        for (int i = 0; i < repointed.Count; i++)
                        {
                            if (repointed[i] is Object e && copies.TryGetValue(e, out Object ec)) repointed[i] = ec;
                        }
                        f.SetValue(c, repointed);
                    }
                }
            }
        }

        static Type ElementType(Type listType)
        {
            if (listType.IsArray) return listType.GetElementType();
            return listType.IsGenericType ? listType.GetGenericArguments()[0] : typeof(object);
        }

        public static bool operator ==(Object a, Object b)
        {
            bool aNull = (object)a == null || a.destroyed;
            bool bNull = (object)b == null || b.destroyed;
            if (aNull || bNull) return aNull && bNull;
            return ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b)
        {
            return !(a == b);
        }

        public override bool Equals(object other)
        {
            return base.Equals(other);
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        public override string ToString()
        {
            return name;
        }
    }
}
