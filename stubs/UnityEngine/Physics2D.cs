// Stand-in for the Unity engine (not Unity's code): plain 2D physics with no gravity. Bodies move by
// their velocity and forces; axis-aligned boxes and circles touch; triggers get enter, stay and exit
// messages, solid contacts reflect the bodies that move into each other and get OnCollisionEnter2D.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum ForceMode2D { Force, Impulse }

    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public float mass = 1;
        /// <summary>A kinematic body moves only by its transform and ignores forces.</summary>
        public bool isKinematic;
        internal Vector2 force;

        public void AddForce(Vector2 force, ForceMode2D mode = ForceMode2D.Force)
        {
            if (isKinematic) return;
            if (mode == ForceMode2D.Impulse) velocity += force / mass;
            else this.force += force;
        }
    }

    public class Collider2D : Behaviour
    {
        public bool isTrigger;
        internal virtual Vector2 half => Vector2.zero;
        internal virtual float round => 0;
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = new Vector2(1, 1);
        internal override Vector2 half => size / 2;
    }

    public class CircleCollider2D : Collider2D
    {
        public float radius = .5f;
        internal override float round => radius;
    }

    public struct ContactPoint2D
    {
        public Vector2 normal;
    }

    public class Collision2D
    {
        public readonly GameObject gameObject;
        public readonly ContactPoint2D[] contacts;

        internal Collision2D(GameObject other, Vector2 normal)
        {
            gameObject = other;
            contacts = new[] { new ContactPoint2D { normal = normal } };
        }
    }

    static class Physics2D
    {
        static HashSet<(Collider2D, Collider2D)> touching = new HashSet<(Collider2D, Collider2D)>();

        internal static void Step()
        {
            foreach (var body in Object.FindObjectsOfType<Rigidbody2D>())
            {
                if (!body.isKinematic)
                {
                    body.velocity += body.force / body.mass * Time.deltaTime;
                    body.transform.position += (Vector3)(body.velocity * Time.deltaTime);
                }
                body.force = Vector2.zero;
            }
            var colliders = Object.FindObjectsOfType<Collider2D>();
            var now = new HashSet<(Collider2D, Collider2D)>();
            for (int i = 0; i < colliders.Length; i++)
                for (int j = i + 1; j < colliders.Length; j++)
                {
                    Collider2D a = colliders[i], b = colliders[j];
                    Rigidbody2D bodyA = a.GetComponent<Rigidbody2D>(), bodyB = b.GetComponent<Rigidbody2D>();
                    if (!a.isActiveAndEnabled || !b.isActiveAndEnabled || bodyA == null && bodyB == null || !Overlap(a, b, out Vector2 normal))
                        continue;
                    now.Add((a, b));
                    bool trigger = a.isTrigger || b.isTrigger;
                    if (touching.Contains((a, b)))
                    {
                        if (trigger) Both(a, b, "OnTriggerStay2D");
                    }
                    else if (trigger) Both(a, b, "OnTriggerEnter2D");
                    else
                    {
                        Reflect(bodyA, normal);
                        Reflect(bodyB, -normal);
                        a.gameObject.Send("OnCollisionEnter2D", new Collision2D(b.gameObject, -normal));
                        b.gameObject.Send("OnCollisionEnter2D", new Collision2D(a.gameObject, normal));
                    }
                }
            foreach (var (a, b) in touching)
                if (!now.Contains((a, b)) && (a.isTrigger || b.isTrigger)) Both(a, b, "OnTriggerExit2D");
            touching = now;
        }

        static void Both(Collider2D a, Collider2D b, string message)
        {
            a.gameObject.Send(message, b);
            b.gameObject.Send(message, a);
        }

        /// <summary>Reflects the part of the body's velocity along normal, the way into the other collider.</summary>
        static void Reflect(Rigidbody2D body, Vector2 normal)
        {
            float into = body == null || body.isKinematic ? 0 : body.velocity.x * normal.x + body.velocity.y * normal.y;
            if (into > 0) body.velocity -= normal * (2 * into);
        }

        /// <summary>Whether a and b touch, and the normal from a toward b: each is a box of half-extents
        /// half grown by round (a circle is a point grown by its radius).</summary>
        static bool Overlap(Collider2D a, Collider2D b, out Vector2 normal)
        {
            Vector2 d = b.transform.position - a.transform.position, h = a.half + b.half;
            var outside = new Vector2(d.x - Math.Clamp(d.x, -h.x, h.x), d.y - Math.Clamp(d.y, -h.y, h.y));
            if (outside.x != 0 || outside.y != 0)
            {
                normal = outside.normalized;
                return outside.magnitude < a.round + b.round;
            }
            normal = h.x - Math.Abs(d.x) < h.y - Math.Abs(d.y) ? new Vector2(d.x < 0 ? -1 : 1, 0) : new Vector2(0, d.y < 0 ? -1 : 1);
            return true;
        }
    }
}
