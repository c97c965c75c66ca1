// Stand-in for the Unity engine (UnityEngine): 2D physics. Not Unity's code; a plain replacement with axis-aligned
// colliders, simple body integration, push-out contacts and the collision/trigger messages the game's scripts use.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    /// <summary>
    /// Imitates Unity's 2D physics using axis-aligned world bounds. Physics2D.Simulate integrates
    /// each live body, then pushes dynamic bodies out of the solid colliders they overlap and
    /// queues collision and trigger messages. The queued messages are sent only after the step's
    /// touching and triggering sets have replaced the previous ones. Queries and contacts both rely
    /// on each collider's WorldBounds.
    /// </summary>
    public enum ForceMode2D { Force, Impulse }

    public class Collider2D : Behaviour
    {
        public bool isTrigger;
        public Vector2 offset = Vector2.zero;

        public Rigidbody2D attachedRigidbody
        {
            get
            {
                for (Transform t = transform; t != null; t = t.parent)
                {
                    Rigidbody2D rb = t.gameObject.GetComponent<Rigidbody2D>();
                    if (rb != null) return rb;
                }
                return null;
            }
        }

        // Local corners of the shape before the transform, centred on the offset.
        internal virtual Vector2[] LocalPoints()
        {
            return new[] { offset };
        }
        // World axis-aligned bounds: the local shape through the transform (scale, mirror, rotation).
        internal void WorldBounds(out Vector2 min, out Vector2 max)
        {
            min = new Vector2(float.MaxValue, float.MaxValue);
            max = new Vector2(float.MinValue, float.MinValue);
            foreach (Vector2 p in LocalPoints())
            {
                Vector3 w = transform.TransformPoint(p);
                min = new Vector2(Math.Min(min.x, w.x), Math.Min(min.y, w.y));
                max = new Vector2(Math.Max(max.x, w.x), Math.Max(max.y, w.y));
            }
        }
        internal bool Live { get { return !m_Destroyed && enabled && gameObject.activeInHierarchy && !gameObject.isPrefab; } }
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = Vector2.one;
        internal override Vector2[] LocalPoints()
        {
            Vector2 h = size / 2f;
            return new[] { offset + new Vector2(-h.x, -h.y), offset + new Vector2(h.x, -h.y), offset + new Vector2(h.x, h.y), offset + new Vector2(-h.x, h.y) };
        }
    }

    /// <summary>
    /// This stub gives a circle the square of corners around it, so every query and contact treats
    /// it as a box, unlike Unity, which uses the true circle.
    /// </summary>
    public class CircleCollider2D : Collider2D
    {
        public float radius = 0.5f;
        internal override Vector2[] LocalPoints()
        {
            return new[] { offset + new Vector2(-radius, -radius), offset + new Vector2(radius, -radius), offset + new Vector2(radius, radius), offset + new Vector2(-radius, radius) };
        }
    }

    /// <summary>
    /// This stub uses only the polygon's bounding box for queries and contacts, unlike Unity, which
    /// uses the polygon's own outline.
    /// </summary>
    public class PolygonCollider2D : Collider2D
    {
        public Vector2[] points = { new Vector2(-0.5f, -0.5f), new Vector2(0.5f, -0.5f), new Vector2(0.5f, 0.5f), new Vector2(-0.5f, 0.5f) };
        internal override Vector2[] LocalPoints() { return points.Select(p => p + offset).ToArray(); }
    }

    public class Rigidbody2D : Component
    {
        public float mass = 1f;
        public float gravityScale = 1f;
        public float drag;
        public float angularDrag = 0.05f;
        public Vector2 velocity;
        public float angularVelocity;
        public bool freezeRotation;
        internal bool m_Sleeping;
        bool m_bKinematic;
        // Changing the body's type wakes it, as Box2D's SetType does.
        public bool isKinematic { get { return m_bKinematic; } set { m_bKinematic = value; m_Sleeping = false; } }
        Vector2 m_Force;
        float m_Torque;

        public void AddForce(Vector2 a_Force) { AddForce(a_Force, ForceMode2D.Force); }
        public void AddForce(Vector2 a_Force, ForceMode2D a_Mode)
        {
            if (isKinematic) return;
            m_Sleeping = false;
            if (a_Mode == ForceMode2D.Impulse) velocity += a_Force / mass;
            else m_Force += a_Force;
        }
        public void AddForceAtPosition(Vector2 a_Force, Vector2 a_Position) { AddForceAtPosition(a_Force, a_Position, ForceMode2D.Force); }
        public void AddForceAtPosition(Vector2 a_Force, Vector2 a_Position, ForceMode2D a_Mode)
        {
            AddForce(a_Force, a_Mode);
            Vector2 arm = a_Position - (Vector2)transform.position;
            AddTorque(arm.x * a_Force.y - arm.y * a_Force.x, a_Mode);
        }
        public void AddTorque(float a_fTorque) { AddTorque(a_fTorque, ForceMode2D.Force); }
        /// <summary>
        /// Here torque is divided by mass, unlike Unity, which divides by the body's rotational
        /// inertia.
        /// </summary>
        public void AddTorque(float a_fTorque, ForceMode2D a_Mode)
        {
            if (isKinematic || freezeRotation) return;
            if (a_Mode == ForceMode2D.Impulse) angularVelocity += a_fTorque / mass * Mathf.Rad2Deg;
            else m_Torque += a_fTorque;
        }
        public void Sleep() { m_Sleeping = true; velocity = Vector2.zero; angularVelocity = 0f; }

        internal void Integrate(float dt)
        {
            // As in Unity 5 before 5.5, a kinematic body moves only where scripts set it, whatever its velocity.
            if (isKinematic) return;
            if (m_Sleeping) return;
            velocity += (Physics2D.gravity * gravityScale + m_Force / mass) * dt;
            velocity *= 1f / (1f + drag * dt);
            m_Force = Vector2.zero;
            transform.position = transform.position + (Vector3)(velocity * dt);
            if (!freezeRotation)
            {
                angularVelocity += m_Torque / mass * Mathf.Rad2Deg * dt;
                angularVelocity *= 1f / (1f + angularDrag * dt);
                if (angularVelocity != 0f) transform.Rotate(new Vector3(0, 0, angularVelocity * dt), Space.World);
            }
            m_Torque = 0f;
        }
    }

    public class Collision2D
    {
        public Collider2D collider;
        public Rigidbody2D rigidbody;
        public Vector2 relativeVelocity;
        public GameObject gameObject { get { return rigidbody != null ? rigidbody.gameObject : collider.gameObject; } }
        public Transform transform { get { return gameObject.transform; } }
    }

    public struct RaycastHit2D
    {
        public Collider2D collider;
        public Vector2 point;
        public Vector2 normal;
        public float distance;
        public Transform transform { get { return collider != null ? collider.transform : null; } }
        public Rigidbody2D rigidbody { get { return collider != null ? collider.attachedRigidbody : null; } }
        public static implicit operator bool(RaycastHit2D h) { return h.collider != null; }
    }

    public static class Physics2D
    {
        public static Vector2 gravity = new Vector2(0f, -9.81f);
        public const int AllLayers = ~0;
        public const int DefaultRaycastLayers = ~(1 << 2);
        static readonly HashSet<int> s_Ignored = new HashSet<int>();
        static HashSet<long> s_Touching = new HashSet<long>();
        static HashSet<long> s_Triggering = new HashSet<long>();

        internal static void Reset() { s_Ignored.Clear(); s_Touching.Clear(); s_Triggering.Clear(); }

        public static void IgnoreLayerCollision(int a_Layer1, int a_Layer2, bool a_bIgnore = true)
        {
            int key = Math.Min(a_Layer1, a_Layer2) * 32 + Math.Max(a_Layer1, a_Layer2);
            if (a_bIgnore) s_Ignored.Add(key); else s_Ignored.Remove(key);
        }
        public static bool GetIgnoreLayerCollision(int a_Layer1, int a_Layer2)
        {
            return s_Ignored.Contains(Math.Min(a_Layer1, a_Layer2) * 32 + Math.Max(a_Layer1, a_Layer2));
        }

        static List<Collider2D> Colliders(int a_Mask)
        {
            return Engine.Live<Collider2D>().Where(c => c.Live && ((1 << c.gameObject.layer) & a_Mask) != 0).ToList();
        }

        /// <summary>
        /// This query, like the other overlap queries and Raycast, tests the collider's world
        /// bounds rather than its actual shape, unlike Unity, which tests exact shapes.
        /// </summary>
        public static Collider2D OverlapPoint(Vector2 a_Point, int a_Mask = DefaultRaycastLayers)
        {
            foreach (Collider2D c in Colliders(a_Mask))
            {
                Vector2 min, max;
                c.WorldBounds(out min, out max);
                if (a_Point.x >= min.x && a_Point.x <= max.x && a_Point.y >= min.y && a_Point.y <= max.y) return c;
            }
            return null;
        }

        public static Collider2D OverlapCircle(Vector2 a_Center, float a_fRadius, int a_Mask = DefaultRaycastLayers)
        {
            foreach (Collider2D c in Colliders(a_Mask))
            {
                Vector2 min, max;
                c.WorldBounds(out min, out max);
                float dx = Math.Max(min.x - a_Center.x, Math.Max(0, a_Center.x - max.x));
                float dy = Math.Max(min.y - a_Center.y, Math.Max(0, a_Center.y - max.y));
                if (dx * dx + dy * dy <= a_fRadius * a_fRadius) return c;
            }
            return null;
        }

        public static Collider2D[] OverlapAreaAll(Vector2 a_PointA, Vector2 a_PointB, int a_Mask = DefaultRaycastLayers)
        {
            Vector2 amin = new Vector2(Math.Min(a_PointA.x, a_PointB.x), Math.Min(a_PointA.y, a_PointB.y));
            Vector2 amax = new Vector2(Math.Max(a_PointA.x, a_PointB.x), Math.Max(a_PointA.y, a_PointB.y));
            return Colliders(a_Mask).Where(c =>
            {
                Vector2 min, max;
                c.WorldBounds(out min, out max);
                return min.x <= amax.x && max.x >= amin.x && min.y <= amax.y && max.y >= amin.y;
            }).ToArray();
        }

        public static RaycastHit2D Raycast(Vector2 a_Origin, Vector2 a_Direction, float a_fDistance = float.PositiveInfinity, int a_Mask = DefaultRaycastLayers)
        {
            RaycastHit2D best = new RaycastHit2D();
            Vector2 d = a_Direction.normalized;
            float bestT = a_fDistance;
            foreach (Collider2D c in Colliders(a_Mask))
            {
                Vector2 min, max;
                c.WorldBounds(out min, out max);
                // Slab test against the bounds.
                float tmin = 0f, tmax = bestT;
                Vector2 normal = Vector2.zero;
                bool hit = true;
                for (int axis = 0; axis < 2 && hit; axis++)
                {
                    float o = axis == 0 ? a_Origin.x : a_Origin.y, dir = axis == 0 ? d.x : d.y;
                    float lo = axis == 0 ? min.x : min.y, hi = axis == 0 ? max.x : max.y;
                    if (Math.Abs(dir) < 1e-8f) { if (o < lo || o > hi) hit = false; continue; }
                    float t1 = (lo - o) / dir, t2 = (hi - o) / dir;
                    float sign = -1f;
                    if (t1 > t2) { float tt = t1; t1 = t2; t2 = tt; sign = 1f; }
                    if (t1 > tmin) { tmin = t1; normal = axis == 0 ? new Vector2(sign, 0) : new Vector2(0, sign); }
                    tmax = Math.Min(tmax, t2);
                    if (tmin > tmax) hit = false;
                }
                if (!hit || tmin > bestT) continue;
                if (best.collider != null && tmin >= best.distance) continue;
                best = new RaycastHit2D { collider = c, point = a_Origin + d * tmin, normal = normal, distance = tmin };
                bestT = tmin;
            }
            return best;
        }

        static long PairKey(Collider2D a, Collider2D b)
        {
            int x = a.GetInstanceID(), y = b.GetInstanceID();
            return x < y ? ((long)x << 32) | (uint)y : ((long)y << 32) | (uint)x;
        }

        // Overlap of two bounds within the slop; the normal points from b to a along the axis of least overlap, and
        // push is what moves a out of b (zero when they only touch within the slop).
        static bool Overlap(Collider2D a, Collider2D b, out Vector2 push, out Vector2 normal, float a_fSlop)
        {
            Vector2 amin, amax, bmin, bmax;
            a.WorldBounds(out amin, out amax);
            b.WorldBounds(out bmin, out bmax);
            push = Vector2.zero;
            normal = Vector2.zero;
            float ox = Math.Min(amax.x, bmax.x) - Math.Max(amin.x, bmin.x);
            float oy = Math.Min(amax.y, bmax.y) - Math.Max(amin.y, bmin.y);
            if (ox < -a_fSlop || oy < -a_fSlop) return false;
            if (ox < oy) normal = new Vector2((amin.x + amax.x) < (bmin.x + bmax.x) ? -1f : 1f, 0f);
            else normal = new Vector2(0f, (amin.y + amax.y) < (bmin.y + bmax.y) ? -1f : 1f);
            push = normal * Math.Max(0f, Math.Min(ox, oy));
            return true;
        }

        // One fixed step: integrate bodies, push dynamic bodies out of solid colliders, send the messages.
        internal static void Simulate(float dt)
        {
            List<Rigidbody2D> bodies = Engine.Live<Rigidbody2D>().ToList();
            foreach (Rigidbody2D rb in bodies) rb.Integrate(dt);

            List<Collider2D> all = Colliders(AllLayers);
            Dictionary<Collider2D, Rigidbody2D> bodyOf = all.ToDictionary(c => c, c => c.attachedRigidbody);
            HashSet<long> touching = new HashSet<long>();
            HashSet<long> triggering = new HashSet<long>();
            List<Action> messages = new List<Action>();

            for (int i = 0; i < all.Count; i++)
            {
                for (int j = i + 1; j < all.Count; j++)
                {
                    Collider2D a = all[i], b = all[j];
                    Rigidbody2D ra = bodyOf[a], rb = bodyOf[b];
                    if (ra == null && rb == null) continue;
                    if (ra != null && ra == rb) continue;
                    if (GetIgnoreLayerCollision(a.gameObject.layer, b.gameObject.layer)) continue;
                    bool dynA = ra != null && !ra.isKinematic, dynB = rb != null && !rb.isKinematic;
                    Vector2 push, n;
                    long key = PairKey(a, b);
                    // A trigger pair gets only OnTriggerEnter2D, on the first step it overlaps,
                    // unlike Unity, which also sends OnTriggerStay2D and OnTriggerExit2D.
                    if (a.isTrigger || b.isTrigger)
                    {
                        if (!Overlap(a, b, out push, out n, 0f)) continue;
                        triggering.Add(key);
                        if (!s_Triggering.Contains(key))
                        {
                            Collider2D ca = a, cb = b;
                            messages.Add(() => { SendTrigger(ca, cb); SendTrigger(cb, ca); });
                        }
                        continue;
                    }
                    if (!dynA && !dynB) continue;
                    if (!Overlap(a, b, out push, out n, 0.01f)) continue;
                    touching.Add(key);
                    // Velocities before the contact takes them, for the messages.
                    Vector2 va = ra != null ? ra.velocity : Vector2.zero, vb = rb != null ? rb.velocity : Vector2.zero;
                    // Contacts here only move bodies apart and remove their velocity into the
                    // surface, with no friction, bounciness or OnCollisionExit2D, unlike Unity,
                    // which applies its physics materials and sends exit messages.
                    if (dynA && dynB) { Move(ra, push * 0.5f); Move(rb, -push * 0.5f); }
                    else if (dynA) Move(ra, push);
                    else Move(rb, -push);
                    // The contact takes the velocity into the surface, before the messages as Unity's solver does.
                    if (dynA && Vector2.Dot(ra.velocity, n) < 0) ra.velocity -= n * Vector2.Dot(ra.velocity, n);
                    if (dynB && Vector2.Dot(rb.velocity, -n) < 0) rb.velocity += n * Vector2.Dot(rb.velocity, -n);
                    bool enter = !s_Touching.Contains(key);
                    Collider2D c1 = a, c2 = b;
                    Rigidbody2D r1 = ra, r2 = rb;
                    messages.Add(() =>
                    {
                        string msg = enter ? "OnCollisionEnter2D" : "OnCollisionStay2D";
                        SendCollision(c1, c2, r2, va - vb, msg);
                        SendCollision(c2, c1, r1, vb - va, msg);
                    });
                }
            }
            s_Touching = touching;
            s_Triggering = triggering;
            foreach (Action m in messages) m();
        }

        static void Move(Rigidbody2D rb, Vector2 d) { rb.transform.position = rb.transform.position + (Vector3)d; }

        static void SendCollision(Collider2D a_Self, Collider2D a_Other, Rigidbody2D a_OtherBody, Vector2 a_RelVel, string a_Msg)
        {
            if (!a_Self.Live) return;
            Collision2D col = new Collision2D { collider = a_Other, rigidbody = a_OtherBody, relativeVelocity = a_RelVel };
            Engine.SendMessage(a_Self.gameObject, a_Msg, col);
            Rigidbody2D own = a_Self.attachedRigidbody;
            if (own != null && own.gameObject != a_Self.gameObject) Engine.SendMessage(own.gameObject, a_Msg, col);
        }
        static void SendTrigger(Collider2D a_Self, Collider2D a_Other)
        {
            if (!a_Self.Live || !a_Other.Live) return;
            Engine.SendMessage(a_Self.gameObject, "OnTriggerEnter2D", a_Other);
            Rigidbody2D own = a_Self.attachedRigidbody;
            if (own != null && own.gameObject != a_Self.gameObject) Engine.SendMessage(own.gameObject, "OnTriggerEnter2D", a_Other);
        }
    }
}
