// A plain stand-in for Unity's 2D physics: bodies move by their velocity after forces and drag,
// and circle colliders report overlaps. There is no contact response.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public float mass = 1;
        public float drag;
        Vector2 force;

        public void AddForce(Vector2 f) { force += f; }

        internal void Move(float dt)
        {
            velocity += force * (dt / mass);
            force = Vector2.zero;
            velocity *= 1 / (1 + dt * drag);
            transform.position += (Vector3)(velocity * dt);
        }
    }

    public class Collider2D : Behaviour
    {
        public bool isTrigger;
    }

    public class CircleCollider2D : Collider2D
    {
        public float radius = 0.5f;
    }

    public class Collision2D
    {
        public GameObject gameObject;
    }

    public static class Physics2D
    {
        internal static readonly HashSet<(Collider2D, Collider2D)> touching = new HashSet<(Collider2D, Collider2D)>();

        static IEnumerable<CircleCollider2D> colliders()
        {
            foreach (GameObject go in Engine.objects)
                foreach (Component c in go.components)
                    if (go.activeSelf && c is CircleCollider2D circle && circle.enabled) yield return circle;
        }

        static bool overlap(Vector3 a, float ra, Vector3 b, float rb)
        {
            return new Vector2(a.x - b.x, a.y - b.y).magnitude <= ra + rb;
        }

        public static Collider2D[] OverlapCircleAll(Vector2 point, float radius)
        {
            return colliders().Where(c => overlap(point, radius, c.transform.position, c.radius)).ToArray();
        }

        /// <summary>Moves the bodies, then checks each collider on a body against every other one.</summary>
        internal static void Step(float dt)
        {
            foreach (GameObject go in Engine.objects.ToArray())
            {
                Rigidbody2D body = go.GetComponent<Rigidbody2D>();
                if (body && go.activeSelf) body.Move(dt);
            }
            CircleCollider2D[] all = colliders().ToArray();
            bool[] onBody = all.Select(c => (bool)c.GetComponent<Rigidbody2D>()).ToArray();
            HashSet<(Collider2D, Collider2D)> now = new HashSet<(Collider2D, Collider2D)>();
            for (int i = 0; i < all.Length; i++)
                for (int j = 0; j < all.Length && onBody[i]; j++)
                {
                    CircleCollider2D a = all[i], b = all[j];
                    if ((onBody[j] && j <= i) || a.gameObject == b.gameObject) continue;
                    if (!overlap(a.transform.position, a.radius, b.transform.position, b.radius)) continue;
                    if (a.isTrigger || b.isTrigger)
                    {
                        send(a, "OnTriggerStay2D", b);
                        send(b, "OnTriggerStay2D", a);
                    }
                    else if (now.Add((a, b)) && !touching.Contains((a, b)))
                    {
                        send(a, "OnCollisionEnter2D", new Collision2D { gameObject = b.gameObject });
                        send(b, "OnCollisionEnter2D", new Collision2D { gameObject = a.gameObject });
                    }
                }
            touching.Clear();
            touching.UnionWith(now);
        }

        static void send(Collider2D to, string message, object argument)
        {
            if (!to) return;
            foreach (Component c in to.gameObject.components.ToArray())
                if (c is MonoBehaviour b && b.enabled) b.Send(message, argument);
        }
    }
}
