// Stand-in for Unity's physics: colliders hold their shape, Rigidbody2D falls by its gravityScale and moves by its velocity; nothing detects collisions.
namespace UnityEngine
{
    public class BoxCollider : Component
    {
        public bool isTrigger;
        public Vector3 center;
        public Vector3 size = Vector3.one;
    }

    public class Collider2D : Behaviour
    {
        public bool isTrigger;
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 offset;
        public Vector2 size = Vector2.one;
    }

    public class CircleCollider2D : Collider2D { }

    public struct ContactPoint2D
    {
        public Vector2 point;
    }

    // Built by whoever plays the physics engine's part and handed to OnCollisionEnter2D.
    public class Collision2D
    {
        public GameObject gameObject;
        public ContactPoint2D[] contacts = new ContactPoint2D[0];
    }

    public class Rigidbody : Component
    {
        public bool isKinematic;
        public bool useGravity = true;
    }

    // The frame loop calls its FixedUpdate. Mass is 1; gravity is Physics2D's default (0, -9.81) times gravityScale; kinematic bodies ignore forces and gravity.
    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public bool isKinematic;
        public float gravityScale = 1f;

        public void AddForce(Vector2 force)
        {
            if (!isKinematic) velocity = velocity + force * Time.fixedDeltaTime;
        }

        void FixedUpdate()
        {
            if (!isKinematic) velocity = velocity + new Vector2(0f, -9.81f * gravityScale) * Time.fixedDeltaTime;
            transform.position = transform.position + (Vector3)(velocity * Time.fixedDeltaTime);
        }
    }
}
