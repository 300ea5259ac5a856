// A plain stand-in for the Unity engine: only what the scripts and the host call, keeping the engine
// rules they rely on. Engine is the host's side of it.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public enum KeyCode { Escape }

    public struct Vector3
    {
        public float x, y, z;
        /// <summary>
        /// Prints plain float values such as (40, 0, 120), whereas Unity's Vector3 prints a fixed
        /// number of decimal places.
        /// </summary>
        public override string ToString() => $"({x}, {y}, {z})";
    }

    public struct Color
    {
        public float r, g, b, a;
        public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
    }

    public class Material { public string name; }

    public class Component
    {
        public GameObject gameObject;
        public Transform transform => gameObject.transform;
        public T GetComponent<T>() => gameObject.GetComponent<T>();
    }

    public class Transform : Component
    {
        public Vector3 position;
        public Transform parent;

        // A direct child by name, active or not.
        public Transform Find(string name) => Engine.objects.FirstOrDefault(o => o.transform.parent == this && o.name == name)?.transform;
    }

    public class Rigidbody : Component { public bool isKinematic; }
    public class Collider : Component { }
    public class Collision { public Collider collider; }
    public class Behaviour : Component { public bool enabled = true; }

    public class MonoBehaviour : Behaviour
    {
        internal bool started;
        /// <summary>
        /// Returns nothing, unlike Unity, which returns a Coroutine. A routine started here also
        /// keeps stepping while its object is inactive, whereas Unity stops a GameObject's
        /// coroutines when it is deactivated.
        /// </summary>
        public void StartCoroutine(IEnumerator routine) => Engine.Run(this, routine);
        public static void DontDestroyOnLoad(GameObject target) => Engine.kept.Add(target);
        public static void print(object message) => Console.WriteLine(message);
    }

    public class WaitForSeconds
    {
        public readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public class GameObject
    {
        public string name, tag = "Untagged";
        public Transform transform;
        public bool activeSelf = true;
        internal readonly List<Component> components = new List<Component>();

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            Engine.objects.Add(this);
        }

        public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
        public void SetActive(bool value) => activeSelf = value;
        public T AddComponent<T>() where T : Component, new() { var c = new T { gameObject = this }; components.Add(c); return c; }
        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        // Calls the method of that name on each script here; false when none has it.
        public bool SendMessage(string methodName, object value = null) =>
            components.OfType<MonoBehaviour>().ToList().Aggregate(false, (found, script) => Engine.Call(script, methodName, value) | found);

        // These see active objects only, and give null when none fits.
        public static GameObject Find(string name) => Engine.objects.FirstOrDefault(o => o.activeInHierarchy && o.name == name);
        /// <summary>
        /// A tag that no object uses gives null here, while Unity throws for a tag that is not
        /// defined.
        /// </summary>
        public static GameObject FindWithTag(string tag) => Engine.objects.FirstOrDefault(o => o.activeInHierarchy && o.tag == tag);
        public static GameObject FindGameObjectWithTag(string tag) => FindWithTag(tag);
    }

    public static class Time
    {
        public static float timeScale = 1, deltaTime;
        public static int frameCount;
    }

    public static class AudioListener { public static float volume = 1; }

    public static class RenderSettings
    {
        public static Color ambientLight;
        public static Material skybox;
    }

    public static class Input
    {
        internal static KeyCode? pressed, down;
        public static bool GetKeyDown(KeyCode key) => down == key;
    }

    public static class PlayerPrefs
    {
        static readonly Dictionary<string, int> ints = new Dictionary<string, int>();
        public static int GetInt(string key) => ints.TryGetValue(key, out var value) ? value : 0;
        public static void SetInt(string key, int value) => ints[key] = value;
    }

    public static class Application
    {
        // Build order: a level's build index is its number.
        public static readonly string[] scenes = new[] { "Splash" }.Concat(Enumerable.Range(1, 20).Select(i => "Level" + i))
            .Concat(new[] { "MainMenu", "ModeSelection", "LevelsScene" }).ToArray();
        internal static string pending;

        public static string loadedLevelName { get; internal set; }
        public static int loadedLevel => Array.IndexOf(scenes, loadedLevelName);
        public static bool isLoadingLevel => pending != null;
        public static void LoadLevel(string name) => pending = name;
        public static void LoadLevel(int index) => pending = scenes[index];
        public static void OpenURL(string url) => Console.WriteLine("Opening " + url);
        public static void Quit() { Console.WriteLine("The game quits"); Engine.quit = true; }
    }

    public static class Engine
    {
        public static readonly List<GameObject> objects = new List<GameObject>();
        public static Action<string> onLoad;
        public static bool quit;
        internal static readonly List<GameObject> kept = new List<GameObject>();

        class Routine { public MonoBehaviour owner; public IEnumerator steps; public float wait; public int frame; }
        static readonly List<Routine> routines = new List<Routine>();

        public static void Press(KeyCode key) => Input.pressed = key;

        internal static void Run(MonoBehaviour owner, IEnumerator steps)
        {
            var routine = new Routine { owner = owner, steps = steps };
            routines.Add(routine);
            Step(routine);
        }

        static void Step(Routine routine)
        {
            if (!routine.steps.MoveNext()) { routines.Remove(routine); return; }
            routine.wait = (routine.steps.Current as WaitForSeconds)?.seconds ?? 0;
            routine.frame = Time.frameCount;
        }

        static bool Live(MonoBehaviour script) => script.enabled && script.gameObject.activeInHierarchy;

        public static void Frame(float seconds)
        {
            if (Application.isLoadingLevel)
            {
                // Only objects passed to DontDestroyOnLoad survive a load here; Unity also keeps
                // their children.
                objects.RemoveAll(o => !kept.Contains(o));
                routines.RemoveAll(r => !kept.Contains(r.owner.gameObject));
                Application.loadedLevelName = Application.pending;
                Application.pending = null;
                onLoad(Application.loadedLevelName);
            }
            Time.frameCount++;
            Time.deltaTime = seconds * Time.timeScale;
            Input.down = Input.pressed;
            Input.pressed = null;

            var scripts = objects.SelectMany(o => o.components.OfType<MonoBehaviour>()).ToList();
            foreach (var script in scripts.Where(s => !s.started && Live(s)))
            {
                script.started = true;
                Call(script, "Start");
            }
            foreach (var script in scripts.Where(s => s.started && Live(s)))
                Call(script, "Update");

            // A routine resumes from the frame after it yielded; the margin absorbs float sums.
            foreach (var routine in routines.ToList())
                if (routine.frame < Time.frameCount && (routine.wait -= Time.deltaTime) < 1e-4f)
                    Step(routine);
        }

        internal static bool Call(MonoBehaviour script, string name, object value = null)
        {
            var args = value == null ? new object[0] : new[] { value };
            var method = script.GetType().GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (method == null || method.GetParameters().Length != args.Length) return false;
            method.Invoke(script, args);
            return true;
        }
    }
}

namespace UnityEngine.UI
{
    public class Button : Behaviour
    {
        public bool interactable = true;
        public Action onClick;
    }

    public class Text : Behaviour { }
    public class Image : Behaviour { }
}
