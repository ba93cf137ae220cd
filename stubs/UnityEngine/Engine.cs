// Stand-in for the Unity engine (not Unity itself): the frame loop, time, Instantiate and Destroy,
// Invoke and coroutines, scenes, saved data, resources and input. No renderer and no sound.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine.Events;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    /// <summary>
    /// The host's side of the stand-in, which Unity itself would do: it resets the engine, gives the
    /// build settings, makes prefabs, opens scenes and runs frames of a given real duration.
    /// </summary>
    public static class EngineHost
    {
        public const float FixedStep = 0.02f;
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        internal static readonly List<Object> destroyQueue = new List<Object>();
        internal static readonly List<Invocation> invokes = new List<Invocation>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static AsyncOperation pendingLoad;
        internal static bool inFrame;
        static int frame;
        static double fixedBacklog;

        /// <summary>Scene names by build index.</summary>
        public static string[] BuildSettings = { "Scene" };
        /// <summary>Exceptions thrown by the scripts' messages: logged, and the frame goes on.</summary>
        public static readonly List<Exception> Exceptions = new List<Exception>();
        public static string LastURL;
        public static bool QuitRequested;

        /// <summary>A fresh engine, as at the start of a run, with the scene of build index 0 active.</summary>
        public static void Reset(params string[] sceneNames)
        {
            ClearScene();
            BuildSettings = sceneNames.Length > 0 ? sceneNames : new[] { "Scene" };
            SceneManager.Reset();
            PlayerPrefs.DeleteAll();
            Time.Reset();
            Input.EndFrame();
            Exceptions.Clear();
            inFrame = false; frame = 0; fixedBacklog = 0;
            LastURL = null; QuitRequested = false;
        }

        /// <summary>An object outside the scene: no messages, not found, copied into the scene by Instantiate.</summary>
        public static GameObject Prefab(string name) => new GameObject(name, true);

        /// <summary>Switches to a scene at once; sceneLoaded lets the host build its objects.</summary>
        public static void Open(int buildIndex) => SwitchScene(buildIndex);

        /// <summary>Presses the left mouse button at a screen point for the next frame.</summary>
        public static void Tap(Vector3 screenPoint) => Input.Press(screenPoint);

        public static void Run(float seconds, float step = 1f / 60)
        {
            for (var t = 0.0; t < seconds - 1e-6; t += step) Frame(step);
        }

        public static bool RunUntil(Func<bool> condition, float maxSeconds, float step = 1f / 60)
        {
            for (var t = 0.0; t < maxSeconds && !condition(); t += step) Frame(step);
            return condition();
        }

        /// <summary>One frame of the given real duration.</summary>
        public static void Frame(float seconds = 1f / 60)
        {
            if (QuitRequested) return;
            inFrame = true;
            frame++;
            Time.Advance(seconds);
            Input.BeginFrame();
            foreach (var go in objects.ToList()) AwakeBelow(go);
            RunStarts();
            fixedBacklog += seconds * Time.timeScale;
            // The backlog has no cap, so a long frame runs every fixed step it owes; a 1 second
            // frame runs 50. Unity limits the fixed steps of one frame by Time.maximumDeltaTime.
            while (fixedBacklog >= FixedStep - 1e-7)
            {
                fixedBacklog -= FixedStep;
                Time.deltaTime = FixedStep;
                RunStarts();
                Broadcast("FixedUpdate");
                Physics2DWorld.Step(FixedStep);
            }
            Time.deltaTime = seconds * Time.timeScale;
            if (Input.GetMouseButtonDown(0)) Physics2DWorld.MouseDown();
            RunStarts();
            // Only FixedUpdate and Update are broadcast; Unity also sends LateUpdate after Update,
            // which no behaviour receives here.
            Broadcast("Update");
            RunInvokes();
            foreach (var c in coroutines.ToList()) if (!c.done && Ready(c)) Step(c);
            var doomed = destroyQueue.ToList();
            destroyQueue.Clear();
            foreach (var o in doomed) Kill(o);
            Input.EndFrame();
            if (pendingLoad != null && pendingLoad.allowSceneActivation) SwitchScene(pendingLoad.buildIndex);
            inFrame = false;
        }

        /// <summary>Every object of the scene is destroyed, with its calls and contacts.</summary>
        static void ClearScene()
        {
            foreach (var go in objects) { go.destroyed = true; go.components.ForEach(c => c.destroyed = true); }
            objects.Clear(); behaviours.Clear(); destroyQueue.Clear(); invokes.Clear(); coroutines.Clear();
            Physics2DWorld.Clear();
            pendingLoad = null;
        }

        static void SwitchScene(int buildIndex)
        {
            ClearScene();
            var was = inFrame;
            inFrame = false;
            SceneManager.Activate(buildIndex);
            inFrame = was;
        }

        // Messages, found by name as the engine does, public or private, on the class or its bases.
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

        static MethodInfo FindMethod(Type type, string name)
        {
            if (methods.TryGetValue((type, name), out var found)) return found;
            for (var t = type; t != null && found == null; t = t.BaseType)
                found = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .FirstOrDefault(m => m.Name == name);
            return methods[(type, name)] = found;
        }

        internal static bool Handles(GameObject go, string name) =>
            go.components.OfType<MonoBehaviour>().Any(b => FindMethod(b.GetType(), name) != null);

        internal static bool Call(MonoBehaviour b, string name) => Call(b, name, null, false);
        internal static bool Call(MonoBehaviour b, string name, object arg) => Call(b, name, arg, true);
        static bool Call(MonoBehaviour b, string name, object arg, bool withArg)
        {
            var m = FindMethod(b.GetType(), name);
            if (m == null) return false;
            var count = m.GetParameters().Length;
            try { m.Invoke(b, count == 0 ? null : new[] { withArg ? arg : null }); }
            catch (TargetInvocationException e) { Report(e.InnerException); }
            return true;
        }

        internal static void Report(Exception e)
        {
            Exceptions.Add(e);
            Console.Error.WriteLine("Exception in a script: " + e);
        }

        internal static void Awaken(Component c)
        {
            if (c.awoken || c.destroyed || c.gameObject.isPrefab) return;
            c.awoken = true;
            c.OnAwake();
        }

        internal static void AwakeBelow(GameObject go)
        {
            if (!go.activeInHierarchy || go.isPrefab) return;
            foreach (var c in go.components.ToList()) Awaken(c);
            foreach (var child in go.transform.children.ToList()) AwakeBelow(child.gameObject);
        }

        static void RunStarts()
        {
            foreach (var b in behaviours.ToList())
                if (!b.started && b.awoken && b.enabled && !b.destroyed && b.gameObject.activeInHierarchy)
                {
                    b.started = true;
                    Call(b, "Start");
                }
        }

        static void Broadcast(string message)
        {
            foreach (var b in behaviours.ToList())
                if (b.started && b.enabled && !b.destroyed && b.gameObject.activeInHierarchy) Call(b, message);
        }

        internal static void SendToObject(GameObject go, string message, object arg)
        {
            foreach (var b in go.components.OfType<MonoBehaviour>().ToList())
                if (b.awoken && !b.destroyed) Call(b, message, arg);
        }

        // Invoke and InvokeRepeating: scaled time, at most once a frame each.
        internal sealed class Invocation
        {
            public MonoBehaviour owner;
            public string method;
            public double due;
            public float rate;
        }

        internal static void AddInvoke(MonoBehaviour owner, string method, float delay, float rate) =>
            invokes.Add(new Invocation { owner = owner, method = method, due = Time.now + delay, rate = rate });

        static void RunInvokes()
        {
            foreach (var call in invokes.Where(i => Time.now >= i.due - 1e-6).OrderBy(i => i.due).ToList())
            {
                if (!invokes.Contains(call)) continue;
                if (call.rate > 0) call.due += call.rate;
                else invokes.Remove(call);
                Call(call.owner, call.method);
            }
        }

        // Coroutines: the first step runs at once, the rest when what they yielded is done.
        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            var c = new Coroutine { owner = owner, routine = routine };
            if (!owner.gameObject.activeInHierarchy)
            {
                Debug.Log("Coroutine couldn't be started because " + owner.name + " is inactive");
                c.done = true;
                return c;
            }
            coroutines.Add(c);
            Step(c);
            return c;
        }

        static void Step(Coroutine c)
        {
            c.yieldFrame = frame;
            bool more;
            try { more = c.routine.MoveNext(); }
            catch (Exception e) { Report(e); more = false; }
            if (!more || c.done)
            {
                c.done = true;
                coroutines.Remove(c);
                return;
            }
            c.wait = c.routine.Current;
            if (c.wait is WaitForSeconds w) c.until = Time.now + w.seconds;
            if (c.wait is WaitForSecondsRealtime r) c.until = Time.realNow + r.seconds;
        }

        static bool Ready(Coroutine c)
        {
            if (c.yieldFrame == frame) return false;
            switch (c.wait)
            {
                case WaitForSeconds _: return Time.now >= c.until - 1e-6;
                case WaitForSecondsRealtime _: return Time.realNow >= c.until - 1e-6;
                case WaitUntil u: return u.predicate();
                case Coroutine inner: return inner.done;
                default: return true;
            }
        }

        static bool IsBelow(GameObject go, GameObject root)
        {
            for (var t = go.transform; !(t is null); t = t.parent)
                if (ReferenceEquals(t.gameObject, root)) return true;
            return false;
        }

        internal static void StopCoroutinesBelow(GameObject root) =>
            coroutines.RemoveAll(c => IsBelow(c.owner.gameObject, root) && (c.done = true));

        static void Kill(Object o)
        {
            if (o.destroyed) return;
            if (o is Component c)
            {
                c.destroyed = true;
                c.gameObject.components.Remove(c);
                if (c is MonoBehaviour mb) Forget(mb);
                return;
            }
            var go = (GameObject)o;
            foreach (var child in go.transform.children.ToList()) Kill(child.gameObject);
            go.transform.parent?.children.Remove(go.transform);
            go.destroyed = true;
            objects.Remove(go);
            foreach (var part in go.components)
            {
                part.destroyed = true;
                if (part is MonoBehaviour b) Forget(b);
            }
        }

        static void Forget(MonoBehaviour b)
        {
            behaviours.Remove(b);
            invokes.RemoveAll(i => ReferenceEquals(i.owner, b));
            coroutines.RemoveAll(c => ReferenceEquals(c.owner, b) && (c.done = true));
        }

        // Instantiate: copies the object with its children and components, field by field; fields
        // that point into the original point into the copy.
        internal static T Copy<T>(T original, Vector3? position, Quaternion? rotation) where T : Object
        {
            if (!original) throw new ArgumentException("The Object you want to instantiate is null.");
            var source = original as GameObject ?? ((Component)(Object)original).gameObject;
            var map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
            var root = CopyTree(source, map);
            foreach (var part in map.Values.OfType<Component>().ToList()) Repoint(part, map);
            root.transform.DetachCopy();
            root.transform.position = position ?? source.transform.position;
            root.transform.rotation = rotation ?? source.transform.rotation;
            root.name = source.name + "(Clone)";
            AwakeBelow(root);
            return (T)map[original];
        }

        static GameObject CopyTree(GameObject source, Dictionary<Object, Object> map)
        {
            var go = new GameObject(source.name, false, false) { tag = source.tag };
            go.SetActiveQuietly(source.activeSelf);
            map[source] = go;
            foreach (var part in source.components.Where(p => !p.destroyed))
            {
                var copy = (Component)part.CloneObject();
                copy.awoken = false;
                if (copy is MonoBehaviour b) b.started = false;
                map[part] = go.Attach(copy);
            }
            foreach (var child in source.transform.children.ToList()) CopyTree(child.gameObject, map);
            return go;
        }

        static readonly Dictionary<Type, FieldInfo[]> referenceFields = new Dictionary<Type, FieldInfo[]>();

        static bool IsReference(Type t) => typeof(Object).IsAssignableFrom(t)
            || (t.IsArray && typeof(Object).IsAssignableFrom(t.GetElementType()))
            || (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>) && typeof(Object).IsAssignableFrom(t.GetGenericArguments()[0]));

        static void Repoint(Component part, Dictionary<Object, Object> map)
        {
            var type = part.GetType();
            if (!referenceFields.TryGetValue(type, out var fields))
            {
                var list = new List<FieldInfo>();
                for (var t = type; t != typeof(Object); t = t.BaseType)
                    list.AddRange(t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                        .Where(f => IsReference(f.FieldType)));
                referenceFields[type] = fields = list.ToArray();
            }
            foreach (var f in fields)
            {
                switch (f.GetValue(part))
                {
                    case Object o when map.TryGetValue(o, out var mapped):
                        f.SetValue(part, mapped);
                        break;
                    case Array array:
                        var newArray = (Array)array.Clone();
                        for (int i = 0; i < newArray.Length; i++)
                            if (newArray.GetValue(i) is Object item && map.TryGetValue(item, out var m)) newArray.SetValue(m, i);
                        f.SetValue(part, newArray);
                        break;
                    case IList items:
                        var newList = (IList)Activator.CreateInstance(f.FieldType);
                        foreach (var item in items) newList.Add(item is Object io && map.TryGetValue(io, out var m2) ? m2 : item);
                        f.SetValue(part, newList);
                        break;
                }
            }
        }
    }

    /// <summary>The inspector's part: sets and reads serialized fields, private ones too.</summary>
    public static class Inspector
    {
        static FieldInfo Field(object target, string field)
        {
            for (var t = target.GetType(); t != null; t = t.BaseType)
            {
                var f = t.GetField(field, BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly);
                if (f != null) return f;
            }
            throw new MissingFieldException(target.GetType().Name, field);
        }

        public static T Set<T>(this T target, string field, object value)
        {
            Field(target, field).SetValue(target, value);
            return target;
        }

        public static TValue Get<TValue>(this object target, string field) => (TValue)Field(target, field).GetValue(target);
    }

    public static class Time
    {
        internal static double now, realNow;

        public static float timeScale { get; set; } = 1;
        public static float deltaTime { get; internal set; }
        public static float unscaledDeltaTime { get; private set; }
        public static float time => (float)now;

        internal static void Reset()
        {
            now = realNow = 0;
            timeScale = 1;
            deltaTime = unscaledDeltaTime = 0;
        }

        internal static void Advance(float seconds)
        {
            unscaledDeltaTime = seconds;
            realNow += seconds;
            deltaTime = seconds * timeScale;
            now += deltaTime;
        }
    }

    public class YieldInstruction { }

    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal object wait;
        internal double until;
        internal int yieldFrame;
        internal bool done;
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public sealed class WaitForSecondsRealtime
    {
        internal readonly float seconds;
        public WaitForSecondsRealtime(float time) { seconds = time; }
    }

    public sealed class WaitUntil
    {
        internal readonly Func<bool> predicate;
        public WaitUntil(Func<bool> predicate) { this.predicate = predicate; }
    }

    public class AsyncOperation : YieldInstruction
    {
        internal readonly int buildIndex;
        internal AsyncOperation(int buildIndex) { this.buildIndex = buildIndex; }
        /// <summary>While false the loaded scene waits; the switch comes at the end of the frame it is set.</summary>
        public bool allowSceneActivation = true;
    }

    public static class PlayerPrefs
    {
        /// <summary>
        /// Only ints, kept in memory and cleared by EngineHost.Reset. Unity's PlayerPrefs also hold
        /// floats and strings and are written to disk, so they outlast the run.
        /// </summary>
        static readonly Dictionary<string, int> ints = new Dictionary<string, int>();
        public static int GetInt(string key, int defaultValue = 0) => ints.TryGetValue(key, out var v) ? v : defaultValue;
        public static void SetInt(string key, int value) => ints[key] = value;
        public static bool HasKey(string key) => ints.ContainsKey(key);
        public static void DeleteAll() => ints.Clear();
    }

    public static class Resources
    {
        /// <summary>Loads Resources/&lt;path&gt;.mat (for a Material) from beside the program; none gives null.</summary>
        public static Object Load(string path, Type systemTypeInstance)
        {
            var extension = systemTypeInstance == typeof(Material) ? ".mat" : "";
            // Only the file's existence is checked, and a new empty instance named after path is
            // returned, where Unity loads the asset's own data. Types other than Material are
            // looked up with no extension.
            if (!File.Exists(Path.Combine(AppContext.BaseDirectory, "Resources", path + extension))) return null;
            var loaded = (Object)Activator.CreateInstance(systemTypeInstance, true);
            loaded.name = path;
            return loaded;
        }
    }

    public static class Input
    {
        static bool pressNext, pressed;
        public static Vector3 mousePosition { get; private set; }
        /// <summary>
        /// Only button 0 is ever down, and for exactly the frame after a Tap; Unity reports the
        /// other buttons too.
        /// </summary>
        public static bool GetMouseButtonDown(int button) => button == 0 && pressed;

        internal static void Press(Vector3 screenPoint)
        {
            mousePosition = screenPoint;
            pressNext = true;
        }
        internal static void BeginFrame() { pressed = pressNext; pressNext = false; }
        internal static void EndFrame() => pressed = false;
    }

    public static class Application
    {
        /// <summary>
        /// Nothing is opened: the URL is logged and kept in LastURL, where Unity hands it to the
        /// system to open.
        /// </summary>
        public static void OpenURL(string url)
        {
            Debug.Log("Open URL: " + url);
            EngineHost.LastURL = url;
        }

        /// <summary>Ends the run: the host's frames stop.</summary>
        public static void Quit() => EngineHost.QuitRequested = true;
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public int buildIndex { get; }
        public string name { get; }
        internal Scene(int buildIndex, string name) { this.buildIndex = buildIndex; this.name = name; }
    }

    public enum LoadSceneMode { Single, Additive }

    public static class SceneManager
    {
        static Scene active;
        /// <summary>Tells the host that a scene is active, so that it builds the scene's objects.</summary>
        public static event UnityAction<Scene, LoadSceneMode> sceneLoaded;

        public static Scene GetActiveScene() => active;
        public static void LoadScene(int sceneBuildIndex) => LoadSceneAsync(sceneBuildIndex);
        public static AsyncOperation LoadSceneAsync(int sceneBuildIndex)
        {
            if (sceneBuildIndex < 0 || sceneBuildIndex >= EngineHost.BuildSettings.Length)
            {
                Debug.Log("Scene " + sceneBuildIndex + " is not in the build settings");
                return null;
            }
            return EngineHost.pendingLoad = new AsyncOperation(sceneBuildIndex);
        }

        internal static void Reset()
        {
            sceneLoaded = null;
            active = new Scene(0, EngineHost.BuildSettings[0]);
        }

        internal static void Activate(int buildIndex)
        {
            active = new Scene(buildIndex, EngineHost.BuildSettings[buildIndex]);
            sceneLoaded?.Invoke(active, LoadSceneMode.Single);
        }
    }
}
