// Stand-in for the Unity engine (UnityEngine, the 4.x scripting API that the game's scripts call): a whole engine
// that can't be had here. It does the engine's part plainly: a scene of objects, the frame (Start, FixedUpdate,
// Update, then the physics step), boxes for colliders and bounds, a pointer and an orthographic camera.
// What a player would see or hear is handed to the host through Engine.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public virtual string name { get; set; }

        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            // Only a GameObject can be copied here, and the rotation is ignored; Unity can also
            // copy a component's whole object, and it sets the rotation.
            var source = (GameObject)original;
            var copy = new GameObject(source.name + "(Clone)") { tag = source.tag };
            copy.components.Clear();
            foreach (var component in source.components) copy.components.Add(component.CopyTo(copy));
            copy.transform.position = position;
            return copy;
        }

        public static void Destroy(Object obj)
        {
            // Removed at once, and only for a GameObject; Unity destroys at the end of the frame
            // and removes a component passed on its own.
            if (obj is GameObject gameObject)
            {
                gameObject.destroyed = true;
                Engine.scene.Remove(gameObject);
            }
        }
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool destroyed;
        public string tag = "Untagged";

        public GameObject(string name)
        {
            this.name = name;
            AddComponent<Transform>();
            Engine.scene.Add(this);
        }

        public Transform transform => GetComponent<Transform>();
        public Renderer renderer => GetComponent<Renderer>();
        public Collider2D collider2D => GetComponent<Collider2D>();

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        public T AddComponent<T>() where T : Component, new()
        {
            // No Awake or OnEnable is sent, unlike Unity, which calls Awake as soon as a script is
            // added.
            var component = new T { gameObject = this };
            components.Add(component);
            return component;
        }

        public static GameObject Find(string name) => Engine.scene.FirstOrDefault(o => o.name == name);
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public override string name { get => gameObject.name; set => gameObject.name = value; }
        public Transform transform => gameObject.transform;
        public string tag => gameObject.tag;
        public Renderer renderer => gameObject.renderer;
        public AudioSource audio => gameObject.GetComponent<AudioSource>();
        public Rigidbody2D rigidbody2D => gameObject.GetComponent<Rigidbody2D>();

        public T[] GetComponents<T>() => gameObject.components.OfType<T>().ToArray();

        internal virtual Component CopyTo(GameObject owner)
        {
            var copy = (Component)MemberwiseClone();
            copy.gameObject = owner;
            return copy;
        }
    }

    // Position and size: every object is a box of localScale world units around its position.
    public class Transform : Component
    {
        public Vector3 position;
        public Vector3 localScale = new Vector3(1, 1, 1);
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool started;

        public static void print(object message) => Debug.Log(message);

        // Unity calls a script's messages by name, private or not; an exception is logged and the game goes on.
        internal void Send(string message, params object[] args)
        {
            if (!enabled || gameObject.destroyed) return;
            try
            {
                GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(this, args);
            }
            catch (TargetInvocationException e)
            {
                Debug.Log(e.InnerException.GetType().Name + ": " + e.InnerException.Message);
            }
        }
    }

    public class Renderer : Component
    {
        public bool enabled = true;
        public Material material = new Material();
        public string sortingLayerName = "Default";
        public Bounds bounds => new Bounds { extents = transform.localScale * 0.5f };

        internal override Component CopyTo(GameObject owner)
        {
            var copy = (Renderer)base.CopyTo(owner);
            copy.material = new Material { color = material.color };
            return copy;
        }
    }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite;
    }

    public class Sprite : Object { }

    public class Material
    {
        public Color color = new Color { r = 1, g = 1, b = 1, a = 1 };
    }

    public struct Color
    {
        public float r, g, b, a;
    }

    public struct Bounds
    {
        public Vector3 extents;
    }

    public class AudioSource : Behaviour
    {
        /// <summary>
        /// Only the object's name goes to the host; no clip is played.
        /// </summary>
        public void Play() => Engine.heard(name);
    }

    public class Collider2D : Behaviour
    {
        internal bool Overlaps(Vector3 center, Vector3 size)
        {
            Vector3 distance = transform.position - center, reach = (transform.localScale + size) * 0.5f;
            return Math.Abs(distance.x) < reach.x && Math.Abs(distance.y) < reach.y;
        }
    }

    public class Rigidbody2D : Component
    {
        public float rotation, gravityScale = 1;
        internal Vector2 velocity;

        /// <summary>
        /// Set at once; Unity turns the body over the next physics step.
        /// </summary>
        public void MoveRotation(float angle) => rotation = angle;
    }

    public struct RaycastHit2D
    {
        public Transform transform;

        public static implicit operator bool(RaycastHit2D hit) => hit.transform != null;
    }

    public static class Physics2D
    {
        // With a zero direction: the collider that holds the point, the latest made where several do.
        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction) => new RaycastHit2D
        {
            transform = Engine.scene.LastOrDefault(o => o.collider2D is { enabled: true } c && c.Overlaps(origin, default))?.transform
        };
    }

    // An orthographic camera centred on the world, 100 screen pixels to a world unit.
    public class Camera
    {
        public static Camera main = new Camera();
        public float farClipPlane = 1000;

        public Vector3 ScreenToWorldPoint(Vector3 point) =>
            new Vector3((point.x - Screen.width / 2f) / 100, (point.y - Screen.height / 2f) / 100, point.z);

        public Vector3 WorldToScreenPoint(Vector3 point) =>
            new Vector3(point.x * 100 + Screen.width / 2f, point.y * 100 + Screen.height / 2f, point.z);
    }

    public static class Input
    {
        public static Vector3 mousePosition;
        public static bool pressed;

        public static bool GetMouseButtonDown(int button) => button == 0 && pressed;
    }

    public static class Screen
    {
        public static int width = 1280, height = 720;
    }

    public static class Time
    {
        /// <summary>
        /// Fixed here; in Unity it is the time the last frame took.
        /// </summary>
        public static float deltaTime = 0.02f;
    }

    public static class Random
    {
        static readonly System.Random random = new System.Random();

        public static int Range(int min, int max) => random.Next(min, max);
    }

    public static class Mathf
    {
        public static float Clamp(float value, float min, float max) => value < min ? min : value > max ? max : value;
    }

    public struct Vector2
    {
        public float x, y;

        public Vector2(float x, float y) { this.x = x; this.y = y; }

        public static Vector2 zero => new Vector2(0, 0);

        public static implicit operator Vector3(Vector2 v) => new Vector3(v.x, v.y, 0);
        public static implicit operator Vector2(Vector3 v) => new Vector2(v.x, v.y);
    }

    public struct Vector3
    {
        public float x, y, z;

        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }

        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
        public static bool operator ==(Vector3 a, Vector3 b) => a.x == b.x && a.y == b.y && a.z == b.z;
        public static bool operator !=(Vector3 a, Vector3 b) => !(a == b);
        public override bool Equals(object other) => other is Vector3 v && this == v;
        public override int GetHashCode() => (x, y, z).GetHashCode();

        public static Vector3 MoveTowards(Vector3 current, Vector3 target, float maxDistanceDelta)
        {
            var way = target - current;
            var length = (float)Math.Sqrt(way.x * way.x + way.y * way.y + way.z * way.z);
            return length <= maxDistanceDelta ? target : current + way * (maxDistanceDelta / length);
        }
    }

    public struct Quaternion
    {
        public static Quaternion identity => new Quaternion();
    }

    // Kept for the run, as the device would keep them; unset, a string is "" and an int 0.
    public static class PlayerPrefs
    {
        static readonly Dictionary<string, object> values = new Dictionary<string, object>();

        public static string GetString(string key) => values.TryGetValue(key, out var value) && value is string s ? s : "";
        public static int GetInt(string key) => values.TryGetValue(key, out var value) && value is int i ? i : 0;
        public static void SetString(string key, string value) => values[key] = value;
        public static void SetInt(string key, int value) => values[key] = value;
    }

    public static class Application
    {
        public static void LoadLevel(string name) => Engine.asked(name);
    }

    public static class Debug
    {
        public static void Log(object message) => Engine.logged("" + message);
    }

    // The engine's own part, which the host drives: the scene, the frame, and what a player sees and hears.
    public static class Engine
    {
        public static readonly List<GameObject> scene = new List<GameObject>();
        public static Action<string> heard = delegate { }, logged = delegate { }, asked = delegate { };
        static HashSet<(Collider2D, Collider2D)> touching = new HashSet<(Collider2D, Collider2D)>();

        // A prefab is kept out of the scene: not found, not run, only copied.
        public static GameObject Prefab(GameObject gameObject)
        {
            scene.Remove(gameObject);
            return gameObject;
        }

        public static void Clear()
        {
            scene.Clear();
            touching.Clear();
        }

        public static void Frame()
        {
            var scripts = scene.SelectMany(o => o.components.OfType<MonoBehaviour>()).ToList();
            foreach (var script in scripts.Where(s => !s.started))
            {
                script.started = true;
                script.Send("Start");
            }
            // FixedUpdate runs once a frame here, whereas Unity runs it as often as its fixed
            // timestep fits in the frame, possibly not at all.
            foreach (var script in scripts) script.Send("FixedUpdate");
            foreach (var script in scripts) script.Send("Update");

            foreach (var body in scene.Select(o => o.GetComponent<Rigidbody2D>()).Where(b => b != null))
            {
                // Only the vertical fall is stepped, and bodies pass through each other, unlike
                // Unity's 2D physics.
                body.velocity.y -= 9.81f * body.gravityScale * Time.deltaTime;
                body.transform.position.y += body.velocity.y * Time.deltaTime;
            }

            var colliders = scene.Select(o => o.collider2D).Where(c => c != null && c.enabled).ToList();
            var now = new HashSet<(Collider2D, Collider2D)>();
            for (int i = 0; i < colliders.Count; i++)
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    Collider2D a = colliders[i], b = colliders[j];
                    if (a.gameObject.destroyed || b.gameObject.destroyed || !a.Overlaps(b.transform.position, b.transform.localScale)) continue;
                    now.Add((a, b));
                    if (touching.Contains((a, b))) continue;
                    // Any two overlapping enabled colliders trigger here, with no Rigidbody2D
                    // needed, and no stay or exit message follows. Unity needs a Rigidbody2D on
                    // one of them and also sends OnTriggerStay2D and OnTriggerExit2D.
                    foreach (var script in a.GetComponents<MonoBehaviour>()) script.Send("OnTriggerEnter2D", b);
                    foreach (var script in b.GetComponents<MonoBehaviour>()) script.Send("OnTriggerEnter2D", a);
                }
            touching = now;
            Input.pressed = false;
        }
    }
}
