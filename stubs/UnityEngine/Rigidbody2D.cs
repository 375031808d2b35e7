// Stand-in for the Unity engine: a 2D body that falls under gravity, moves with its velocity and
// spins with its angular velocity (degrees per second).
namespace UnityEngine
{
    public enum ForceMode2D { Force, Impulse }

    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public float angularVelocity;
        public float gravityScale = 1f;
        Vector2 force;
        float torque;

        public void AddForce(Vector2 force, ForceMode2D mode)
        {
            if (mode == ForceMode2D.Impulse) velocity = velocity + force;
            else this.force = this.force + force;
        }

        public void AddTorque(float torque, ForceMode2D mode)
        {
            if (mode == ForceMode2D.Impulse) angularVelocity += torque;
            else this.torque += torque;
        }

        internal void Step(float deltaTime)
        {
            velocity = velocity + (force + new Vector2(0f, -9.81f * gravityScale)) * deltaTime;
            angularVelocity += torque * deltaTime;
            force = Vector2.zero;
            torque = 0f;
            transform.position = transform.position + (Vector3)(velocity * deltaTime);
            transform.rotation = Quaternion.AngleAxis(angularVelocity * deltaTime, Vector3.forward) * transform.rotation;
        }
    }
}
