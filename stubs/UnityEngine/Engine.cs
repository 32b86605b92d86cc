// Stand-in for the Unity engine's player loop (not Unity itself): lifecycle calls, coroutines, invokes,
// trigger physics, cloning and scene loading.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    static class Engine
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Object> destroyQueue = new List<Object>();
        internal static readonly Dictionary<int, Action> scenes = new Dictionary<int, Action>();
        internal static int? pendingScene;
        internal static AsyncOperation pendingLoad;
        internal static bool building;
        internal static int frame;
        internal static bool quit;
        static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

        internal static void Reset()
        {
            foreach (var g in objects) g.destroyed = true;
            objects.Clear();
            destroyQueue.Clear();
            touching.Clear();
            pendingScene = null;
            building = false;
            frame = 0;
            quit = false;
            Time.time = Time.deltaTime = 0;
            Time.timeScale = 1;
            Input.down.Clear();
            PlayerPrefs.prefs = null;
        }

        /// <summary>The object and all below it, in hierarchy order.</summary>
        internal static IEnumerable<GameObject> Tree(GameObject g)
        {
            yield return g;
            foreach (var c in g.transform.children.ToList())
                foreach (var d in Tree(c.gameObject)) yield return d;
        }

        /// <summary>Active scene objects in hierarchy order.</summary>
        internal static List<GameObject> Active()
        {
            return objects.Where(g => g.transform.parent == null && !g.destroyed)
                .SelectMany(Tree).Where(g => g.activeInHierarchy).ToList();
        }

        internal static List<MonoBehaviour> Scripts() => Active().SelectMany(g => g.components).OfType<MonoBehaviour>().ToList();

        internal static MethodInfo Method(Type type, string name)
        {
            if (methods.TryGetValue((type, name), out var m)) return m;
            for (Type t = type; t != null && m == null; t = t.BaseType)
                m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .FirstOrDefault(x => x.Name == name);
            return methods[(type, name)] = m;
        }

        /// <summary>Calls a message on a script; an exception is printed with the script's name and the game goes on.</summary>
        internal static void Call(MonoBehaviour b, string name, params object[] args)
        {
            var m = Method(b.GetType(), name);
            if (m == null) return;
            try
            {
                m.Invoke(b, m.GetParameters().Length == 0 ? null : args);
            }
            catch (TargetInvocationException e)
            {
                Report(b, name, e.InnerException);
            }
        }

        internal static void Report(MonoBehaviour b, string name, Exception e)
        {
            Debug.Log(e.GetType().Name + " in " + b.GetType().Name + "." + name + ": " + e.Message);
        }

        /// <summary>Awake, OnEnable and OnDisable as the object's and scripts' active states change.</summary>
        internal static void Refresh(GameObject root)
        {
            if (building) return;
            foreach (var g in Tree(root).ToList())
            {
                foreach (var b in g.components.OfType<MonoBehaviour>().ToList())
                {
                    bool active = g.activeInHierarchy;
                    if (active && !b.awoken)
                    {
                        b.awoken = true;
                        Call(b, "Awake");
                    }
                    bool run = active && b.enabled && !b.Gone;
                    if (run != b.onEnabled)
                    {
                        b.onEnabled = run;
                        Call(b, run ? "OnEnable" : "OnDisable");
                    }
                    if (!active) b.routines.ForEach(c => c.done = true);
                }
            }
        }

        internal static Coroutine StartRoutine(MonoBehaviour owner, IEnumerator routine, string method)
        {
            var c = new Coroutine { owner = owner, routine = routine, method = method };
            if (!owner.gameObject.activeInHierarchy)
            {
                Debug.Log("Coroutine couldn't be started because the game object '" + owner.name + "' is inactive!");
                c.done = true;
                return c;
            }
            owner.routines.Add(c);
            Step(c);
            return c;
        }

        static void Step(Coroutine c)
        {
            c.frame = frame;
            try
            {
                if (!c.routine.MoveNext())
                {
                    c.done = true;
                    return;
                }
            }
            catch (Exception e)
            {
                Report(c.owner, c.method ?? "coroutine", e);
                c.done = true;
                return;
            }
            object y = c.routine.Current;
            if (y is IEnumerator nested) y = StartRoutine(c.owner, nested, null);
            if (y is WaitForSeconds w) c.until = Time.time + w.seconds;
            c.wait = y;
        }

        static bool Ready(Coroutine c)
        {
            switch (c.wait)
            {
                case WaitForSeconds _: return Time.time >= c.until;
                case Coroutine other: return other.done;
                case AsyncOperation op: return op.isDone;
                default: return c.frame != frame;
            }
        }

        static void RunRoutines(bool endOfFrame)
        {
            foreach (var b in Scripts())
            {
                b.routines.RemoveAll(c => c.done);
                foreach (var c in b.routines.ToList())
                    if (!c.done && c.wait is WaitForEndOfFrame == endOfFrame && (endOfFrame || Ready(c))) Step(c);
            }
        }

        static void RunInvokes()
        {
            foreach (var b in Scripts())
            {
                for (int i = 0; i < b.invokes.Count; i++)
                {
                    var (method, time, rate) = b.invokes[i];
                    if (time > Time.time) continue;
                    if (rate > 0) b.invokes[i] = (method, time + rate, rate);
                    else b.invokes.RemoveAt(i--);
                    Call(b, method);
                }
            }
        }

        /// <summary>Overlapping enabled box colliders get OnTriggerEnter once, then OnTriggerStay.</summary>
        static void RunTriggers()
        {
            // Only box colliders are tested, so a mesh collider never raises trigger messages,
            // unlike in Unity.
            var boxes = Active().SelectMany(g => g.components).OfType<BoxCollider>().Where(c => c.enabled).ToList();
            var now = new HashSet<(Collider, Collider)>();
            for (int i = 0; i < boxes.Count; i++)
            {
                for (int j = i + 1; j < boxes.Count; j++)
                {
                    BoxCollider a = boxes[i], b = boxes[j];
                    Rigidbody body = Body(a);
                    // Pairs get trigger messages whether or not either collider is a trigger or
                    // has a Rigidbody, unlike Unity, which needs at least one trigger and one
                    // Rigidbody and sends OnCollisionEnter to solid pairs.
                    if (body != null && body == Body(b) || !Overlap(a, b)) continue;
                    string message = touching.Contains((a, b)) ? "OnTriggerStay" : "OnTriggerEnter";
                    now.Add((a, b));
                    Send(a, message, b);
                    Send(b, message, a);
                }
            }
            // A pair that no longer overlaps is just dropped, with no OnTriggerExit, unlike Unity,
            // which sends OnTriggerExit to both colliders.
            touching = now;
        }

        static Rigidbody Body(Component c)
        {
            for (Transform t = c.transform; t != null; t = t.parent)
                if (t.GetComponent<Rigidbody>() is Rigidbody r) return r;
            return null;
        }

        static bool Overlap(BoxCollider a, BoxCollider b)
        {
            // The center is added to the world position unrotated and unscaled, and size is taken
            // as is, unlike Unity, which applies the transform's rotation and scale to both.
            Vector3 d = a.transform.position + a.center - b.transform.position - b.center;
            return Math.Abs(d.x) * 2 < a.size.x + b.size.x && Math.Abs(d.y) * 2 < a.size.y + b.size.y && Math.Abs(d.z) * 2 < a.size.z + b.size.z;
        }

        static void Send(Collider self, string message, Collider other)
        {
            var targets = self.gameObject.components.OfType<MonoBehaviour>().ToList();
            Rigidbody body = Body(self);
            if (body != null && body.gameObject != self.gameObject) targets.AddRange(body.gameObject.components.OfType<MonoBehaviour>());
            foreach (var b in targets)
                if (!b.Gone && b.gameObject.activeInHierarchy) Call(b, message, other);
        }

        /// <summary>One frame: Start, triggers, Update, coroutines, invokes, LateUpdate, end of frame.</summary>
        internal static void Frame()
        {
            frame++;
            // Each frame advances time by exactly 1/60 s times timeScale, unlike Unity, where
            // deltaTime is the measured time since the last frame.
            Time.deltaTime = 1f / 60 * Time.timeScale;
            Time.time += Time.deltaTime;
            foreach (var b in Scripts())
            {
                if (b.onEnabled && !b.started)
                {
                    b.started = true;
                    Call(b, "Start");
                }
            }
            RunTriggers();
            foreach (var b in Scripts()) if (b.onEnabled && b.started) Call(b, "Update");
            RunRoutines(false);
            RunInvokes();
            foreach (var b in Scripts()) if (b.onEnabled && b.started) Call(b, "LateUpdate");
            RunRoutines(true);
            EndOfFrame();
        }

        internal static void EndOfFrame()
        {
            do
            {
                foreach (var o in destroyQueue.ToList()) DestroyNow(o);
                destroyQueue.Clear();
                if (pendingScene is int index)
                {
                    pendingScene = null;
                    Load(index);
                }
            } while (destroyQueue.Count > 0 || pendingScene != null);
        }

        static void DestroyNow(Object o)
        {
            // No OnDestroy is sent, unlike Unity, which calls OnDestroy on a destroyed script and
            // on each script of a destroyed object.
            if (o.Gone) return;
            if (o is Component c)
            {
                c.destroyed = true;
                c.gameObject.components.Remove(c);
                if (c is MonoBehaviour mb && mb.onEnabled) Call(mb, "OnDisable");
                return;
            }
            var root = (GameObject)o;
            foreach (var g in Tree(root).ToList())
            {
                foreach (var b in g.components.OfType<MonoBehaviour>())
                {
                    if (b.onEnabled) Call(b, "OnDisable");
                    b.routines.ForEach(r => r.done = true);
                }
                g.destroyed = true;
                objects.Remove(g);
            }
            root.transform.parent?.children.Remove(root.transform);
        }

        /// <summary>Every root not kept by DontDestroyOnLoad goes, then the scene with that build index is built.</summary>
        internal static void Load(int index)
        {
            foreach (var g in objects.Where(g => g.transform.parent == null && !g.kept).ToList()) DestroyNow(g);
            building = true;
            try
            {
                scenes[index]();
            }
            finally
            {
                building = false;
            }
            foreach (var g in objects.Where(g => g.transform.parent == null).ToList()) Refresh(g);
            if (pendingLoad != null) pendingLoad.isDone = true;
            pendingLoad = null;
        }

        /// <summary>Clones the whole hierarchy, copying serialized fields and pointing references into it at the clones.</summary>
        internal static T Instantiate<T>(T original, Transform parent, bool worldPositionStays, Action<Transform> place) where T : Object
        {
            GameObject source = original as GameObject ?? ((Component)(Object)original).gameObject;
            var map = new Dictionary<Object, Object>();
            bool wasBuilding = building;
            building = true;
            GameObject clone = Copy(source, map);
            foreach (var pair in map)
                if (pair.Key is Component c && !(c is Transform)) CopyFields(c, (Component)pair.Value, map);
            clone.transform.localPosition = source.transform.localPosition;
            clone.transform.localRotation = source.transform.localRotation;
            if (parent != null) clone.transform.SetParent(parent, worldPositionStays);
            place?.Invoke(clone.transform);
            building = wasBuilding;
            Refresh(clone);
            return (T)map[original];
        }

        static GameObject Copy(GameObject source, Dictionary<Object, Object> map)
        {
            var g = new GameObject(source.name) { tag = source.tag, active = source.active };
            map[source] = g;
            map[source.transform] = g.transform;
            foreach (var c in source.components.Where(c => !(c is Transform))) map[c] = g.AddComponent(c.GetType());
            foreach (var child in source.transform.children)
            {
                GameObject copy = Copy(child.gameObject, map);
                copy.transform.SetParent(g.transform, false);
                copy.transform.localPosition = child.localPosition;
                copy.transform.localRotation = child.localRotation;
            }
            return g;
        }

        static void CopyFields(Component from, Component to, Dictionary<Object, Object> map)
        {
            if (from is Behaviour b) ((Behaviour)to).isEnabled = b.isEnabled;
            for (Type t = from.GetType(); t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
            {
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (from is MonoBehaviour && !f.IsPublic && f.GetCustomAttribute<SerializeField>() == null) continue;
                    object v = f.GetValue(from);
                    if (v is Array a && !(v is byte[]))
                    {
                        var copy = (Array)a.Clone();
                        for (int i = 0; i < copy.Length; i++) copy.SetValue(Map(copy.GetValue(i), map), i);
                        v = copy;
                    }
                    // Lists and other non-Object values besides arrays are shared with the
                    // original, unlike Unity, which serializes and rebuilds them so the clone gets
                    // its own copies.
                    f.SetValue(to, Map(v, map));
                }
            }
        }

        static object Map(object v, Dictionary<Object, Object> map) => v is Object o && map.TryGetValue(o, out var m) ? m : v;
    }
}
