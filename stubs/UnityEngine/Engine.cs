// Stand-in for the Unity engine: the player loop (Awake, Start, triggers, Update, coroutines,
// end of frame) and the host's side of it (scenes, prefabs, frames, starting afresh).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        internal static List<GameObject> objects = new List<GameObject>();
        internal static List<Coroutine> coroutines = new List<Coroutine>();
        internal static List<Object> destroyQueue = new List<Object>();
        static List<MonoBehaviour> awakeDue = new List<MonoBehaviour>();
        static List<MonoBehaviour> startDue = new List<MonoBehaviour>();
        static Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        static Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        static Dictionary<MethodInfo, (MethodInvoker, bool)> invokers = new Dictionary<MethodInfo, (MethodInvoker, bool)>();
        static string pendingScene;
        static bool building;

        public static bool quit;
        public static event Action<string> SceneLoaded;

        // Starts the world afresh: no objects, no scenes, time at zero.
        public static void Reset()
        {
            foreach (GameObject go in objects.ToArray())
                DestroyNow(go);
            coroutines.Clear();
            destroyQueue.Clear();
            awakeDue.Clear();
            startDue.Clear();
            Physics2D.Clear();
            scenes.Clear();
            SceneLoaded = null;
            pendingScene = null;
            building = false;
            quit = false;
            Time.frameCount = 0;
            Input.Clear();
            Random.InitState(0);
            Screen.SetResolution(1024, 768, true);
        }

        public static void RegisterScene(string name, Action builder)
        {
            scenes[name] = builder;
        }

        // A scene object by name, active or not.
        public static GameObject Find(string name)
        {
            return objects.Find(go => go.inScene && go.name == name);
        }

        // A GameObject outside the scene: no messages, not found, kept across loads.
        public static GameObject MakePrefab(string name)
        {
            GameObject go = new GameObject(name, true);
            objects.Add(go);
            return go;
        }

        // Loads a scene now, as the end of a frame does.
        public static void LoadScene(string name)
        {
            foreach (GameObject go in objects.ToArray())
                if (go.inScene && !go.keepOnLoad)
                    DestroyNow(go);
            building = true;
            try
            {
                scenes[name]();
            }
            finally
            {
                building = false;
            }
            SceneLoaded?.Invoke(name);
            foreach (MonoBehaviour mb in awakeDue.ToArray())
                if (mb.gameObject.activeInHierarchy)
                    Awake(mb);
        }

        internal static void RequestScene(string name)
        {
            if (scenes.ContainsKey(name))
                pendingScene = name;
            else
                Debug.Log("Scene '" + name + "' couldn't be loaded because it has not been added to the build settings");
        }

        public static void Frame()
        {
            Time.frameCount++;
            foreach (MonoBehaviour mb in awakeDue.ToArray())
                if (Alive(mb))
                    Awake(mb);
            foreach (MonoBehaviour mb in startDue.ToArray())
            {
                if (Alive(mb) && mb.enabled && mb.isAwake)
                {
                    startDue.Remove(mb);
                    mb.isStarted = true;
                    Invoke(mb, "Start", null);
                }
            }
            Physics2D.Step();
            foreach (GameObject go in objects.ToArray())
            {
                if (!go.inScene || !go.activeInHierarchy || go.destroyed)
                    continue;
                foreach (Component c in go.components.ToArray())
                    if (c is MonoBehaviour mb && mb.enabled && !c.destroyed && go.activeInHierarchy && mb.isStarted)
                        Invoke(mb, "Update", null);
            }
            foreach (Coroutine co in coroutines.ToArray())
            {
                if (co.done)
                    continue;
                if (co.waitingFor is WaitForSeconds w)
                {
                    if (Time.time + 1e-4 < co.resumeTime)
                        continue;
                }
                else if (co.waitingFor is Coroutine other && !other.done)
                {
                    continue;
                }
                Step(co);
            }
            Input.EndFrame();
            foreach (Object o in destroyQueue.ToArray())
                DestroyNow(o);
            destroyQueue.Clear();
            if (pendingScene != null)
            {
                string name = pendingScene;
                pendingScene = null;
                LoadScene(name);
            }
        }

        public static void Wait(float seconds)
        {
            for (int i = (int)Math.Round(seconds / Time.deltaTime); i > 0 && !quit; i--)
                Frame();
        }

        internal static void AddObject(GameObject go)
        {
            go.inScene = true;
            objects.Add(go);
        }

        static bool Alive(Component c)
        {
            return !c.destroyed && !c.gameObject.destroyed && c.gameObject.inScene && c.gameObject.activeInHierarchy;
        }

        internal static void Created(Component c)
        {
            if (!c.gameObject.inScene || !(c is MonoBehaviour mb))
                return;
            mb.isAwake = mb.isStarted = false;
            awakeDue.Add(mb);
            startDue.Add(mb);
            if (!building && c.gameObject.activeInHierarchy)
                Awake(mb);
        }

        internal static void Activated(Component c)
        {
            if (c is MonoBehaviour mb && !mb.isAwake && !building && mb.gameObject.inScene)
                Awake(mb);
        }

        static void Awake(MonoBehaviour mb)
        {
            awakeDue.Remove(mb);
            mb.isAwake = true;
            Invoke(mb, "Awake", null);
        }

        static void DestroyNow(Object o)
        {
            if (o.destroyed)
                return;
            o.destroyed = true;
            if (o is GameObject go)
            {
                foreach (Transform child in go.transform.children.ToArray())
                    DestroyNow(child.gameObject);
                foreach (Component c in go.components)
                    c.destroyed = true;
                objects.Remove(go);
                StopCoroutines(co => co.owner.gameObject == go);
            }
            else if (o is Component c)
            {
                c.gameObject.components.Remove(c);
                StopCoroutines(co => co.owner == (object)c);
            }
        }

        internal static MethodInfo FindMethod(Type type, string name)
        {
            if (methods.TryGetValue((type, name), out MethodInfo found))
                return found;
            for (Type t = type; t != null && found == null; t = t.BaseType)
            {
                foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (m.Name == name && m.GetParameters().Length <= 1)
                    {
                        found = m;
                        break;
                    }
                }
            }
            methods[(type, name)] = found;
            return found;
        }

        // A message by reflection, private or public; a method with no parameter takes no value.
        internal static void Invoke(MonoBehaviour mb, string name, object value)
        {
            MethodInfo m = FindMethod(mb.GetType(), name);
            if (m == null)
                return;
            object result;
            if (!invokers.TryGetValue(m, out (MethodInvoker invoker, bool takesValue) call))
                invokers[m] = call = (MethodInvoker.Create(m), m.GetParameters().Length == 1);
            try
            {
                result = call.takesValue ? call.invoker.Invoke(mb, value) : call.invoker.Invoke(mb);
            }
            catch (Exception e)
            {
                Debug.LogException(e is TargetInvocationException ? e.InnerException : e);
                return;
            }
            if (result is IEnumerator routine)
                StartCoroutine(mb, routine, null);
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string methodName)
        {
            Coroutine co = new Coroutine { owner = owner, methodName = methodName };
            co.stack.Push(routine);
            coroutines.Add(co);
            Step(co);
            return co;
        }

        // Stops the coroutines of objects destroyed or made inactive, the rest of the frame too.
        internal static void StopCoroutines(Predicate<Coroutine> match)
        {
            foreach (Coroutine co in coroutines.FindAll(match))
                Stop(co);
        }

        internal static void Stop(Coroutine co)
        {
            co.done = true;
            coroutines.Remove(co);
        }

        static void Step(Coroutine co)
        {
            while (!co.done)
            {
                IEnumerator top = co.stack.Peek();
                bool more;
                try
                {
                    more = top.MoveNext();
                }
                catch (Exception e)
                {
                    Debug.LogException(e);
                    Stop(co);
                    return;
                }
                if (!more)
                {
                    co.stack.Pop();
                    if (co.stack.Count == 0)
                    {
                        Stop(co);
                        return;
                    }
                    continue;
                }
                object y = top.Current;
                if (y is IEnumerator nested)
                {
                    co.stack.Push(nested);
                    continue;
                }
                co.waitingFor = y;
                if (y is WaitForSeconds w)
                    co.resumeTime = Time.time + w.seconds;
                return;
            }
        }
    }

    public static class Time
    {
        public static float deltaTime
        {
            // Every frame is a fixed sixtieth of a second here, unlike Unity, where deltaTime is
            // the measured length of the last frame.
            get { return 1f / 60f; }
        }

        // The sum of the frames' fixed steps, counted without a float's drift.
        public static float time
        {
            get { return (float)(frameCount / 60.0); }
        }

        public static int frameCount { get; internal set; }
    }

    public static class Application
    {
        public static void Quit()
        {
            // Only a flag is set, which stops Engine.Wait; Unity instead closes the player.
            Engine.quit = true;
        }
    }

    public static class Screen
    {
        public static int width { get; private set; } = 1024;
        public static int height { get; private set; } = 768;

        public static void SetResolution(int width, int height, bool fullscreen)
        {
            // The fullscreen argument is ignored and the size applies at once, while Unity applies
            // the change when the current frame ends.
            Screen.width = width;
            Screen.height = height;
        }
    }

    public static class Cursor
    {
        public static bool visible = true;
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine(message);
        }

        // As Unity logs an exception that a script throws, and goes on.
        public static void LogException(Exception exception)
        {
            // Only the type, the message and the first stack line are printed, unlike Unity, which
            // logs the full stack trace as an error.
            Console.WriteLine(exception.GetType().Name + ": " + exception.Message);
            Console.WriteLine(exception.StackTrace?.Split('\n')[0].Trim());
        }
    }

    public static class Random
    {
        static System.Random random = new System.Random(0);

        public static void InitState(int seed)
        {
            random = new System.Random(seed);
        }

        public static int Range(int min, int max)
        {
            return max <= min ? min : random.Next(min, max);
        }

        public static float Range(float min, float max)
        {
            // max itself is never returned, unlike Unity's float Range, which includes max.
            return min + (float)random.NextDouble() * (max - min);
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        public static void LoadScene(string sceneName)
        {
            Engine.RequestScene(sceneName);
        }
    }
}
