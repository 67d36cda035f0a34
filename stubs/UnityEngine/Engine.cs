// Stand-in for the Unity engine's player loop and its small services (Time, Input, Application,
// Screen, Debug, PlayerPrefs, Random, WWW). The host drives it: it registers scene builders, loads
// the first scene and runs one frame at a time, at a fixed 60 frames a second of game time.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Reflection;
using System.Threading.Tasks;

namespace UnityEngine
{
    public static class Engine
    {
        private static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        private static readonly List<Tuple<MonoBehaviour, IEnumerator>> coroutines = new List<Tuple<MonoBehaviour, IEnumerator>>();
        private static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        private static readonly Dictionary<Tuple<Type, string>, MethodInfo> methods = new Dictionary<Tuple<Type, string>, MethodInfo>();
        private static List<MonoBehaviour> pending;
        internal static readonly HashSet<KeyCode> keysUp = new HashSet<KeyCode>();
        internal static bool buildingAsset;
        internal static string levelToLoad;
        internal static int frames;

        public static bool HasQuit { get; internal set; }

        public static void AddScene(string name, Action build)
        {
            scenes[name] = build;
        }

        /// <summary>Builds a prefab: an object outside the scene, copied by Instantiate and never woken itself.</summary>
        public static GameObject Prefab(Func<GameObject> build)
        {
            buildingAsset = true;
            GameObject prefab = build();
            buildingAsset = false;
            return prefab;
        }

        /// <summary>The key reads as released until the frame ends.</summary>
        public static void ReleaseKey(KeyCode key)
        {
            keysUp.Add(key);
        }

        public static void Pause(bool pause)
        {
            foreach (MonoBehaviour b in behaviours.Where(Running).ToArray())
            {
                Call(b, "OnApplicationPause", pause);
            }
        }

        /// <summary>
        /// A frame: Start where due, the host's input, FixedUpdate, the physics step, Update,
        /// coroutines, then a level load. A script enabled after the input waits for the next frame.
        /// </summary>
        public static void Frame(Action input)
        {
            behaviours.RemoveAll(b => b.destroyed);
            MonoBehaviour[] live = behaviours.ToArray();
            foreach (MonoBehaviour b in live.Where(b => !b.started))
            {
                if (b.gameObject.active && !b.destroyed)
                {
                    b.started = true;
                    Call(b, "Start");
                }
            }
            if (input != null)
            {
                input();
            }
            MonoBehaviour[] running = live.Where(Running).ToArray();
            foreach (MonoBehaviour b in running.Where(Running))
            {
                Call(b, "FixedUpdate");
            }
            Physics.Step(Time.fixedDeltaTime);
            foreach (MonoBehaviour b in running.Where(Running))
            {
                Call(b, "Update");
            }
            foreach (Tuple<MonoBehaviour, IEnumerator> c in coroutines.ToArray())
            {
                WWW download = c.Item2.Current as WWW;
                if (download != null)
                {
                    download.Wait();
                }
                if (c.Item1.destroyed || !c.Item2.MoveNext())
                {
                    coroutines.Remove(c);
                }
            }
            frames++;
            keysUp.Clear();
            if (levelToLoad != null)
            {
                string level = levelToLoad;
                levelToLoad = null;
                foreach (GameObject g in GameObject.all.Where(g => g.transform.parent == null && !g.keep).ToArray())
                {
                    g.Destroy();
                }
                Application.loadedLevelName = level;
                Deferred(() => { scenes[level](); return level; });
            }
        }

        private static bool Running(MonoBehaviour b)
        {
            return b.started && b.gameObject.active && !b.destroyed;
        }

        /// <summary>Calls a script's method by name, public or private; an exception is logged, as the engine does.</summary>
        internal static void Call(object target, string method, params object[] args)
        {
            Tuple<Type, string> key = Tuple.Create(target.GetType(), method);
            MethodInfo info;
            if (!methods.TryGetValue(key, out info))
            {
                methods[key] = info = key.Item1.GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            }
            try
            {
                if (info != null)
                {
                    info.Invoke(target, BindingFlags.DoNotWrapExceptions, null, args, null);
                }
            }
            catch (Exception e)
            {
                Debug.Log("Exception: " + e);
            }
        }

        internal static void Send(GameObject target, string method, object arg)
        {
            foreach (MonoBehaviour b in target.components.OfType<MonoBehaviour>().ToArray())
            {
                Call(b, method, arg);
            }
        }

        internal static void Register(MonoBehaviour b)
        {
            behaviours.Add(b);
            if (pending != null)
            {
                pending.Add(b);
            }
            else if (b.gameObject.active)
            {
                b.Enable();
            }
        }

