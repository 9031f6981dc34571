// Stand-in for the Unity player loop: the loaded objects, their lifecycle callbacks, coroutines,
// frames of a fixed length (Time) and scene loading (SceneManager). The example drives it.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        /// <summary>
        /// Every frame lasts exactly 1/16 second, so Run(1) takes 16 steps. In Unity, deltaTime
        /// follows the real elapsed time.
        /// </summary>
        public const float FrameLength = 0.0625f;
        internal static readonly List<GameObject> world = new List<GameObject>();
        internal static readonly List<GameObject> doomed = new List<GameObject>();
        internal static bool loading;
        private static readonly Dictionary<(Type, string, int), MethodInfo> methods = new Dictionary<(Type, string, int), MethodInfo>();

        /// <summary>Takes an object and its children out of the scene: a prefab, copied by Instantiate.</summary>
        public static GameObject Asset(GameObject prefab)
        {
            foreach (GameObject g in Tree(prefab))
            {
                g.inWorld = false;
                world.Remove(g);
            }
            return prefab;
        }

        public static void Run(float seconds)
        {
            for (int i = 0; i < Math.Ceiling(seconds / FrameLength); i++)
                Step();
        }

        public static void Step()
        {
            SceneManagement.SceneManager.Step();
            Time.frameCount++;
            Time.unscaledDeltaTime = FrameLength;
            Time.unscaledTime += FrameLength;
            Time.deltaTime = FrameLength * Time.timeScale;
            List<MonoBehaviour> behaviours = world.SelectMany(g => g.components.OfType<MonoBehaviour>()).ToList();
            foreach (MonoBehaviour b in behaviours.Where(b => b.on && !b.started))
            {
                b.started = true;
                Call(b, "Start");
            }
            foreach (MonoBehaviour b in behaviours.Where(b => b.on && b.started))
                Call(b, "Update");
            foreach (MonoBehaviour b in behaviours)
            {
                foreach (Routine run in b.routines.ToList())
                {
                    if (!b.on || run.frame == Time.frameCount)
                        continue;
                    run.wait -= Time.deltaTime;
                    if (run.wait <= 0)
                        Resume(b, run);
                }
            }
            foreach (GameObject g in doomed.ToList())
                Kill(g);
            doomed.Clear();
        }

        internal static void Resume(MonoBehaviour b, Routine run)
        {
            run.frame = Time.frameCount;
            try
            {
                if (run.body.MoveNext())
                {
                    // Any yield other than WaitForSeconds, a nested IEnumerator included, resumes
                    // on the next frame. Unity instead runs a yielded IEnumerator or Coroutine to
                    // its end first.
                    run.wait = (run.body.Current as WaitForSeconds)?.seconds ?? 0f;
                    return;
                }
            }
            catch (Exception e)
            {
                Debug.Log(e);
            }
            b.routines.Remove(run);
        }

        /// <summary>Calls a script's method by name, as Unity calls its messages; false when it has none.</summary>
        internal static bool Call(MonoBehaviour b, string name, params object[] args)
        {
            var key = (b.GetType(), name, args.Length);
            if (!methods.TryGetValue(key, out MethodInfo method))
            {
                for (Type t = b.GetType(); method == null && t != typeof(MonoBehaviour); t = t.BaseType)
                    method = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                        .FirstOrDefault(m => m.Name == name && m.GetParameters().Length == args.Length);
                methods[key] = method;
            }
            if (method == null)
                return false;
            try
            {
                if (method.Invoke(b, args) is IEnumerator routine)
                    b.StartCoroutine(routine);
            }
            catch (TargetInvocationException e)
            {
                Debug.Log(e.InnerException);
            }
            return true;
        }

        private static IEnumerable<GameObject> Tree(GameObject g)
        {
            return new[] { g }.Concat(g.transform.children.SelectMany(child => Tree(child.gameObject)));
        }

        internal static void Enable(MonoBehaviour b)
        {
            if (!b.gameObject.inWorld || loading || b.on || b.destroyed)
                return;
            if (!b.awoken)
            {
                b.awoken = true;
                Call(b, "Awake");
            }
            b.on = true;
            Call(b, "OnEnable");
        }

        internal static void Activate(GameObject g)
        {
            foreach (MonoBehaviour b in g.components.OfType<MonoBehaviour>().ToList())
                Enable(b);
            foreach (Transform child in g.transform.children.ToList())
                if (child.gameObject.activeSelf)
                    Activate(child.gameObject);
        }

        internal static void Deactivate(GameObject g)
        {
            foreach (GameObject o in Tree(g).ToList())
            {
                foreach (MonoBehaviour b in o.components.OfType<MonoBehaviour>().Where(b => b.on).ToList())
                {
                    b.on = false;
                    b.routines.Clear();
                    Call(b, "OnDisable");
                }
            }
        }

        private static void Kill(GameObject g)
        {
            if (g.destroyed)
                return;
            Deactivate(g);
            foreach (GameObject o in Tree(g).ToList())
            {
                foreach (Component c in o.components)
                {
                    if (c is MonoBehaviour b && b.awoken)
                        Call(b, "OnDestroy");
                    c.destroyed = true;
                }
                o.destroyed = true;
                o.inWorld = false;
                world.Remove(o);
            }
            g.transform.SetParent(null);
        }

        internal static GameObject Instantiate(GameObject original, Transform parent)
        {
            var copies = new Dictionary<Object, Object>();
            GameObject copy = Clone(original, copies);
            copy.name = original.name + "(Clone)";
            foreach (Component c in copies.Values.OfType<Component>())
            {
                for (Type t = c.GetType(); t != typeof(Object); t = t.BaseType)
                {
                    // Every instance field, serialized or not, goes through Remap. Unity's
                    // Instantiate copies only serialized fields.
                    foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                        f.SetValue(c, Remap(f.GetValue(c), copies));
                }
            }
            copy.transform.parentTransform = null;
            copy.transform.SetParent(parent, false);
            if (copy.activeInHierarchy)
                Activate(copy);
            return copy;
        }

        private static GameObject Clone(GameObject g, Dictionary<Object, Object> copies)
        {
            GameObject copy = (GameObject)g.Copy();
            copies[g] = copy;
            copy.components = g.components.Select(c => (Component)c.Copy()).ToList();
            copy.transform = (Transform)copy.components[0];
            copy.inWorld = true;
            copy.keep = false;
            world.Add(copy);
            for (int i = 0; i < g.components.Count; i++)
            {
                copies[g.components[i]] = copy.components[i];
                if (copy.components[i] is MonoBehaviour b)
                {
                    b.awoken = b.started = b.on = false;
                    b.routines = new List<Routine>();
                }
            }
            foreach (Transform child in g.transform.children)
                Clone(child.gameObject, copies);
            return copy;
        }

        /// <summary>A reference into the copied hierarchy points at the copy; lists and arrays are copied.</summary>
        private static object Remap(object value, Dictionary<Object, Object> copies)
        {
            if (value is Object obj)
                return copies.TryGetValue(obj, out Object copy) ? copy : obj;
            if (value is Array array)
            {
                Array copied = (Array)array.Clone();
                for (int i = 0; i < copied.Length; i++)
                    copied.SetValue(Remap(copied.GetValue(i), copies), i);
                return copied;
            }
            if (value is IList list && value.GetType().IsGenericType)
            {
                IList copied = (IList)Activator.CreateInstance(value.GetType());
                foreach (object item in list)
                    copied.Add(Remap(item, copies));
                return copied;
            }
            return value;
        }

        internal static void Unload()
        {
            foreach (GameObject g in world.Where(g => g.transform.parent == null && !g.keep).ToList())
                Kill(g);
            doomed.Clear();
        }

        /// <summary>Runs a scene's build; its objects wake only once all are built, as a scene file loads.</summary>
        internal static void Load(Action build)
        {
            loading = true;
            build();
            loading = false;
            foreach (GameObject g in world.Where(g => g.transform.parent == null).ToList())
                if (g.activeSelf)
                    Activate(g);
        }
    }

    public static class Time
    {
        public static float timeScale = 1f;
        public static float deltaTime;
        public static float unscaledDeltaTime;
        public static float unscaledTime;
        public static int frameCount;
    }

    namespace SceneManagement
    {
        public struct Scene
        {
            public int buildIndex;
            public string name;
        }

        public static class SceneManager
        {
            private static readonly List<(string name, Action build)> scenes = new List<(string, Action)>();
            private static int active = -1;
            private static int pending = -1;
            private static int delay;

            public static int sceneCountInBuildSettings
            {
                get { return scenes.Count; }
            }

            /// <summary>Adds a scene to the build order: its name and the code that builds it.</summary>
            public static void AddScene(string name, Action build)
            {
                scenes.Add((name, build));
            }

            public static Scene GetActiveScene()
            {
                return new Scene { buildIndex = active, name = active < 0 ? null : scenes[active].name };
            }

            public static void LoadScene(int sceneBuildIndex)
            {
                pending = sceneBuildIndex;
                delay = 1;
            }

            public static void LoadScene(string sceneName)
            {
                // An unknown name gives index -1: nothing loads, nothing is logged, and a load
                // already queued is cancelled. Unity logs an error for a scene that is not in the
                // build.
                LoadScene(scenes.FindIndex(s => s.name == sceneName));
            }

            public static void LoadSceneAsync(string sceneName)
            {
                LoadScene(sceneName);
                // Returns no AsyncOperation, unlike Unity, and the load lands on the third Step
                // after the call.
                delay = 3;
            }

            internal static void Step()
            {
                if (pending < 0 || --delay > 0)
                    return;
                Engine.Unload();
                active = pending;
                pending = -1;
                Engine.Load(scenes[active].build);
            }
        }
    }
}
