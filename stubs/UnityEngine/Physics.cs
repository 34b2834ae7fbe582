// Stand-in for Unity's physics: Rigidbody, box Colliders, trigger and collision messages, and a line cast.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Rigidbody : Component
    {
        public Vector3 velocity;
        public float mass = 1f;
        /// <summary>Linear drag: each fixed step keeps 1 - drag * step of the velocity.</summary>
        public float drag;
        Vector3 force;

        public Vector3 position
        {
            get { return transform.position; }
            set { transform.position = value; }
        }

        public Quaternion rotation
        {
            get { return transform.rotation; }
            set { transform.rotation = value; }
        }

        /// <summary>A force over the next fixed step, divided by the mass.</summary>
        public void AddForce(Vector3 f) { force = force + f; }

        public void MoveRotation(Quaternion rot) { rotation = rot; }

        internal void Step(float dt)
        {
            // No gravity is applied here, unlike Unity, whose Rigidbody falls by default.
            velocity = (velocity + force / mass * dt) * Math.Max(0f, 1f - drag * dt);
            force = Vector3.zero;
            position = position + velocity * dt;
        }
    }

    /// <summary>A box of the given size around its transform, scaled with it.</summary>
    public class Collider : Component
    {
        public Vector3 size = Vector3.one;
        public bool isTrigger;

        internal Vector3 Min { get { return transform.position - Half; } }
        internal Vector3 Max { get { return transform.position + Half; } }

        Vector3 Half
        {
            get
            {
                // Only scale enters the box, so it stays axis-aligned when the transform turns,
                // while Unity's BoxCollider turns with it; there is no center offset either.
                Vector3 s = Vector3.Scale(size, transform.lossyScale) / 2f;
                return new Vector3(Math.Abs(s.x), Math.Abs(s.y), Math.Abs(s.z));
            }
        }

        internal bool Contains(Vector3 p)
        {
            Vector3 a = Min, b = Max;
            return p.x >= a.x && p.x <= b.x && p.y >= a.y && p.y <= b.y && p.z >= a.z && p.z <= b.z;
        }

        internal bool Overlaps(Collider o)
        {
            Vector3 a = Min, b = Max, c = o.Min, d = o.Max;
            return a.x <= d.x && c.x <= b.x && a.y <= d.y && c.y <= b.y && a.z <= d.z && c.z <= b.z;
        }
    }

    public class Collision
    {
        public Collider collider { get; internal set; }
        public GameObject gameObject { get { return collider.gameObject; } }
    }

    public struct RaycastHit
    {
        public Collider collider { get; internal set; }
        public Vector3 point { get; internal set; }
        public Transform transform { get { return collider == null ? null : collider.transform; } }
    }

    public static class Physics
    {
        static HashSet<KeyValuePair<Collider, Collider>> touching = new HashSet<KeyValuePair<Collider, Collider>>();

        static List<Collider> Colliders()
        {
            return Engine.SceneObjects().SelectMany(g => g.components.OfType<Collider>()).Where(c => !c.destroyed).ToList();
        }

        /// <summary>Moves the bodies, then tells both sides of each pair that starts or stops overlapping.</summary>
        internal static void Step(float dt)
        {
            foreach (Rigidbody body in Engine.SceneObjects().Select(g => g.GetComponent<Rigidbody>()).Where(b => b != null).ToList())
                body.Step(dt);
            List<Collider> all = Colliders();
            HashSet<KeyValuePair<Collider, Collider>> now = new HashSet<KeyValuePair<Collider, Collider>>();
            for (int i = 0; i < all.Count; i++)
                for (int j = i + 1; j < all.Count; j++)
                    if (all[i].gameObject != all[j].gameObject && all[i].Overlaps(all[j]))
                        now.Add(new KeyValuePair<Collider, Collider>(all[i], all[j]));
            HashSet<KeyValuePair<Collider, Collider>> before = touching;
            touching = now;
            foreach (KeyValuePair<Collider, Collider> p in now.Where(p => !before.Contains(p)))
                Tell(p, "Enter");
            foreach (KeyValuePair<Collider, Collider> p in before.Where(p => !now.Contains(p) && p.Key != null && p.Value != null))
                Tell(p, "Exit");
        }

        static void Tell(KeyValuePair<Collider, Collider> p, string what)
        {
            if (p.Key.isTrigger || p.Value.isTrigger)
            {
                Engine.SendToObject(p.Key.gameObject, "OnTrigger" + what, p.Value);
                if (p.Value != null && p.Key != null)
                    Engine.SendToObject(p.Value.gameObject, "OnTrigger" + what, p.Key);
            }
            else if (what == "Enter")
            {
                // Only the Enter message is sent for solid pairs; Unity also sends OnCollisionStay
                // and OnCollisionExit, and OnTriggerStay for triggers.
                Engine.SendToObject(p.Key.gameObject, "OnCollisionEnter", new Collision { collider = p.Value });
                Engine.SendToObject(p.Value.gameObject, "OnCollisionEnter", new Collision { collider = p.Key });
            }
        }

        /// <summary>Like a raycast, it misses colliders its start lies in.</summary>
        public static bool Linecast(Vector3 start, Vector3 end, out RaycastHit hitInfo)
        {
            hitInfo = new RaycastHit();
            float best = float.MaxValue;
            Vector3 d = end - start;
            foreach (Collider c in Colliders().Where(c => !c.Contains(start)))
            {
                float enter = 0f, exit = 1f;
                Vector3 min = c.Min, max = c.Max;
                if (Slab(start.x, d.x, min.x, max.x, ref enter, ref exit) && Slab(start.y, d.y, min.y, max.y, ref enter, ref exit)
                    && Slab(start.z, d.z, min.z, max.z, ref enter, ref exit) && enter < best)
                {
                    best = enter;
                    hitInfo = new RaycastHit { collider = c, point = start + d * enter };
                }
            }
            return hitInfo.collider != null;
        }

        static bool Slab(float s, float d, float min, float max, ref float enter, ref float exit)
        {
            if (Math.Abs(d) < 1e-7f)
                return s >= min && s <= max;
            float t1 = (min - s) / d, t2 = (max - s) / d;
            enter = Math.Max(enter, Math.Min(t1, t2));
            exit = Math.Min(exit, Math.Max(t1, t2));
            return enter <= exit;
        }
    }
}
