// Stand-in for the Unity engine: a material's named colours; "_Color" is its main colour.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Material : Object
    {
        readonly Dictionary<string, Color> colors = new Dictionary<string, Color> { { "_Color", Color.white } };

        /// <summary>
        /// Unity's Material needs a shader or source material; this stub takes neither.
        /// </summary>
        public Material()
        {
        }

        public Material(Material source)
        {
            if ((object)source == null) return;
            name = source.name;
            colors = new Dictionary<string, Color>(source.colors);
        }

        public Color color
        {
            get { return colors["_Color"]; }
            set { SetColor("_Color", value); }
        }

        public void SetColor(string name, Color value)
        {
            colors[name] = value;
        }
    }
}
