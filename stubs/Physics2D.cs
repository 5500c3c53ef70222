// Stand-in for the Unity engine's 2D physics, which is not rebuilt here: bodies that fall and move,
// colliders as boxes, contact messages and the ray and circle queries, in their plainest form.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public bool isKinematic;
        public float gravityScale = 1f;

        /// <summary>
        /// A force held for one of Unity's 0.02 s physics steps.
        /// </summary>
        public void AddForce(Vector2 force)
        {
            // Mass is not modelled, so the force acts as on a body of mass 1; Unity divides the
            // force by the Rigidbody2D's mass.
            velocity += force * 0.02f;
        }
    }

    public class Collider2D : Behaviour
    {
        public bool isTrigger;
        public Vector2 offset;

        public Rigidbody2D attachedRigidbody => GetComponentInParent<Rigidbody2D>();

        internal virtual Vector2 Size() => Vector2.zero;

        internal Vector2 Center() => transform.TransformPoint(offset);

        internal Vector2 HalfSize()
        {
            Vector3 scale = transform.lossyScale;
            Vector2 size = Size();
            return new Vector2(size.x * Math.Abs(scale.x), size.y * Math.Abs(scale.y)) / 2;
        }
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = new Vector2(1, 1);

        internal override Vector2 Size() => size;
    }

    public class CapsuleCollider2D : Collider2D
    {
        public Vector2 size = new Vector2(1, 1);

        internal override Vector2 Size() => size;
    }

    public class CircleCollider2D : Collider2D
    {
        public float radius = 0.5f;

        internal override Vector2 Size() => new Vector2(radius * 2, radius * 2);
    }

    public struct ContactPoint2D
    {
        public Vector2 normal;
    }

    public class Collision2D
    {
        public Collider2D collider;
        public ContactPoint2D[] contacts;
    }

    public struct RaycastHit2D
    {
        public Collider2D collider;
        public Transform transform;
    }

    public struct LayerMask
    {
        // The project's layer table.
        static readonly string[] layerNames = { "Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI", "", "", "Ground", "Player", "Enemy", "Platform", "Breakable", "Diggable", "Pushable" };

        public int value;

        public static implicit operator int(LayerMask mask) => mask.value;
        public static implicit operator LayerMask(int value) => new LayerMask { value = value };

        public static int NameToLayer(string layerName) => Array.IndexOf(layerNames, layerName);

        public static int GetMask(params string[] names)
        {
            int mask = 0;
            foreach (string layerName in names)
            {
                // An unknown name makes NameToLayer return -1, and 1 << -1 in C# sets bit 31,
                // whereas Unity's GetMask leaves unknown names out of the mask.
                mask |= 1 << NameToLayer(layerName);
            }
            return mask;
        }
    }

    public static class Physics2D
    {
        const float gravity = -9.81f;
        const float touching = 0.005f;
        static Dictionary<(Collider2D, Collider2D), Vector2> contacts = new Dictionary<(Collider2D, Collider2D), Vector2>();

        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance, int layerMask)
        {
            RaycastHit2D hit = new RaycastHit2D();
            float nearest = float.MaxValue;
            foreach (Collider2D collider in Colliders(layerMask))
            {
                Vector2 center = collider.Center();
                Vector2 half = collider.HalfSize();
                float enter = 0;
                // Entry and exit are measured in lengths of direction, so a direction of length 2
                // reaches twice distance; Unity normalises direction before casting.
                float exit = distance;
                for (int axis = 0; axis < 2; axis++)
                {
                    float from = axis == 0 ? origin.x : origin.y;
                    float step = axis == 0 ? direction.x : direction.y;
                    float low = (axis == 0 ? center.x - half.x : center.y - half.y) - from;
                    float high = (axis == 0 ? center.x + half.x : center.y + half.y) - from;
                    if (step == 0)
                    {
                        exit = low > 0 || high < 0 ? -1 : exit;
                        continue;
                    }
                    enter = Math.Max(enter, Math.Min(low / step, high / step));
                    exit = Math.Min(exit, Math.Max(low / step, high / step));
                }
                if (enter <= exit && enter < nearest)
                {
                    nearest = enter;
                    hit = new RaycastHit2D { collider = collider, transform = collider.transform };
                }
            }
            return hit;
        }

        public static Collider2D OverlapCircle(Vector2 point, float radius, int layerMask)
        {
            foreach (Collider2D collider in Colliders(layerMask))
            {
                Vector2 center = collider.Center();
                Vector2 half = collider.HalfSize();
                float dx = Math.Max(Math.Abs(point.x - center.x) - half.x, 0);
                float dy = Math.Max(Math.Abs(point.y - center.y) - half.y, 0);
                if (dx * dx + dy * dy <= radius * radius)
                {
                    return collider;
                }
            }
            return null;
        }

        static List<Collider2D> Colliders(int layerMask)
        {
            return Host.Live<Collider2D>().FindAll(collider => collider.enabled && (layerMask & 1 << collider.gameObject.layer) != 0);
        }

        internal static void Reset()
        {
            contacts.Clear();
        }

        /// <summary>
        /// Moves the bodies, pushes dynamic ones out of what they hit, then sends the contact messages.
        /// </summary>
        internal static void Simulate(float deltaTime)
        {
            foreach (Rigidbody2D body in Host.Live<Rigidbody2D>())
            {
                if (!body.isKinematic)
                {
                    body.velocity.y += gravity * body.gravityScale * deltaTime;
                }
                body.transform.position += (Vector3)(body.velocity * deltaTime);
            }

            List<Collider2D> colliders = Colliders(-1);
            var current = new Dictionary<(Collider2D, Collider2D), Vector2>();
            for (int i = 0; i < colliders.Count; i++)
            {
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    Collider2D a = colliders[i].id < colliders[j].id ? colliders[i] : colliders[j];
                    Collider2D b = a == colliders[i] ? colliders[j] : colliders[i];
                    Rigidbody2D bodyA = a.attachedRigidbody;
                    Rigidbody2D bodyB = b.attachedRigidbody;
                    // A pair of a kinematic body and a static collider or another kinematic body
                    // still counts as a collision here and gets OnCollision messages; Unity
                    // reports such non-trigger contacts only with useFullKinematicContacts.
                    if (bodyA == bodyB)
                    {
                        continue;
                    }
                    Vector2 centerA = a.Center();
                    Vector2 centerB = b.Center();
                    float overlapX = a.HalfSize().x + b.HalfSize().x - Math.Abs(centerA.x - centerB.x);
                    float overlapY = a.HalfSize().y + b.HalfSize().y - Math.Abs(centerA.y - centerB.y);
                    if (overlapX < -touching || overlapY < -touching)
                    {
                        continue;
                    }
                    // The normal on a's side points from b toward a, along the axis of least overlap.
                    Vector2 normal = overlapX < overlapY ? new Vector2(Math.Sign(centerA.x - centerB.x), 0) : new Vector2(0, centerA.y >= centerB.y ? 1 : -1);
                    current[(a, b)] = normal;
                    if (!a.isTrigger && !b.isTrigger)
                    {
                        Push(bodyA, bodyB, normal, Math.Max(Math.Min(overlapX, overlapY), 0));
                    }
                }
            }

            foreach (var pair in current)
            {
                string phase = contacts.ContainsKey(pair.Key) ? "Stay" : "Enter";
                Send(pair.Key.Item1, pair.Key.Item2, phase, pair.Value);
                Send(pair.Key.Item2, pair.Key.Item1, phase, -pair.Value);
            }
            foreach (var pair in contacts)
            {
                if (!current.ContainsKey(pair.Key))
                {
                    Send(pair.Key.Item1, pair.Key.Item2, "Exit", pair.Value);
                    Send(pair.Key.Item2, pair.Key.Item1, "Exit", -pair.Value);
                }
            }
            contacts = current;
        }

        /// <summary>
        /// Two dynamic bodies share the push; a body loses its velocity into what does not give way,
        /// and into what it stands on.
        /// </summary>
        static void Push(Rigidbody2D bodyA, Rigidbody2D bodyB, Vector2 normal, float depth)
        {
            bool dynamicA = bodyA != null && !bodyA.isKinematic;
            bool dynamicB = bodyB != null && !bodyB.isKinematic;
            float share = dynamicA && dynamicB ? depth / 2 : depth;
            if (dynamicA)
            {
                bodyA.transform.position += (Vector3)(normal * share);
                Stop(bodyA, normal, !dynamicB || normal.y != 0);
            }
            if (dynamicB)
            {
                bodyB.transform.position -= (Vector3)(normal * share);
                Stop(bodyB, -normal, !dynamicA || normal.y != 0);
            }
        }

        static void Stop(Rigidbody2D body, Vector2 normal, bool stops)
        {
            float into = Vector2.Dot(body.velocity, normal);
            if (stops && into < 0)
            {
                // Only the velocity into the normal is removed, with no friction or bounce,
                // whereas Unity's default 2D physics material applies a friction of 0.4.
                body.velocity -= normal * into;
            }
        }

        static void Send(Collider2D self, Collider2D other, string phase, Vector2 normal)
        {
            if (self.destroyed || self.gameObject.destroyed)
            {
                return;
            }
            bool trigger = self.isTrigger || other.isTrigger;
            object message = trigger ? other : new Collision2D { collider = other, contacts = phase == "Exit" ? new ContactPoint2D[0] : new[] { new ContactPoint2D { normal = normal } } };
            string method = (trigger ? "OnTrigger" : "OnCollision") + phase + "2D";
            Host.Send(self.gameObject, method, message);
            Rigidbody2D body = self.attachedRigidbody;
            if (body != null && body.gameObject != self.gameObject)
            {
                Host.Send(body.gameObject, method, message);
            }
        }
    }
}
