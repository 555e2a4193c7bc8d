// Stand-in for the Unity engine, not Unity: plain box physics. Each enabled collider is a box aligned with the world axes.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public struct Bounds
    {
        public Vector3 min;
        public Vector3 max;

        public bool Intersects(Bounds o)
        {
            // Boxes that only touch at a face do not intersect here, because every test is strict;
            // Unity's Bounds.Intersects uses <= and counts touching boxes as intersecting.
            return min.x < o.max.x && max.x > o.min.x && min.y < o.max.y && max.y > o.min.y && min.z < o.max.z && max.z > o.min.z;
        }
    }

    public class Collider : Component
    {
        public bool enabled = true;
        public bool isTrigger;

        internal virtual Bounds bounds { get { return Box(Vector3.zero, Vector3.one); } }

        // the box that covers the rotated, scaled corners of a local box
        internal Bounds Box(Vector3 center, Vector3 size)
        {
            Vector3 min = new Vector3(float.MaxValue, float.MaxValue, float.MaxValue);
            Vector3 max = -min;
            for (int i = 0; i < 8; i++)
            {
                Vector3 corner = center + Vector3.Scale(size / 2, new Vector3((i & 1) == 0 ? -1 : 1, (i & 2) == 0 ? -1 : 1, (i & 4) == 0 ? -1 : 1));
                Vector3 p = transform.TransformPoint(corner);
                min = new Vector3(Math.Min(min.x, p.x), Math.Min(min.y, p.y), Math.Min(min.z, p.z));
                max = new Vector3(Math.Max(max.x, p.x), Math.Max(max.y, p.y), Math.Max(max.z, p.z));
            }
            return new Bounds { min = min, max = max };
        }

    }

    public class BoxCollider : Collider
    {
        public Vector3 center = Vector3.zero;
        public Vector3 size = Vector3.one;

        internal override Bounds bounds { get { return Box(center, size); } }
    }

    public class SphereCollider : Collider
    {
        public Vector3 center = Vector3.zero;
        public float radius = 0.5f;

        internal override Bounds bounds
        {
            get
            {
                Vector3 s = transform.lossyScale;
                float r = radius * Math.Max(Math.Abs(s.x), Math.Max(Math.Abs(s.y), Math.Abs(s.z)));
                Vector3 c = transform.TransformPoint(center);
                Vector3 h = new Vector3(r, r, r);
                return new Bounds { min = c - h, max = c + h };
            }
        }
    }

    // the box of its object
    public class MeshCollider : Collider
    {
        public bool convex;
    }

    public class CharacterController : Collider
    {
        public float radius = 0.5f;
        public float height = 2f;
        public Vector3 center = Vector3.zero;
        public bool isGrounded { get; private set; }

        internal override Bounds bounds
        {
            get
            {
                Vector3 c = transform.TransformPoint(center);
                Vector3 s = transform.lossyScale;
                Vector3 h = Vector3.Scale(new Vector3(radius, height / 2, radius), new Vector3(Math.Abs(s.x), Math.Abs(s.y), Math.Abs(s.z)));
                return new Bounds { min = c - h, max = c + h };
            }
        }

        // is pushed out of each solid box that has moved into it, then moves along y, x and z in turn, each stopped at the first face in its way
        public void Move(Vector3 motion)
        {
            if (!enabled) return;
            List<Bounds> solids = Physics.Colliders().Where(c => !c.isTrigger && c.gameObject != gameObject).Select(c => c.bounds).ToList();
            foreach (Bounds solid in solids) Physics.PushOut(this, solid);
            float down = Clamp(solids, 1, motion.y);
            transform.position = transform.position + new Vector3(0, down, 0);
            // isGrounded is set only when a downward step is cut short by a box below, and Move
            // returns nothing; Unity's Move returns CollisionFlags and climbs steps up to
            // stepOffset, which this Move does not.
            isGrounded = motion.y < 0 && down > motion.y;
            transform.position = transform.position + new Vector3(Clamp(solids, 0, motion.x), 0, 0);
            transform.position = transform.position + new Vector3(0, 0, Clamp(solids, 2, motion.z));
        }

        // the part of a step along one axis (0 x, 1 y, 2 z) before the nearest box across its way
        float Clamp(List<Bounds> solids, int axis, float step)
        {
            const float touch = 1e-4f;
            float[] lo = Physics.Axes(bounds.min), hi = Physics.Axes(bounds.max);
            foreach (Bounds solid in solids)
            {
                float[] solidLo = Physics.Axes(solid.min), solidHi = Physics.Axes(solid.max);
                bool across = true;
                for (int k = 0; k < 3; k++)
                {
                    if (k != axis && (lo[k] >= solidHi[k] - touch || hi[k] <= solidLo[k] + touch)) across = false;
                }
                if (!across) continue;
                if (step < 0 && solidHi[axis] <= lo[axis] + touch) step = Math.Max(step, solidHi[axis] - lo[axis]);
                if (step > 0 && solidLo[axis] >= hi[axis] - touch) step = Math.Min(step, solidLo[axis] - hi[axis]);
            }
            return step;
        }
    }

    public class Rigidbody : Component
    {
        public Vector3 velocity;
        public float mass = 1f;
        public bool freezeRotation;

        public void AddForce(Vector3 force)
        {
            // The whole force is added to the velocity, as Unity's ForceMode.Impulse would do;
            // Unity's default ForceMode.Force also scales it by the fixed time step.
            velocity = velocity + force / mass;
        }
    }

    public struct RaycastHit
    {
        public Collider collider;
        public Vector3 point;
        public float distance;
    }

    public static class Physics
    {
        public static Vector3 gravity = new Vector3(0, -9.81f, 0);
        static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();

        internal static List<Collider> Colliders()
        {
            return World.Live().SelectMany(g => g.components.OfType<Collider>()).Where(c => c.enabled && !c.destroyed).ToList();
        }

        // pushes the collider's object out of a box; returns the upward push
        internal static float PushOut(Collider mover, Bounds solid)
        {
            Bounds b = mover.bounds;
            if (!b.Intersects(solid)) return 0;
            float[] push =
            {
                solid.max.x - b.min.x, solid.min.x - b.max.x,
                solid.max.y - b.min.y, solid.min.y - b.max.y,
                solid.max.z - b.min.z, solid.min.z - b.max.z
            };
            int best = 0;
            for (int i = 1; i < 6; i++)
            {
                if (Math.Abs(push[i]) < Math.Abs(push[best])) best = i;
            }
            Vector3 move = best < 2 ? new Vector3(push[best], 0, 0) : best < 4 ? new Vector3(0, push[best], 0) : new Vector3(0, 0, push[best]);
            mover.transform.position = mover.transform.position + move;
            return best == 2 ? push[2] : 0;
        }

        internal static void Simulate()
        {
            // Each rigidbody takes one step per frame with Time.deltaTime and always falls,
            // whatever its mass; Unity steps physics at fixed intervals and lets useGravity or
            // isKinematic turn falling off.
            float dt = Time.deltaTime;
            foreach (Rigidbody rb in World.Live().SelectMany(g => g.components.OfType<Rigidbody>()).Where(r => !r.destroyed).ToList())
            {
                rb.velocity = rb.velocity + gravity * dt;
                rb.transform.position = rb.transform.position + rb.velocity * dt;
                Collider own = rb.gameObject.components.OfType<Collider>().FirstOrDefault(c => c.enabled && !c.destroyed && !c.isTrigger);
                if (own is null) continue;
                foreach (Collider solid in Colliders().Where(c => !c.isTrigger && c.gameObject != rb.gameObject))
                {
                    if (PushOut(own, solid.bounds) > 0 && rb.velocity.y < 0) rb.velocity = new Vector3(rb.velocity.x, 0, rb.velocity.z);
                }
            }
            Triggers();
        }

        // OnTriggerEnter, Stay and Exit go to the scripts on both objects, each with the other's collider
        static void Triggers()
        {
            List<Collider> all = Colliders();
            Bounds[] boxes = all.Select(c => c.bounds).ToArray();
            HashSet<(Collider, Collider)> now = new HashSet<(Collider, Collider)>();
            for (int i = 0; i < all.Count; i++)
            {
                for (int j = i + 1; j < all.Count; j++)
                {
                    // A pair is reported when either collider is a trigger, with no Rigidbody
                    // needed on either object; Unity also needs a Rigidbody or CharacterController
                    // on one of the two.
                    if (!(all[i].isTrigger || all[j].isTrigger) || all[i].gameObject == all[j].gameObject) continue;
                    if (boxes[i].Intersects(boxes[j])) now.Add((all[i], all[j]));
                }
            }
            foreach (var pair in now)
            {
                Tell(pair, touching.Contains(pair) || touching.Contains((pair.Item2, pair.Item1)) ? "OnTriggerStay" : "OnTriggerEnter");
            }
            foreach (var pair in touching)
            {
                if (!now.Contains(pair) && !now.Contains((pair.Item2, pair.Item1)) && !pair.Item1.destroyed && !pair.Item2.destroyed) Tell(pair, "OnTriggerExit");
            }
            touching = now;
        }

        static void Tell((Collider a, Collider b) pair, string message)
        {
            foreach (MonoBehaviour mb in pair.a.gameObject.components.OfType<MonoBehaviour>().ToList()) World.Call(mb, message, pair.b);
            foreach (MonoBehaviour mb in pair.b.gameObject.components.OfType<MonoBehaviour>().ToList()) World.Call(mb, message, pair.a);
        }

        internal static float[] Axes(Vector3 v)
        {
            return new[] { v.x, v.y, v.z };
        }

        // the nearest box along the ray
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo)
        {
            hitInfo = new RaycastHit();
            Vector3 d = direction.normalized;
            float nearest = float.MaxValue;
            foreach (Collider c in Colliders())
            {
                Bounds b = c.bounds;
                float enter = 0, exit = float.MaxValue;
                float[] o = Axes(origin), v = Axes(d), lo = Axes(b.min), hi = Axes(b.max);
                bool miss = false;
                for (int k = 0; k < 3 && !miss; k++)
                {
                    if (Math.Abs(v[k]) < 1e-9) miss = o[k] < lo[k] || o[k] > hi[k];
                    else
                    {
                        float t1 = (lo[k] - o[k]) / v[k], t2 = (hi[k] - o[k]) / v[k];
                        enter = Math.Max(enter, Math.Min(t1, t2));
                        exit = Math.Min(exit, Math.Max(t1, t2));
                        miss = enter > exit;
                    }
                }
                if (miss || enter <= 0 || enter >= nearest) continue;
                nearest = enter;
                hitInfo = new RaycastHit { collider = c, point = origin + d * enter, distance = enter };
            }
            return hitInfo.collider != null;
        }
    }
}
