/*
 * Stand-in for UnityEngine's 2D physics, plain: a Rigidbody2D moves its object by its velocity each
 * 0.02 s step unless frozen; a BoxCollider2D is an axis-aligned box of its size centred on its
 * object. A pair that starts to overlap, one of them with a Rigidbody2D on itself or an ancestor,
 * gets OnTriggerEnter2D (either is a trigger) or OnCollisionEnter2D on both objects; a trigger pair
 * that stops overlapping gets OnTriggerExit2D. Nothing blocks.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    [Flags]
    public enum RigidbodyConstraints2D
    {
        None = 0,
        FreezePositionX = 1,
        FreezePositionY = 2,
        FreezeRotation = 4,
        FreezePosition = FreezePositionX | FreezePositionY,
        FreezeAll = FreezePosition | FreezeRotation
    }

    public class Rigidbody2D : Component
    {
        [SerializeField] Vector2 m_Velocity;
        [SerializeField] RigidbodyConstraints2D m_Constraints;
        public Vector2 velocity { get => m_Velocity; set => m_Velocity = value; }
        public RigidbodyConstraints2D constraints { get => m_Constraints; set => m_Constraints = value; }
    }

    public class Collider2D : Behaviour
    {
        [SerializeField] bool m_IsTrigger;
        public bool isTrigger { get => m_IsTrigger; set => m_IsTrigger = value; }
    }

    public class BoxCollider2D : Collider2D
    {
        [SerializeField] Vector2 m_Size = Vector2.one;
        public Vector2 size { get => m_Size; set => m_Size = value; }

        internal bool Contains(Vector2 point, Vector2 halfExtra = default)
        {
            // The box ignores the collider's offset and the object's scale here; Unity's
            // BoxCollider2D applies both.
            Vector2 centre = transform.position;
            return Math.Abs(point.x - centre.x) < size.x / 2 + halfExtra.x && Math.Abs(point.y - centre.y) < size.y / 2 + halfExtra.y;
        }
    }

    public class Collision2D
    {
        readonly Collider2D other;
        internal Collision2D(Collider2D other) { this.other = other; }
        public GameObject gameObject => other.gameObject;
        public Transform transform => other.transform;
    }

    public struct RaycastHit2D
    {
        public Collider2D collider { get; internal set; }
    }

    public static class Physics2D
    {
        internal static readonly HashSet<(BoxCollider2D, BoxCollider2D)> contacts = new HashSet<(BoxCollider2D, BoxCollider2D)>();

        /// <summary>With a zero direction: the collider under the point.</summary>
        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction)
        {
            // The direction is ignored: only a collider containing the origin is found, unlike
            // Unity, which casts along the direction.
            return new RaycastHit2D { collider = Colliders().FirstOrDefault(c => c.Contains(origin)) };
        }

        static List<BoxCollider2D> Colliders() => Object.FindObjectsOfType<BoxCollider2D>().Where(c => c.enabled).ToList();

        internal static void Step()
        {
            foreach (Rigidbody2D body in Object.FindObjectsOfType<Rigidbody2D>())
            {
                // Only FreezeAll stops movement here; Unity also honours freezing X or Y alone.
                if (body.constraints != RigidbodyConstraints2D.FreezeAll) body.transform.position += (Vector3)(body.velocity * 0.02f);
            }
            List<BoxCollider2D> colliders = Colliders();
            contacts.RemoveWhere(pair => !colliders.Contains(pair.Item1) || !colliders.Contains(pair.Item2));
            for (int i = 0; i < colliders.Count; i++)
            {
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    BoxCollider2D a = colliders[i], b = colliders[j];
                    Rigidbody2D bodyA = a.GetComponentInParent<Rigidbody2D>(), bodyB = b.GetComponentInParent<Rigidbody2D>();
                    if (bodyA == null && bodyB == null || bodyA == bodyB) continue;
                    bool overlapping = a.Contains(b.transform.position, b.size / 2);
                    bool trigger = a.isTrigger || b.isTrigger;
                    if (overlapping && contacts.Add((a, b)))
                    {
                        if (trigger)
                        {
                            Engine.SendToObject(a.gameObject, "OnTriggerEnter2D", b);
                            Engine.SendToObject(b.gameObject, "OnTriggerEnter2D", a);
                        }
                        else
                        {
                            Engine.SendToObject(a.gameObject, "OnCollisionEnter2D", new Collision2D(b));
                            Engine.SendToObject(b.gameObject, "OnCollisionEnter2D", new Collision2D(a));
                        }
                    }
                    else if (!overlapping && contacts.Remove((a, b)) && trigger)
                    {
                        Engine.SendToObject(a.gameObject, "OnTriggerExit2D", b);
                        Engine.SendToObject(b.gameObject, "OnTriggerExit2D", a);
                    }
                }
            }
        }
    }
}
