// Stand-in for the Unity player loop: the host registers how each scene is built, and Frame runs
// one step (Start, FixedUpdate, physics, Update, visibility, destroys, a pending scene load).
// Written from what the scripts rely on, not from Unity's code.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        /// <summary>The running scene's objects and those kept across loads, active or not.</summary>
        public static IReadOnlyList<GameObject> Objects { get { return objects; } }
        static readonly HashSet<GameObject> kept = new HashSet<GameObject>();
        static readonly List<Object> toDestroy = new List<Object>();
        static readonly Dictionary<int, Action> scenes = new Dictionary<int, Action>();
        static readonly Dictionary<(Type, string, int), MethodInfo> methods = new Dictionary<(Type, string, int), MethodInfo>();
        static int pendingLevel = -1;
        static bool loading;

        /// <summary>Where Debug.Log lines go.</summary>
        public static Action<string> Log = Console.WriteLine;
        /// <summary>Told after each scene load, with its index.</summary>
        public static Action<int> SceneLoaded;
        /// <summary>Set by Application.Quit.</summary>
        public static bool QuitRequested;

        public static void AddScene(int index, Action build) { scenes[index] = build; }
        internal static int SceneCount { get { return scenes.Count; } }

        /// <summary>Forgets every object, scene and input state, for a fresh start.</summary>
        public static void Reset()
        {
            objects.Clear(); kept.Clear(); toDestroy.Clear(); scenes.Clear();
            pendingLevel = -1; loading = false; QuitRequested = false;
            Application.loadedLevel = 0;
            Input.Reset();
            Physics2D.gravity = new Vector2(0, -9.81f);
            Advertisements.Advertisement.initialized = false;
        }

        internal static void Register(GameObject go) { objects.Add(go); }

        /// <summary>Takes an object and its children out of the running scene, to serve as a prefab.</summary>
        public static void Prefab(GameObject go)
        {
            objects.Remove(go);
            foreach (Transform child in go.transform.children) Prefab(child.gameObject);
        }

        internal static void RequestLoad(int index) { pendingLevel = index; }

        /// <summary>Unloads the running scene, but for objects kept across loads, and builds scene index.</summary>
        public static void Load(int index)
        {
            if (!scenes.ContainsKey(index))
            {
                Debug.Log("Scene " + index + " couldn't be loaded");
                return;
            }
            foreach (GameObject go in objects.ToList())
                if (!IsKept(go)) Kill(go);
            objects.RemoveAll(o => o.destroyed);
            Application.loadedLevel = index;
            loading = true;
            try { scenes[index](); }
            finally { loading = false; }
            foreach (GameObject go in objects.ToList())
                if (go.activeInHierarchy) AwakeObject(go);
            if (SceneLoaded != null) SceneLoaded(index);
        }

        static bool IsKept(GameObject go)
        {
            for (Transform t = go.transform; t != null; t = t.parent)
                if (kept.Contains(t.gameObject)) return true;
            return false;
        }

        /// <summary>One frame of Time.deltaTime.</summary>
        public static void Frame()
        {
            List<MonoBehaviour> scripts = Scripts();
            foreach (MonoBehaviour b in scripts)
                if (!b.started && Runs(b)) { b.started = true; Call(b, "Start", null); }
            foreach (MonoBehaviour b in scripts)
                if (b.started && Runs(b)) Call(b, "FixedUpdate", null);
            foreach (Rigidbody2D rb in Running<Rigidbody2D>()) rb.Step(Time.deltaTime);
            foreach (MonoBehaviour b in scripts)
                if (b.started && Runs(b)) Call(b, "Update", null);
            Visibility();
            Input.EndFrame();
            foreach (Object o in toDestroy.ToList()) Kill(o);
            toDestroy.Clear();
            objects.RemoveAll(o => o.destroyed);
            if (pendingLevel >= 0)
            {
                int level = pendingLevel;
                pendingLevel = -1;
                Load(level);
            }
        }

        static bool Runs(MonoBehaviour b) { return !b.destroyed && b.enabled && b.gameObject.activeInHierarchy; }

        static List<MonoBehaviour> Scripts() { return Running<MonoBehaviour>().Where(b => b.awoken).ToList(); }

        internal static List<T> Running<T>()
        {
            return objects.Where(o => !o.destroyed && o.activeInHierarchy).SelectMany(o => o.components.OfType<T>()).ToList();
        }

        /// <summary>Renderers report entering and leaving the camera's view to their object's scripts.</summary>
        static void Visibility()
        {
            Camera cam = Running<Camera>().FirstOrDefault(c => c.enabled);
            foreach (SpriteRenderer sr in Running<SpriteRenderer>())
            {
                bool visible = sr.enabled && cam != null && cam.Sees(sr.transform.position);
                if (visible == sr.visible) continue;
                sr.visible = visible;
                foreach (MonoBehaviour b in sr.gameObject.components.OfType<MonoBehaviour>().ToList())
                    Call(b, visible ? "OnBecameVisible" : "OnBecameInvisible", null);
            }
        }

        internal static GameObject Find(string name)
        {
            return objects.FirstOrDefault(o => !o.destroyed && o.activeInHierarchy && o.name == name);
        }

        internal static void Keep(Object target)
        {
            GameObject go = target as GameObject ?? ((Component)target).gameObject;
            kept.Add(go);
        }

        internal static void Destroy(Object obj) { if (!ReferenceEquals(obj, null)) toDestroy.Add(obj); }

        static void Kill(Object obj)
        {
            if (obj is Component c)
            {
                c.destroyed = true;
                c.gameObject.components.Remove(c);
                return;
            }
            GameObject go = (GameObject)obj;
            go.destroyed = true;
            kept.Remove(go);
            foreach (Component comp in go.components) comp.destroyed = true;
            foreach (Transform child in go.transform.children) Kill(child.gameObject);
        }

        internal static void AwakeIfRunning(Component c)
        {
            if (!loading && c is MonoBehaviour b && c.gameObject.activeInHierarchy && objects.Contains(c.gameObject))
                AwakeScript(b);
        }

        internal static void AwakeTree(GameObject go)
        {
            if (loading || !go.activeInHierarchy) return;
            AwakeObject(go);
            foreach (Transform child in go.transform.children.ToList()) AwakeTree(child.gameObject);
        }

        static void AwakeObject(GameObject go)
        {
            foreach (MonoBehaviour b in go.components.OfType<MonoBehaviour>().ToList())
                if (go.activeInHierarchy) AwakeScript(b);
        }

        static void AwakeScript(MonoBehaviour b)
        {
            if (b.awoken) return;
            b.awoken = true;
            Call(b, "Awake", null);
        }

        /// <summary>Clones an object with its children and components, points references inside the copy at the copy, then wakes it.</summary>
        internal static Object Clone(Object original)
        {
            GameObject src = original as GameObject ?? ((Component)original).gameObject;
            Dictionary<Object, Object> map = new Dictionary<Object, Object>();
            GameObject copy = CloneTree(src, null, map);
            foreach (Object o in map.Values)
                if (o is Component c) Remap(c, map);
            AwakeTree(copy);
            return map[original];
        }

        static GameObject CloneTree(GameObject src, Transform parent, Dictionary<Object, Object> map)
        {
            GameObject go = new GameObject(src.name + (map.Count == 0 ? "(Clone)" : ""));
            go.active = src.active;
            go.layer = src.layer;
            map[src] = go;
            map[src.transform] = go.transform;
            go.transform.parent = parent;
            go.transform.localPosition = src.transform.localPosition;
            go.transform.rotation = src.transform.rotation;
            foreach (Component comp in src.components)
            {
                if (comp is Transform) continue;
                Component c = (Component)comp.CloneRaw();
                c.gameObject = go;
                if (c is MonoBehaviour b) { b.awoken = false; b.started = false; }
                go.components.Add(c);
                map[comp] = c;
            }
            foreach (Transform child in src.transform.children)
                CloneTree(child.gameObject, go.transform, map);
            return go;
        }

        static void Remap(Component c, Dictionary<Object, Object> map)
        {
            for (Type t = c.GetType(); t != typeof(Component); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    object v = f.GetValue(c);
                    if (v is Object o && map.TryGetValue(o, out Object n)) f.SetValue(c, n);
                    else if (v is Object[] arr && !(v is Sprite[]))
                    {
                        Array copy = (Array)arr.Clone();
                        for (int i = 0; i < arr.Length; i++)
                            if (arr[i] != null && map.TryGetValue(arr[i], out Object e)) copy.SetValue(e, i);
                        f.SetValue(c, copy);
                    }
                }
        }

        /// <summary>Runs a message method, found on the class or its bases at any visibility; an exception is logged and play goes on.</summary>
        internal static void Call(MonoBehaviour b, string name, object arg)
        {
            int n = arg == null ? 0 : 1;
            (Type, string, int) key = (b.GetType(), name, n);
            if (!methods.TryGetValue(key, out MethodInfo m))
            {
                for (Type t = b.GetType(); m == null && t != typeof(MonoBehaviour); t = t.BaseType)
                    m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                        .FirstOrDefault(x => x.Name == name && x.GetParameters().Length == n);
                methods[key] = m;
            }
            if (m == null) return;
            try { m.Invoke(b, n == 0 ? null : new[] { Convert.ChangeType(arg, m.GetParameters()[0].ParameterType) }); }
            catch (TargetInvocationException e)
            {
                Exception inner = e.InnerException;
                Debug.Log("Exception in " + b.GetType().Name + "." + name + ": " + inner.GetType().Name + ": " + inner.Message);
            }
        }
    }
}
