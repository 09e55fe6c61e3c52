// Stand-in for Unity's renderers, cameras, lights, particles and render settings: they store what they are told; nothing is drawn.
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// Renderers share one material array, cameras derive rays and screen points from Screen size
    /// and field of view, and particle systems count emissions and replay host-fed collision
    /// events.
    /// </summary>
    public class Renderer : Component
    {
        Material[] mats = { new Material() };
        public bool enabled { get; set; } = true;
        /// <summary>
        /// Returns the stored material itself, while Unity's renderer.material hands back a
        /// per-renderer copy.
        /// </summary>
        public Material material { get => mats[0]; set => mats[0] = value; }
        public Material[] materials { get => mats; set => mats = value; }
        /// <summary>
        /// A box at the position sized by lossyScale, not a mesh's world bounds as in Unity.
        /// </summary>
        public Bounds bounds => new Bounds(transform.position, transform.lossyScale);
        /// <summary>
        /// Checks enabled and active state only; in Unity it depends on whether a camera sees the
        /// renderer.
        /// </summary>
        public bool isVisible => enabled && gameObject.activeInHierarchy;
    }
    public class MeshRenderer : Renderer { }
    public class SkinnedMeshRenderer : Renderer
    {
        readonly Dictionary<int, float> weights = new Dictionary<int, float>();
        public float GetBlendShapeWeight(int index) => weights.TryGetValue(index, out var w) ? w : 0f;
        public void SetBlendShapeWeight(int index, float value) => weights[index] = value;
    }
    public class LineRenderer : Renderer
    {
        readonly Vector3[] points = new Vector3[2];
        public void SetPosition(int index, Vector3 position) => points[index] = position;
        public Vector3 GetPosition(int index) => points[index];
    }
    public class SpriteRenderer : Renderer
    {
        public Sprite sprite { get; set; }
        public Color color { get; set; } = Color.white;
        public int sortingOrder { get; set; }
    }
    public class TextMesh : Component
    {
        public int fontSize { get; set; }
        public string text { get; set; }
        public Color color { get; set; } = Color.white;
    }

    public class ParticleSystem : Component
    {
        public bool isPlaying { get; private set; }
        public int emitted { get; private set; }
        /// <summary>
        /// Play, Stop and Clear only set these fields, withChildren is ignored, and nothing is
        /// simulated.
        /// </summary>
        public void Play() => isPlaying = true;
        public void Play(bool withChildren) => isPlaying = true;
        public void Stop() => isPlaying = false;
        public void Stop(bool withChildren) => isPlaying = false;
        public void Clear() => emitted = 0;
        public void Clear(bool withChildren) => emitted = 0;
        public void Emit(int count) => emitted += count;
        public float startSize { get; set; } = 1f;
        public CollisionModule collision => new CollisionModule { system = this };
        public struct CollisionModule
        {
            internal ParticleSystem system;
            public LayerMask collidesWith { get => system.collidesWith; set => system.collidesWith = value; }
        }
        LayerMask collidesWith = ~0;
        readonly Dictionary<GameObject, List<ParticleCollisionEvent>> hits = new Dictionary<GameObject, List<ParticleCollisionEvent>>();
        // Host-only: this frame's particle hits on `other`, which GetCollisionEvents reads before the host sends OnParticleCollision.
        public void SetCollisionEvents(GameObject other, params ParticleCollisionEvent[] events) => hits[other] = new List<ParticleCollisionEvent>(events);
        public int GetCollisionEvents(GameObject go, List<ParticleCollisionEvent> collisionEvents)
        {
            collisionEvents.Clear();
            if (hits.TryGetValue(go, out var list)) collisionEvents.AddRange(list);
            return collisionEvents.Count;
        }
    }
    public struct ParticleCollisionEvent
    {
        // Host-only constructor: where a particle hit and how fast it went.
        public ParticleCollisionEvent(Vector3 intersection, Vector3 velocity) { this.intersection = intersection; this.velocity = velocity; }
        public Vector3 intersection { get; }
        public Vector3 velocity { get; }
    }

    public class Camera : Behaviour
    {
        public float fieldOfView = 60f;
        public Color backgroundColor;
        public RenderTexture targetTexture;

        public static Camera main
        {
            get
            {
                foreach (var go in Host.SceneObjects())
                    if (go.activeInHierarchy && go.tag == "MainCamera")
                        foreach (var c in go.GetComponents<Camera>()) if (c.enabled) return c;
                return null;
            }
        }
        public void Render() { }

        // The view's half-height at distance 1, and its width over height.
        float Tan => Mathf.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad);
        static float Aspect => (float)Screen.width / Screen.height;

        /// <summary>
        /// Rays start at the camera position and span the whole Screen, whereas Unity starts them
        /// on the near clip plane and uses the camera's pixel rect.
        /// </summary>
        public Ray ScreenPointToRay(Vector3 pos)
        {
            float aspect = Aspect, tan = Tan;
            float x = (pos.x / Screen.width * 2f - 1f) * tan * aspect;
            float y = (pos.y / Screen.height * 2f - 1f) * tan;
            return new Ray(transform.position, transform.rotation * new Vector3(x, y, 1f));
        }
        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            var local = Quaternion.Inverse(transform.rotation) * (position - transform.position);
            float aspect = Aspect, tan = Tan;
            float z = local.z == 0 ? 1e-5f : local.z;
            return new Vector3((local.x / (z * tan * aspect) + 1f) * 0.5f * Screen.width, (local.y / (z * tan) + 1f) * 0.5f * Screen.height, local.z);
        }
        public Vector3 ScreenToWorldPoint(Vector3 pos)
        {
            var ray = ScreenPointToRay(pos);
            var dir = Quaternion.Inverse(transform.rotation) * ray.direction;
            return ray.origin + ray.direction * (pos.z / dir.z);
        }
    }

    public class RenderTexture : Texture { }

    public class Light : Behaviour
    {
        public Color color { get; set; } = Color.white;
    }

    public static class RenderSettings
    {
        static RenderSettings() => Host.HostReset += () => { fogColor = ambientSkyColor = default; skybox = null; };
        public static Color fogColor { get; set; }
        public static Color ambientSkyColor { get; set; }
        public static Material skybox { get; set; }
    }
}
