// Stand-in for Unity's 2D physics (Collider2D, BoxCollider2D, CapsuleCollider2D, Rigidbody2D,
// ForceMode2D, Physics2D, RaycastHit2D, LayerMask). Colliders are axis-aligned boxes of their size.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Collider2D : Behaviour
    {
        public bool isTrigger;
        public Vector2 size = new(1, 1);

        internal bool Overlaps(Collider2D other) {
            Vector2 a = transform.position, b = other.transform.position;
            return System.Math.Abs(a.x - b.x) * 2 < size.x + other.size.x && System.Math.Abs(a.y - b.y) * 2 < size.y + other.size.y;
        }
    }

    public class BoxCollider2D : Collider2D { }

    public class CapsuleCollider2D : Collider2D { }

    public enum ForceMode2D { Force, Impulse }

    public class Rigidbody2D : Component
    {
        public float gravityScale = 1, mass = 1;
        public Vector2 velocity;
        public float angularVelocity, rotation;

        public void AddForce(Vector2 force, ForceMode2D mode = ForceMode2D.Force) =>
            velocity += force * ((mode == ForceMode2D.Impulse ? 1 : Time.deltaTime) / mass);

        /// <summary>
        /// The torque changes angular velocity at once and is divided by mass. Unity's default
        /// Force mode spreads it over the physics step and divides it by the body's inertia.
        /// </summary>
        public void AddTorque(float torque) => angularVelocity += torque / mass;
    }

    public struct LayerMask
    {
        public int value;
        public static implicit operator int(LayerMask mask) => mask.value;
        public static implicit operator LayerMask(int value) => new() { value = value };
    }

    public struct RaycastHit2D
    {
        public Collider2D collider;
        public float distance;
        public static implicit operator bool(RaycastHit2D hit) => hit.collider != null;
    }

    public static class Physics2D
    {
        public static Vector2 gravity = new(0, -9.81f);
        static HashSet<(Collider2D, Collider2D)> touching = new();

        static List<Collider2D> Live() =>
            Engine.Objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<Collider2D>()).Where(c => c.enabled).ToList();

        /// <summary>The nearest collider on the mask's layers that the ray from origin meets within distance.</summary>
        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance, int layerMask) {
            var hit = new RaycastHit2D { distance = distance };
            foreach (var c in Live().Where(c => (layerMask & 1 << c.gameObject.layer) != 0)) {
                Vector2 center = c.transform.position;
                float near = 0, far = hit.distance;
                if (Slab(origin.x, direction.x, center.x, c.size.x, ref near, ref far) && Slab(origin.y, direction.y, center.y, c.size.y, ref near, ref far))
                    hit = new RaycastHit2D { collider = c, distance = near };
            }
            return hit;
        }

        static bool Slab(float origin, float direction, float center, float size, ref float near, ref float far) {
            float min = center - size / 2, max = center + size / 2;
            if (direction == 0) return origin > min && origin < max;
            float t1 = (min - origin) / direction, t2 = (max - origin) / direction;
            near = System.Math.Max(near, System.Math.Min(t1, t2));
            far = System.Math.Min(far, System.Math.Max(t1, t2));
            return near <= far;
        }

        /// <summary>Moves the bodies, lands falling ones on solid colliders, then sends the trigger messages.</summary>
        internal static void Step(float dt) {
            var live = Live();
            foreach (var body in Engine.Objects.SelectMany(o => o.components.OfType<Rigidbody2D>()).ToList()) {
                if (!body.gameObject.activeInHierarchy) {
                    body.velocity = Vector2.zero;
                    body.angularVelocity = 0;
                    continue;
                }
                body.velocity += gravity * (body.gravityScale * dt);
                body.transform.position += (Vector3)(body.velocity * dt);
                body.rotation += body.angularVelocity * dt;
                var own = live.FirstOrDefault(c => c.gameObject == body.gameObject && !c.isTrigger);
                if (own == null || body.velocity.y > 0) continue;
                // Only a fall onto a collider without a Rigidbody2D is resolved, by lifting the
                // body onto its top. Walls and other bodies are passed through, and no collision
                // messages are sent, unlike Unity.
                foreach (var ground in live.Where(c => !c.isTrigger && c.gameObject != body.gameObject && c.GetComponent<Rigidbody2D>() == null && own.Overlaps(c))) {
                    var top = ground.transform.position.y + ground.size.y / 2;
                    body.transform.position += new Vector3(0, top + own.size.y / 2 - body.transform.position.y);
                    body.velocity.y = 0;
                }
            }

            var now = new HashSet<(Collider2D, Collider2D)>();
            for (var i = 0; i < live.Count; i++)
                for (var j = i + 1; j < live.Count; j++)
                    if ((live[i].isTrigger || live[j].isTrigger) && live[i].gameObject != live[j].gameObject && live[i].Overlaps(live[j]))
                        now.Add((live[i], live[j]));
            foreach (var pair in now.Where(p => !touching.Contains(p)).ToList()) Notify("OnTriggerEnter2D", pair);
            foreach (var pair in touching.Where(p => !now.Contains(p)).ToList()) Notify("OnTriggerExit2D", pair);
            touching = now;
        }

        static void Notify(string message, (Collider2D a, Collider2D b) pair) {
            if (pair.a.destroyed || pair.b.destroyed) return;
            foreach (var behaviour in pair.a.gameObject.components.OfType<MonoBehaviour>().ToList()) Engine.Send(behaviour, message, pair.b);
            foreach (var behaviour in pair.b.gameObject.components.OfType<MonoBehaviour>().ToList()) Engine.Send(behaviour, message, pair.a);
        }
    }
}
