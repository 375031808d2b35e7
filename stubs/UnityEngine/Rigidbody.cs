// Stand-in for the Unity engine: a 3D body that turns under torque, slowed by its angular drag.
namespace UnityEngine
{
    public class Rigidbody : Component
    {
        public Vector3 angularVelocity;
        public float angularDrag = 0.05f;
        Vector3 torque;

        public void AddTorque(Vector3 torque)
        {
            this.torque = this.torque + torque;
        }

        internal void Step(float deltaTime)
        {
            angularVelocity = (angularVelocity + torque * deltaTime) * Mathf.Clamp01(1f - angularDrag * deltaTime);
            torque = Vector3.zero;
            float speed = angularVelocity.magnitude;
            if (speed > 0f) transform.rotation = Quaternion.AngleAxis(speed * deltaTime * Mathf.Rad2Deg, angularVelocity) * transform.rotation;
        }
    }
}
