// Stand-in for the Unity engine's 2D physics (UnityEngine): rigidbodies that integrate forces, drag and
// velocity, box colliders with trigger enter and exit, OverlapBoxAll and RaycastAll. It leaves out
// collision response (nothing is pushed back), rotation, layers and every other shape.
namespace UnityEngine
{
    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public float mass = 1;
        public float drag;
        Vector2 force;

        public Vector2 position
        {
            get => transform.position;
            set => transform.position = value;
        }

        public void AddForce(Vector2 force) => this.force += force;

        internal void Step()
        {
            velocity += force / mass * 0.02f;
            force = Vector2.zero;
            velocity /= 1 + drag * 0.02f;
            position += velocity * 0.02f;
        }
    }

    public class Collider2D : Behaviour
    {
        public bool isTrigger;
        public Vector2 offset;
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = new Vector2(1, 1);

        /// <summary>The box in the world, scaled by the object's scale.</summary>
        internal (Vector2 min, Vector2 max) Bounds()
        {
            var scale = transform.localScale;
            var centre = (Vector2)transform.position + new Vector2(offset.x * scale.x, offset.y * scale.y);
            var half = new Vector2(Math.Abs(size.x * scale.x) / 2, Math.Abs(size.y * scale.y) / 2);
            return (centre - half, centre + half);
        }
    }

    public struct RaycastHit2D
    {
        public Collider2D collider;
    }

    public static class Physics2D
    {
        internal static HashSet<(BoxCollider2D, BoxCollider2D)> touching = new();

        static List<BoxCollider2D> Colliders() => Engine.objects.Where(o => o.activeInHierarchy)
            .SelectMany(o => o.components).OfType<BoxCollider2D>().Where(c => c.enabled).ToList();

        static bool Overlap((Vector2 min, Vector2 max) a, (Vector2 min, Vector2 max) b) =>
            a.min.x < b.max.x && b.min.x < a.max.x && a.min.y < b.max.y && b.min.y < a.max.y;

        /// <summary>The angle is taken as 0: the box is tested unrotated; layers are left out, so every collider counts.</summary>
        public static Collider2D[] OverlapBoxAll(Vector2 point, Vector2 size, float angle, int layerMask)
        {
            var box = (point - size / 2, point + size / 2);
            return Colliders().Where(c => Overlap(c.Bounds(), box)).ToArray();
        }

        /// <summary>Every collider the endless ray crosses, nearest first; one holding the origin at distance 0.</summary>
        public static RaycastHit2D[] RaycastAll(Vector2 origin, Vector2 direction)
        {
            var hits = new List<(float distance, Collider2D collider)>();
            foreach (var collider in Colliders())
            {
                var (min, max) = collider.Bounds();
                float near = 0, far = float.MaxValue;
                if (Slab(origin.x, direction.x, min.x, max.x, ref near, ref far) && Slab(origin.y, direction.y, min.y, max.y, ref near, ref far))
                {
                    hits.Add((near, collider));
                }
            }
            return hits.OrderBy(h => h.distance).Select(h => new RaycastHit2D { collider = h.collider }).ToArray();
        }

        static bool Slab(float origin, float direction, float min, float max, ref float near, ref float far)
        {
            if (direction == 0)
            {
                return origin >= min && origin <= max;
            }
            float t1 = (min - origin) / direction, t2 = (max - origin) / direction;
            near = Math.Max(near, Math.Min(t1, t2));
            far = Math.Min(far, Math.Max(t1, t2));
            return near <= far;
        }

        /// <summary>One physics step: bodies move, then trigger pairs that start or stop overlapping are told.</summary>
        internal static void Step()
        {
            foreach (var body in Engine.objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components).OfType<Rigidbody2D>().ToList())
            {
                body.Step();
            }

            var colliders = Colliders();
            var now = new HashSet<(BoxCollider2D, BoxCollider2D)>();
            for (int i = 0; i < colliders.Count; i++)
            {
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    var (a, b) = (colliders[i], colliders[j]);
                    if ((a.isTrigger || b.isTrigger) && Overlap(a.Bounds(), b.Bounds()))
                    {
                        now.Add((a, b));
                    }
                }
            }
            foreach (var (a, b) in now.Except(touching).ToList())
            {
                Tell(a, b, "OnTriggerEnter2D");
            }
            foreach (var (a, b) in touching.Except(now).Where(p => !p.Item1.gameObject.destroyed && !p.Item2.gameObject.destroyed).ToList())
            {
                Tell(a, b, "OnTriggerExit2D");
            }
            touching = now;
        }

        static void Tell(Collider2D a, Collider2D b, string message)
        {
            Engine.SendAll(a.gameObject, message, b);
            Engine.SendAll(b.gameObject, message, a);
        }
    }
}
