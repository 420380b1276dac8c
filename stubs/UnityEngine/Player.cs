// Stand-in for the Unity player and its engine services (Time, Input, Screen, Application,
// Resources, Debug, SystemInfo, QualitySettings): PlayerHost is the player loop that the host
// program (Play, the tests) drives frame by frame.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Security.Cryptography;
using System.Text;

namespace UnityEngine
{
    public static class PlayerHost
    {
        internal sealed class Invocation
        {
            public MonoBehaviour owner;
            public string method;
            public float at, repeat;
        }

        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static readonly List<Invocation> invokes = new List<Invocation>();
        public static readonly List<Exception> errors = new List<Exception>();
        public static int frameCount { get; private set; }
        public static bool quitRequested { get; internal set; }

        // The live objects, parents before their children.
        public static GameObject[] Objects => objects.ToArray();

        public static void RegisterPrefab(string name, Func<GameObject> build)
        {
            Resources.assets[name] = new GameObject(name) { build = build };
        }

        public static void PressKey(KeyCode key) => Input.pending.Add(key);

        // Puts a built hierarchy into the scene and wakes it: Awake and OnEnable of its active
        // scripts; inactive ones wake when first shown.
        public static void Load(GameObject root)
        {
            foreach (GameObject go in Tree(root))
            {
                go.loaded = true;
                objects.Add(go);
            }
            Enable(root);
        }

        internal static void Enable(GameObject root)
        {
            foreach (GameObject go in Tree(root).Where(g => g.activeInHierarchy).ToArray())
            {
                foreach (MonoBehaviour script in go.components.OfType<MonoBehaviour>().ToArray())
                {
                    if (!script.awoken)
                    {
                        script.awoken = true;
                        Call(script, "Awake");
                    }
                    Call(script, "OnEnable");
                }
            }
        }

        internal static void Destroy(GameObject root)
        {
            foreach (GameObject go in Tree(root))
            {
                go.destroyed = true;
                objects.Remove(go);
            }
            root.transform.parent = null;
        }

        static IEnumerable<GameObject> Tree(GameObject root)
        {
            yield return root;
            foreach (Transform child in root.transform.children.ToArray())
            {
                foreach (GameObject go in Tree(child.gameObject))
                {
                    yield return go;
                }
            }
        }

        static MonoBehaviour[] Scripts()
        {
            return objects.Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<MonoBehaviour>()).Where(s => s.enabled).ToArray();
        }

        // One frame: Start of the scripts shown since the last frame, Update, coroutines,
        // InvokeRepeating, OnGUI, then Start of the scripts it showed. deltaTime is real seconds, scaled here by Time.timeScale.
        public static void Frame(float deltaTime)
        {
            frameCount++;
            Input.down = new HashSet<KeyCode>(Input.pending);
            Input.pending.Clear();
            Time.deltaTime = deltaTime * Time.timeScale;
            Time.time += Time.deltaTime;

            MonoBehaviour[] scripts = Start();
            foreach (MonoBehaviour script in scripts.Where(s => !s.gone))
            {
                Call(script, "Update");
            }
            foreach (Coroutine coroutine in coroutines.ToArray())
            {
                if (coroutine.owner.gone || !coroutine.owner.gameObject.activeInHierarchy)
                {
                    coroutines.Remove(coroutine);
                }
                else if (coroutine.ready() && !Run(coroutine.Step))
                {
                    coroutines.Remove(coroutine);
                }
            }
            foreach (Invocation invocation in invokes.ToArray())
            {
                if (invocation.owner.gone)
                {
                    invokes.Remove(invocation);
                }
                else if (Time.time >= invocation.at)
                {
                    invocation.at += invocation.repeat;
                    Call(invocation.owner, invocation.method);
                }
            }
            foreach (MonoBehaviour script in Scripts().Where(s => s.started))
            {
                Call(script, "OnGUI");
            }
            Start();
        }

