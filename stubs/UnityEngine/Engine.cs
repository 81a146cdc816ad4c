// Stand-in for Unity's player loop, which has no public class in Unity: the frame loop, message
// calls, activation, destruction, Instantiate's cloning, coroutines, scene loading and the hooks
// that the host uses (input, pause, reset).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using UnityEngine.Events;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class Engine
    {
        public const float FrameTime = 0.02f;
        internal static readonly List<GameObject> roots = new List<GameObject>();
        static readonly List<Object> destroyQueue = new List<Object>();
        static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        static bool holding;
        static string pendingScene;
        internal static string activeScene = "";
        internal static int frameCount;

        public static bool QuitRequested { get; internal set; }
        static bool inBackground;

        public static void RegisterScene(string name, Action build) { scenes[name] = build; }

        internal static bool HasScene(string name) { return scenes.ContainsKey(name); }

        internal static void RequestScene(string name) { pendingScene = name; }

        public static void Reset()
        {
            foreach (var root in roots.ToList()) DestroyNow(root);
            roots.Clear();
            destroyQueue.Clear();
            coroutines.Clear();
            scenes.Clear();
            DG.Tweening.DOTween.killAll();
            activeScene = "";
            pendingScene = null;
            frameCount = 0;
            QuitRequested = false;
            inBackground = false;
            Time.Reset();
            Input.Clear();
            PlayerPrefs.Reload();
            Random.Seed(0);
            Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
        }

        /// <summary>Every active GameObject: the scene's roots first, the kept ones last.</summary>
        public static IEnumerable<GameObject> Hierarchy()
        {
            return roots.Where(r => !r.dontDestroy).Concat(roots.Where(r => r.dontDestroy)).ToList()
                .SelectMany(r => Walk(r, true));
        }

        internal static IEnumerable<GameObject> Walk(GameObject go, bool activeOnly)
        {
            if (activeOnly && !go.activeInHierarchy) yield break;
            yield return go;
            foreach (var child in go.transform.children.ToList())
                foreach (var g in Walk(child.gameObject, activeOnly)) yield return g;
        }

        internal static GameObject Root(GameObject go)
        {
            while (go.transform.parent != null) go = go.transform.parent.gameObject;
            return go;
        }

        static List<MonoBehaviour> Behaviours()
        {
            return Hierarchy().SelectMany(g => g.components.OfType<MonoBehaviour>()).Where(b => b.enableCalled).ToList();
        }

        #region frame loop
        /// <summary>Runs one frame; none runs while the app is in the background.</summary>
        public static void Frame()
        {
            if (inBackground) return;
            frameCount++;
            Time.Advance(FrameTime);
            foreach (var b in Behaviours())
                if (!b.started && b.enableCalled)
                {
                    b.started = true;
                    Send(b, "Start");
                }
            // FixedUpdate and the physics step run once per frame over the whole deltaTime. Unity
            // instead runs them zero or more times per frame at its fixed timestep.
            if (Time.deltaTime > 0)
            {
                foreach (var b in Behaviours()) Send(b, "FixedUpdate");
                Physics2D.Step(Time.deltaTime);
            }
            foreach (var b in Behaviours()) Send(b, "Update");
            foreach (var co in coroutines.ToList())
            {
                if (co.done) continue;
                if (co.owner.destroyed || !co.owner.gameObject.activeInHierarchy) co.done = true;
                else if (Ready(co)) Step(co);
            }
            coroutines.RemoveAll(c => c.done);
            DG.Tweening.DOTween.update(Time.deltaTime, Time.unscaledDeltaTime);
            foreach (var o in destroyQueue.ToList()) DestroyNow(o);
            destroyQueue.Clear();
            if (pendingScene != null) LoadNow(pendingScene);
            Input.EndFrame();
        }

        /// <summary>Runs frames for the given seconds of unscaled time.</summary>
        public static void Run(float seconds)
        {
            int frames = (int)Math.Round(seconds / FrameTime);
            for (int i = 0; i < frames && !QuitRequested; i++) Frame();
        }

        /// <summary>The app goes to the background (true) or comes back (false).</summary>
        public static void Pause(bool pause)
        {
            inBackground = pause;
            foreach (var b in Behaviours()) Send(b, "OnApplicationPause", pause);
        }

        public static void Touch(TouchPhase phase, Vector2 position) { Input.SetTouch(phase, position); }

        public static void Touch(TouchPhase phase) { Input.SetTouch(phase, Input.GetTouch(0).position); }

        public static void Key(KeyCode key) { Input.key = key; }

        static void LoadNow(string name)
        {
            pendingScene = null;
            foreach (var root in roots.ToList())
                if (!root.dontDestroy) DestroyNow(root);
            var before = new HashSet<GameObject>(roots);
            holding = true;
            try { scenes[name](); }
            finally { holding = false; }
            activeScene = name;
            Time.timeSinceLevelLoad = 0;
            foreach (var root in roots.ToList())
                if (!before.Contains(root)) Activate(root);
            SceneManager.RaiseLoaded(name);
        }
        #endregion

        #region messages
        internal static MethodInfo FindMethod(Type type, string name)
        {
            if (methods.TryGetValue((type, name), out var found)) return found;
            MethodInfo m = null;
            for (var t = type; t != null && m == null; t = t.BaseType)
                m = t.GetMethods(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                    .FirstOrDefault(x => x.Name == name);
            return methods[(type, name)] = m;
        }

        internal static void Send(Component c, string message, params object[] args)
        {
            var m = FindMethod(c.GetType(), message);
            if (m == null || m.GetParameters().Length != args.Length) return;
            Call(() => m.Invoke(c, args));
        }

        /// <summary>Runs game code as the engine does: an exception is printed and play goes on.</summary>
        public static void Call(Action action)
        {
            try { action(); }
            catch (Exception e)
            {
                while (e is TargetInvocationException && e.InnerException != null) e = e.InnerException;
                var frame = e.StackTrace?.Split('\n').FirstOrDefault()?.Trim();
                Console.WriteLine("Exception: " + e.GetType().Name + ": " + e.Message + " " + frame);
            }
        }

        internal static void SendToObject(GameObject go, string message, object arg)
        {
            foreach (var b in go.components.OfType<MonoBehaviour>().ToList())
                if (!b.destroyed) Send(b, message, arg);
        }
        #endregion

        #region activation and destruction
        internal static void ActivityChanged(GameObject go, bool was)
        {
            bool now = go.activeInHierarchy;
            if (!was && now) Activate(go);
            else if (was && !now) Deactivate(go);
        }

        internal static void Activate(GameObject go)
        {
            if (holding || !go.activeInHierarchy) return;
            foreach (var b in go.components.OfType<Behaviour>().ToList())
            {
                if (!b.awoken)
                {
                    b.awoken = true;
                    if (b is MonoBehaviour) Send(b, "Awake");
                    if (go.destroyed) return;
                }
                if (b.m_Enabled && !b.enableCalled && !b.destroyed && go.activeInHierarchy)
                {
                    b.enableCalled = true;
                    if (b is MonoBehaviour) Send(b, "OnEnable");
                    if (go.destroyed) return;
                }
            }
            foreach (var child in go.transform.children.ToList())
                if (child.gameObject.active) Activate(child.gameObject);
        }

        static void Deactivate(GameObject go)
        {
            foreach (var b in go.components.OfType<Behaviour>().ToList()) Disable(b);
            foreach (var child in go.transform.children.ToList())
                if (child.gameObject.active) Deactivate(child.gameObject);
        }

        internal static void Disable(Behaviour b)
        {
            if (!b.enableCalled) return;
            b.enableCalled = false;
            foreach (var co in coroutines)
                if (co.owner == b) co.done = true;
            if (b is MonoBehaviour) Send(b, "OnDisable");
        }

        internal static void DestroyLater(Object obj)
        {
            if ((object)obj != null) destroyQueue.Add(obj);
        }

        internal static void DestroyNow(Object obj)
        {
            if ((object)obj == null || obj.destroyed) return;
            if (obj is Component c)
            {
                if (c is Behaviour b)
                {
                    Disable(b);
                    if (b.awoken && b is MonoBehaviour) Send(b, "OnDestroy");
                }
                c.destroyed = true;
                c.gameObject.components.Remove(c);
                return;
            }
            var go = (GameObject)obj;
            if (go.activeInHierarchy) Deactivate(go);
            foreach (var g in Walk(go, false).ToList())
            {
                foreach (var b in g.components.OfType<MonoBehaviour>().ToList())
                    if (b.awoken) Send(b, "OnDestroy");
                foreach (var comp in g.components) comp.destroyed = true;
                g.destroyed = true;
            }
            if (go.transform.parent != null) go.transform.parent.children.Remove(go.transform);
            else roots.Remove(go);
        }
        #endregion

        #region serialization and Instantiate
        static bool IsSerialized(FieldInfo f)
        {
            return !f.IsStatic && !f.IsInitOnly && !f.IsNotSerialized
                   && (f.IsPublic || f.IsDefined(typeof(SerializeField), true)) && IsSerializable(f.FieldType);
        }

        static bool IsSerializable(Type t)
        {
            if (t.IsArray) return t.GetArrayRank() == 1 && IsElement(t.GetElementType());
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) return IsElement(t.GetGenericArguments()[0]);
            if (t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t)) return true;
            if (typeof(UnityEventBase).IsAssignableFrom(t)) return true;
            if (typeof(Delegate).IsAssignableFrom(t) || t.IsGenericType || t.IsAbstract || t.IsInterface) return false;
            return t.Namespace != null && t.Namespace.StartsWith("UnityEngine") && t.IsValueType
                   || (t.Namespace == null || !t.Namespace.StartsWith("System")) && t.IsDefined(typeof(SerializableAttribute), false);
        }

        static bool IsElement(Type t)
        {
            return IsSerializable(t) && !t.IsArray && !(t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>));
        }

        static IEnumerable<FieldInfo> SerializedFields(Type type)
        {
            for (var t = type; t != null && t != typeof(Object) && t != typeof(object); t = t.BaseType)
                foreach (var f in t.GetFields(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
                    if (IsSerialized(f)) yield return f;
        }

        /// <summary>Unity's defaults for a new component's fields: no null strings, lists or plain classes.</summary>
        internal static void SetSerializedDefaults(Component c)
        {
            foreach (var f in SerializedFields(c.GetType()))
            {
                if (f.GetValue(c) != null) continue;
                var t = f.FieldType;
                if (t == typeof(string)) f.SetValue(c, "");
                else if (t.IsArray) f.SetValue(c, Array.CreateInstance(t.GetElementType(), 0));
                else if (!typeof(Object).IsAssignableFrom(t) && t.GetConstructor(Type.EmptyTypes) != null) f.SetValue(c, Activator.CreateInstance(t));
            }
        }

        internal static Object Clone(Object original, Transform parent)
        {
            var src = original as GameObject ?? ((Component)original).gameObject;
            var map = new Dictionary<Object, Object>();
            var pairs = new List<(Component, Component)>();
            var copy = CloneTree(src, map, pairs);
            foreach (var (from, to) in pairs)
                foreach (var f in SerializedFields(from.GetType())) f.SetValue(to, Copy(f.GetValue(from), map));
            copy.name = src.name + "(Clone)";
            bool keep = holding;
            holding = true;
            copy.transform.Attach(parent);
            holding = keep;
            Activate(copy);
            return map[original];
        }

        static GameObject CloneTree(GameObject src, Dictionary<Object, Object> map, List<(Component, Component)> pairs)
        {
            var go = new GameObject(src.name, src.transform is RectTransform) { active = src.active, tag = src.tag };
            map[src] = go;
            foreach (var c in src.components)
            {
                var clone = c is Transform ? go.transform : (Component)Activator.CreateInstance(c.GetType(), true);
                if (!(c is Transform))
                {
                    clone.gameObject = go;
                    go.components.Add(clone);
                }
                map[c] = clone;
                pairs.Add((c, clone));
            }
            foreach (var child in src.transform.children)
            {
                var g = CloneTree(child.gameObject, map, pairs);
                g.transform._parent = go.transform;
                go.transform.children.Add(g.transform);
            }
            return go;
        }

        internal static object Copy(object value, Dictionary<Object, Object> map)
        {
            switch (value)
            {
                case null: return null;
                case Object o: return map.TryGetValue(o, out var m) ? m : o;
                case string _: return value;
                case UnityEventBase e: return e.CloneWith(map);
                case Array a:
                    var arr = Array.CreateInstance(a.GetType().GetElementType(), a.Length);
                    for (int i = 0; i < a.Length; i++) arr.SetValue(Copy(a.GetValue(i), map), i);
                    return arr;
                case IList list:
                    var l = (IList)Activator.CreateInstance(list.GetType());
                    foreach (var item in list) l.Add(Copy(item, map));
                    return l;
            }
            var type = value.GetType();
            if (type.IsValueType) return value;
            var copy = RuntimeHelpers.GetUninitializedObject(type);
            foreach (var f in SerializedFields(type)) f.SetValue(copy, Copy(f.GetValue(value), map));
            return copy;
        }
        #endregion

        #region coroutines
        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string name)
        {
            if (!owner.gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + owner.name + "' is inactive!");
                return null;
            }
            var co = new Coroutine { routine = routine, owner = owner, methodName = name };
            coroutines.Add(co);
            Step(co);
            return co;
        }

        internal static void StopCoroutines(MonoBehaviour owner, string name)
        {
            foreach (var co in coroutines)
                if (co.owner == owner && co.methodName == name) co.done = true;
        }

        static void Step(Coroutine co)
        {
            bool more = false;
            Call(() => more = co.routine.MoveNext());
            if (!more)
            {
                co.done = true;
                return;
            }
            var y = co.routine.Current;
            if (y is IEnumerator nested) y = StartCoroutine(co.owner, nested, null);
            co.waitFor = y;
            co.stepFrame = frameCount;
            if (y is WaitForSeconds w) co.resumeAt = Time.time + w.seconds;
        }

        static bool Ready(Coroutine co)
        {
            if (co.stepFrame >= frameCount) return false;
            switch (co.waitFor)
            {
                case WaitForSeconds _: return Time.time >= co.resumeAt - 0.0001f;
                case CustomYieldInstruction c: return !c.keepWaiting();
                case Coroutine c: return c.done;
                default: return true;
            }
        }
        #endregion
    }
}
