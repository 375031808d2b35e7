// Stand-in for the Unity engine: renderers hold their look and draw nothing. The first use of
// material gives the renderer its own copy of the shared material, as in the engine.
namespace UnityEngine
{
    public class Renderer : Component
    {
        public Material sharedMaterial;
        Material ownMaterial;

        public Material material
        {
            get
            {
                if (ownMaterial == null) ownMaterial = sharedMaterial = new Material(sharedMaterial);
                return ownMaterial;
            }
        }

        internal override void Attach(GameObject owner)
        {
            base.Attach(owner);
            ownMaterial = null;
        }
    }

    public class LineRenderer : Renderer
    {
        public Color startColor = Color.white;
        public Color endColor = Color.white;
    }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite;
        public Color color = Color.white;
    }
}
