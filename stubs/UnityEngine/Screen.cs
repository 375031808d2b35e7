// Stand-in for the Unity engine: the phone's screen. The host may set its size, dpi and safe area.
namespace UnityEngine
{
    public static class Screen
    {
        public static int width { get; set; } = 1080;
        public static int height { get; set; } = 1920;
        public static float dpi { get; set; } = 400f;
        public static Rect safeArea { get; set; } = new Rect(0f, 0f, 1080f, 1920f);
    }
}
