// Stand-in for the Unity engine (UnityEngine): the player loop played by Host, Time, coroutines and yield instructions.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public static class Host
    {
        class Pending
        {
            public Action action;
            public float at;
            public int frame;
        }

        internal static readonly List<GameObject> scene = new List<GameObject>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static readonly List<Pending> later = new List<Pending>();
        static readonly List<KeyValuePair<Object, float>> destroys = new List<KeyValuePair<Object, float>>();
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        internal static int sceneToLoad = -1;

        public static readonly List<string> Log = new List<string>();
        public static bool quitRequested;

        // Stand-ins drop their process-wide state here; tests may too.
        internal static event Action resetting;

        public static void Reset()
        {
            Restart();
            PlayerPrefs.DeleteFile();
        }

        public static void Restart()
        {
            resetting?.Invoke();
            foreach (var go in scene)
            {
                go.destroyed = true;
                foreach (var c in go.components)
                    c.destroyed = true;
            }
            scene.Clear();
            coroutines.Clear();
            lock (later)
                later.Clear();
            destroys.Clear();
            sceneToLoad = -1;
            Time.Reset();
            Input.Clear();
            PlayerPrefs.Drop();
            RemoteSettings.values.Clear();
            Resources.cache.Clear();
            SceneManagement.SceneManager.Clear();
            lock (Log)
                Log.Clear();
            quitRequested = false;
        }

        /// <summary>
        /// Time.deltaTime is set to dt exactly, with no clamp to maximumDeltaTime as Unity applies.
        /// One call runs queued actions, Start, Update, coroutines, LateUpdate, end-of-frame
        /// coroutines, due destroys and a pending scene load. No FixedUpdate or rendering step
        /// runs, unlike Unity's player loop.
        /// </summary>
        public static void Frame(float dt = 1f / 30f)
        {
            Time.Advance(dt);
            Input.NextFrame();
            Pending[] due;
            lock (later)
            {
                due = later.FindAll(p => Time.frameCount > p.frame && Time.time + 0.0001f >= p.at).ToArray();
                later.RemoveAll(p => Array.IndexOf(due, p) >= 0);
            }
            foreach (var p in due)
                Guard(p.action);
            var behaviours = ActiveBehaviours(true);
            foreach (var b in behaviours)
            {
                if (!b.started && Runs(b))
                {
                    b.started = true;
                    Call(b, "Start");
                }
            }
            foreach (var b in behaviours)
                if (b.started && Runs(b))
                    Call(b, "Update");
            StepCoroutines(false);
            foreach (var b in ActiveBehaviours(true))
                if (b.started && Runs(b))
                    Call(b, "LateUpdate");
            StepCoroutines(true);
            DestroyDue();
            if (sceneToLoad >= 0)
                LoadScene();
        }

        public static void Run(float seconds, float dt = 1f / 30f)
        {
            int frames = (int)Math.Round(seconds / dt);
            for (int i = 0; i < frames && !quitRequested; i++)
                Frame(dt);
        }

        public static void Pause() { SendPause(true); }

        public static void Resume() { SendPause(false); }

        static void SendPause(bool pause)
        {
            foreach (var b in ActiveBehaviours(false))
                Call(b, "OnApplicationPause", pause);
        }

        public static void Tap(float x, float y) { Input.Press(new Vector3(x, y, 0f)); }

        public static void Tap(GameObject go) { Input.Press(Camera.main.WorldToScreenPoint(go.transform.position)); }

        public static void KeyUp(KeyCode key) { Input.PressKey(key); }

        internal static void Later(Action action, float seconds = 0f)
        {
            lock (later)
                later.Add(new Pending { action = action, at = Time.time + seconds, frame = Time.frameCount });
        }

        internal static void Print(string line)
        {
            lock (Log)
            {
                Console.WriteLine(line);
                Log.Add(line);
            }
        }

        static void Guard(Action action)
        {
            try
            {
                action();
            }
            catch (Exception e)
            {
                if (e is TargetInvocationException && e.InnerException != null)
                    e = e.InnerException;
                Print("Exception: " + e.GetType().Name + ": " + e.Message);
                Console.WriteLine(e.StackTrace);
            }
        }

        static bool Runs(MonoBehaviour b)
        {
            return !b.destroyed && b.isEnabled && b.go.activeInHierarchy;
        }

        static List<MonoBehaviour> ActiveBehaviours(bool enabledOnly)
        {
            var list = new List<MonoBehaviour>();
            foreach (var go in scene)
            {
                if (!go.activeInHierarchy)
                    continue;
                foreach (var c in go.components)
                    if (c is MonoBehaviour b && (b.isEnabled || !enabledOnly))
                        list.Add(b);
            }
            return list;
        }

        internal static MethodInfo FindMethod(Type type, string name)
        {
            if (methods.TryGetValue((type, name), out var found))
                return found;
            for (var t = type; found == null && t != typeof(Component) && t != null; t = t.BaseType)
            {
                foreach (var m in t.GetMethods(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
                    if (m.Name == name && m.GetParameters().Length <= 1 && !m.IsGenericMethodDefinition)
                    {
                        found = m;
                        break;
                    }
            }
            methods[(type, name)] = found;
            return found;
        }

        internal static void Call(Component c, string name, object arg = null)
        {
            var m = FindMethod(c.GetType(), name);
            if (m == null)
                return;
            Guard(() =>
            {
                var r = m.Invoke(c, m.GetParameters().Length == 0 ? null : new[] { arg });
                if (r is IEnumerator e && c is MonoBehaviour b)
                    StartCoroutine(b, e);
            });
        }

        internal static void AddToScene(GameObject go)
        {
            go.inScene = true;
            scene.Add(go);
        }

        internal static void Wake(Component c)
        {
            if (!(c is MonoBehaviour b) || b.destroyed)
                return;
            if (!b.awoken)
            {
                b.awoken = true;
                Call(b, "Awake");
            }
            if (b.isEnabled && !b.destroyed && b.go.activeInHierarchy)
                Call(b, "OnEnable");
        }

        internal static void Activate(GameObject go)
        {
            foreach (var c in go.components.ToArray())
                Wake(c);
            foreach (var child in go.transform.children.ToArray())
                if (child.gameObject.activeSelf)
                    Activate(child.gameObject);
        }

        internal static void Deactivate(GameObject go)
        {
            foreach (var c in go.components.ToArray())
            {
                if (c is MonoBehaviour b && b.isEnabled)
                {
                    Call(b, "OnDisable");
                    coroutines.RemoveAll(co => co.owner == b);
                }
            }
            foreach (var child in go.transform.children.ToArray())
                if (child.gameObject.activeSelf)
                    Deactivate(child.gameObject);
        }

        internal static void ActiveChanged(GameObject go, bool was)
        {
            bool now = go.activeInHierarchy;
            if (was && !now)
                Deactivate(go);
            else if (!was && now)
                Activate(go);
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            var co = new Coroutine { owner = owner };
            co.stack.Push(routine);
            coroutines.Add(co);
            Step(co);
            return co;
        }

        static void Step(Coroutine co)
        {
            co.frame = Time.frameCount;
            try
            {
                while (co.stack.Count > 0)
                {
                    var top = co.stack.Peek();
                    if (!top.MoveNext())
                    {
                        co.stack.Pop();
                        continue;
                    }
                    if (top.Current is IEnumerator nested)
                    {
                        co.stack.Push(nested);
                        continue;
                    }
                    co.wait = top.Current;
                    if (co.wait is WaitForSeconds w)
                        co.resumeAt = Time.time + w.seconds;
                    return;
                }
            }
            catch (Exception e)
            {
                Guard(() => throw e);
            }
            co.done = true;
            coroutines.Remove(co);
        }

        static bool Ready(Coroutine co, bool endOfFrame)
        {
            if (endOfFrame || co.wait is WaitForEndOfFrame)
                return endOfFrame && co.wait is WaitForEndOfFrame;
            if (co.frame == Time.frameCount)
                return false;
            if (co.wait is WaitForSeconds)
                return Time.time + 0.0001f >= co.resumeAt;
            if (co.wait is Coroutine other)
                return other.done;
            return true;
        }

        static void StepCoroutines(bool endOfFrame)
        {
            foreach (var co in coroutines.ToArray())
            {
                if (!coroutines.Contains(co))
                    continue;
                if (co.owner.destroyed || co.owner.go != null && !co.owner.go.activeInHierarchy)
                    coroutines.Remove(co);
                else if (Ready(co, endOfFrame))
                    Step(co);
            }
        }

        internal static void Destroy(Object obj, float t)
        {
            if (obj)
                destroys.Add(new KeyValuePair<Object, float>(obj, Time.time + t));
        }

        static void DestroyDue()
        {
            for (int i = 0; i < destroys.Count; i++)
            {
                var d = destroys[i];
                if (Time.time + 0.0001f >= d.Value)
                {
                    destroys.RemoveAt(i--);
                    DestroyNow(d.Key);
                }
            }
        }

        /// <summary>
        /// Destroying a Transform on its own falls through every branch here, so nothing happens
        /// and nothing is logged, whereas Unity logs an error that a Transform cannot be destroyed.
        /// </summary>
        internal static void DestroyNow(Object obj)
        {
            if (!obj)
                return;
            if (obj is GameObject go)
            {
                if (go.activeInHierarchy)
                    Deactivate(go);
                go.transform.parent?.children.Remove(go.transform);
                DestroyTree(go);
            }
            else if (obj is Component c && !(c is Transform))
            {
                if (c is MonoBehaviour b && b.go != null && b.go.activeInHierarchy && b.isEnabled)
                    Call(b, "OnDisable");
                Ended(c);
                c.go?.components.Remove(c);
            }
            else if (!(obj is Component))
                obj.destroyed = true;
        }

        static void DestroyTree(GameObject go)
        {
            foreach (var c in go.components.ToArray())
                Ended(c);
            go.destroyed = true;
            scene.Remove(go);
            foreach (var child in go.transform.children.ToArray())
                DestroyTree(child.gameObject);
        }

        static void Ended(Component c)
        {
            if (c is MonoBehaviour b && b.awoken)
                Call(b, "OnDestroy");
            c.destroyed = true;
            coroutines.RemoveAll(co => co.owner == c);
        }

        static void LoadScene()
        {
            int index = sceneToLoad;
            sceneToLoad = -1;
            foreach (var go in scene.ToArray())
                if (go.transform.parent == null && !go.keep)
                    DestroyNow(go);
            Time.timeSinceLevelLoad = 0f;
            SceneManagement.SceneManager.Loaded(index);
        }

        internal static Object Instantiate(Object original, Transform parent)
        {
            var go = original as GameObject ?? (original as Component)?.gameObject;
            if (go == null)
            {
                var copy = original.Clone();
                copy.name = original.name + "(Clone)";
                return copy;
            }
            var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            var root = CloneTree(go, map);
            foreach (var pair in map)
                if (pair.Key is Component c && !(c is Transform))
                    CopyFields(c, (Component)pair.Value, map);
            root.objectName = go.objectName + "(Clone)";
            if (parent != null)
                root.transform.SetParent(parent, false);
            foreach (var o in map.Values)
                if (o is GameObject g)
                    AddToScene(g);
            if (root.activeInHierarchy)
                Activate(root);
            return original is GameObject ? root : (Object)map[original];
        }

        static GameObject CloneTree(GameObject original, Dictionary<object, object> map)
        {
            var copy = new GameObject(original.objectName, false, original.transform.GetType());
            copy.tag = original.tag;
            copy.isActive = original.activeSelf;
            copy.transform.localPosition = original.transform.localPosition;
            copy.transform.localScale = original.transform.localScale;
            copy.transform.localRotation = original.transform.localRotation;
            map[original] = copy;
            map[original.transform] = copy.transform;
            foreach (var c in original.components)
                if (!(c is Transform))
                    map[c] = copy.Attach(c.GetType());
            foreach (var child in original.transform.children)
            {
                var cc = CloneTree(child.gameObject, map).transform;
                cc.parentTransform = copy.transform;
                copy.transform.children.Add(cc);
            }
            return copy;
        }

        /// <summary>
        /// Every instance field declared below MonoBehaviour, Behaviour or Component is copied,
        /// private and non-serialized ones included, whereas Unity's Instantiate copies only
        /// serialized fields and leaves the rest at their defaults.
        /// </summary>
        static void CopyFields(Component from, Component to, Dictionary<object, object> map)
        {
            if (from is Behaviour b)
                ((Behaviour)to).isEnabled = b.isEnabled;
            for (var t = from.GetType(); t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
                foreach (var f in t.GetFields(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
                    f.SetValue(to, Remap(f.GetValue(from), map));
        }

        /// <summary>
        /// References to objects inside the cloned tree are redirected to their copies, as in
        /// Unity, and arrays and generic lists get new containers; any other class instance is
        /// shared with the original, while Unity gives the clone its own copy of a serializable
        /// class held in a field.
        /// </summary>
        static object Remap(object value, Dictionary<object, object> map)
        {
            if (value is Object o)
                return map.TryGetValue(o, out var copy) ? copy : o;
            if (value is Array array)
            {
                var copy = Array.CreateInstance(array.GetType().GetElementType(), array.Length);
                for (int i = 0; i < array.Length; i++)
                    copy.SetValue(Remap(array.GetValue(i), map), i);
                return copy;
            }
            if (value is IList list && value.GetType().IsGenericType)
            {
                var copy = (IList)Activator.CreateInstance(value.GetType());
                foreach (var item in list)
                    copy.Add(Remap(item, map));
                return copy;
            }
            return value;
        }
    }

    public static class Time
    {
        public static float time { get; private set; }
        public static float deltaTime { get; private set; }
        /// <summary>
        /// This is fixed and read-only here, while Unity lets it be set, and Advance never clamps
        /// deltaTime to it.
        /// </summary>
        public static float maximumDeltaTime { get { return 1f / 3f; } }
        /// <summary>
        /// This advances by the simulated dt of each frame, not by the wall clock as in Unity, so a
        /// test that runs 30 frames of 1/30 s reads one second however long it took.
        /// </summary>
        public static float realtimeSinceStartup { get; private set; }
        public static float timeSinceLevelLoad { get; internal set; }
        public static int frameCount { get; private set; }
        public static int renderedFrameCount { get { return frameCount; } }

        internal static void Advance(float dt)
        {
            frameCount++;
            deltaTime = dt;
            time += dt;
            realtimeSinceStartup += dt;
            timeSinceLevelLoad += dt;
        }

        internal static void Reset()
        {
            time = deltaTime = realtimeSinceStartup = timeSinceLevelLoad = 0f;
            frameCount = 0;
        }
    }

    public class YieldInstruction
    {
    }

    public class Coroutine : YieldInstruction
    {
        internal MonoBehaviour owner;
        internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        internal object wait;
        internal float resumeAt;
        internal int frame;
        internal bool done;
    }

    public class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    public class WaitForEndOfFrame : YieldInstruction
    {
    }

    /// <summary>
    /// This class has no isDone or progress here; a coroutine that yields one resumes on the next
    /// frame, as Ready treats it like null, while Unity waits for the operation to finish.
    /// </summary>
    public class AsyncOperation : YieldInstruction
    {
    }

    public abstract class CustomYieldInstruction : IEnumerator
    {
        public abstract bool keepWaiting { get; }

        public object Current { get { return null; } }

        public bool MoveNext() { return keepWaiting; }

        public void Reset()
        {
        }
    }
}