        // Start of the scripts shown since they were last looked at, and of those that these
        // Starts show: at the frame's start for what the host's input showed, and at its end for
        // what the frame showed, so that all a player sees between frames has started.
        static MonoBehaviour[] Start()
        {
            MonoBehaviour[] scripts;
            while ((scripts = Scripts()).Any(s => !s.started))
            {
                foreach (MonoBehaviour script in scripts.Where(s => !s.started))
                {
                    script.started = true;
                    Call(script, "Start");
                }
            }
            return scripts;
        }

        // Drops every object and all engine state, as a new start of the player.
        public static void Reset()
        {
            foreach (GameObject go in objects.ToArray())
            {
                Destroy(go);
            }
            coroutines.Clear();
            invokes.Clear();
            errors.Clear();
            Resources.assets.Clear();
            Input.pending.Clear();
            Input.down.Clear();
            Time.time = 0;
            Time.timeScale = 1;
            AudioListener.pause = false;
            quitRequested = false;
        }

        static void Call(MonoBehaviour script, string method)
        {
            MethodInfo info = script.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, Type.EmptyTypes);
            if (info != null)
            {
                Run(() => info.Invoke(script, null) != null);
            }
        }

        // As in Unity, an exception in one script is logged and the frame goes on.
        static bool Run(Func<bool> action)
        {
            try
            {
                return action();
            }
            catch (Exception e)
            {
                Exception error = e is TargetInvocationException ? e.InnerException : e;
                errors.Add(error);
                Console.Error.WriteLine(error);
                return false;
            }
        }
    }

    public static class Time
    {
        public static float timeScale = 1;
        public static float deltaTime { get; internal set; }
        public static float time { get; internal set; }
    }

    public enum KeyCode
    {
        None,
        Escape,
        C,
    }

    public static class Input
    {
        internal static HashSet<KeyCode> down = new HashSet<KeyCode>();
        internal static readonly HashSet<KeyCode> pending = new HashSet<KeyCode>();

        public static bool GetKeyDown(KeyCode key) => down.Contains(key);
    }

    public static class Screen
    {
        public static int width = 960;
        public static int height = 540;
    }

    public enum RuntimePlatform
    {
        LinuxPlayer,
        Android,
    }

    public static class Application
    {
        public static RuntimePlatform platform => RuntimePlatform.LinuxPlayer;

        public static void Quit() => PlayerHost.quitRequested = true;

        public static void OpenURL(string url) => Console.WriteLine("OpenURL " + url);

        // There are no scenes to load here: the operation finishes as loading an empty level.
        public static AsyncOperation LoadLevelAsync(string name) => new AsyncOperation();
    }

    public class AsyncOperation : YieldInstruction
    {
        readonly int startFrame = PlayerHost.frameCount;

        // Loading takes 50 frames.
        public float progress => Math.Min(1f, (PlayerHost.frameCount - startFrame) / 50f);
        public bool isDone => progress >= 1;
    }

    public sealed class ResourceRequest : AsyncOperation
    {
        readonly Object loaded;

        internal ResourceRequest(Object loaded)
        {
            this.loaded = loaded;
        }

        public Object asset => isDone ? loaded : null;
    }

    public static class Resources
    {
        internal static readonly Dictionary<string, Object> assets = new Dictionary<string, Object>();

        public static ResourceRequest LoadAsync(string path) => new ResourceRequest(assets.GetValueOrDefault(path));
    }

    public static class Debug
    {
        public static void Log(object message) => Console.Error.WriteLine(message);
    }

    public static class SystemInfo
    {
        // Stable for a machine; the host may set another.
        public static string deviceUniqueIdentifier = Convert.ToHexString(SHA1.HashData(Encoding.UTF8.GetBytes(Environment.MachineName))).ToLowerInvariant();
    }

    public static class QualitySettings
    {
        public static void SetQualityLevel(int index)
        {
        }
    }
}
