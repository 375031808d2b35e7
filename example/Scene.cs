using System;
using System.Linq;
using UnityEngine;

/// <summary>
/// Builds scene objects in code, as the engine would load them: each object is put under its
/// parent before its components are added, so a scene built under an inactive root gets its
/// messages only once that root is activated.
/// </summary>
public static class Scene
{
    public static GameObject Add(string name, Transform parent, params Type[] components)
    {
        bool rect = components.Contains(typeof(RectTransform));
        GameObject go = rect ? new GameObject(name, typeof(RectTransform)) : new GameObject(name);
        go.transform.SetParent(parent, false);
        foreach (Type t in components.Where(t => t != typeof(RectTransform)))
        {
            go.AddComponent(t);
        }
        return go;
    }

    public static T Add<T>(string name, Transform parent) where T : Component
    {
        return Add(name, parent, typeof(T)).GetComponent<T>();
    }

    /// <summary>
    /// A camera tagged "MainCamera" at z = -10, looking along z.
    /// </summary>
    public static Camera MainCamera(Transform parent)
    {
        Camera camera = Add<Camera>("Main Camera", parent);
        camera.tag = "MainCamera";
        camera.transform.localPosition = new Vector3(0f, 0f, -10f);
        return camera;
    }

    /// <summary>
    /// An inactive root: what is built under it waits for its activation.
    /// </summary>
    public static GameObject Root(string name)
    {
        GameObject root = new GameObject(name);
        root.SetActive(false);
        return root;
    }

    public static T Asset<T>(string name) where T : UnityEngine.Object, new()
    {
        return new T() { name = name };
    }
}
