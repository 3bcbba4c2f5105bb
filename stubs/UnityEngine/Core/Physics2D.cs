// Stands in for Unity's 2D physics: Rigidbody2D (velocity / MovePosition integrated each frame, no gravity or forces),
// Box/Circle colliders checked for overlap each frame; a new contact sends OnCollisionEnter2D(Collision2D) to both objects.
// As in Unity, a pair needs a simulated Rigidbody2D on at least one side, and colliders of one body never touch.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public enum RigidbodyType2D { Dynamic = 0, Kinematic = 1, Static = 2 }

    public sealed partial class Rigidbody2D : Component
    {
        Vector2? m_MoveTarget;
        public Vector2 velocity { get; set; }
        public RigidbodyType2D bodyType { get; set; }
        public bool isKinematic { get => bodyType == RigidbodyType2D.Kinematic; set => bodyType = value ? RigidbodyType2D.Kinematic : RigidbodyType2D.Dynamic; }
        public bool simulated { get; set; } = true;
        public Vector2 position { get => transform.position; set => transform.position = new Vector3(value.x, value.y, transform.position.z); }
        public void MovePosition(Vector2 position) => m_MoveTarget = position;

        internal void Integrate(float dt)
        {
            if (m_MoveTarget.HasValue) { position = m_MoveTarget.Value; m_MoveTarget = null; }
            else if (bodyType != RigidbodyType2D.Static) position += velocity * dt;
        }
    }

    public abstract partial class Collider2D : Behaviour
    {
        public Vector2 offset { get; set; }
        public Rigidbody2D attachedRigidbody => GetComponentInParent<Rigidbody2D>(true);
        internal Vector2 WorldCenter => transform.TransformPoint(offset);
    }

    public partial class BoxCollider2D : Collider2D
    {
        public Vector2 size { get; set; } = Vector2.one;

        /// World-space bounding box of the (possibly rotated) box: min and max corners.
        internal (Vector2 min, Vector2 max) WorldBox()
        {
            // A rotated box is reduced to its axis-aligned world bounds, so tilted boxes can
            // report contact sooner than in Unity, which tests the actual box shape.
            Vector2 min = new Vector2(float.MaxValue, float.MaxValue), max = -min;
            for (int i = 0; i < 4; i++)
            {
                Vector2 p = transform.TransformPoint(offset + Vector2.Scale(size * 0.5f, new Vector2(i % 2 == 0 ? -1 : 1, i < 2 ? -1 : 1)));
                min = new Vector2(Mathf.Min(min.x, p.x), Mathf.Min(min.y, p.y));
                max = new Vector2(Mathf.Max(max.x, p.x), Mathf.Max(max.y, p.y));
            }
            return (min, max);
        }
    }

    public partial class CircleCollider2D : Collider2D
    {
        public float radius { get; set; } = 0.5f;
        internal float WorldRadius => radius * Mathf.Max(Mathf.Abs(transform.lossyScale.x), Mathf.Abs(transform.lossyScale.y));
    }

    public partial class Collision2D
    {
        public Collider2D collider { get; internal set; }
        public Collider2D otherCollider { get; internal set; }
        public Rigidbody2D rigidbody => collider.attachedRigidbody;
        public Transform transform => rigidbody != null ? rigidbody.transform : collider.transform;
        public GameObject gameObject => collider.gameObject;
    }

    public partial class Physics2D
    {
        static readonly HashSet<(Collider2D, Collider2D)> s_Contacts = new HashSet<(Collider2D, Collider2D)>();

        internal static void Reset() => s_Contacts.Clear();

        /// Moves bodies by their velocity, then sends OnCollisionEnter2D for each pair that started touching this frame.
        internal static void DetectContacts()
        {
            foreach (var rb in Object.ActiveComponents<Rigidbody2D>())
                if (rb.simulated) rb.Integrate(Time.deltaTime);
            var colliders = Object.ActiveComponents<Collider2D>().Where(c => c.enabled).ToArray();
            var touching = new HashSet<(Collider2D, Collider2D)>();
            for (int i = 0; i < colliders.Length; i++)
                for (int j = i + 1; j < colliders.Length; j++)
                {
                    Collider2D a = colliders[i], b = colliders[j];
                    Rigidbody2D ra = a.attachedRigidbody, rb = b.attachedRigidbody;
                    // Any pair with one simulated body counts, including kinematic against
                    // kinematic or static, and static against static, which Unity does not report
                    // by default; triggers do not exist here.
                    if (ra == rb || !(ra != null && ra.simulated || rb != null && rb.simulated) || !Overlap(a, b)) continue;
                    touching.Add((a, b));
                    if (s_Contacts.Contains((a, b))) continue;
                    Send(a, b);
                    Send(b, a);
                }
            // Only entering contacts are reported; Unity also sends OnCollisionStay2D while a pair
            // keeps touching and OnCollisionExit2D when it separates, which this stub never does.
            s_Contacts.Clear();
            s_Contacts.UnionWith(touching);
        }

        /// OnCollisionEnter2D goes to the collider's object and, if elsewhere, its body's object (disabled scripts too, as in Unity).
        static void Send(Collider2D self, Collider2D other)
        {
            if (Object.IsNull(self) || Object.IsNull(other) || !self.isActiveAndEnabled) return;
            var collision = new Collision2D { collider = other, otherCollider = self };
            self.gameObject.SendCollision(collision);
            var body = self.attachedRigidbody;
            if (body != null && body.gameObject != self.gameObject) body.gameObject.SendCollision(collision);
        }

        static bool Overlap(Collider2D a, Collider2D b)
        {
            if (a is CircleCollider2D ca && b is CircleCollider2D cb)
                return Vector2.Distance(ca.WorldCenter, cb.WorldCenter) <= ca.WorldRadius + cb.WorldRadius;
            if (a is BoxCollider2D ba && b is BoxCollider2D bb)
            {
                var (amin, amax) = ba.WorldBox();
                var (bmin, bmax) = bb.WorldBox();
                return amin.x <= bmax.x && bmin.x <= amax.x && amin.y <= bmax.y && bmin.y <= amax.y;
            }
            var box = (a as BoxCollider2D ?? b as BoxCollider2D).WorldBox();
            var circle = a as CircleCollider2D ?? (CircleCollider2D)b;
            var c = circle.WorldCenter;
            var closest = new Vector2(Mathf.Clamp(c.x, box.min.x, box.max.x), Mathf.Clamp(c.y, box.min.y, box.max.y));
            return Vector2.Distance(c, closest) <= circle.WorldRadius;
        }
    }

    public sealed partial class GameObject
    {
        internal void SendCollision(Collision2D collision)
        {
            foreach (var c in m_Components.ToArray())
                if (c is MonoBehaviour mb && !mb.m_Destroyed) Messages.Send(mb, "OnCollisionEnter2D", collision);
        }
    }
}
