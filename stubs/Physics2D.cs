// A plain stand-in for Unity's engine (not the engine): its 2D physics as the scripts in src/ use it
// (shared/physics.md). Axis-aligned boxes, no rotation, friction or bounce; bodies fall and are pushed
// out of colliders, contact messages go to the scripts, OverlapCircle and Raycast query the boxes.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum ForceMode2D
    {
        Force,
        Impulse
    }

    public struct LayerMask
    {
        public int value;

        public static implicit operator int(LayerMask mask) => mask.value;
        public static implicit operator LayerMask(int value) => new LayerMask { value = value };
    }

    public class PhysicsMaterial2D : Object
    {
    }

    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public float gravityScale = 1f;
        internal Vector2 force;

        // Mass is 1: an impulse adds to the velocity at once, a force is applied over the next step.
        public void AddForce(Vector2 force, ForceMode2D mode = ForceMode2D.Force)
        {
            if (mode == ForceMode2D.Impulse)
            {
                velocity += force;
            }
            else
            {
                this.force += force;
            }
        }
    }

    public class Collider2D : Behaviour
    {
        public bool isTrigger;
        public PhysicsMaterial2D sharedMaterial;
        public Vector2 offset;

        internal virtual Vector2 Size => Vector2.zero;
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = new Vector2(1f, 1f);

        internal override Vector2 Size => size;
    }

    public class CapsuleCollider2D : Collider2D
    {
        public Vector2 size = new Vector2(1f, 1f);

        internal override Vector2 Size => size;
    }

    /// <summary>What a contact message tells one side: the other side's collider and object.</summary>
    public class Collision2D
    {
        public Collider2D collider { get; internal set; }
        public GameObject gameObject => collider.gameObject;
    }

    public struct RaycastHit2D
    {
        public Collider2D collider { get; internal set; }
        public Transform transform => collider != null ? collider.transform : null;

        public static implicit operator bool(RaycastHit2D hit) => hit.collider != null;
    }

    public static class Physics2D
    {
        private const float TouchGap = 0.01f, Step = 0.1f;

        private struct Box
        {
            public float x0, y0, x1, y1;

            // Greatest separation along an axis: below 0 the boxes overlap.
            public float Gap(Box o) => Math.Max(Math.Max(o.x0 - x1, x0 - o.x1), Math.Max(o.y0 - y1, y0 - o.y1));
        }

        // The contacts that held after the last step; cleared with the world.
        private static readonly List<(Collider2D a, Collider2D b, bool trigger)> contacts = new List<(Collider2D, Collider2D, bool)>();

        public static Vector2 gravity { get; } = new Vector2(0f, -9.81f);

        /// <summary>The first enabled collider on a layer of the mask whose box the circle meets, else null.</summary>
        public static Collider2D OverlapCircle(Vector2 point, float radius, int layerMask)
        {
            foreach (Collider2D c in Colliders(layerMask))
            {
                Box b = BoxOf(c);
                float dx = Math.Clamp(point.x, b.x0, b.x1) - point.x, dy = Math.Clamp(point.y, b.y0, b.y1) - point.y;
                if (dx * dx + dy * dy <= radius * radius)
                {
                    return c;
                }
            }
            return null;
        }

        /// <summary>The nearest box on a layer of the mask that the segment meets.</summary>
        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance, int layerMask)
        {
            float length = (float)Math.Sqrt(direction.x * direction.x + direction.y * direction.y);
            float dx = length > 0f ? direction.x / length * distance : 0f, dy = length > 0f ? direction.y / length * distance : 0f;
            RaycastHit2D hit = new RaycastHit2D();
            float nearest = float.MaxValue;
            foreach (Collider2D c in Colliders(layerMask))
            {
                Box b = BoxOf(c);
                float t0 = 0f, t1 = 1f;
                if (Clip(origin.x, dx, b.x0, b.x1, ref t0, ref t1) && Clip(origin.y, dy, b.y0, b.y1, ref t0, ref t1) && t0 < nearest)
                {
                    nearest = t0;
                    hit.collider = c;
                }
            }
            return hit;
        }

        /// <summary>One step: move the bodies, push them out of colliders, send the contact messages.</summary>
        internal static void Simulate(float dt)
        {
            List<Collider2D> cols = Colliders(-1);
            var owners = new Rigidbody2D[cols.Count];
            var boxes = new Box[cols.Count];
            for (int i = 0; i < cols.Count; i++)
            {
                owners[i] = BodyOf(cols[i]);
                boxes[i] = BoxOf(cols[i]);
            }
            foreach (Rigidbody2D body in (Rigidbody2D[])Object.FindObjectsOfType(typeof(Rigidbody2D)))
            {
                body.velocity += (gravity * body.gravityScale + body.force) * dt;
                body.force = Vector2.zero;
                // Moves in pieces of at most Step so that a fast body does not pass through a box.
                int pieces = Math.Max(1, (int)Math.Ceiling(Math.Max(Math.Abs(body.velocity.x), Math.Abs(body.velocity.y)) * dt / Step));
                for (int k = 0; k < pieces; k++)
                {
                    Move(body, body.velocity.x * dt / pieces, body.velocity.y * dt / pieces);
                    PushOut(body, cols, owners, boxes);
                }
                for (int i = 0; i < cols.Count; i++)
                {
                    if (ReferenceEquals(owners[i], body))
                    {
                        boxes[i] = BoxOf(cols[i]);
                    }
                }
            }

            var now = new List<(Collider2D a, Collider2D b, bool trigger)>();
            for (int i = 0; i < cols.Count; i++)
            {
                for (int j = 0; j < cols.Count && owners[i] != null; j++)
                {
                    // Pairs with a body on at least one side, each once, never two colliders of one body.
                    if (j == i || ReferenceEquals(owners[i], owners[j]) || (owners[j] != null && j < i))
                    {
                        continue;
                    }
                    bool trigger = cols[i].isTrigger || cols[j].isTrigger;
                    float gap = boxes[i].Gap(boxes[j]);
                    if (trigger ? gap < 0f : gap <= TouchGap)
                    {
                        now.Add((cols[i], cols[j], trigger));
                    }
                }
            }
            var before = new List<(Collider2D a, Collider2D b, bool trigger)>(contacts);
            contacts.Clear();
            contacts.AddRange(now);
            foreach (var c in before)
            {
                if (!Holds(now, c))
                {
                    Send(c, c.trigger ? "OnTriggerExit2D" : "OnCollisionExit2D");
                }
            }
            foreach (var c in now)
            {
                if (!Holds(before, c))
                {
                    Send(c, c.trigger ? "OnTriggerEnter2D" : "OnCollisionEnter2D");
                }
                else if (!c.trigger)
                {
                    Send(c, "OnCollisionStay2D");
                }
            }
        }

        internal static void ClearWorld()
        {
            contacts.Clear();
        }

        // Pushes the body's non-trigger colliders out of the other non-trigger colliders, the deepest overlap
        // first, along its axis of least overlap, zeroing the body's velocity along that axis.
        private static void PushOut(Rigidbody2D body, List<Collider2D> cols, Rigidbody2D[] owners, Box[] boxes)
        {
            for (int pass = 0; pass < 4; pass++)
            {
                float deepest = 0f, px = 0f, py = 0f;
                for (int i = 0; i < cols.Count; i++)
                {
                    if (!ReferenceEquals(owners[i], body) || cols[i].isTrigger)
                    {
                        continue;
                    }
                    Box a = BoxOf(cols[i]);
                    for (int j = 0; j < cols.Count; j++)
                    {
                        Box b = boxes[j];
                        float ox = Math.Min(a.x1 - b.x0, b.x1 - a.x0), oy = Math.Min(a.y1 - b.y0, b.y1 - a.y0);
                        if (ReferenceEquals(owners[j], body) || cols[j].isTrigger || ox <= 1e-4f || oy <= 1e-4f || ox * oy <= deepest)
                        {
                            continue;
                        }
                        deepest = ox * oy;
                        float left = a.x1 - b.x0, right = b.x1 - a.x0, down = a.y1 - b.y0, up = b.y1 - a.y0;
                        px = ox < oy ? (left < right ? -left : right) : 0f;
                        py = ox < oy ? 0f : (down < up ? -down : up);
                    }
                }
                if (deepest == 0f)
                {
                    return;
                }
                Move(body, px, py);
                body.velocity = new Vector2(px != 0f ? 0f : body.velocity.x, py != 0f ? 0f : body.velocity.y);
            }
        }

        private static void Move(Rigidbody2D body, float dx, float dy)
        {
            Vector3 p = body.transform.position;
            body.transform.position = new Vector3(p.x + dx, p.y + dy, p.z);
        }

        private static bool Holds(List<(Collider2D a, Collider2D b, bool trigger)> list, (Collider2D a, Collider2D b, bool trigger) c)
        {
            return list.Exists(x => x.trigger == c.trigger
                && ((ReferenceEquals(x.a, c.a) && ReferenceEquals(x.b, c.b)) || (ReferenceEquals(x.a, c.b) && ReferenceEquals(x.b, c.a))));
        }

        private static void Send((Collider2D a, Collider2D b, bool trigger) c, string message)
        {
            Deliver(c.a, c.b, message, c.trigger);
            Deliver(c.b, c.a, message, c.trigger);
        }

        // Sends to the collider's object and, when the collider is a child's, to its body's object too.
        private static void Deliver(Collider2D self, Collider2D other, string message, bool trigger)
        {
            if (self == null)
            {
                return;
            }
            object value = trigger ? other : new Collision2D { collider = other };
            GameObject go = self.gameObject;
            Rigidbody2D body = BodyOf(self);
            if (go.activeInHierarchy)
            {
                go.SendMessage(message, value);
            }
            if (body != null && body.gameObject != go && body.gameObject.activeInHierarchy)
            {
                body.gameObject.SendMessage(message, value);
            }
        }

        // The nearest Rigidbody2D up the collider's parent chain, which moves it.
        private static Rigidbody2D BodyOf(Collider2D c)
        {
            for (Transform t = c.transform; t != null; t = t.parent)
            {
                Rigidbody2D body = t.GetComponent<Rigidbody2D>();
                if (body != null)
                {
                    return body;
                }
            }
            return null;
        }

        // The enabled colliders on active scene objects whose layer is in the mask.
        private static List<Collider2D> Colliders(int layerMask)
        {
            var list = new List<Collider2D>();
            foreach (Collider2D c in (Collider2D[])Object.FindObjectsOfType(typeof(Collider2D)))
            {
                if (c.enabled && (layerMask & (1 << c.gameObject.layer)) != 0)
                {
                    list.Add(c);
                }
            }
            return list;
        }

        // The collider's box: centred on position + offset, its size times the object's absolute scale.
        private static Box BoxOf(Collider2D c)
        {
            Vector3 p = c.transform.position, s = c.transform.lossyScale;
            float cx = p.x + c.offset.x * s.x, cy = p.y + c.offset.y * s.y;
            float hx = c.Size.x * Math.Abs(s.x) / 2f, hy = c.Size.y * Math.Abs(s.y) / 2f;
            return new Box { x0 = cx - hx, y0 = cy - hy, x1 = cx + hx, y1 = cy + hy };
        }

        // Narrows [t0, t1] to the part of the segment p + t d inside [lo, hi] along one axis.
        private static bool Clip(float p, float d, float lo, float hi, ref float t0, ref float t1)
        {
            if (d == 0f)
            {
                return p >= lo && p <= hi;
            }
            float a = (lo - p) / d, b = (hi - p) / d;
            t0 = Math.Max(t0, Math.Min(a, b));
            t1 = Math.Min(t1, Math.Max(a, b));
            return t0 <= t1;
        }
    }
}
