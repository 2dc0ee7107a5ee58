// Stands in for the Unity engine: 2D boxes, their overlaps and trigger messages, and rays.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Collider2D : Behaviour
    {
        internal virtual Vector2 halfSize => new Vector2(0, 0);

        internal bool usable => !Dead && enabled && gameObject.activeInHierarchy;

        /// <summary>
        /// This stub tests overlap at the moment of the call, whereas Unity answers from the
        /// contacts of the last physics step.
        /// </summary>
        public bool IsTouching(Collider2D collider)
        {
            return usable && collider.usable && Overlaps(collider);
        }

        internal bool Overlaps(Collider2D other)
        {
            Vector2 offset = transform.position - other.transform.position;
            return Math.Abs(offset.x) < halfSize.x + other.halfSize.x && Math.Abs(offset.y) < halfSize.y + other.halfSize.y;
        }

        /// <summary>
        /// Where along the ray the segment first touches the box; 0 when the box holds the origin.
        /// </summary>
        internal bool Hit(Vector2 origin, Vector2 direction, float distance, out float enter)
        {
            Vector2 centre = transform.position;
            float exit = distance;
            enter = 0;
            return Slab(origin.x, direction.x, centre.x - halfSize.x, centre.x + halfSize.x, ref enter, ref exit)
                && Slab(origin.y, direction.y, centre.y - halfSize.y, centre.y + halfSize.y, ref enter, ref exit);
        }

        private static bool Slab(float origin, float direction, float low, float high, ref float enter, ref float exit)
        {
            if (direction == 0)
            {
                return origin >= low && origin <= high;
            }
            float a = (low - origin) / direction;
            float b = (high - origin) / direction;
            enter = Math.Max(enter, Math.Min(a, b));
            exit = Math.Min(exit, Math.Max(a, b));
            return enter <= exit;
        }
    }

    /// <summary>
    /// A box around the object's position, size times its scale.
    /// </summary>
    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = new Vector2(1, 1);

        internal override Vector2 halfSize
        {
            get
            {
                Vector3 scale = transform.lossyScale;
                return new Vector2(Math.Abs(size.x * scale.x) / 2, Math.Abs(size.y * scale.y) / 2);
            }
        }
    }

    /// <summary>
    /// The body is empty, so gravity and velocity never move the object, unlike a dynamic body in
    /// Unity.
    /// </summary>
    public class Rigidbody2D : Component
    {
    }

    /// <summary>
    /// This stub carries only the collider, while Unity's struct also gives point, normal and
    /// distance and converts to bool.
    /// </summary>
    public struct RaycastHit2D
    {
        public Collider2D collider;
    }

    public static class Physics2D
    {
        internal static HashSet<(Collider2D, Collider2D)> touching = new HashSet<(Collider2D, Collider2D)>();

        /// <summary>
        /// The nearest usable collider on a layer in layerMask that the segment touches.
        /// </summary>
        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance, int layerMask)
        {
            direction = direction * (1 / direction.magnitude);
            RaycastHit2D nearest = new RaycastHit2D();
            float nearestEnter = float.MaxValue;
            foreach (Collider2D collider in Usable())
            {
                if ((layerMask & (1 << collider.gameObject.layer)) != 0 && collider.Hit(origin, direction, distance, out float enter) && enter < nearestEnter)
                {
                    nearest.collider = collider;
                    nearestEnter = enter;
                }
            }
            return nearest;
        }

        /// <summary>
        /// Sends OnTriggerEnter2D and OnTriggerExit2D to the scripts of both objects of each pair
        /// that starts or stops overlapping, where one side has a Rigidbody2D.
        /// </summary>
        internal static void Step()
        {
            Collider2D[] colliders = Usable().ToArray();
            bool[] bodies = colliders.Select(c => c.GetComponent<Rigidbody2D>() != null).ToArray();
            HashSet<(Collider2D, Collider2D)> now = new HashSet<(Collider2D, Collider2D)>();
            for (int i = 0; i < colliders.Length; i++)
            {
                for (int j = i + 1; j < colliders.Length; j++)
                {
                    Collider2D a = colliders[i];
                    Collider2D b = colliders[j];
                    // There is no isTrigger check: every overlapping pair that has a body gets
                    // trigger messages. Unity sends these only when a collider is a trigger, and
                    // otherwise the colliders collide as solids.
                    if ((bodies[i] || bodies[j]) && a.gameObject != b.gameObject && a.Overlaps(b))
                    {
                        now.Add((a, b));
                    }
                }
            }
            foreach ((Collider2D a, Collider2D b) in now.Where(pair => !touching.Contains(pair)))
            {
                Message(a, b, "OnTriggerEnter2D");
            }
            foreach ((Collider2D a, Collider2D b) in touching.Where(pair => !now.Contains(pair)))
            {
                Message(a, b, "OnTriggerExit2D");
            }
            touching = now;
        }

        private static IEnumerable<Collider2D> Usable()
        {
            return GameObject.all.SelectMany(g => g.components.OfType<Collider2D>()).Where(c => c.usable);
        }

        private static void Message(Collider2D a, Collider2D b, string message)
        {
            foreach ((Collider2D self, Collider2D other) in new[] { (a, b), (b, a) })
            {
                foreach (MonoBehaviour script in self.gameObject.components.OfType<MonoBehaviour>().ToArray())
                {
                    if (!script.Dead)
                    {
                        PlayerLoop.Send(script, message, other);
                    }
                }
            }
        }
    }
}
