// Stand-in for the Unity engine: a data asset.
using System;

namespace UnityEngine
{
    public class ScriptableObject : Object
    {
        public static T CreateInstance<T>() where T : ScriptableObject
        {
            T asset = Activator.CreateInstance<T>();
            asset.name = typeof(T).Name;
            return asset;
        }
    }
}
