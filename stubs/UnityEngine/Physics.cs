// Stand-in for Unity's physics: colliders answer queries against their world bounds; bodies move by their velocity each fixed step;
// a character controller's fall stops on what is below it.
// Contacts are the host's part: it sends OnTriggerEnter/OnCollisionEnter messages itself.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public enum ForceMode { Force, Acceleration, Impulse, VelocityChange }

    [Serializable]
    public struct LayerMask
    {
        public int value;
        public static implicit operator int(LayerMask mask) => mask.value;
        public static implicit operator LayerMask(int v) => new LayerMask { value = v };
        public static int NameToLayer(string layerName) => Array.IndexOf(Names, layerName);
        internal static readonly string[] Names = { "Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI", "", "", "Ground", "Player", "Enemy", "GameController" };
    }

    public class Collider : Component
    {
        public bool enabled { get; set; } = true;
        public bool isTrigger { get; set; }
        public Rigidbody attachedRigidbody => GetComponentInParent<Rigidbody>();
        internal virtual Vector3 LocalSize => Vector3.one;
        internal virtual Vector3 LocalCenter => Vector3.zero;
        /// <summary>
        /// Every collider here, spheres and capsules included, is treated as the world-axis box
        /// enclosing its transformed local box, so all the queries below test boxes, whereas Unity
        /// tests the real shapes.
        /// </summary>
        public Bounds bounds
        {
            get
            {
                var b = new Bounds(transform.TransformPoint(LocalCenter), Vector3.zero);
                var e = LocalSize * 0.5f;
                for (int i = 0; i < 8; i++)
                    b.Encapsulate(transform.TransformPoint(LocalCenter + new Vector3((i & 1) == 0 ? -e.x : e.x, (i & 2) == 0 ? -e.y : e.y, (i & 4) == 0 ? -e.z : e.z)));
                return b;
            }
        }
        public Vector3 ClosestPoint(Vector3 position) => bounds.ClosestPoint(position);
        public Vector3 ClosestPointOnBounds(Vector3 position) => bounds.ClosestPoint(position);
    }
    public class BoxCollider : Collider
    {
        public Vector3 center { get; set; }
        public Vector3 size { get; set; } = Vector3.one;
        internal override Vector3 LocalSize => size;
        internal override Vector3 LocalCenter => center;
    }
    public class SphereCollider : Collider
    {
        public Vector3 center { get; set; }
        public float radius { get; set; } = 0.5f;
        internal override Vector3 LocalSize => Vector3.one * radius * 2;
        internal override Vector3 LocalCenter => center;
    }
    public class CapsuleCollider : Collider
    {
        public Vector3 center { get; set; }
        public float radius { get; set; } = 0.5f;
        public float height { get; set; } = 2f;
        internal override Vector3 LocalSize => new Vector3(radius * 2, Mathf.Max(height, radius * 2), radius * 2);
        internal override Vector3 LocalCenter => center;
    }
    /// <summary>
    /// A mesh collider here keeps the default unit box around its transform whatever its mesh,
    /// unlike Unity.
    /// </summary>
    public class MeshCollider : Collider
    {
        public bool convex { get; set; }
    }
    public class CharacterController : Collider
    {
        public Vector3 center { get; set; }
        public float radius { get; set; } = 0.5f;
        public float height { get; set; } = 2f;
        public Vector3 velocity { get; private set; }
        public bool isGrounded { get; private set; }
        internal override Vector3 LocalSize => new Vector3(radius * 2, Mathf.Max(height, radius * 2), radius * 2);
        internal override Vector3 LocalCenter => center;
        public void Move(Vector3 motion)
        {
            // Its collisions stop a fall on the first solid collider of another body below its base.
            var b = bounds;
            var ground = motion.y < 0 ? Physics.RaycastAll(new Vector3(b.center.x + motion.x, b.min.y, b.center.z + motion.z), Vector3.down, -motion.y)
                .FirstOrDefault(h => !h.collider.isTrigger && h.collider.transform.root != transform.root) : default;
            isGrounded = ground.collider != null;
            if (isGrounded) motion.y = -ground.distance;
            transform.position += motion;
            velocity = Time.deltaTime > 0 ? motion / Time.deltaTime : Vector3.zero;
        }
    }

    public class Rigidbody : Component
    {
        public Vector3 velocity { get; set; }
        public Vector3 angularVelocity { get; set; }
        public bool useGravity { get; set; } = true;
        public bool isKinematic { get; set; }
        public Vector3 position { get => transform.position; set => transform.position = value; }
        public Quaternion rotation { get => transform.rotation; set => transform.rotation = value; }
        public void MovePosition(Vector3 position) => transform.position = position;
        public void MoveRotation(Quaternion rot) => transform.rotation = rot;
        public void AddForce(Vector3 force) => AddForce(force, ForceMode.Force);
        public void AddForce(Vector3 force, ForceMode mode)
        {
            if (isKinematic) return;
            // No mass here: a force or acceleration acts over one fixed step, an impulse or velocity change at once.
            velocity += mode == ForceMode.Force || mode == ForceMode.Acceleration ? force * Time.fixedDeltaTime : force;
        }
        /// <summary>
        /// The position is ignored here, so no torque arises, whereas in Unity a force applied away
        /// from the centre of mass also spins the body.
        /// </summary>
        public void AddForceAtPosition(Vector3 force, Vector3 position) => AddForce(force, ForceMode.Force);
        public void AddExplosionForce(float explosionForce, Vector3 explosionPosition, float explosionRadius)
            => AddExplosionForce(explosionForce, explosionPosition, explosionRadius, 0f, ForceMode.Force);
        public void AddExplosionForce(float explosionForce, Vector3 explosionPosition, float explosionRadius, float upwardsModifier)
            => AddExplosionForce(explosionForce, explosionPosition, explosionRadius, upwardsModifier, ForceMode.Force);
        public void AddExplosionForce(float explosionForce, Vector3 explosionPosition, float explosionRadius, float upwardsModifier, ForceMode mode)
        {
            var dir = transform.position - (explosionPosition - Vector3.up * upwardsModifier);
            float dist = dir.magnitude;
            if (explosionRadius > 0 && dist > explosionRadius) return;
            float falloff = explosionRadius > 0 ? 1f - dist / explosionRadius : 1f;
            AddForce((dist > 0 ? dir / dist : Vector3.up) * explosionForce * falloff, mode);
        }

        /// <summary>
        /// Each fixed step moves non-kinematic bodies by their velocity alone, and useGravity is
        /// never read, so bodies here do not fall as they would in Unity.
        /// </summary>
        static Rigidbody() { Host.FixedStep += dt => { foreach (var rb in Object.FindObjectsOfType<Rigidbody>()) if (!rb.isKinematic) rb.transform.position += rb.velocity * dt; }; }
    }

    public struct ContactPoint
    {
        public Vector3 point, normal;
    }

    public class Collision
    {
        public Collider collider { get; set; }
        public Transform transform => collider != null ? collider.transform : null;
        public GameObject gameObject => collider != null ? collider.gameObject : null;
        public Rigidbody rigidbody => collider != null ? collider.attachedRigidbody : null;
        public Vector3 relativeVelocity { get; set; }
        public ContactPoint[] contacts { get; set; } = new ContactPoint[0];
    }

    public struct RaycastHit
    {
        public Vector3 point { get; set; }
        public Vector3 normal { get; set; }
        public float distance { get; set; }
        public Collider collider { get; set; }
        public Transform transform => collider != null ? collider.transform : null;
        public Rigidbody rigidbody => collider != null ? collider.attachedRigidbody : null;
    }

    public static class Physics
    {
        const int DefaultRaycastLayers = ~(1 << 2);
        static IEnumerable<Collider> Colliders(int layerMask)
            => Object.FindObjectsOfType<Collider>().Where(c => c.enabled && (layerMask & (1 << c.gameObject.layer)) != 0);

        public static RaycastHit[] RaycastAll(Vector3 origin, Vector3 direction, float maxDistance = Mathf.Infinity, int layerMask = DefaultRaycastLayers)
            => RaycastAll(new Ray(origin, direction), maxDistance, layerMask);
        public static RaycastHit[] RaycastAll(Ray ray, float maxDistance = Mathf.Infinity, int layerMask = DefaultRaycastLayers)
        {
            var hits = new List<RaycastHit>();
            foreach (var c in Colliders(layerMask))
            {
                var b = c.bounds;
                // As in Unity, a ray does not hit a collider its origin is inside.
                if (!b.IntersectRay(ray, out float d) || d < 0f || d > maxDistance) continue;
                var p = ray.GetPoint(d);
                hits.Add(new RaycastHit { collider = c, distance = d, point = p, normal = Normal(b, p) });
            }
            // Hits are sorted nearest first here, whereas Unity leaves the order of RaycastAll
            // results undefined.
            return hits.OrderBy(h => h.distance).ToArray();
        }
        static Vector3 Normal(Bounds b, Vector3 p)
        {
            var local = p - b.center;
            var e = b.extents;
            float nx = e.x > 0 ? Mathf.Abs(local.x) / e.x : 0, ny = e.y > 0 ? Mathf.Abs(local.y) / e.y : 0, nz = e.z > 0 ? Mathf.Abs(local.z) / e.z : 0;
            if (nx >= ny && nx >= nz) return new Vector3(Mathf.Sign(local.x), 0, 0);
            if (ny >= nz) return new Vector3(0, Mathf.Sign(local.y), 0);
            return new Vector3(0, 0, Mathf.Sign(local.z));
        }

        public static bool Raycast(Vector3 origin, Vector3 direction, float maxDistance = Mathf.Infinity, int layerMask = DefaultRaycastLayers)
            => Raycast(origin, direction, out _, maxDistance, layerMask);
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance = Mathf.Infinity, int layerMask = DefaultRaycastLayers)
            => Raycast(new Ray(origin, direction), out hitInfo, maxDistance, layerMask);
        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance = Mathf.Infinity, int layerMask = DefaultRaycastLayers)
        {
            var hits = RaycastAll(ray, maxDistance, layerMask);
            hitInfo = hits.FirstOrDefault();
            return hits.Length > 0;
        }

        public static RaycastHit[] SphereCastAll(Vector3 origin, float radius, Vector3 direction, float maxDistance = Mathf.Infinity, int layerMask = DefaultRaycastLayers)
        {
            var ray = new Ray(origin, direction);
            var hits = new List<RaycastHit>();
            foreach (var c in Colliders(layerMask))
            {
                var b = c.bounds;
                b.Expand(radius * 2);
                if (!b.IntersectRay(ray, out float d) || (d = Mathf.Max(d, 0)) > maxDistance) continue;
                // No normal is set, so it stays zero, whereas Unity gives the surface normal. A
                // collider already overlapping at the start gets distance 0 and its closest point
                // here, whereas Unity gives a zero point.
                hits.Add(new RaycastHit { collider = c, distance = d, point = c.bounds.ClosestPoint(ray.GetPoint(d)) });
            }
            return hits.ToArray();
        }

        public static Collider[] OverlapSphere(Vector3 position, float radius, int layerMask = ~0)
            => Colliders(layerMask).Where(c => c.bounds.SqrDistance(position) <= radius * radius).ToArray();
    }
}

namespace UnityEngine
{
    public class Collider2D : Behaviour
    {
        public bool isTrigger { get; set; }
        public Bounds bounds => new Bounds(transform.position, transform.lossyScale);
    }
    public class PolygonCollider2D : Collider2D { }
    public class Rigidbody2D : Component
    {
        public bool isKinematic { get; set; }
    }
    public struct RaycastHit2D
    {
        public Collider2D collider { get; set; }
        public Transform transform => collider != null ? collider.transform : null;
    }
    public static class Physics2D
    {
        /// <summary>
        /// The direction is ignored and no sweep takes place. Only colliders whose centre lies
        /// within the radius of the origin count, whereas Unity casts the circle along the
        /// direction.
        /// </summary>
        public static RaycastHit2D[] CircleCastAll(Vector2 origin, float radius, Vector2 direction)
            => Object.FindObjectsOfType<Collider2D>().Where(c => c.enabled && Vector2.Distance(c.transform.position, origin) <= radius)
                .Select(c => new RaycastHit2D { collider = c }).ToArray();
    }
}
