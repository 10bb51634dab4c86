// Stand-in for the Unity engine (UnityEngine): the player loop, scenes, time, input, randomness, the
// log and PlayerPrefs. Engine is the host's side: it registers the scenes, taps and runs the frames.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;

namespace UnityEngine
{
    public static class Engine
    {
        public const float FrameSeconds = 1 / 60f;
        public static readonly Dictionary<string, Action> Scenes = new Dictionary<string, Action>();
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static string scene;
        internal static long frame, loadFrame;
        static bool building, tapped;
        static string requested;
        static readonly List<Routine> routines = new List<Routine>();
        static HashSet<(BoxCollider2D, BoxCollider2D)> touching = new HashSet<(BoxCollider2D, BoxCollider2D)>();
        static readonly Stopwatch clock = Stopwatch.StartNew();
        static double anchorSeconds;
        static long anchorFrame;

        class Routine
        {
            public MonoBehaviour owner;
            public IEnumerator body;
            public long frame;
            public double resumeAt;
        }

        // The active objects of the scene, and those kept across loads.
        public static IEnumerable<GameObject> Objects => objects.Where(o => o.activeInHierarchy).ToList();

        // A fresh world: every object goes, and the scene is built at game time zero.
        public static void Launch(string sceneName)
        {
            foreach (var root in objects.Where(o => o.transform.parent == null).ToList()) Remove(root);
            routines.Clear();
            touching.Clear();
            frame = 0;
            requested = null;
            tapped = false;
            Load(sceneName);
        }

        // An object that stays out of the scene, to be copied with Instantiate.
        public static GameObject Prefab(string name)
        {
            var prefab = new GameObject(name);
            objects.Remove(prefab);
            return prefab;
        }

        public static void Tap(Vector3 position)
        {
            Input.mousePosition = position;
            tapped = true;
        }

        public static void Run(float seconds)
        {
            for (long end = frame + (long)Math.Round(seconds / FrameSeconds); frame < end;) Frame();
        }

        // One frame: input, Start, Update, coroutines, collisions, then a requested scene load.
        public static void Frame()
        {
            Pace();
            frame++;
            Input.down = tapped;
            tapped = false;
            var behaviours = Objects.SelectMany(o => o.components.OfType<MonoBehaviour>()).ToList();
            foreach (var b in behaviours.Where(b => !b.started && Live(b)))
            {
                b.started = true;
                b.Send("Start");
            }
            foreach (var b in behaviours.Where(b => b.started && Live(b))) b.Send("Update");
            foreach (var r in routines.ToList())
                if (routines.Contains(r) && frame > r.frame && Time.time >= r.resumeAt - 1e-6) Resume(r);
            Collide();
            if (requested != null) Load(requested);
        }

        // Game time never runs ahead of the wall clock; after a halt of the host it picks up from now.
        static void Pace()
        {
            double due = anchorSeconds + (frame - anchorFrame) * (double)FrameSeconds, now = clock.Elapsed.TotalSeconds;
            if (now < due) Thread.Sleep(TimeSpan.FromSeconds(due - now));
            else if (now - due > 0.25) { anchorSeconds = now; anchorFrame = frame; }
        }

        static bool Live(MonoBehaviour b) => b.enabled && !b.gameObject.destroyed && b.gameObject.activeInHierarchy;

        internal static void Request(string sceneName) => requested = sceneName;

        static void Load(string sceneName)
        {
            requested = null;
            if (!Scenes.TryGetValue(sceneName, out var build))
            {
                Debug.Log($"Error: scene '{sceneName}' couldn't be loaded because it is not registered");
                return;
            }
            foreach (var root in objects.Where(o => o.transform.parent == null && !o.kept).ToList()) Remove(root);
            scene = sceneName;
            loadFrame = frame;
            Debug.Log("Scene " + sceneName + " loaded");
            int first = objects.Count;
            building = true;
            build();
            building = false;
            foreach (var root in objects.Skip(first).Where(o => o.transform.parent == null).ToList()) Wake(root);
        }

        // Awake the first time, then OnEnable, for the scripts that have become active.
        internal static void Wake(GameObject o)
        {
            if (building || !o.activeInHierarchy) return;
            foreach (var b in o.components.OfType<MonoBehaviour>().ToList()) Wake(b);
            foreach (var child in o.transform.children.ToList()) Wake(child.gameObject);
        }

        internal static void Wake(MonoBehaviour b)
        {
            if (building || !objects.Contains(b.gameObject)) return;
            if (!b.awake)
            {
                b.awake = true;
                b.Send("Awake");
            }
            if (b.enabled) b.Send("OnEnable");
        }

