// Stand-in for the Unity engine player: the world of objects, their messages, coroutines,
// invokes, frames, the pointer and scene loading. The host drives it through this class.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class Engine
    {
        /// <summary>
        /// Every frame advances time by exactly this, where Unity's frame time varies.
        /// </summary>
        public const float FrameTime = 1f / 30f;

        internal static readonly List<GameObject> Objects = new List<GameObject>();
        private static readonly List<MonoBehaviour> Behaviours = new List<MonoBehaviour>();
        private static readonly List<Coroutine> Coroutines = new List<Coroutine>();
        private static readonly List<InvokeEntry> Invokes = new List<InvokeEntry>();
        private static readonly List<(Object obj, float time)> DestroyQueue = new List<(Object, float)>();
        private static readonly Dictionary<string, Action> SceneBuilders = new Dictionary<string, Action>();
        private static readonly List<string> SceneOrder = new List<string>();
        private static readonly Dictionary<string, Func<GameObject>> PrefabBuilders = new Dictionary<string, Func<GameObject>>();
        private static readonly Dictionary<string, GameObject> Prefabs = new Dictionary<string, GameObject>();
        private static readonly Dictionary<(Type, string), MethodInfo> MethodCache = new Dictionary<(Type, string), MethodInfo>();
        private static string _pendingScene;
        private static GameObject _pressed;

        internal static bool BuildingAsset;
        private static bool _buildingScene;
        private static readonly List<Component> PendingAwake = new List<Component>();

        internal static Scene ActiveScene = new Scene("", -1);
        internal static readonly Scene DontDestroyScene = new Scene("DontDestroyOnLoad", -1);

        public static int FrameCount { get; private set; }
        public static bool PointerDown { get; private set; }
        public static Vector2 PointerPosition { get; private set; }
        internal static bool PointerPressedThisFrame, PointerReleasedThisFrame;
        internal static Vector2 PointerDelta;

        /// <summary>Runs once a frame after the Update messages: plug-ins (tweens) hook in here.</summary>
        public static event Action FrameUpdate;

        /// <summary>Raised when a scene has been loaded, with its name.</summary>
        public static event Action<string> SceneLoaded;

        #region Registration

        public static void RegisterScene(string name, Action builder)
        {
            if (!SceneBuilders.ContainsKey(name)) SceneOrder.Add(name);
            SceneBuilders[name] = builder;
        }

        public static void RegisterPrefab(string path, Func<GameObject> builder) => PrefabBuilders[path] = builder;


        internal static GameObject LoadPrefab(string path)
        {
            if (Prefabs.TryGetValue(path, out var prefab)) return prefab;
            if (!PrefabBuilders.TryGetValue(path, out var builder)) return null;
            prefab = Asset(builder);
            prefab.name = path.Substring(path.LastIndexOf('/') + 1);
            return Prefabs[path] = prefab;
        }

        /// <summary>Builds a prefab asset: a template outside the world, with no messages, for Instantiate.</summary>
        public static GameObject Asset(Func<GameObject> builder)
        {
            bool was = BuildingAsset;
            BuildingAsset = true;
            GameObject prefab;
            try { prefab = builder(); }
            finally { BuildingAsset = was; }
            MarkAsset(prefab.transform);
            return prefab;
        }

        private static void MarkAsset(Transform t)
        {
            t.gameObject._isAsset = true;
            Objects.Remove(t.gameObject);
            foreach (var c in t._children) MarkAsset(c);
        }

        /// <summary>Clears the whole world, the registrations stay. Used between tests.</summary>
        public static void Reset()
        {
            // Objects that OnDisable or OnDestroy make while the world goes (a singleton's Instance) go too.
            for (int pass = 0; pass < 3 && Objects.Any(g => g.transform.parent == null); pass++)
                foreach (var go in Objects.Where(g => g.transform.parent == null).ToList()) DestroyNow(go);
            Objects.Clear(); Behaviours.Clear(); Coroutines.Clear(); Invokes.Clear(); DestroyQueue.Clear();
            PendingAwake.Clear(); Prefabs.Clear();
            _pendingScene = null; _pressed = null; PointerDown = false;
            ActiveScene = new Scene("", -1);
            Time.Reset();
            PlayerPrefs.Reload();
            Application.Reset();
            Screen.width = 1920; Screen.height = 1080;
        }

        #endregion

        #region Scenes

        internal static void RequestScene(string name)
        {
            if (!SceneBuilders.ContainsKey(name)) throw new ArgumentException("Scene '" + name + "' couldn't be loaded: it is not registered.");
            _pendingScene = name;
            // Outside a frame the scene loads at once, whereas Unity's LoadScene always completes
            // in a later frame. Inside a frame the load waits until Step finishes that frame.
            if (!InFrame) LoadPendingScene();
        }

        private static bool InFrame;

        private static void LoadPendingScene()
        {
            var name = _pendingScene;
            _pendingScene = null;
            foreach (var go in Objects.Where(g => g.transform.parent == null && g._scene != DontDestroyScene).ToList())
                DestroyNow(go);
            // The build index is the scene's order of registration, not a position in a build
            // list.
            ActiveScene = new Scene(name, SceneOrder.IndexOf(name));
            _buildingScene = true;
            try { SceneBuilders[name](); }
            finally { _buildingScene = false; }
            AwakePending();
            Console.WriteLine("[scene] " + name);
            foreach (var b in Behaviours.ToList())
                if (!b._destroyed && b.gameObject.activeInHierarchy)
                    Message(b, "OnLevelWasLoaded", new object[] { ActiveScene.buildIndex });
            SceneLoaded?.Invoke(name);
        }

        #endregion

        #region Life cycle

        internal static void ComponentAdded(Component c)
        {
            if (c is MonoBehaviour mb) Behaviours.Add(mb);
            if (_buildingScene) { PendingAwake.Add(c); return; }
            if (c.gameObject.activeInHierarchy) Wake(c);
        }

        private static void AwakePending()
        {
            var list = PendingAwake.ToList();
            PendingAwake.Clear();
            foreach (var c in list)
                if (!c._destroyed && c.gameObject.activeInHierarchy) Wake(c);
        }

        private static void Wake(Component c)
        {
            if (!(c is MonoBehaviour mb) || mb._awoken) return;
            mb._awoken = true;
            Message(mb, "Awake");
            if (!mb._destroyed && mb.enabled && mb.gameObject.activeInHierarchy) Message(mb, "OnEnable");
        }

        internal static void ActiveChanged(GameObject go, bool nowActive)
        {
            foreach (var t in Hierarchy(go.transform))
            {
                if (t != go.transform && !t.gameObject._activeSelf) continue;
                foreach (var mb in t.gameObject._components.OfType<MonoBehaviour>().ToList())
                {
                    if (nowActive)
                    {
                        if (_buildingScene) continue;
                        if (!mb._awoken) Wake(mb);
                        else if (mb.enabled) Message(mb, "OnEnable");
                    }
                    else
                    {
                        StopCoroutines(mb, c => true);
                        if (mb._awoken && mb.enabled) Message(mb, "OnDisable");
                    }
                }
            }
        }

        private static IEnumerable<Transform> Hierarchy(Transform t)
        {
            yield return t;
            foreach (var c in t._children.ToList())
                foreach (var d in Hierarchy(c)) yield return d;
        }

        internal static void EnabledChanged(Behaviour b, bool enabled)
        {
            if (!(b is MonoBehaviour mb)) return;
            if (enabled) { if (!mb._awoken) Wake(mb); else Message(mb, "OnEnable"); }
            else if (mb._awoken) Message(mb, "OnDisable");
        }

        internal static void ScheduleDestroy(Object obj, float time) => DestroyQueue.Add((obj, time));

        internal static void DestroyNow(Object obj)
        {
            if (obj == null) return;
            if (obj is GameObject go)
            {
                foreach (var child in go.transform._children.ToList()) DestroyNow(child.gameObject);
                bool active = go.activeInHierarchy;
                foreach (var c in go._components.ToList()) DestroyComponent(c, active);
                go.transform.parent?._children.Remove(go.transform);
                go._destroyed = true;
                Objects.Remove(go);
            }
            else if (obj is Component c)
            {
                if (c is Transform) { DestroyNow(c.gameObject); return; }
                DestroyComponent(c, c.gameObject.activeInHierarchy);
                c.gameObject._components.Remove(c);
            }
            else obj._destroyed = true;
        }

        private static void DestroyComponent(Component c, bool active)
        {
            if (c._destroyed) return;
            if (c is MonoBehaviour mb)
            {
                StopCoroutines(mb, x => true);
                Invokes.RemoveAll(i => i.Target == mb);
                if (active && mb._awoken && mb.enabled) Message(mb, "OnDisable");
                if (mb._awoken) Message(mb, "OnDestroy");
                Behaviours.Remove(mb);
            }
            c._destroyed = true;
        }

        #endregion

        #region Messages

        internal static MethodInfo FindMethod(Type type, string name, int argCount)
        {
            var key = (type, name + "/" + argCount);
            if (MethodCache.TryGetValue(key, out var cached)) return cached;
            MethodInfo found = null;
            for (var t = type; t != null && found == null; t = t.BaseType)
                found = t.GetMethods(BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .FirstOrDefault(m => m.Name == name && (m.GetParameters().Length == argCount || (argCount == 0 && m.GetParameters().All(p => p.IsOptional))));
            if (found == null && argCount > 0) found = FindMethod(type, name, 0);
            return MethodCache[key] = found;
        }

        internal static object CallMethod(MonoBehaviour target, string name, object[] args)
        {
            var m = FindMethod(target.GetType(), name, args?.Length ?? 0);
            if (m == null) return null;
            var ps = m.GetParameters();
            var callArgs = ps.Select((p, i) => args != null && i < args.Length ? args[i] : p.HasDefaultValue ? p.DefaultValue : null).ToArray();
            try { return m.Invoke(target, callArgs); }
            catch (TargetInvocationException e) { Debug.LogException(e.InnerException); return null; }
        }

        /// <summary>Sends a message by name; a Start or other message that returns IEnumerator runs as a coroutine.</summary>
        internal static bool Message(MonoBehaviour target, string name, object[] args = null)
        {
            if (FindMethod(target.GetType(), name, args?.Length ?? 0) == null) return false;
            var result = CallMethod(target, name, args);
            if (result is IEnumerator routine && !target._destroyed) StartCoroutine(target, routine);
            return true;
        }

        #endregion

        #region Coroutines and invokes

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            if (routine == null) return null;
            if (!owner.gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + owner.name + "' is inactive!");
                return null;
            }
            var co = new Coroutine(owner, routine);
            Coroutines.Add(co);
            Advance(co);
            return co;
        }

        internal static void StopCoroutines(MonoBehaviour owner, Func<Coroutine, bool> match)
        {
            foreach (var c in Coroutines.Where(c => c.Owner == owner && match(c)).ToList()) c.Done = true;
            Coroutines.RemoveAll(c => c.Done);
        }

        private static void Advance(Coroutine co)
        {
            while (!co.Done)
            {
                var top = co.Stack.Peek();
                bool moved;
                try { moved = top.MoveNext(); }
                catch (Exception e) { Debug.LogException(e); co.Done = true; break; }
                if (!moved)
                {
                    co.Stack.Pop();
                    if (co.Stack.Count == 0) { co.Done = true; break; }
                    continue;
                }
                var y = top.Current;
                if (y is IEnumerator nested) { co.Stack.Push(nested); continue; }
                co.Waiting = y;
                if (y is WaitForSeconds w) co.ResumeAt = Time.time + w.Seconds;
                co.StartedFrame = FrameCount;
                return;
            }
            Coroutines.Remove(co);
        }

        private static bool Ready(Coroutine co)
        {
            switch (co.Waiting)
            {
                // Waits resolve on frame boundaries. With 1/30 s frames, WaitForSeconds(0.1)
                // started at time t resumes three frames later, when time reaches t + 0.1, and the
                // 1e-4 slack absorbs float rounding.
                case WaitForSeconds _: return Time.time >= co.ResumeAt - 1e-4f;
                case Coroutine other: return other.Done;
                case CustomYieldInstruction custom: return !custom.keepWaiting;
                // WaitForEndOfFrame also lands here, so it resumes after the next frame's Update
                // rather than at the end of the current frame as in Unity.
                default: return co.StartedFrame < FrameCount;
            }
        }

        internal static void AddInvoke(MonoBehaviour target, string method, float delay, float repeat)
            => Invokes.Add(new InvokeEntry { Target = target, Method = method, Time = Time.time + delay, Repeat = repeat });

        internal static void CancelInvoke(MonoBehaviour target, string method)
            => Invokes.RemoveAll(i => i.Target == target && (method == null || i.Method == method));

        internal static bool IsInvoking(MonoBehaviour target, string method)
            => Invokes.Any(i => i.Target == target && (method == null || i.Method == method));

        private class InvokeEntry
        {
            public MonoBehaviour Target;
            public string Method;
            public float Time, Repeat;
        }

        #endregion

        #region Frames

        /// <summary>Runs one frame of 1/30 s.</summary>
        public static void Step()
        {
            InFrame = true;
            try { RunFrame(); }
            finally { InFrame = false; }
            if (_pendingScene != null) LoadPendingScene();
        }

        public static void Run(float seconds)
        {
            // Rounds up to whole frames, with at least one: Run(0.05) is 1.5 frames and runs 2,
            // and Run(0) runs 1.
            int frames = Math.Max(1, (int)Math.Ceiling(seconds / FrameTime - 1e-4));
            for (int i = 0; i < frames; i++) Step();
        }

        private static void RunFrame()
        {
            FrameCount++;
            Time.Advance(FrameTime);
            SendPointerMessages();

            foreach (var mb in Behaviours.ToList())
                if (!mb._started && Live(mb))
                {
                    mb._started = true;
                    Message(mb, "Start");
                }
            foreach (var mb in Behaviours.ToList())
                if (mb._started && Live(mb)) Message(mb, "Update");
            FrameUpdate?.Invoke();

            foreach (var inv in Invokes.Where(i => i.Time <= Time.time + 1e-4f).OrderBy(i => i.Time).ToList())
            {
                if (!Invokes.Contains(inv)) continue;
                // A repeat shorter than a frame is raised to one frame, so a repeating invoke
                // fires at most once a frame.
                if (inv.Repeat >= 0) inv.Time += Math.Max(inv.Repeat, FrameTime);
                else Invokes.Remove(inv);
                if (!inv.Target._destroyed) CallMethod(inv.Target, inv.Method, null);
            }

            foreach (var co in Coroutines.ToList())
            {
                if (co.Done || co.Owner._destroyed) { Coroutines.Remove(co); continue; }
                if (Ready(co)) Advance(co);
            }

            foreach (var mb in Behaviours.ToList())
                if (mb._started && Live(mb)) Message(mb, "LateUpdate");

            foreach (var d in DestroyQueue.Where(d => d.time <= Time.time + 1e-4f).ToList())
            {
                DestroyQueue.Remove(d);
                DestroyNow(d.obj);
            }

            PointerPressedThisFrame = PointerReleasedThisFrame = false;
            PointerDelta = Vector2.zero;
        }

        /// <summary>Sends a message to every live behaviour, as the player does for OnApplicationPause.</summary>
        public static void SendToAll(string message, object value)
        {
            foreach (var mb in Behaviours.ToList())
                if (mb._awoken && !mb._destroyed && mb.gameObject.activeInHierarchy) Message(mb, message, new[] { value });
        }

        private static bool Live(MonoBehaviour mb) => !mb._destroyed && mb._awoken && mb.enabled && mb.gameObject.activeInHierarchy;

        #endregion

        #region Pointer

        public static void PointerPress(Vector2 screen)
        {
            PointerPosition = screen;
            PointerDown = true;
            PointerPressedThisFrame = true;
            _pressedPending = true;
        }

        public static void PointerMove(Vector2 screen)
        {
            PointerDelta += screen - PointerPosition;
            PointerPosition = screen;
        }

        public static void PointerRelease()
        {
            PointerDown = false;
            PointerReleasedThisFrame = true;
            _releasePending = true;
        }

        private static bool _pressedPending, _releasePending;

        private static void SendPointerMessages()
        {
            if (_pressedPending)
            {
                _pressedPending = false;
                _pressed = ColliderUnderPointer()?.gameObject;
                if (_pressed != null) Broadcast(_pressed, "OnMouseDown");
            }
            else if (PointerDown && _pressed != null) Broadcast(_pressed, "OnMouseDrag");
            if (_releasePending)
            {
                _releasePending = false;
                var pressed = _pressed;
                _pressed = null;
                if (pressed != null && !pressed._destroyed)
                {
                    Broadcast(pressed, "OnMouseUp");
                    if (ColliderUnderPointer()?.gameObject == pressed) Broadcast(pressed, "OnMouseUpAsButton");
                }
            }
        }

        private static void Broadcast(GameObject go, string message)
        {
            foreach (var mb in go._components.OfType<MonoBehaviour>().ToList())
                if (Live(mb)) Message(mb, message);
        }

        /// <summary>The collider that the main camera sees under the pointer.</summary>
        public static Collider ColliderUnderPointer()
        {
            var cam = Camera.main;
            if (cam == null) return null;
            return Physics.Raycast(cam.ScreenPointToRay(PointerPosition), out var hit) ? hit.collider : null;
        }

        /// <summary>Every active object with an enabled collider, for the host's look.</summary>
        public static IEnumerable<GameObject> TappableObjects()
            => Objects.Where(g => g.activeInHierarchy && g._components.OfType<Collider>().Any(c => c.enabled)).ToList();

        public static IEnumerable<GameObject> ActiveObjects() => Objects.Where(g => g.activeInHierarchy).ToList();

        #endregion

        #region Instantiate

        internal static Object Clone(Object original, Vector3? position, Quaternion? rotation, Transform parent)
        {
            var sourceGo = original as GameObject ?? ((Component)original).gameObject;
            var map = new Dictionary<Object, Object>();
            var created = new List<Component>();
            var copy = CloneTree(sourceGo.transform, map, created);
            foreach (var c in created) RemapFields(c, map);
            if (parent != null) copy.transform.SetParent(parent, position == null);
            if (position != null) copy.transform.position = position.Value;
            if (rotation != null) copy.transform.rotation = rotation.Value;
            // Only copies of assets get the (Clone) suffix, whereas Unity adds it to every
            // instantiated object.
            if (sourceGo._isAsset) copy.name = sourceGo.name + "(Clone)";
            if (BuildingAsset) MarkAsset(copy.transform);
            else if (_buildingScene) PendingAwake.AddRange(created);
            else if (copy.activeInHierarchy)
                foreach (var c in created)
                    if (!c._destroyed && c.gameObject.activeInHierarchy) Wake(c);
            return map[original];
        }

        private static GameObject CloneTree(Transform source, Dictionary<Object, Object> map, List<Component> created)
        {
            var go = new GameObject(source.gameObject.name)
            {
                layer = source.gameObject.layer,
                tag = source.gameObject.tag
            };
            go._activeSelf = source.gameObject._activeSelf;
            map[source.gameObject] = go;
            map[source] = go.transform;
            go.transform.localPosition = source.localPosition;
            go.transform.localRotation = source.localRotation;
            go.transform.localScale = source.localScale;
            foreach (var c in source.gameObject._components)
            {
                if (c is Transform || c._destroyed) continue;
                var clone = (Component)RuntimeHelpers.GetUninitializedObject(c.GetType());
                // Copies every instance field, including private and non-serialized ones, where
                // Unity's Instantiate copies only serialized fields.
                foreach (var f in Fields(c.GetType())) f.SetValue(clone, f.GetValue(c));
                clone._gameObject = go;
                clone._destroyed = false;
                if (clone is MonoBehaviour mb) { mb._awoken = false; mb._started = false; }
                go._components.Add(clone);
                if (clone is MonoBehaviour b) Behaviours.Add(b);
                map[c] = clone;
                created.Add(clone);
            }
            foreach (var child in source._children)
            {
                var childCopy = CloneTree(child, map, created);
                childCopy.transform.SetParent(go.transform, false);
            }
            return go;
        }

        private static readonly Dictionary<Type, FieldInfo[]> FieldCache = new Dictionary<Type, FieldInfo[]>();

        private static FieldInfo[] Fields(Type type)
        {
            if (FieldCache.TryGetValue(type, out var fields)) return fields;
            var list = new List<FieldInfo>();
            for (var t = type; t != null && t != typeof(Object); t = t.BaseType)
                list.AddRange(t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly));
            return FieldCache[type] = list.ToArray();
        }

        private static void RemapFields(Component c, Dictionary<Object, Object> map)
        {
            foreach (var f in Fields(c.GetType()))
            {
                if (f.DeclaringType == typeof(Component) || f.DeclaringType == typeof(Behaviour) || f.DeclaringType == typeof(MonoBehaviour)) continue;
                f.SetValue(c, Remap(f.GetValue(c), map));
            }
        }

        /// <summary>References inside the copied tree point at the copies; lists, arrays and the game's [Serializable] classes are copied, as Unity's serialization copies them.</summary>
        private static object Remap(object value, Dictionary<Object, Object> map)
        {
            if (value is Object o) return map.TryGetValue(o, out var m) ? m : o;
            if (value is Array arr)
            {
                var copy = (Array)arr.Clone();
                for (int i = 0; i < copy.Length; i++) copy.SetValue(Remap(copy.GetValue(i), map), i);
                return copy;
            }
            if (value is IList list && value.GetType().IsGenericType && value.GetType().GetGenericTypeDefinition() == typeof(List<>))
            {
                var copy = (IList)Activator.CreateInstance(value.GetType());
                foreach (var e in list) copy.Add(Remap(e, map));
                return copy;
            }
            var type = value?.GetType();
            if (type != null && type.IsClass && type.IsDefined(typeof(SerializableAttribute), false) && type.Assembly != typeof(object).Assembly && !(value is Delegate))
            {
                var copy = RuntimeHelpers.GetUninitializedObject(type);
                for (var t = type; t != null && t != typeof(object); t = t.BaseType)
                    foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                        f.SetValue(copy, Remap(f.GetValue(value), map));
                return copy;
            }
            return value;
        }

        #endregion
    }

    public class Coroutine : YieldInstruction
    {
        internal readonly MonoBehaviour Owner;
        internal readonly IEnumerator Root;
        internal readonly Stack<IEnumerator> Stack = new Stack<IEnumerator>();
        internal object Waiting;
        internal float ResumeAt;
        internal int StartedFrame;
        internal bool Done;
        internal string MethodName;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine)
        {
            Owner = owner;
            Root = routine;
            Stack.Push(routine);
        }
    }

    public class YieldInstruction { }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float Seconds;
        public WaitForSeconds(float seconds) { Seconds = seconds; }
    }

    public sealed class WaitForEndOfFrame : YieldInstruction { }

    public abstract class CustomYieldInstruction : IEnumerator
    {
        public abstract bool keepWaiting { get; }
        public object Current => null;
        public bool MoveNext() => keepWaiting;
        public void Reset() { }
    }
}
