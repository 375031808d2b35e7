// Stand-in for the Unity engine: there is no browser here; the address is printed.
using System;

namespace UnityEngine
{
    public static class Application
    {
        public static void OpenURL(string url)
        {
            Console.WriteLine("open url: " + url);
        }
    }
}
