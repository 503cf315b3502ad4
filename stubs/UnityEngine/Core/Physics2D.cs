// Stand-in for Unity's 2D physics (Unity can't be had here): a Rigidbody2D keeps its velocity and
// body type and moves with gravity each fixed step; contacts are not computed: Engine.Hit names
// two objects that touched and the colliders' objects get OnTriggerEnter2D or OnCollisionEnter2D.
// Joints and cloth keep their settings and simulate nothing.
namespace UnityEngine
{
    public enum RigidbodyType2D
    {
        Dynamic = 0,
        Kinematic = 1,
        Static = 2
    }

    public static class Physics2D
    {
        internal static readonly Vector2 gravity = new Vector2(0f, -9.81f);

        public static float velocityThreshold { get; set; } = 1f;
    }

    public class Rigidbody2D : Component
    {
        public Vector2 velocity { get; set; }

        public float angularVelocity { get; set; }

        public RigidbodyType2D bodyType { get; set; }

        public float gravityScale { get; set; } = 1f;

        /// <summary>One fixed step: gravity for a dynamic body, then the move and the spin.</summary>
        internal void Step(float dt)
        {
            if (this.bodyType == RigidbodyType2D.Static)
            {
                this.velocity = Vector2.zero;
                this.angularVelocity = 0f;
                return;
            }

            if (this.bodyType == RigidbodyType2D.Dynamic)
            {
                this.velocity = this.velocity + Physics2D.gravity * (this.gravityScale * dt);
            }

            Vector3 step = this.velocity * dt;
            this.transform.position = this.transform.position + step;
            Vector3 euler = this.transform.eulerAngles;
            this.transform.eulerAngles = new Vector3(euler.x, euler.y, euler.z + this.angularVelocity * dt);
        }
    }

    public class Collider2D : Behaviour
    {
        public bool isTrigger { get; set; }

        public Vector2 offset { get; set; }
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size { get; set; } = Vector2.one;
    }

    public class Collision2D
    {
        internal Collision2D(Collider2D collider)
        {
            this.collider = collider;
        }

        public Collider2D collider { get; private set; }

        public GameObject gameObject
        {
            get { return this.collider.gameObject; }
        }
    }

    public class HingeJoint2D : Behaviour
    {
        /// <summary>No joint is simulated, so no force ever acts on it.</summary>
        public Vector2 GetReactionForce(float timeStep)
        {
            return Vector2.zero;
        }
    }

    public class Collider : Component
    {
    }

    public class CapsuleCollider : Collider
    {
    }

    public class Cloth : Component
    {
        public CapsuleCollider[] capsuleColliders { get; set; }
    }
}
