// Stand-in for the Unity engine: only the members the game's scripts call, and in Engine the
// engine's own part (live objects, frames, scenes, the log of outside effects). Nothing is drawn.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class SerializeField : Attribute { }
    public enum ForceMode { Impulse }
    public enum SendMessageOptions { DontRequireReceiver }
    public enum KeyCode { Tab, Escape }

    public struct Vector2
    {
        public float x, y;
        public Vector2(float x, float y) { this.x = x; this.y = y; }
        public static Vector2 zero => new Vector2(0, 0);
        public static Vector2 operator +(Vector2 a, Vector2 b) => new Vector2(a.x + b.x, a.y + b.y);
        public static Vector2 operator *(Vector2 a, float d) => new Vector2(a.x * d, a.y * d);
        public static Vector2 operator /(Vector2 a, float d) => new Vector2(a.x / d, a.y / d);
        public static implicit operator Vector2(Vector3 v) => new Vector2(v.x, v.y);
        public static implicit operator Vector3(Vector2 v) => new Vector3(v.x, v.y, 0);
    }

    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
        public static Vector3 zero => new Vector3(0, 0, 0);
        public static Vector3 one => new Vector3(1, 1, 1);
        public static Vector3 up => new Vector3(0, 1, 0);
        public static Vector3 forward => new Vector3(0, 0, 1);
        public float this[int i]
        {
            get => i == 0 ? x : i == 1 ? y : z;
            set { if (i == 0) x = value; else if (i == 1) y = value; else z = value; }
        }
        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
        public static Vector3 operator /(Vector3 a, float d) => new Vector3(a.x / d, a.y / d, a.z / d);
        public float sqrMagnitude => x * x + y * y + z * z;
        public float magnitude => (float)Math.Sqrt(sqrMagnitude);
        public Vector3 normalized => magnitude > 1e-5f ? this / magnitude : zero;
        public static Vector3 MoveTowards(Vector3 from, Vector3 to, float maxDelta)
        {
            Vector3 d = to - from;
            return d.magnitude <= maxDelta ? to : from + d.normalized * maxDelta;
        }
        public override string ToString() => $"({x:0.00}, {y:0.00}, {z:0.00})";
    }

    public struct Quaternion
    {
        public float x, y, z, w;
        public Quaternion(float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }
        public static Quaternion identity => new Quaternion(0, 0, 0, 1);
        public static Quaternion operator *(Quaternion a, Quaternion b) => new Quaternion(
            a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
            a.w * b.y + a.y * b.w + a.z * b.x - a.x * b.z,
            a.w * b.z + a.z * b.w + a.x * b.y - a.y * b.x,
            a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);
        public static Vector3 operator *(Quaternion q, Vector3 v)
        {
            Quaternion r = q * new Quaternion(v.x, v.y, v.z, 0) * new Quaternion(-q.x, -q.y, -q.z, q.w);
            return new Vector3(r.x, r.y, r.z);
        }
        static Quaternion Turn(float degrees, Vector3 axis)
        {
            double half = degrees * Math.PI / 360;
            Vector3 v = axis * (float)Math.Sin(half);
            return new Quaternion(v.x, v.y, v.z, (float)Math.Cos(half));
        }
        // Unity's order: z first, then x, then y.
        public static Quaternion Euler(float x, float y, float z) =>
            Turn(y, Vector3.up) * Turn(x, new Vector3(1, 0, 0)) * Turn(z, Vector3.forward);
        public static Quaternion Euler(Vector3 e) => Euler(e.x, e.y, e.z);
        public Vector3 eulerAngles => new Vector3(
            Degrees(Math.Asin(Math.Clamp(2 * (w * x - y * z), -1, 1))),
            Degrees(Math.Atan2(2 * (w * y + x * z), 1 - 2 * (x * x + y * y))),
            Degrees(Math.Atan2(2 * (w * z + x * y), 1 - 2 * (x * x + z * z))));
        static float Degrees(double radians) => (float)((radians * 180 / Math.PI + 360) % 360);
        public static Quaternion Slerp(Quaternion a, Quaternion b, float t)
        {
            t = Mathf.Clamp(t, 0, 1);
            float dot = a.x * b.x + a.y * b.y + a.z * b.z + a.w * b.w;
            float sign = dot < 0 ? -1 : 1;
            double angle = Math.Acos(Math.Min(1, dot * sign)), sin = Math.Sin(angle);
            float ka = sin < 1e-6 ? 1 - t : (float)(Math.Sin((1 - t) * angle) / sin);
            float kb = sign * (sin < 1e-6 ? t : (float)(Math.Sin(t * angle) / sin));
            return new Quaternion(ka * a.x + kb * b.x, ka * a.y + kb * b.y, ka * a.z + kb * b.z, ka * a.w + kb * b.w);
        }
    }

    public struct Rect
    {
        public float x, y, width, height;
        public Rect(float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
        public Vector2 center
        {
            get => new Vector2(x + width / 2, y + height / 2);
            set { x = value.x - width / 2; y = value.y - height / 2; }
        }
    }

    public static class Mathf
    {
        public static float Round(float f) => (float)Math.Round(f);
        public static float Clamp(float value, float min, float max) => Math.Clamp(value, min, max);
        public static int FloorToInt(float f) => (int)Math.Floor(f);
        public static int CeilToInt(float f) => (int)Math.Ceiling(f);
    }

    public static class Random
    {
        static System.Random random = new System.Random();
        /// <summary>
        /// This stub never returns max, because NextDouble stays below 1. Unity's float Range can
        /// return max.
        /// </summary>
        public static float Range(float min, float max) => min + (float)random.NextDouble() * (max - min);
    }

    public static class Time
    {
        public static float deltaTime, time, timeScale = 1;
    }

    public static class Screen
    {
        /// <summary>
        /// These are fixed at 800 by 600 here, where Unity reports the real screen size.
        /// </summary>
        public static int width = 800, height = 600;
    }

    public static class PlayerPrefs
    {
        internal static Dictionary<string, int> ints = new Dictionary<string, int>();
        public static int GetInt(string key) => ints.TryGetValue(key, out int value) ? value : 0;
        public static void SetInt(string key, int value) => ints[key] = value;
        public static bool HasKey(string key) => ints.ContainsKey(key);
    }

    public static class Application
    {
        /// <summary>
        /// This stub only logs the address, whereas Unity opens it in the system browser.
        /// </summary>
        public static void OpenURL(string url) => Engine.Log("OpenURL " + url);
        public static void LoadLevel(string name)
        {
            Engine.Log("LoadLevel " + name);
            Engine.objects.RemoveAll(o => !o.kept);
            Engine.scenes[name]();
        }
    }

    public class GUIContent
    {
        public string text;
        public GUIContent(string text) { this.text = text; }
    }

    public class GUIStyle
    {
        /// <summary>
        /// The size is always 8 per character by 16, whatever the text or font. Unity measures with
        /// the style's font.
        /// </summary>
        public Vector2 CalcSize(GUIContent content) => new Vector2(8 * content.text.Length, 16);
    }

    public class GUISkin
    {
        public GUIStyle label = new GUIStyle();
    }

    public static class GUI
    {
        public static GUISkin skin = new GUISkin();
        /// <summary>
        /// The text and the rectangle's centre are recorded in Engine.labels instead of being
        /// drawn, as Unity would draw them.
        /// </summary>
        public static void Label(Rect position, string text) => Engine.labels.Add($"{text} at ({position.center.x}, {position.center.y})");
    }

    public class Object
    {
        /// <summary>
        /// Only a GameObject can be passed here, and any other object fails the cast. Unity also
        /// destroys components.
        /// </summary>
        public static void Destroy(Object obj) => ((GameObject)obj).destroyed = true;
        public static void DontDestroyOnLoad(Object target) => ((GameObject)target).kept = true;
        public static Object FindObjectOfType(Type type) =>
            Engine.objects.Where(o => o.activeSelf).SelectMany(o => o.components).FirstOrDefault(type.IsInstanceOfType);
        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            var source = (GameObject)original;
            var copy = new GameObject(source.name + "(Clone)") { tag = source.tag };
            foreach (Component c in source.components.Skip(1))
            {
                copy.Attach(c.Clone());
            }
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            copy.transform.localScale = source.transform.localScale;
            return copy;
        }
    }

    public class GameObject : Object
    {
        public string name, tag = "Untagged";
        public bool activeSelf { get; private set; } = true;
        public Transform transform;
        public List<Component> components = new List<Component>();
        internal bool kept, destroyed;

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            Engine.objects.Add(this);
        }
        public void SetActive(bool value) => activeSelf = value;
        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
        public T AddComponent<T>() where T : Component, new() => Attach(new T());
        internal T Attach<T>(T component) where T : Component
        {
            component.gameObject = this;
            components.Add(component);
            return component;
        }
        /// <summary>
        /// An undefined tag gives null here, whereas Unity throws for a tag that is not defined.
        /// </summary>
        public static GameObject FindGameObjectWithTag(string tag) => Engine.objects.FirstOrDefault(o => o.activeSelf && o.tag == tag);
        internal void SendMessage(string methodName, object value)
        {
            foreach (Component c in components.ToList())
            {
                Engine.Call(c, methodName, value);
            }
        }
    }

    public class Component : Object
    {
        public GameObject gameObject;
        internal bool awoken, started;
        public Transform transform => gameObject.transform;
        public string tag => gameObject.tag;
        public T GetComponent<T>() => gameObject.GetComponent<T>();
        public void SendMessage(string methodName, SendMessageOptions options) => gameObject.SendMessage(methodName, null);
        internal Component Clone()
        {
            var copy = (Component)MemberwiseClone();
            copy.awoken = copy.started = false;
            return copy;
        }
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour { }

    public class Canvas : Behaviour { }

    // No parenting: local is world.
    public class Transform : Component
    {
        public Vector3 position, localScale = Vector3.one;
        public Quaternion rotation = Quaternion.identity;
        public Quaternion localRotation { get => rotation; set => rotation = value; }
        public Vector3 eulerAngles { get => rotation.eulerAngles; set => rotation = Quaternion.Euler(value); }
        public Vector3 localEulerAngles => eulerAngles;
    }

    public class Rigidbody : Component
    {
        public Vector3 velocity;
        // Mass 1: an impulse adds to the velocity, along the body's rotation.
        public void AddRelativeForce(Vector3 force, ForceMode mode) => velocity += transform.rotation * force;
    }

    // A sphere around transform.position; every collider is a trigger.
    public class Collider : Component
    {
        public float radius = 0.5f;
    }

    // The host's side: what the engine does around the scripts.
    public static class Engine
    {
        public static List<GameObject> objects = new List<GameObject>();
        public static Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        public static List<string> log = new List<string>(), labels = new List<string>();
        public static int frame;
        static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();

        public static void Log(string line)
        {
            Console.WriteLine(line);
            log.Add(line);
        }

        // A prefab is an object that is not itself in play; Instantiate gives a live copy.
        public static GameObject Prefab(GameObject original)
        {
            objects.Remove(original);
            return original;
        }

        // Sets a field, private [SerializeField] ones included, as a scene would.
        public static void Set(Component component, string field, object value) =>
            component.GetType().GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).SetValue(component, value);

        public static void Reset()
        {
            objects.Clear();
            log.Clear();
            labels.Clear();
            touching.Clear();
            PlayerPrefs.ints.Clear();
            Time.time = 0;
            Time.timeScale = 1;
        }

        // Calls a method by name, private ones included, where the component has it.
        internal static void Call(Component component, string methodName, params object[] args)
        {
            MethodInfo method = component.GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            method?.Invoke(component, method.GetParameters().Length == 0 ? null : args);
        }

        static bool Runs(Component c) => c.gameObject.activeSelf && (!(c is Behaviour b) || b.enabled);

        public static void Focus()
        {
            foreach (GameObject o in objects.ToList())
            {
                o.SendMessage("OnApplicationFocus", true);
            }
        }

        public static void Step(float seconds)
        {
            frame++;
            Time.deltaTime = seconds * Time.timeScale;
            Time.time += Time.deltaTime;
            labels.Clear();
            List<Component> live = objects.SelectMany(o => o.components).ToList();
            foreach (Component c in live.Where(c => c.gameObject.activeSelf && !c.awoken))
            {
                c.awoken = true;
                Call(c, "Awake");
            }
            foreach (Component c in live.Where(c => Runs(c) && !c.started))
            {
                c.started = true;
                Call(c, "Start");
            }
            foreach (Component c in live.Where(c => Runs(c) && c.started))
            {
                Call(c, "Update");
            }
            foreach (Rigidbody body in live.OfType<Rigidbody>().Where(Runs))
            {
                // Bodies move by velocity alone, with no gravity, unlike a default Unity
                // Rigidbody, which falls.
                body.transform.position += body.velocity * Time.deltaTime;
            }
            List<Collider> colliders = live.OfType<Collider>().Where(Runs).ToList();
            var now = new HashSet<(Collider, Collider)>();
            for (int i = 0; i < colliders.Count; i++)
            {
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    Collider a = colliders[i], b = colliders[j];
                    if ((a.transform.position - b.transform.position).magnitude < a.radius + b.radius && now.Add((a, b)) && !touching.Contains((a, b)))
                    {
                        a.gameObject.SendMessage("OnTriggerEnter", b);
                        b.gameObject.SendMessage("OnTriggerEnter", a);
                    }
                }
            }
            touching = now;
            foreach (Component c in live.Where(Runs))
            {
                Call(c, "OnGUI");
            }
            objects.RemoveAll(o => o.destroyed);
        }
    }
}
