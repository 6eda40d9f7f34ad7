// A stand-in for the Unity engine, not the engine: box colliders, gravity, landing on solid tops
// and trigger messages; no other collisions.
namespace UnityEngine
{
    // An axis-aligned box of this size around its transform.
    public class Collider : Behaviour
    {
        public bool isTrigger;
        public Vector3 size = new Vector3(1, 1, 1);

        /// <summary>
        /// Boxes stay axis-aligned whatever the transform's rotation, unlike Unity's BoxCollider,
        /// which turns with its object.
        /// </summary>
        internal bool Overlaps(Collider other, Vector3 at)
        {
            var d = at - other.transform.position;
            var reach = (size + other.size) / 2;
            return MathF.Abs(d.x) < reach.x && MathF.Abs(d.y) < reach.y && MathF.Abs(d.z) < reach.z;
        }

        // Where a move from here to 'to' stops: on the top of a solid collider without a Rigidbody.
        internal Vector3 Land(Vector3 to)
        {
            float half = size.y / 2, bottom = transform.position.y - half;
            foreach (var c in Physics.Colliders())
            {
                float top = c.transform.position.y + c.size.y / 2;
                if (c != this && !c.isTrigger && c.GetComponent<Rigidbody>() == null && bottom >= top - 0.001f
                    && to.y - half < top && Overlaps(c, new Vector3(to.x, c.transform.position.y, to.z)))
                    to.y = top + half;
            }
            return to;
        }
    }

    public class CharacterController : Collider
    {
        /// <summary>
        /// This only stops on tops below: it walks through walls and does not slide. Unity's Move
        /// collides on every side and returns CollisionFlags.
        /// </summary>
        public void Move(Vector3 motion) => transform.position = Land(transform.position + motion);
    }

    // Only the mode that the scripts use.
    public enum ForceMode { Impulse }

    public class Rigidbody : Component
    {
        public bool useGravity = true;
        public float mass = 1;
        public Vector3 velocity;

        public void AddForce(Vector3 force, ForceMode mode) => velocity += force / mass;
    }

    public struct LayerMask
    {
        public int value;

        public static implicit operator LayerMask(int mask) => new LayerMask { value = mask };
    }

    public static class Physics
    {
        internal static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();

        // The enabled colliders on active objects.
        internal static IEnumerable<Collider> Colliders() => Host.Components<Collider>().Where(c => c.enabled);

        /// <summary>
        /// Triggers never count here; Unity's CheckSphere, with default settings, also hits trigger
        /// colliders.
        /// </summary>
        public static bool CheckSphere(Vector3 position, float radius, LayerMask layerMask) =>
            Colliders().Any(c => !c.isTrigger && (layerMask.value >> c.gameObject.layer & 1) == 1
                && Distance(position - c.transform.position, c.size / 2) <= radius);

        static float Distance(Vector3 d, Vector3 half)
        {
            float x = MathF.Max(MathF.Abs(d.x) - half.x, 0), y = MathF.Max(MathF.Abs(d.y) - half.y, 0), z = MathF.Max(MathF.Abs(d.z) - half.z, 0);
            return MathF.Sqrt(x * x + y * y + z * z);
        }

        // As in Unity, a pair where neither side nor its parents can move sends no trigger messages.
        static bool Moves(Collider c)
        {
            for (var t = c.transform; t != null; t = t.parent)
                if (t.GetComponent<Rigidbody>() != null || t.GetComponent<CharacterController>() != null)
                    return true;
            return false;
        }

        internal static void Step()
        {
            foreach (var body in Host.Components<Rigidbody>())
            {
                if (body.useGravity)
                    body.velocity.y -= 9.81f * Time.deltaTime;
                var to = body.transform.position + body.velocity * Time.deltaTime;
                var collider = body.GetComponent<Collider>();
                if (collider != null && collider.enabled && !collider.isTrigger)
                {
                    var landed = collider.Land(to);
                    if (landed != to)
                        body.velocity = new Vector3(0, 0, 0);
                    to = landed;
                }
                body.transform.position = to;
            }

            var colliders = Colliders().ToList();
            var now = new HashSet<(Collider, Collider)>();
            for (int i = 0; i < colliders.Count; i++)
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    Collider a = colliders[i], b = colliders[j];
                    if ((a.isTrigger || b.isTrigger) && (Moves(a) || Moves(b)) && a.Overlaps(b, a.transform.position))
                        now.Add((a, b));
                }
            // As in Unity, a collider that is disabled or deactivated sends no trigger exit.
            foreach (var (a, b) in touching.Except(now).Where(p => colliders.Contains(p.Item1) && colliders.Contains(p.Item2)))
            {
                Tell(a, "OnTriggerExit", b);
                Tell(b, "OnTriggerExit", a);
            }
            foreach (var (a, b) in now.Except(touching))
            {
                Tell(a, "OnTriggerEnter", b);
                Tell(b, "OnTriggerEnter", a);
            }
            touching = now;
        }

        static void Tell(Collider c, string message, Collider other)
        {
            if (c.gameObject.activeInHierarchy)
                c.gameObject.SendMessage(message, other);
        }
    }
}
