// Stand-in for Unity's physics: boxes, a straight ray, gravity, no solver. Colliders are world-aligned
// boxes; a Rigidbody falls, moves by its velocity and stops on the top of a box; a CharacterController stands
// on box tops; a Joint holds its connected body; triggers report what enters, stays and leaves.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    /// <summary>
    /// Collision detection modes and trigger queries are kept only as values in this stub. Its
    /// physics steps every Rigidbody the same way and reads a query's trigger setting only in
    /// Raycast.
    /// </summary>
    public enum QueryTriggerInteraction { UseGlobal, Ignore, Collide }
    public enum ForceMode { Force, Acceleration, Impulse, VelocityChange }
    public enum CollisionDetectionMode { Discrete, Continuous, ContinuousDynamic, ContinuousSpeculative }

    public abstract class Collider : Component
    {
        public bool isTrigger;
        public Rigidbody attachedRigidbody { get { return GetComponentInParent<Rigidbody>(); } }
        internal abstract (Vector3 center, Vector3 size) Box { get; }

        internal (Vector3 min, Vector3 max) Bounds
        {
            get
            {
                var (center, size) = Box;
                var rot = transform.rotation;
                var mid = transform.position + rot * center;
                var half = size / 2;
                Vector3 ax = rot * new Vector3(half.x, 0, 0), ay = rot * new Vector3(0, half.y, 0), az = rot * new Vector3(0, 0, half.z);
                var ext = new Vector3(Abs(ax.x) + Abs(ay.x) + Abs(az.x), Abs(ax.y) + Abs(ay.y) + Abs(az.y), Abs(ax.z) + Abs(ay.z) + Abs(az.z));
                return (mid - ext, mid + ext);
            }
        }
        static float Abs(float f) { return f < 0 ? -f : f; }
    }

    public class BoxCollider : Collider
    {
        public Vector3 center;
        public Vector3 size = Vector3.one;
        internal override (Vector3, Vector3) Box { get { return (center, size); } }
    }

    public class CharacterController : Collider
    {
        public float height = 2, radius = 0.5f;
        public Vector3 center;
        public bool isGrounded { get; private set; }
        private Vector3 moved;
        private int movedFrame;

        internal override (Vector3, Vector3) Box { get { return (center, new Vector3(radius * 2, height, radius * 2)); } }

        /// <summary>
        /// All of this frame's Move displacement over the frame's time.
        /// </summary>
        public Vector3 velocity { get { return movedFrame == Engine.frame && Time.deltaTime > 0 ? moved / Time.deltaTime : Vector3.zero; } }

        /// <summary>
        /// Unlike Unity's CharacterController.Move, which returns CollisionFlags and slides along
        /// what it hits, this stub returns nothing and moves the full motion through side walls. It
        /// only lifts the body onto a box top on a downward move and reports overlapped solids as
        /// hits.
        /// </summary>
        public void Move(Vector3 motion)
        {
            var start = transform.position;
            float bottom = Bounds.min.y;
            transform.position = start + motion;
            var hits = new List<ControllerColliderHit>();
            if (motion.y < 0)
            {
                var (ground, top) = Physics.Below(this, Bounds, bottom);
                isGrounded = ground != null;
                if (ground != null)
                {
                    transform.position += new Vector3(0, top - Bounds.min.y, 0);
                    hits.Add(new ControllerColliderHit { collider = ground, normal = Vector3.up, moveDirection = motion.normalized });
                }
            }
            else if (motion.y > 0) isGrounded = false;
            var box = Bounds;
            foreach (var c in Physics.Solid(this).Where(c => Physics.Overlap(c.Bounds, box) && hits.All(h => h.collider != c)))
            {
                var away = new Vector3(-motion.x, 0, -motion.z).normalized;
                hits.Add(new ControllerColliderHit { collider = c, normal = away, moveDirection = motion.normalized });
            }
            if (movedFrame != Engine.frame) { moved = Vector3.zero; movedFrame = Engine.frame; }
            moved += transform.position - start;
            foreach (var hit in hits) Engine.SendToObject(gameObject, "OnControllerColliderHit", hit);
        }
    }

    public class ControllerColliderHit
    {
        public Collider collider { get; internal set; }
        public Vector3 normal { get; internal set; }
        public Vector3 moveDirection { get; internal set; }
    }

    public class Rigidbody : Component
    {
        /// <summary>
        /// angularVelocity is stored, but Step never turns the body with it, unlike Unity.
        /// </summary>
        public Vector3 velocity, angularVelocity;
        public bool useGravity = true, isKinematic;
        public float mass = 1;
        public CollisionDetectionMode collisionDetectionMode;
        internal bool resting;

        public void AddForce(Vector3 force, ForceMode mode = ForceMode.Force)
        {
            // Only Impulse is told apart here. Acceleration and VelocityChange are divided by mass
            // and scaled by deltaTime as Force is, whereas Unity ignores mass for Acceleration and
            // adds a VelocityChange directly.
            velocity += mode == ForceMode.Impulse ? force / mass : force / mass * Time.deltaTime;
        }
    }

    /// <summary>
    /// A Joint here only moves its connected body onto its own position each step, while Unity's
    /// joints constrain bodies through the physics solver.
    /// </summary>
    public class Joint : Component
    {
        public Rigidbody connectedBody;
    }

    public struct ContactPoint
    {
        public Vector3 point { get; internal set; }
        public Vector3 normal { get; internal set; }
    }

    public class Collision
    {
        public ContactPoint[] contacts { get; internal set; }
    }

    public struct RaycastHit
    {
        public Collider collider { get; internal set; }
        public Vector3 point { get; internal set; }
        public Vector3 normal { get; internal set; }
        public float distance { get; internal set; }
        public Transform transform { get { return collider.attachedRigidbody != null ? collider.attachedRigidbody.transform : collider.transform; } }
    }

    public static class Physics
    {
        const float gravity = -9.81f;
        internal static readonly Dictionary<Collider, HashSet<Collider>> overlaps = new Dictionary<Collider, HashSet<Collider>>();

        static IEnumerable<Collider> Active() { return Engine.components.OfType<Collider>().Where(c => c.gameObject.Live).ToList(); }

        internal static IEnumerable<Collider> Solid(Component self)
        {
            return Active().Where(c => !c.isTrigger && c.gameObject != self.gameObject && c is not CharacterController);
        }

        /// <summary>
        /// The highest solid box top under the box that lies between its bottom before a move and after it.
        /// </summary>
        internal static (Collider collider, float top) Below(Component self, (Vector3 min, Vector3 max) box, float bottom)
        {
            return Solid(self).Select(c => (collider: c, bounds: c.Bounds))
                .Where(c => Flat(c.bounds, box.min, box.max) && c.bounds.max.y <= bottom + 1e-4f && c.bounds.max.y >= box.min.y - 1e-4f)
                .Select(c => (c.collider, c.bounds.max.y)).OrderByDescending(c => c.y).FirstOrDefault();
        }

        internal static bool Overlap((Vector3 min, Vector3 max) a, (Vector3 min, Vector3 max) b)
        {
            const float e = 1e-4f;
            return a.min.x < b.max.x - e && b.min.x < a.max.x - e && a.min.y < b.max.y - e && b.min.y < a.max.y - e
                && a.min.z < b.max.z - e && b.min.z < a.max.z - e;
        }

        internal static bool Flat((Vector3 min, Vector3 max) a, Vector3 min, Vector3 max)
        {
            return a.min.x < max.x && min.x < a.max.x && a.min.z < max.z && min.z < a.max.z;
        }

        /// <summary>
        /// The nearest hit of the ray over active colliders in the mask; a collider holding the origin is
        /// not hit, and triggers only with Collide.
        /// </summary>
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance, int layerMask, QueryTriggerInteraction queryTriggerInteraction)
        {
            hitInfo = default;
            var dir = direction.normalized;
            float best = maxDistance;
            bool found = false;
            foreach (var c in Active())
            {
                if ((layerMask & (1 << c.gameObject.layer)) == 0) continue;
                // UseGlobal counts as Ignore here, while Unity follows Physics.queriesHitTriggers,
                // which is true by default.
                if (c.isTrigger && queryTriggerInteraction != QueryTriggerInteraction.Collide) continue;
                // The ray is tested against world-aligned bounds, so a rotated box is hit on its
                // larger enclosing box, while Unity tests the collider's real shape.
                var (min, max) = c.Bounds;
                float enter = float.NegativeInfinity, exit = float.PositiveInfinity;
                var normal = Vector3.zero;
                bool miss = false;
                for (int axis = 0; axis < 3 && !miss; axis++)
                {
                    float o = Get(origin, axis), d = Get(dir, axis), lo = Get(min, axis), hi = Get(max, axis);
                    if (System.Math.Abs(d) < 1e-8f) { miss = o < lo || o > hi; continue; }
                    float t1 = (lo - o) / d, t2 = (hi - o) / d;
                    if (t1 > t2) (t1, t2) = (t2, t1);
                    if (t1 > enter) { enter = t1; normal = Axis(axis, d > 0 ? -1 : 1); }
                    exit = System.Math.Min(exit, t2);
                }
                if (miss || enter < 0 || enter > exit || enter > best) continue;
                best = enter;
                found = true;
                hitInfo = new RaycastHit { collider = c, point = origin + dir * enter, normal = normal, distance = enter };
            }
            return found;
        }

        static float Get(Vector3 v, int axis) { return axis == 0 ? v.x : axis == 1 ? v.y : v.z; }
        static Vector3 Axis(int axis, float s) { return axis == 0 ? new Vector3(s, 0, 0) : axis == 1 ? new Vector3(0, s, 0) : new Vector3(0, 0, s); }

        /// <summary>
        /// Joints hold their bodies; free bodies fall and move by their velocity until they stand on a box
        /// top; then triggers are told what overlaps them.
        /// </summary>
        internal static void Step(float dt)
        {
            var held = Engine.components.OfType<Joint>().Where(j => j.gameObject.Live && j.connectedBody).ToDictionary(j => j.connectedBody);
            foreach (var body in Engine.components.OfType<Rigidbody>().Where(b => b.gameObject.Live).ToList())
            {
                if (held.TryGetValue(body, out var joint))
                {
                    body.transform.position = joint.transform.position;
                    body.resting = false;
                    continue;
                }
                var box = body.GetComponent<Collider>();
                if (body.isKinematic || box == null) continue;
                if (body.useGravity && !body.resting) body.velocity.y += gravity * dt;
                if (body.resting && body.velocity.y < 0) body.velocity.y = 0;
                float bottom = box.Bounds.min.y;
                body.transform.position += body.velocity * dt;
                var (ground, top) = body.velocity.y > 0 ? default : Below(body, box.Bounds, bottom);
                if (ground == null) { body.resting = false; continue; }
                body.transform.position += new Vector3(0, top - box.Bounds.min.y, 0);
                if (!body.resting)
                {
                    var contact = new ContactPoint { point = new Vector3(body.transform.position.x, top, body.transform.position.z), normal = Vector3.up };
                    Engine.SendToObject(body.gameObject, "OnCollisionEnter", new Collision { contacts = new[] { contact } });
                }
                body.resting = true;
                body.velocity = Vector3.zero;
            }
            var movers = Active().Where(c => c is CharacterController || (c.attachedRigidbody != null && !c.isTrigger)).ToList();
            foreach (var trigger in Active().Where(c => c.isTrigger).ToList())
            {
                var area = trigger.Bounds;
                var now = movers.Where(m => m.gameObject != trigger.gameObject && Overlap(m.Bounds, area)).ToHashSet();
                overlaps.TryGetValue(trigger, out var before);
                before ??= new HashSet<Collider>();
                // Trigger messages go only to the trigger's object, while Unity also sends them to
                // the collider that entered.
                foreach (var m in now) Engine.SendToObject(trigger.gameObject, before.Contains(m) ? "OnTriggerStay" : "OnTriggerEnter", m);
                foreach (var m in before.Where(m => !now.Contains(m))) Engine.SendToObject(trigger.gameObject, "OnTriggerExit", m);
                overlaps[trigger] = now;
            }
        }
    }
}
