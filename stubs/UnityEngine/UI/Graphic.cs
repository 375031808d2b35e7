// Stand-in for the Unity UI: coloured UI elements, drawn by nobody.
namespace UnityEngine.UI
{
    public class Graphic : MonoBehaviour
    {
        public Color color = Color.white;
    }

    public class Image : Graphic
    {
        Sprite shown;
        public float fillAmount = 1f;

        /// <summary>
        /// Throws on a destroyed image, as the engine does when it marks the image for redrawing.
        /// </summary>
        public Sprite sprite
        {
            get { return shown; }
            set
            {
                Reach();
                shown = value;
            }
        }
    }

    public class Text : Graphic
    {
        public string text = "";
    }
}
