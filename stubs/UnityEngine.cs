// Stand-in for the Unity engine: not the engine, only the members that the game's scripts call,
// with a plain scene, frame loop, input and asset table that lets them run. The host (the example
// and the tests) drives it through SceneManager.LoadScene and Engine.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>
    /// Only three key codes exist here, while Unity defines one for every key, so parsing any other
    /// name fails.
    /// </summary>
    public enum KeyCode { None, A, Escape }
    public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }

    public class Object
    {
        public string name;

        public override string ToString() => name;

        /// <summary>A copy of a GameObject, each component's field values copied; it joins the scene and wakes.</summary>
        public static Object Instantiate(Object original)
        {
            // Only a GameObject can be copied here, and only its own components, each shallowly;
            // Unity also clones a component passed in and the whole child hierarchy, remapping
            // references inside it.
            var source = (GameObject)original;
            var clone = new GameObject(source.name + "(Clone)") { tag = source.tag, active = source.active };
            clone.components.Clear();
            foreach (var c in source.components)
            {
                var copy = c.Copy();
                copy.gameObject = clone;
                clone.components.Add(copy);
                if (copy is Transform t) { clone.transform = t; t.children = new List<Transform>(); t.parent = null; }
            }
            Engine.Wake(clone);
            return clone;
        }

        /// <summary>
        /// Only flags the object, which leaves the scene at the end of the frame, with no OnDisable
        /// or OnDestroy sent; a component passed in throws here, while Unity destroys just that
        /// component.
        /// </summary>
        public static void Destroy(Object obj) => ((GameObject)obj).destroyed = true;
    }

    public class GameObject : Object
    {
        internal List<Component> components = new List<Component>();
        internal bool active = true, destroyed;
        public string tag = "Untagged";
        public Transform transform;

        public GameObject(string name = "GameObject")
        {
            this.name = name;
            transform = AddComponent<Transform>();
            Engine.objects.Add(this);
        }

        public bool activeSelf => active;
        public bool activeInHierarchy => active && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public void SetActive(bool value)
        {
            bool was = activeInHierarchy;
            active = value;
            if (was != activeInHierarchy) Engine.Toggle(this, value);
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
        public T[] GetComponents<T>() => components.OfType<T>().ToArray();

        public T AddComponent<T>() where T : Component, new()
        {
            var c = new T { gameObject = this };
            components.Add(c);
            return c;
        }

        public static GameObject Find(string name) => Engine.objects.FirstOrDefault(o => o.name == name && o.activeInHierarchy);
    }

    public class Component : Object
    {
        public GameObject gameObject;
        internal bool awake, started;
        internal List<IEnumerator> routines = new List<IEnumerator>();

        public Transform transform => gameObject.transform;
        public T GetComponent<T>() => gameObject.GetComponent<T>();

        internal Component Copy()
        {
            var c = (Component)MemberwiseClone();
            c.awake = c.started = false;
            c.routines = new List<IEnumerator>();
            return c;
        }
    }

    public class Behaviour : Component { }

    public class MonoBehaviour : Behaviour
    {
        public static void print(object message) => Debug.Log(message);

        /// <summary>Runs to the first yield now, then one step a frame while the object is shown.</summary>
        public void StartCoroutine(IEnumerator routine)
        {
            // Each later step comes one frame after the last whatever the routine yields, where
            // Unity would wait out a WaitForSeconds.
            if (routine.MoveNext()) routines.Add(routine);
        }
    }

    public class Transform : Component
    {
        public Vector3 position;
        public Vector3 localScale = new Vector3(1, 1, 1);
        public Transform parent;
        internal List<Transform> children = new List<Transform>();

        public Transform GetChild(int index) => children[index];

        public void SetParent(Transform p)
        {
            parent?.children.Remove(this);
            parent = p;
            p?.children.Add(this);
        }
    }

    /// <summary>The host's side: frames, key presses, taps, assets and the application's messages.</summary>
    public static class Engine
    {
        internal static List<GameObject> objects = new List<GameObject>();
        internal static Dictionary<string, Object> assets = new Dictionary<string, Object>();
        internal static HashSet<KeyCode> keys = new HashSet<KeyCode>();
        static List<GameObject> clicks = new List<GameObject>();
        static List<Action> later = new List<Action>();

        /// <summary>Forgets the last scene and every stand-in's state, as a fresh app starts.</summary>
        internal static void Reset()
        {
            objects.Clear(); assets.Clear(); keys.Clear(); clicks.Clear(); later.Clear();
            Time.time = Time.deltaTime = 0;
            Input.mousePosition = default;
            foreach (var type in typeof(Engine).Assembly.GetTypes().Where(t => t.Namespace == null || !t.Namespace.StartsWith("UnityEngine")))
                foreach (var f in type.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
                    if (!f.IsLiteral && !f.IsInitOnly) f.SetValue(null, null);
        }

        public static void Register(string path, Object asset)
        {
            assets[path] = asset;
            if (asset is GameObject prefab) objects.Remove(prefab);
        }

        public static void Press(KeyCode key) => keys.Add(key);

        /// <summary>A tap on the object in the next frame: its IPointerClickHandlers hear it.</summary>
        public static void Click(GameObject target) => clicks.Add(target);

        internal static bool Online => Application.internetReachability != NetworkReachability.NotReachable;

        /// <summary>Runs an action at the start of the next frame, as an SDK's answer comes.</summary>
        public static void Later(Action action) => later.Add(action);

        public static void Step(float deltaTime)
        {
            Time.deltaTime = deltaTime;
            Time.time += deltaTime;
            var answers = later.ToList();
            later.Clear();
            answers.ForEach(a => a());
            foreach (var c in Live()) if (!c.started) { c.started = true; Call(c, "Start"); }
            foreach (var target in clicks.Where(t => t.activeInHierarchy).ToList())
                foreach (var handler in target.components.OfType<EventSystems.IPointerClickHandler>().ToList())
                    handler.OnPointerClick(new EventSystems.PointerEventData());
            clicks.Clear();
            foreach (var c in Live()) if (c.started) Call(c, "Update");
            foreach (var c in Live())
                foreach (var r in c.routines.ToList())
                    if (c.routines.Contains(r) && !r.MoveNext()) c.routines.Remove(r);
            objects.RemoveAll(o => o.destroyed);
            keys.Clear();
        }

        /// <summary>An application message (OnApplicationQuit, OnApplicationFocus, OnApplicationPause) to every shown script.</summary>
        public static void Send(string message, params object[] args)
        {
            foreach (var c in Live()) Call(c, message, args);
        }

        static List<Component> Live() => objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components).ToList();

        static void Call(Component c, string method, params object[] args) =>
            c.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(c, BindingFlags.DoNotWrapExceptions, null, args, null);

        /// <summary>Awake (once) and OnEnable for a shown object's scripts.</summary>
        internal static void Wake(GameObject o)
        {
            if (!o.activeInHierarchy) return;
            foreach (var c in o.components.ToList())
            {
                if (!c.awake) { c.awake = true; Call(c, "Awake"); }
                Call(c, "OnEnable");
            }
            foreach (var child in o.transform.children.ToList()) Wake(child.gameObject);
        }

        internal static void Toggle(GameObject o, bool on)
        {
            if (on) { Wake(o); return; }
            foreach (var c in o.components.Where(c => c.awake)) { c.routines.Clear(); Call(c, "OnDisable"); }
            foreach (var child in o.transform.children.Where(t => t.gameObject.active)) Toggle(child.gameObject, false);
        }
    }

    public static class Time
    {
        public static float deltaTime, time;
    }

    public static class Input
    {
        public static Vector3 mousePosition;
        public static bool GetKeyDown(KeyCode key) => Engine.keys.Contains(key);
    }

    public static class Random
    {
        static readonly System.Random random = new System.Random();
        public static int Range(int min, int max) => random.Next(min, max);
        public static float Range(float min, float max) => min + (float)random.NextDouble() * (max - min);
    }

    public static class Mathf
    {
        public static float Abs(float f) => Math.Abs(f);
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }

    public static class Application
    {
        /// <summary>
        /// A settable field set to the current folder by default, where Unity reports a read-only
        /// path chosen per platform.
        /// </summary>
        public static string persistentDataPath = ".";
        /// <summary>The device's network, which the host sets.</summary>
        public static NetworkReachability internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
    }

    public static class SystemInfo
    {
        /// <summary>
        /// Gives the machine's name, unlike Unity, which gives an identifier for the device.
        /// </summary>
        public static string deviceUniqueIdentifier => Environment.MachineName;
    }

    public static class Screen
    {
        /// <summary>
        /// Fixed, settable sizes; Unity reports the real display's pixels.
        /// </summary>
        public static int width = 1080, height = 1920;
    }

    public static class Resources
    {
        public static Object Load(string path) => Engine.assets.GetValueOrDefault(path);
        public static Object Load(string path, Type type) => type.IsInstanceOfType(Load(path)) ? Load(path) : null;
    }

    public static class JsonUtility
    {
        public static string ToJson(object obj) => System.Text.Json.JsonSerializer.Serialize(obj, obj.GetType(), new System.Text.Json.JsonSerializerOptions { IncludeFields = true });
    }

    public record struct Vector3(float x, float y, float z)
    {
        public static Vector3 up => new Vector3(0, 1, 0);
        public static Vector3 right => new Vector3(1, 0, 0);
        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
        public static Vector3 operator /(Vector3 a, float d) => new Vector3(a.x / d, a.y / d, a.z / d);
    }

    public record struct Vector2(float x, float y)
    {
        public static implicit operator Vector3(Vector2 v) => new Vector3(v.x, v.y, 0);
    }

    public record struct Color(float r, float g, float b, float a)
    {
        public static Color white => new Color(1, 1, 1, 1);
        public static Color operator *(Color a, Color b) => new Color(a.r * b.r, a.g * b.g, a.b * b.b, a.a * b.a);
        public static implicit operator Color(Color32 c) => new Color(c.r / 255f, c.g / 255f, c.b / 255f, c.a / 255f);
    }

    public record struct Color32(byte r, byte g, byte b, byte a);

    public struct Bounds
    {
        public Vector3 size;
    }

    /// <summary>Art is a blank placeholder: a name and a size.</summary>
    public class Sprite : Object
    {
        public Bounds bounds;
    }

    public class Camera : Behaviour
    {
        public float orthographicSize = 5;

        public static Camera main => Engine.objects.FirstOrDefault(o => o.tag == "MainCamera" && o.activeInHierarchy)?.GetComponent<Camera>();

        /// <summary>Orthographic: the screen's centre is the camera's position, its height 2 * orthographicSize.</summary>
        public Vector3 ScreenToWorldPoint(Vector3 p)
        {
            float unit = 2 * orthographicSize / Screen.height;
            var c = transform.position;
            return new Vector3(c.x + (p.x - Screen.width / 2f) * unit, c.y + (p.y - Screen.height / 2f) * unit, c.z + p.z);
        }
    }

    public class SpriteRenderer : Component
    {
        public Sprite sprite;
        public Color color = Color.white;
    }

    public class Animator : Behaviour
    {
        public string state;
        public float speed = 1;
        readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();

        public void Play(string stateName) => state = stateName;
        public void SetBool(string param, bool value) => bools[param] = value;
        public bool GetBool(string param) => bools.GetValueOrDefault(param);
    }

    public class Animation : Behaviour { }

    public class AudioClip : Object { }

    public class AudioSource : Behaviour
    {
        public bool mute;
        public AudioClip lastPlayed;

        /// <summary>
        /// Plays no sound: the clip is only recorded, and not at all while muted.
        /// </summary>
        public void PlayOneShot(AudioClip clip)
        {
            if (!mute) lastPlayed = clip;
        }
    }

    /// <summary>Alive for duration seconds of game time after it wakes.</summary>
    public class ParticleSystem : Component
    {
        public float duration = 1;
        float startTime;

        void Awake() => startTime = Time.time;
        /// <summary>
        /// Judged by time since Awake alone; Unity's IsAlive also counts particles still living and
        /// keeps a looping system alive.
        /// </summary>
        public bool IsAlive() => Time.time - startTime < duration;
    }
}

namespace UnityEngine.UI
{
    public class Image : Behaviour { public Color color = Color.white; }
    public class Text : Behaviour { public string text = ""; public Color color = Color.white; }
    public class Scrollbar : Behaviour { public float value; }
}

namespace UnityEngine.EventSystems
{
    public class PointerEventData { }
    public interface IPointerClickHandler { void OnPointerClick(PointerEventData eventData); }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        /// <summary>The host builds the scene's objects in build; then each shown script wakes, Awake before any Start.</summary>
        public static void LoadScene(Action build)
        {
            // Takes a build callback rather than a scene name or index and builds at once, while
            // Unity finishes a load on the next frame.
            Engine.Reset();
            build();
            foreach (var o in Engine.objects.Where(o => o.transform.parent == null).ToList()) Engine.Wake(o);
        }
    }
}
