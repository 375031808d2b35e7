// Stand-in for the Unity engine: the transform of a UI element, with its anchored position and
// size.
namespace UnityEngine
{
    public class RectTransform : Transform
    {
        Vector2 anchored;
        public Vector2 sizeDelta;

        public Vector2 anchoredPosition
        {
            get
            {
                Reach();
                return anchored;
            }
            set
            {
                Reach();
                anchored = value;
            }
        }
    }
}