        /// <summary>Builds objects whose scripts wake, in the order they were added, once the whole build is done.</summary>
        internal static T Deferred<T>(Func<T> build)
        {
            List<MonoBehaviour> outer = pending;
            pending = new List<MonoBehaviour>();
            T result = build();
            List<MonoBehaviour> built = pending;
            pending = outer;
            foreach (MonoBehaviour b in built.Where(b => b.gameObject.active && !b.awake))
            {
                b.Enable();
            }
            return result;
        }

        /// <summary>Runs up to the first yield now, then a step a frame; a yielded WWW holds it until the download ends.</summary>
        internal static void StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            if (routine.MoveNext())
            {
                coroutines.Add(Tuple.Create(owner, routine));
            }
        }
    }

    public static class Time
    {
        public static float deltaTime
        {
            get { return fixedDeltaTime; }
        }

        public static float fixedDeltaTime
        {
            get { return 1f / 60; }
        }

        public static float realtimeSinceStartup
        {
            get { return Engine.frames / 60f; }
        }
    }

    public enum KeyCode
    {
        Escape
    }

    public static class Input
    {
        public static bool GetKeyUp(KeyCode key)
        {
            return Engine.keysUp.Contains(key);
        }
    }

    public enum RuntimePlatform
    {
        Android,
        IPhonePlayer
    }

    public enum SystemLanguage
    {
        English
    }

    public static class Application
    {
        /// <summary>The stand-in device is an Android phone.</summary>
        public static RuntimePlatform platform
        {
            get { return RuntimePlatform.Android; }
        }

        /// <summary>The stand-in device's language.</summary>
        public static SystemLanguage systemLanguage
        {
            get { return SystemLanguage.English; }
        }

        public static string loadedLevelName { get; internal set; }

        public static void Quit()
        {
            Debug.Log("Application.Quit");
            Engine.HasQuit = true;
        }

        public static void OpenURL(string url)
        {
            Debug.Log("Application.OpenURL " + url);
        }

        public static void ExternalEval(string script)
        {
            Debug.Log("Application.ExternalEval " + script);
        }

        /// <summary>Loads at the end of the frame: the objects not kept by DontDestroyOnLoad go, then the scene's builder runs.</summary>
        public static void LoadLevel(string name)
        {
            Engine.levelToLoad = name;
        }
    }

    public static class Screen
    {
        public static int width
        {
            get { return 480; }
        }

        public static int height
        {
            get { return 800; }
        }

        public static int sleepTimeout { get; set; }
    }

    public static class SleepTimeout
    {
        public const int NeverSleep = -1;
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine(message);
        }
    }

    /// <summary>Saved settings, kept in the file the host names, a key=value line each, replaced whole on Save.</summary>
    public static class PlayerPrefs
    {
        private static readonly Dictionary<string, string> values = new Dictionary<string, string>();
        private static string _file;

        public static void Load(string file)
        {
            _file = file;
            values.Clear();
            if (File.Exists(file))
            {
                foreach (string line in File.ReadAllLines(file))
                {
                    int split = line.IndexOf('=');
                    values[line.Substring(0, split)] = line.Substring(split + 1);
                }
            }
        }

        public static int GetInt(string key, int defaultValue)
        {
            string value;
            return values.TryGetValue(key, out value) ? int.Parse(value) : defaultValue;
        }

        public static string GetString(string key, string defaultValue)
        {
            string value;
            return values.TryGetValue(key, out value) ? value : defaultValue;
        }

        public static void SetInt(string key, int value)
        {
            values[key] = value.ToString();
        }

        public static void SetString(string key, string value)
        {
            values[key] = value;
        }

        public static void Save()
        {
            if (_file != null)
            {
                File.WriteAllLines(_file + ".new", values.Select(v => v.Key + "=" + v.Value));
                File.Move(_file + ".new", _file, true);
            }
        }
    }

    public static class Random
    {
        private static System.Random _random = new System.Random(0);

        public static int seed
        {
            set { _random = new System.Random(value); }
        }

        /// <summary>From min up to but not including max.</summary>
        public static int Range(int min, int max)
        {
            return _random.Next(min, max);
        }
    }

    /// <summary>A real HTTP GET through .NET.</summary>
    public class WWW
    {
        private static readonly HttpClient client = new HttpClient();
        private readonly Task<string> _download;

        public WWW(string url)
        {
            _download = client.GetStringAsync(url);
        }

        public string text
        {
            get { return _download.IsCompletedSuccessfully ? _download.Result : string.Empty; }
        }

        public string error
        {
            get { return _download.IsFaulted ? _download.Exception.InnerException.Message : null; }
        }

        internal void Wait()
        {
            ((IAsyncResult)_download).AsyncWaitHandle.WaitOne();
        }
    }
}
