// Stand-in only, not Unity API: what Unity's player loop, devices, assets and scene loading do for the game's scripts.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class Host
    {
        static readonly List<GameObject> objects = new List<GameObject>();
        static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static readonly List<(MonoBehaviour owner, string method, float due, float repeat)> invokes = new List<(MonoBehaviour, string, float, float)>();
        static readonly List<(Object obj, float due)> destroys = new List<(Object, float)>();
        static readonly Dictionary<string, Object> resources = new Dictionary<string, Object>();
        static readonly List<(string name, Action build)> scenes = new List<(string, Action)>();
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        static (string name, LoadSceneMode mode)? pendingScene;
        internal static Scene activeScene = new Scene(string.Empty, -1);

        /// <summary>Exceptions the game's scripts threw; like Unity, the frame goes on after logging them.</summary>
        public static readonly List<Exception> Errors = new List<Exception>();
        /// <summary>Addresses passed to Application.OpenURL.</summary>
        public static readonly List<string> OpenedUrls = new List<string>();

        // ---- input devices ----
        internal static readonly HashSet<string> held = new HashSet<string>(), down = new HashSet<string>(), up = new HashSet<string>();
        internal static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
        internal static readonly List<AccelerationEvent> accelerations = new List<AccelerationEvent>();
        public static Vector3 MousePosition;
        public static void Press(string key) { key = key.ToLowerInvariant(); if (held.Add(key)) down.Add(key); }
        public static void Release(string key) { key = key.ToLowerInvariant(); if (held.Remove(key)) up.Add(key); }
        public static void SetAxis(string name, float value) => axes[name] = value;
        public static void AddAcceleration(Vector3 acceleration, float deltaTime)
            => accelerations.Add(new AccelerationEvent { acceleration = acceleration, deltaTime = deltaTime });

        // ---- assets and scenes ----
        /// <summary>A GameObject that stands for a prefab asset: it is outside the scene and its scripts do not run.</summary>
        public static GameObject Prefab(string name) => new GameObject(name, true);
        /// <summary>Stands an object the host set up for one the editor saved and the scene loaded: OnBeforeSerialize, the serializer's defaults, OnAfterDeserialize.</summary>
        public static void Saved(Object obj)
        {
            var receiver = obj as ISerializationCallbackReceiver;
            receiver?.OnBeforeSerialize();
            Cloner.FillDefaults(obj, 0);
            receiver?.OnAfterDeserialize();
        }
        public static void AddResource(string path, Object asset)
        {
            if (asset is GameObject go) go.isAsset = true;
            resources[path] = asset;
        }
        internal static Object LoadResource(string path, Type type)
        {
            if (resources.TryGetValue(path, out var asset))
            {
                if (type.IsInstanceOfType(asset)) return asset;
                if (asset is GameObject ago && typeof(Component).IsAssignableFrom(type)) return ago.GetComponent(type);
            }
            if (type.IsAssignableFrom(typeof(GameObject))) return new GameObject(path, true);
            if (typeof(Component).IsAssignableFrom(type)) return new GameObject(path, true).AddComponent(type);
            if (type.IsAbstract) return null;
            var placeholder = (Object)Activator.CreateInstance(type, true);
            placeholder.name = path;
            return placeholder;
        }
        public static void AddScene(string name, Action build = null) => scenes.Add((name, build));
        internal static int SceneIndex(string name) => scenes.FindIndex(s => s.name == name);
        internal static string SceneName(int index) => index >= 0 && index < scenes.Count ? scenes[index].name : null;
        internal static void RequestScene(string name, LoadSceneMode mode)
        {
            if (SceneIndex(name) < 0) { Debug.LogError("Scene '" + name + "' couldn't be loaded because it has not been added to the build settings"); return; }
            pendingScene = (name, mode);
        }

        static void LoadPendingScene()
        {
            var (name, mode) = pendingScene.Value;
            pendingScene = null;
            var scene = new Scene(name, SceneIndex(name));
            if (mode == LoadSceneMode.Single)
            {
                foreach (var go in objects.Where(o => o.transform.parent == null && !o.keepOnLoad && !o.isAsset).ToArray()) DestroyNow(go);
                activeScene = scene;
                Time.levelStart = Time.time;
            }
            Guard(() => scenes[scene.buildIndex].build?.Invoke());
            SceneManager.RaiseLoaded(scene, mode);
            foreach (var b in Behaviours()) Call(b, "OnLevelWasLoaded", scene.buildIndex);
        }

        // ---- the world ----
        internal static void Register(GameObject go) => objects.Add(go);
        internal static IEnumerable<GameObject> SceneObjects() => objects.Where(o => o.InScene).ToArray();
        static IEnumerable<MonoBehaviour> Behaviours()
            => SceneObjects().Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<MonoBehaviour>()).ToArray();

        /// <summary>Empties the world: objects, time, input, scenes and resources.</summary>
        public static void Reset()
        {
            // As when the player quits: scene objects get OnDisable/OnDestroy, so static subscriptions are dropped.
            foreach (var go in objects.Where(o => o.transform.parent == null && o.InScene).ToArray()) DestroyNow(go);
            foreach (var go in objects.ToArray()) { go.destroyed = true; foreach (var c in go.components) c.destroyed = true; }
            objects.Clear(); coroutines.Clear(); invokes.Clear(); destroys.Clear(); resources.Clear(); scenes.Clear();
            pendingScene = null; activeScene = new Scene(string.Empty, -1);
            Errors.Clear(); OpenedUrls.Clear();
            held.Clear(); down.Clear(); up.Clear(); axes.Clear(); accelerations.Clear(); MousePosition = Vector3.zero;
            Time.Reset();
            SceneManager.Reset();
            HostReset?.Invoke();
        }
        /// <summary>Other stand-ins empty their own state here.</summary>
        public static event Action HostReset;

        /// <summary>Runs one frame of the player loop.</summary>
        public static void Step(float dt = 0.02f)
        {
            if (pendingScene != null) LoadPendingScene();
            Time.Advance(dt);
            RunStarts();
            // Each Step runs FixedUpdate exactly once with dt; Unity runs it zero or more times
            // per frame to keep pace with its fixed time step.
            foreach (var b in Behaviours()) if (b.started && b.isEnabled) Call(b, "FixedUpdate");
            FixedStep?.Invoke(dt);
            Resume(Phase.Fixed);
            RunStarts();
            foreach (var b in Behaviours()) if (b.started && b.isEnabled) Call(b, "Update");
            FrameStep?.Invoke(Time.deltaTime);
            RunInvokes();
            Resume(Phase.Update);
            foreach (var b in Behaviours()) if (b.started && b.isEnabled) Call(b, "LateUpdate");
            Resume(Phase.EndOfFrame);
            foreach (var d in destroys.Where(d => d.due <= Time.time).ToArray()) { destroys.Remove(d); DestroyNow(d.obj); }
            down.Clear(); up.Clear(); accelerations.Clear();
            if (pendingScene != null) LoadPendingScene();
        }
        /// <summary>Other stand-ins (physics bodies, navigation) advance here after FixedUpdate.</summary>
        public static event Action<float> FixedStep;
        /// <summary>Other stand-ins (navigation, tweens) advance here after Update.</summary>
        public static event Action<float> FrameStep;

        /// <summary>Runs frames of dt seconds until the given time has passed.</summary>
        public static void Run(float seconds, float dt = 0.02f)
        {
            float end = Time.unscaledTime + seconds - dt / 2;
            while (Time.unscaledTime < end) Step(dt);
        }

        static void RunStarts()
        {
            foreach (var b in Behaviours())
            {
                if (b.started || !b.isEnabled || !b.awoken || !b.go.Live) continue;
                b.started = true;
                Call(b, "Start");
            }
        }

        // ---- life cycle ----
        internal static void Wake(Component c)
        {
            if (!(c is Behaviour b) || b.destroyed) return;
            if (!b.awoken) { b.awoken = true; if (b is MonoBehaviour) Call(b, "Awake"); }
            if (b.isEnabled && !b.onEnabled && b.go.Live) { b.onEnabled = true; if (b is MonoBehaviour) Call(b, "OnEnable"); }
        }
        static void Sleep(Behaviour b)
        {
            if (!b.onEnabled) return;
            b.onEnabled = false;
            if (b is MonoBehaviour) Call(b, "OnDisable");
        }
        internal static void EnabledChanged(Behaviour b)
        {
            if (b.go == null || !b.go.Live) return;
            if (b.isEnabled) Wake(b); else Sleep(b);
        }
        internal static void ActivationChanged(GameObject go, bool live)
        {
            foreach (var t in Hierarchy(go.transform))
            {
                if (t != go.transform && !t.gameObject.activeSelf) continue;
                foreach (var c in t.gameObject.components.ToArray())
                    if (c is Behaviour b) { if (live) Wake(b); else Sleep(b); }
                if (!live) coroutines.RemoveAll(c => c.owner.go == t.gameObject);
            }
        }
        internal static IEnumerable<Transform> Hierarchy(Transform t)
        {
            yield return t;
            foreach (var child in t.children.ToArray())
                foreach (var d in Hierarchy(child)) yield return d;
        }

        internal static void ScheduleDestroy(Object obj, float t) => destroys.Add((obj, Time.time + t));
        internal static void DestroyNow(Object obj)
        {
            if (obj is null || obj.destroyed) return;
            if (obj is GameObject go)
            {
                foreach (var t in Hierarchy(go.transform).Reverse().ToArray())
                {
                    foreach (var c in t.gameObject.components.ToArray()) DestroyComponent(c);
                    t.gameObject.destroyed = true;
                    objects.Remove(t.gameObject);
                }
                go.transform.parent?.children.Remove(go.transform);
            }
            else if (obj is Transform tr) DestroyNow(tr.gameObject);
            else if (obj is Component c) { DestroyComponent(c); c.go.components.Remove(c); }
            else obj.destroyed = true;
        }
        static void DestroyComponent(Component c)
        {
            if (c is Behaviour b && c.go.InScene)
            {
                Sleep(b);
                if (b.awoken && b is MonoBehaviour) Call(b, "OnDestroy");
            }
            if (c is MonoBehaviour m) { coroutines.RemoveAll(co => co.owner == m); invokes.RemoveAll(i => i.owner == m); }
            c.destroyed = true;
        }

        // ---- messages ----
        internal static MethodInfo FindMethod(Type type, string name)
        {
            if (methods.TryGetValue((type, name), out var cached)) return cached;
            MethodInfo found = null;
            for (var t = type; t != null && t != typeof(MonoBehaviour) && found == null; t = t.BaseType)
                found = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .Where(m => m.Name == name && m.GetParameters().Length <= 1 && !m.IsGenericMethod)
                    .OrderBy(m => m.GetParameters().Length).FirstOrDefault();
            methods[(type, name)] = found;
            return found;
        }
        static bool Call(Behaviour b, string name, object arg = null)
        {
            if (b.destroyed || !(b is MonoBehaviour m)) return false;
            var method = FindMethod(b.GetType(), name);
            if (method == null) return false;
            var ps = method.GetParameters();
            object[] args = ps.Length == 0 ? null : new[] { arg ?? (ps[0].ParameterType.IsValueType ? Activator.CreateInstance(ps[0].ParameterType) : null) };
            if (ps.Length == 1 && arg != null && !ps[0].ParameterType.IsInstanceOfType(arg))
            {
                Debug.LogError("Failed to call function " + name + " of class " + m.GetType().Name + ": the parameter is not a " + ps[0].ParameterType.Name);
                return false;
            }
            object result = null;
            Guard(() => result = method.Invoke(m, args));
            if (result is IEnumerator routine) StartCoroutine(m, routine, name);
            return true;
        }
        internal static bool Deliver(GameObject go, string name, object arg)
        {
            if (!go.activeInHierarchy) return false;
            bool got = false;
            foreach (var c in go.components.OfType<MonoBehaviour>().ToArray()) got |= Call(c, name, arg);
            return got;
        }
        internal static void Guard(Action a)
        {
            try { a(); }
            catch (Exception e)
            {
                while (e is TargetInvocationException && e.InnerException != null) e = e.InnerException;
                Errors.Add(e);
                Debug.LogException(e);
            }
        }

        // ---- coroutines ----
        internal enum Phase { Fixed, Update, EndOfFrame }
        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string name)
        {
            var co = new Coroutine(owner, routine, name);
            if (!owner.go.activeInHierarchy) { Debug.LogError("Coroutine couldn't be started because the game object '" + owner.name + "' is inactive!"); return co; }
            coroutines.Add(co);
            Advance(co);
            return co;
        }
        internal static void StopCoroutines(MonoBehaviour owner, Func<Coroutine, bool> which)
        {
            foreach (var c in coroutines.Where(c => c.owner == owner && which(c)).ToArray()) { c.done = true; coroutines.Remove(c); }
        }
        static void Resume(Phase phase)
        {
            foreach (var co in coroutines.ToArray())
                if (!co.done && coroutines.Contains(co) && Ready(co, phase)) Advance(co);
        }
        static bool Ready(Coroutine co, Phase phase)
        {
            switch (co.waitFor)
            {
                case WaitForEndOfFrame _: return phase == Phase.EndOfFrame;
                case WaitForFixedUpdate _: return phase == Phase.Fixed;
                case WaitForSeconds w: return phase == Phase.Update && Time.time >= co.since + w.seconds - 1e-5f;
                case Coroutine other: return other.done;
                case AsyncOperation op: return op.isDone;
                default: return phase == Phase.Update && Time.frameCount > co.frame;
            }
        }
        static void Advance(Coroutine co)
        {
            while (true)
            {
                var top = co.stack.Peek();
                bool moved = false;
                Guard(() => moved = top.MoveNext());
                if (co.done) return;
                if (!moved)
                {
                    co.stack.Pop();
                    if (co.stack.Count > 0) continue;
                    co.done = true;
                    coroutines.Remove(co);
                    return;
                }
                var current = top.Current;
                if (current is IEnumerator nested) { co.stack.Push(nested); continue; }
                if (current is Coroutine other && other.done) continue;
                co.waitFor = current;
                co.since = Time.time;
                co.frame = Time.frameCount;
                return;
            }
        }

        // ---- Invoke ----
        internal static void AddInvoke(MonoBehaviour owner, string method, float time, float repeat)
            => invokes.Add((owner, method, Time.time + time, repeat));
        internal static void CancelInvokes(MonoBehaviour owner, string method)
            => invokes.RemoveAll(i => i.owner == owner && (method == null || i.method == method));
        internal static bool IsInvoking(MonoBehaviour owner, string method)
            => invokes.Any(i => i.owner == owner && (method == null || i.method == method));
        static void RunInvokes()
        {
            foreach (var inv in invokes.Where(i => i.due <= Time.time + 1e-5f).OrderBy(i => i.due).ToArray())
            {
                if (!invokes.Remove(inv) || inv.owner.destroyed) continue;
                if (inv.repeat > 0) invokes.Add((inv.owner, inv.method, inv.due + inv.repeat, inv.repeat));
                // A method that is not found is skipped silently here; Unity logs an error that
                // the invoked method couldn't be called.
                Call(inv.owner, inv.method);
            }
        }
    }
}
