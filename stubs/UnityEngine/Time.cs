// Stand-in for the Unity engine: the time of the frame being run.
namespace UnityEngine
{
    public static class Time
    {
        internal static double now;

        public static float deltaTime { get; internal set; }

        public static int frameCount { get; internal set; }
    }
}
