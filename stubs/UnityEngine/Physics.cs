// Stand-in for the Unity engine's physics, plain: a Rigidbody's velocity moves its object each
// fixed step (frozen axes stay), box colliders are axis-aligned, OnTriggerEnter and
// OnCollisionEnter are sent when two colliders start to overlap (one of them with a Rigidbody),
// Raycast hits the nearest box, IgnoreCollision drops a pair. No gravity, no contact response.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    [Flags]
    public enum RigidbodyConstraints
    {
        None = 0,
        FreezePositionX = 2,
        FreezePositionY = 4,
        FreezePositionZ = 8,
        FreezeRotationX = 16,
        FreezeRotationY = 32,
        FreezeRotationZ = 64,
        FreezePosition = 14,
        FreezeRotation = 112,
        FreezeAll = 126,
    }

    public class Rigidbody : Component
    {
        public Vector3 velocity;
        public RigidbodyConstraints constraints;
    }

    public class Collider : Component
    {
        public bool isTrigger;

        internal virtual (Vector3 min, Vector3 max) Box => (transform.position, transform.position);
    }

    public class BoxCollider : Collider
    {
        public Vector3 center;
        public Vector3 size = Vector3.one;

        internal override (Vector3 min, Vector3 max) Box
        {
            get
            {
                Vector3 c = transform.position + center, half = size * 0.5f;
                return (c - half, c + half);
            }
        }
    }

    public class Collision
    {
        public Collider collider;

        public GameObject gameObject => collider.gameObject;
    }

    public struct RaycastHit
    {
        public Collider collider;
    }

    public static class Physics
    {
        internal static readonly HashSet<(Collider, Collider)> ignored = new HashSet<(Collider, Collider)>();
        private static readonly HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();

        /// <summary>
        /// Unity's IgnoreCollision takes a third argument that can turn a pair back on. This stub
        /// has no such argument, so a call can only add pairs.
        /// </summary>
        public static void IgnoreCollision(Collider a, Collider b)
        {
            ignored.Add((a, b));
            ignored.Add((b, a));
        }

        /// <summary>The nearest box the ray enters within the distance; boxes holding the origin are not hit.</summary>
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hit, float maxDistance)
        {
            hit = default;
            float best = float.MaxValue;
            foreach (Collider c in Colliders())
            {
                var (min, max) = c.Box;
                if (Inside(origin, min, max)) continue;
                float near = 0, far = maxDistance;
                bool miss = false;
                for (int axis = 0; axis < 3 && !miss; axis++)
                {
                    float o = Get(origin, axis), d = Get(direction, axis), lo = Get(min, axis), hi = Get(max, axis);
                    if (Math.Abs(d) < 1e-6f) { miss = o < lo || o > hi; continue; }
                    float t1 = (lo - o) / d, t2 = (hi - o) / d;
                    near = Math.Max(near, Math.Min(t1, t2));
                    far = Math.Min(far, Math.Max(t1, t2));
                    miss = near > far;
                }
                if (!miss && near < best)
                {
                    best = near;
                    hit = new RaycastHit { collider = c };
                }
            }
            return hit.collider != null;
        }

        internal static void Step()
        {
            foreach (Rigidbody body in Engine.Objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<Rigidbody>()).ToList())
            {
                Vector3 move = body.velocity * Time.deltaTime;
                if ((body.constraints & RigidbodyConstraints.FreezePositionX) != 0) move.x = 0;
                if ((body.constraints & RigidbodyConstraints.FreezePositionY) != 0) move.y = 0;
                if ((body.constraints & RigidbodyConstraints.FreezePositionZ) != 0) move.z = 0;
                body.transform.position = body.transform.position + move;
            }
            List<Collider> all = Colliders();
            touching.RemoveWhere(p => !p.Item1 || !p.Item2);
            for (int i = 0; i < all.Count; i++)
            {
                for (int j = i + 1; j < all.Count; j++)
                {
                    Collider a = all[i], b = all[j];
                    if (!a || !b || (!a.rigidbody && !b.rigidbody) || ignored.Contains((a, b))) continue;
                    // A pair that stops overlapping is only dropped from the touching set. Unity
                    // would send OnTriggerExit or OnCollisionExit here, and Stay messages while
                    // the pair overlaps, but this stub never sends either.
                    if (!Overlap(a, b)) { touching.Remove((a, b)); continue; }
                    if (!touching.Add((a, b))) continue;
                    if (a.isTrigger || b.isTrigger)
                    {
                        Engine.Send(a.gameObject, "OnTriggerEnter", b);
                        Engine.Send(b.gameObject, "OnTriggerEnter", a);
                    }
                    else
                    {
                        Engine.Send(a.gameObject, "OnCollisionEnter", new Collision { collider = b });
                        Engine.Send(b.gameObject, "OnCollisionEnter", new Collision { collider = a });
                    }
                }
            }
        }

        private static List<Collider> Colliders() => Engine.Objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<Collider>()).Where(c => c).ToList();

        private static bool Overlap(Collider a, Collider b)
        {
            var (amin, amax) = a.Box;
            var (bmin, bmax) = b.Box;
            for (int axis = 0; axis < 3; axis++)
            {
                if (Get(amax, axis) < Get(bmin, axis) || Get(bmax, axis) < Get(amin, axis)) return false;
            }
            return true;
        }

        private static bool Inside(Vector3 p, Vector3 min, Vector3 max) =>
            p.x > min.x && p.x < max.x && p.y > min.y && p.y < max.y && p.z > min.z && p.z < max.z;

        private static float Get(Vector3 v, int axis) => axis == 0 ? v.x : axis == 1 ? v.y : v.z;
    }
}
