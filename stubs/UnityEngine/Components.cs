// Stand-in for the Unity engine: renderers, colliders, cameras, raycasts, input, animators,
// audio and particles. Nothing is drawn or heard; what the code sets is kept.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Renderer : Component
    {
        public bool enabled { get; set; } = true;
        public int sortingOrder { get; set; }

        /// <summary>
        /// A unit box at the transform scaled by lossyScale, not the mesh bounds Unity reports.
        /// </summary>
        public Bounds bounds => new Bounds(transform.position, transform.lossyScale);
    }

    public class MeshRenderer : Renderer { }

    public class Collider : Component
    {
        public bool enabled { get; set; } = true;

        public virtual Bounds bounds => new Bounds(transform.position, transform.lossyScale);
    }

    /// <summary>A box in the XY plane: its centre and size scale with the transform.</summary>
    public class BoxCollider : Collider
    {
        public Vector3 center { get; set; }
        public Vector3 size { get; set; } = Vector3.one;

        public override Bounds bounds
        {
            get
            {
                var s = transform.lossyScale;
                // Rotation is ignored, so a turned box keeps its unturned extents, unlike Unity's
                // enclosing bounds.
                return new Bounds(transform.TransformPoint(center),
                    new Vector3(Math.Abs(size.x * s.x), Math.Abs(size.y * s.y), Math.Abs(size.z * s.z)));
            }
        }
    }

    public struct RaycastHit
    {
        public Collider collider { get; internal set; }
        public Vector3 point { get; internal set; }
        public float distance { get; internal set; }
        public Transform transform => collider?.transform;
    }

    public struct LayerMask
    {
        public int value;

        public static implicit operator int(LayerMask m) => m.value;
        public static implicit operator LayerMask(int v) => new LayerMask { value = v };
    }

    public static class Physics
    {
        public const int DefaultRaycastLayers = -5;

        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hit) => Raycast(new Ray(origin, direction), out hit);

        /// <summary>Sweeps along z: a collider is hit where its box lies within radius of the capsule's XY ends.</summary>
        public static RaycastHit[] CapsuleCastAll(Vector3 point1, Vector3 point2, float radius, Vector3 direction, float maxDistance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers)
        {
            var result = new List<RaycastHit>();
            foreach (var go in Engine.ActiveObjects())
            {
                if ((layerMask & (1 << go.layer)) == 0) continue;
                foreach (var c in go.GetComponents<Collider>())
                {
                    var b = c.bounds;
                    if (!c.enabled || Math.Min(BoxDistance(b, point1), BoxDistance(b, point2)) > radius) continue;
                    // Only the z gap from point1 counts. The hit point is the box centre, not a
                    // contact point as in Unity.
                    float distance = Math.Max(0f, (b.min.z - point1.z) * Math.Sign(direction.z == 0 ? 1 : direction.z));
                    if (distance <= maxDistance) result.Add(new RaycastHit { collider = c, distance = distance, point = b.center });
                }
            }
            return result.OrderBy(h => h.distance).ToArray();
        }

        private static float BoxDistance(Bounds b, Vector3 p)
        {
            float dx = Math.Max(0f, Math.Max(b.min.x - p.x, p.x - b.max.x)), dy = Math.Max(0f, Math.Max(b.min.y - p.y, p.y - b.max.y));
            return (float)Math.Sqrt(dx * dx + dy * dy);
        }

        public static bool Raycast(Ray ray, out RaycastHit hit) => Raycast(ray, out hit, float.PositiveInfinity, DefaultRaycastLayers);

        public static bool Raycast(Ray ray, out RaycastHit hit, float maxDistance) => Raycast(ray, out hit, maxDistance, DefaultRaycastLayers);

        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hit, float maxDistance, int layerMask) => Raycast(new Ray(origin, direction), out hit, maxDistance, layerMask);

        public static bool Raycast(Ray ray, out RaycastHit hit, float maxDistance, int layerMask)
        {
            var hits = RaycastAll(ray, maxDistance, layerMask);
            hit = hits.FirstOrDefault();
            return hits.Length > 0;
        }

        /// <summary>Rays run along z: a collider is hit where its box holds the ray's XY point.</summary>
        public static RaycastHit[] RaycastAll(Ray ray, float maxDistance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers)
        {
            var result = new List<RaycastHit>();
            foreach (var go in Engine.ActiveObjects())
            {
                if ((layerMask & (1 << go.layer)) == 0) continue;
                foreach (var c in go.GetComponents<Collider>())
                {
                    if (!c.enabled) continue;
                    var b = c.bounds;
                    if (ray.origin.x < b.min.x || ray.origin.x > b.max.x || ray.origin.y < b.min.y || ray.origin.y > b.max.y) continue;
                    // Unlike Unity, a box that holds the ray's origin is still hit, at distance 0.
                    float distance = Math.Max(0f, (b.min.z - ray.origin.z) * Math.Sign(ray.direction.z == 0 ? 1 : ray.direction.z));
                    if (distance > maxDistance) continue;
                    result.Add(new RaycastHit { collider = c, distance = distance, point = new Vector3(ray.origin.x, ray.origin.y, ray.origin.z + distance) });
                }
            }
            return result.OrderBy(h => h.distance).ToArray();
        }
    }

    /// <summary>An orthographic camera: screen pixels map to world units around its position.</summary>
    public class Camera : Behaviour
    {
        public float orthographicSize { get; set; } = 5f;
        /// <summary>
        /// Unity cameras start out perspective, but here the projection is orthographic whatever
        /// this holds.
        /// </summary>
        public bool orthographic { get; set; } = true;
        public float depth { get; set; }

        public static Camera main
        {
            get
            {
                var cams = Engine.ActiveObjects().SelectMany(g => g.GetComponents<Camera>()).Where(c => c.enabled).ToList();
                // Falls back to any enabled camera, where Unity gives null when none is tagged
                // MainCamera.
                return cams.FirstOrDefault(c => c.CompareTag("MainCamera")) ?? cams.FirstOrDefault();
            }
        }

        public float aspect => (float)Screen.width / Screen.height;

        private float UnitsPerPixel => 2f * orthographicSize / Screen.height;

        public Vector3 ScreenToWorldPoint(Vector3 p)
        {
            var pos = transform.position;
            return new Vector3(pos.x + (p.x - Screen.width / 2f) * UnitsPerPixel, pos.y + (p.y - Screen.height / 2f) * UnitsPerPixel, pos.z + p.z);
        }

        public Vector3 WorldToScreenPoint(Vector3 w)
        {
            var pos = transform.position;
            return new Vector3((w.x - pos.x) / UnitsPerPixel + Screen.width / 2f, (w.y - pos.y) / UnitsPerPixel + Screen.height / 2f, w.z - pos.z);
        }

        public Ray ScreenPointToRay(Vector3 p)
        {
            var world = ScreenToWorldPoint(new Vector3(p.x, p.y, 0));
            // The camera's rotation is ignored, so rays always point along +z.
            return new Ray(new Vector3(world.x, world.y, transform.position.z), Vector3.forward);
        }
    }

    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

    public struct Touch
    {
        public int fingerId { get; internal set; }
        public Vector2 position { get; internal set; }
        public Vector2 deltaPosition { get; internal set; }
        public TouchPhase phase { get; internal set; }
    }

    /// <summary>One pointer, pressed, moved and released by the host: the mouse and touch 0.</summary>
    public static class Input
    {
        public static Vector3 mousePosition => Engine.PointerPosition;

        /// <summary>
        /// Only button 0 is modelled, and other buttons always read false.
        /// </summary>
        public static bool GetMouseButtonDown(int button) => button == 0 && Engine.PointerPressedThisFrame;
        public static bool GetMouseButton(int button) => button == 0 && (Engine.PointerDown || Engine.PointerPressedThisFrame);
        public static bool GetMouseButtonUp(int button) => button == 0 && Engine.PointerReleasedThisFrame;

        public static int touchCount => Engine.PointerDown || Engine.PointerPressedThisFrame || Engine.PointerReleasedThisFrame ? 1 : 0;

        public static Touch GetTouch(int index)
        {
            if (index != 0 || touchCount == 0) throw new ArgumentException("Index out of bounds.");
            var phase = Engine.PointerPressedThisFrame ? TouchPhase.Began
                : Engine.PointerReleasedThisFrame ? TouchPhase.Ended
                : Engine.PointerDelta != Vector2.zero ? TouchPhase.Moved : TouchPhase.Stationary;
            return new Touch { position = Engine.PointerPosition, deltaPosition = Engine.PointerDelta, phase = phase };
        }

        public static Touch[] touches => touchCount == 0 ? new Touch[0] : new[] { GetTouch(0) };
    }

    public class Animator : Behaviour
    {
        /// <summary>
        /// Triggers are only recorded and are never consumed or used to change state, whereas Unity
        /// clears a trigger when a transition uses it.
        /// </summary>
        public readonly List<string> Triggers = new List<string>();
        public string State { get; private set; }

        public void SetTrigger(string name) { Triggers.Add(name); Debug.Log("[anim] " + gameObject.name + " " + name); }
        public void Play(string stateName) { State = stateName; }
        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) => new AnimatorStateInfo { Name = State };
        public void CrossFade(string stateName, float transitionDuration) => Play(stateName);
        public float speed { get; set; } = 1f;
        private readonly Dictionary<string, bool> _bools = new Dictionary<string, bool>();
        public void SetBool(string name, bool value) => _bools[name] = value;
        public bool GetBool(string name) => _bools.TryGetValue(name, out var v) && v;
    }

    public struct AnimatorStateInfo
    {
        internal string Name;
        public bool IsName(string name) => Name == name;
    }

    public class Animation : Behaviour
    {
        /// <summary>
        /// Plays nothing and always reports true.
        /// </summary>
        public bool Play() => true;
    }

    public class ParticleSystem : Component
    {
        public bool isPlaying { get; private set; }

        public bool enableEmission { get; set; } = true;
        public void Play() => isPlaying = true;
        public void Stop() => isPlaying = false;
    }

    public static class AudioListener
    {
        public static float volume { get; set; } = 1f;
    }

    /// <summary>Plays nothing: the clip counts as playing for its length.</summary>
    public class AudioSource : Behaviour
    {
        private float _startedAt = -1f;

        public AudioClip clip { get; set; }
        public float volume { get; set; } = 1f;
        public float pitch { get; set; } = 1f;
        public bool loop { get; set; }
        /// <summary>
        /// Only stored: nothing plays on its own when the object wakes, unlike Unity with a clip
        /// set.
        /// </summary>
        public bool playOnAwake { get; set; } = true;
        public bool mute { get; set; }

        public bool isPlaying => _startedAt >= 0 && (loop || Time.time - _startedAt < (clip?.length ?? 0));

        public void Play()
        {
            _startedAt = Time.time;
            Console.WriteLine("[sound] " + (clip != null ? clip.name : gameObject.name) + (volume <= 0f ? " (silent)" : ""));
        }

        public void Stop() => _startedAt = -1f;
        /// <summary>
        /// Pause acts as Stop, whereas Unity keeps the play position.
        /// </summary>
        public void Pause() => _startedAt = -1f;
    }
}