        // OnDisable for the active scripts of an object about to go inactive; their coroutines end.
        internal static void Sleep(GameObject o)
        {
            if (!o.activeInHierarchy) return;
            foreach (var b in o.components.OfType<MonoBehaviour>().ToList())
            {
                routines.RemoveAll(r => r.owner == b);
                if (b.enabled && b.awake) b.Send("OnDisable");
            }
            foreach (var child in o.transform.children.ToList()) Sleep(child.gameObject);
        }

        internal static void Remove(GameObject o)
        {
            Sleep(o);
            o.transform.SetParent(null);
            Forget(o);
        }

        static void Forget(GameObject o)
        {
            o.destroyed = true;
            objects.Remove(o);
            routines.RemoveAll(r => r.owner.gameObject == o);
            foreach (var child in o.transform.children) Forget(child.gameObject);
        }

        internal static void StartCoroutine(MonoBehaviour owner, IEnumerator body)
        {
            var routine = new Routine { owner = owner, body = body };
            routines.Add(routine);
            Resume(routine);
        }

        static void Resume(Routine r)
        {
            if (!r.body.MoveNext())
            {
                routines.Remove(r);
                return;
            }
            r.frame = frame;
            r.resumeAt = Time.time + ((r.body.Current as WaitForSeconds)?.seconds ?? 0);
        }

        internal static List<BoxCollider2D> Colliders() =>
            Objects.SelectMany(o => o.components.OfType<BoxCollider2D>()).Where(c => c.enabled).ToList();

        // Each pair of boxes on two objects, one of them with a Rigidbody2D, that overlaps now and did not
        // the frame before, sends OnCollisionEnter2D to the scripts of both.
        static void Collide()
        {
            var boxes = Colliders();
            var now = new HashSet<(BoxCollider2D, BoxCollider2D)>();
            for (int i = 0; i < boxes.Count; i++)
                for (int j = i + 1; j < boxes.Count; j++)
                {
                    BoxCollider2D a = boxes[i], b = boxes[j];
                    if (a.gameObject == b.gameObject || !a.Overlaps(b)) continue;
                    if (a.GetComponent<Rigidbody2D>() == null && b.GetComponent<Rigidbody2D>() == null) continue;
                    now.Add((a, b));
                    if (touching.Contains((a, b))) continue;
                    Collision(a, b);
                    Collision(b, a);
                }
            touching = now;
        }

        static void Collision(BoxCollider2D own, BoxCollider2D other)
        {
            foreach (var b in own.gameObject.components.OfType<MonoBehaviour>().ToList())
                b.Send("OnCollisionEnter2D", new Collision2D { collider = other, otherCollider = own });
        }
    }

    public static class Time
    {
        public static float deltaTime => Engine.FrameSeconds;
        public static float time => Engine.frame * Engine.FrameSeconds;
        public static float timeSinceLevelLoad => (Engine.frame - Engine.loadFrame) * Engine.FrameSeconds;
    }

    public static class Random
    {
        static readonly System.Random source = new System.Random();

        // Leaves out max.
        public static int Range(int min, int max) => source.Next(min, max);

        // Takes both ends.
        public static float Range(float min, float max) => min + (max - min) * (source.Next(0x1000001) / (float)0x1000000);
    }

    // The left button is down for exactly the one frame after the host taps.
    public static class Input
    {
        internal static bool down;
        public static Vector3 mousePosition { get; internal set; }

        public static bool GetMouseButtonDown(int button) => button == 0 && down;
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public static class Debug
    {
        // Where the log goes; the host may take it.
        public static Action<string> Output = Console.WriteLine;

        public static void Log(object message) => Output($"[{Time.time,7:0.00}] {message}");
    }

    // Kept in a text file of key-tab-value lines, read on first use and written on each Set.
    public static class PlayerPrefs
    {
        static string filePath;
        static Dictionary<string, string> values;

        public static string FilePath
        {
            get => filePath;
            set { filePath = value; values = null; }
        }

        static Dictionary<string, string> Values => values ??= File.Exists(filePath)
            ? File.ReadAllLines(filePath).Select(l => l.Split('\t', 2)).ToDictionary(p => p[0], p => p[1])
            : new Dictionary<string, string>();

        public static int GetInt(string key, int defaultValue) => Values.TryGetValue(key, out var v) && int.TryParse(v, out var i) ? i : defaultValue;

        public static string GetString(string key, string defaultValue) => Values.TryGetValue(key, out var v) ? v : defaultValue;

        public static void SetInt(string key, int value) => SetString(key, value.ToString());

        public static void SetString(string key, string value)
        {
            Values[key] = value;
            File.WriteAllLines(filePath, Values.Select(p => p.Key + "\t" + p.Value));
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name { get; internal set; }
    }

    public static class SceneManager
    {
        // At the end of the frame.
        public static void LoadScene(string sceneName) => Engine.Request(sceneName);

        public static Scene GetActiveScene() => new Scene { name = Engine.scene };
    }
}
