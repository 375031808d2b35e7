// Stand-in for the Unity engine: ray casts against the enabled box colliders of active objects.
namespace UnityEngine
{
    public struct RaycastHit
    {
        public Collider collider;
        public Vector3 point;
        public float distance;

        public Transform transform
        {
            get { return collider == null ? null : collider.transform; }
        }
    }

    public struct LayerMask
    {
        static readonly string[] names = { "Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI", "", "", "Frame" };

        public int value;

        public static int NameToLayer(string layerName)
        {
            return System.Array.IndexOf(names, layerName);
        }

        public static int GetMask(params string[] layerNames)
        {
            int mask = 0;
            foreach (string n in layerNames)
            {
                if (NameToLayer(n) >= 0) mask |= 1 << NameToLayer(n);
            }
            return mask;
        }

        public static implicit operator int(LayerMask mask) { return mask.value; }
        public static implicit operator LayerMask(int value) { return new LayerMask { value = value }; }
    }

    public static class Physics
    {
        const int DefaultRaycastLayers = ~(1 << 2);

        public static bool Raycast(Ray ray, out RaycastHit hitInfo)
        {
            return Raycast(ray, out hitInfo, float.PositiveInfinity, DefaultRaycastLayers);
        }

        /// <summary>
        /// The nearest hit within maxDistance on the layers of layerMask.
        /// </summary>
        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance, int layerMask)
        {
            hitInfo = new RaycastHit();
            bool hit = false;
            foreach (Collider c in EngineHost.Colliders())
            {
                // Only each collider's bounds box is tested, so a rotated or non-box collider is
                // hit as its enclosing box, unlike Unity, which tests the collider's true shape.
                if ((layerMask & (1 << c.gameObject.layer)) != 0 && c.bounds.IntersectRay(ray, out float d) && d <= maxDistance)
                {
                    hitInfo = new RaycastHit { collider = c, point = ray.GetPoint(d), distance = d };
                    maxDistance = d;
                    hit = true;
                }
            }
            return hit;
        }
    }
}
