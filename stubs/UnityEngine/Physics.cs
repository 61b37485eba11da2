// Stand-in for the Unity engine: boxes that find each other and points; no forces move anything.
using System;

namespace UnityEngine
{
    /// <summary>
    /// A disabled collider, or one on an inactive object, is found by nothing.
    /// </summary>
    public abstract class Collider2D : Behaviour
    {
        internal abstract Vector2 extents { get; }

        internal bool found => enabled && !destroyed && gameObject.activeInHierarchy;

        public bool OverlapPoint(Vector2 point)
        {
            var center = transform.position;
            return found && Math.Abs(point.x - center.x) <= extents.x && Math.Abs(point.y - center.y) <= extents.y;
        }

        internal bool Overlaps(Collider2D other)
        {
            var a = transform.position;
            var b = other.transform.position;
            return other != this && found && other.found && Math.Abs(a.x - b.x) < extents.x + other.extents.x && Math.Abs(a.y - b.y) < extents.y + other.extents.y;
        }
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = new Vector2(1f, 1f);

        internal override Vector2 extents => new Vector2(size.x / 2f, size.y / 2f);
    }

    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public float angularVelocity;
        public bool isKinematic;
    }

    public class Collision2D
    {
        public Collider2D collider { get; internal set; }
    }

    public struct ContactFilter2D
    {
        public bool useTriggers;
        public bool useLayerMask;
        public LayerMask layerMask;

        public void SetLayerMask(LayerMask mask)
        {
            layerMask = mask;
            useLayerMask = true;
        }
    }

    public static class Physics2D
    {
        /// <summary>
        /// Fills results with the colliders that overlap collider and pass the filter, and returns
        /// how many it stored.
        /// </summary>
        public static int OverlapCollider(Collider2D collider, ContactFilter2D contactFilter, Collider2D[] results)
        {
            int count = 0;
            foreach (var other in PlayerLoop.Colliders())
            {
                if (count < results.Length && collider.Overlaps(other) && (!contactFilter.useLayerMask || (contactFilter.layerMask & 1 << other.gameObject.layer) != 0))
                {
                    results[count++] = other;
                }
            }
            return count;
        }
    }
}
