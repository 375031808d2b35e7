// Stand-in for the Unity engine: the transform of a UI element, with its anchored position and
// size.
namespace UnityEngine
{
    public class RectTransform : Transform
    {
        public Vector2 anchoredPosition;
        public Vector2 sizeDelta;
    }
}
