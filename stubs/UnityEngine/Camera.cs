// Stand-in for the Unity engine: a perspective camera looking along its forward axis. It draws
// nothing; it maps between the screen and the world.
using System;

namespace UnityEngine
{
    [Flags]
    public enum DepthTextureMode { None = 0, Depth = 1, DepthNormals = 2 }

    public class Camera : Behaviour
    {
        public float fieldOfView = 60f;
        public Color backgroundColor;
        public DepthTextureMode depthTextureMode;

        /// <summary>
        /// The first active camera tagged "MainCamera".
        /// </summary>
        public static Camera main
        {
            get
            {
                GameObject go = GameObject.FindGameObjectWithTag("MainCamera");
                // A disabled Camera component is still returned here, unlike Unity, whose
                // Camera.main only considers enabled cameras.
                return go == null ? null : go.GetComponent<Camera>();
            }
        }

        float TanHalf
        {
            get { return MathF.Tan(fieldOfView * Mathf.Deg2Rad / 2f); }
        }

        float Aspect
        {
            get { return Screen.width / (float)Screen.height; }
        }

        public Ray ScreenPointToRay(Vector3 position)
        {
            return new Ray(transform.position, transform.rotation * Local(position.x, position.y, 1f));
        }

        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            return transform.position + transform.rotation * Local(position.x, position.y, position.z);
        }

        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            Vector3 p = Quaternion.Inverse(transform.rotation) * (position - transform.position);
            return new Vector3((p.x / (p.z * TanHalf * Aspect) + 1f) * Screen.width / 2f, (p.y / (p.z * TanHalf) + 1f) * Screen.height / 2f, p.z);
        }

        Vector3 Local(float screenX, float screenY, float depth)
        {
            return new Vector3((2f * screenX / Screen.width - 1f) * TanHalf * Aspect * depth, (2f * screenY / Screen.height - 1f) * TanHalf * depth, depth);
        }
    }
}
