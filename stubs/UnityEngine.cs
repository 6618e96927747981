// Stand-in for the Unity engine (UnityEngine), which is not on these machines: only the members that
// the game's scripts and the example call, doing their work in plain C#. The frame is in Engine.cs.
// Child objects only take their parent's active state; a copy is made of one object alone.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public virtual string name { get; set; }

        /// <summary>
        /// Copies the object with its components and their fields into the scene; a field that
        /// points at the original or one of its components points at the copy's.
        /// </summary>
        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            // Only a GameObject can be copied here, and the rotation argument is ignored. Unity
            // also accepts a component and applies the rotation.
            var source = (GameObject)original;
            var copy = new GameObject(source.name + "(Clone)") { tag = source.tag };
            copy.SetActive(source.activeSelf);
            copy.components.Clear();
            var copies = new Dictionary<object, object> { [source] = copy };
            foreach (var component in source.components)
            {
                copies[component] = component.MemberwiseClone();
                copy.components.Add((Component)copies[component]);
            }
            foreach (var component in copy.components)
                for (var type = component.GetType(); type != typeof(Object); type = type.BaseType)
                    foreach (var field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                        if (field.GetValue(component) is Object value && copies.TryGetValue(value, out var mapped))
                            field.SetValue(component, mapped);
            copy.transform.position = position;
            Engine.Enter(copy);
            return copy;
        }

        /// <summary>The object leaves the scene at the end of the frame.</summary>
        public static void Destroy(Object obj) => Engine.destroyed.Add((GameObject)obj);

        public static T FindObjectOfType<T>() where T : Object =>
            Engine.Active().SelectMany(g => g.components).OfType<T>().FirstOrDefault();
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        public string tag = "Untagged";
        public bool activeSelf { get; private set; } = true;

        /// <summary>A new object is in the scene; Engine.Prefab keeps one out of it.</summary>
        public GameObject(string name)
        {
            this.name = name;
            AddComponent<Transform>();
            Engine.scene.Add(this);
        }

        public Transform transform => GetComponent<Transform>();
        public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
        public void SetActive(bool value) => activeSelf = value;
        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
        /// <summary>
        /// Looks at this object alone, unlike Unity, which also searches the object's children.
        /// </summary>
        public T GetComponentInChildren<T>() => GetComponent<T>();

        public T AddComponent<T>() where T : Component, new()
        {
            var component = new T { gameObject = this };
            components.Add(component);
            return component;
        }

        public static GameObject Find(string name) => Engine.Active().FirstOrDefault(g => g.name == name);
        public static GameObject FindGameObjectWithTag(string tag) => Engine.Active().FirstOrDefault(g => g.tag == tag);
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public string tag => gameObject.tag;
        public override string name { get => gameObject.name; set => gameObject.name = value; }
        public T GetComponent<T>() => gameObject.GetComponent<T>();
    }

    public class Transform : Component
    {
        public Vector3 position;
        public Vector3 localScale = Vector3.one;
        public Transform parent;
    }

    /// <summary>Awake, Start and Update are found by name and called by Engine, as Unity does.</summary>
    public class MonoBehaviour : Component
    {
        internal bool started;

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            var coroutine = new Coroutine { owner = this, routine = routine };
            Engine.routines.Add(coroutine);
            Engine.Resume(coroutine);
            return coroutine;
        }

        /// <summary>
        /// Unity runs an IEnumerator Start or Awake as a coroutine. Here the returned enumerator is
        /// dropped and never stepped.
        /// </summary>
        internal void Send(string message) =>
            GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                ?.Invoke(this, BindingFlags.DoNotWrapExceptions, null, null, null);
    }

    public sealed class Coroutine
    {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal float wake;
        internal int frame;
    }

    public sealed class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) => this.seconds = seconds;
    }

    public struct Vector2
    {
        public float x, y;
        public Vector2(float x, float y) { this.x = x; this.y = y; }
        public static implicit operator Vector2(Vector3 v) => new Vector2(v.x, v.y);
        public static implicit operator Vector3(Vector2 v) => new Vector3(v.x, v.y, 0f);
    }

    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
        public static Vector3 zero => new Vector3(0f, 0f, 0f);
        public static Vector3 one => new Vector3(1f, 1f, 1f);
        public float magnitude => Mathf.Sqrt(x * x + y * y + z * z);
        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        public static Vector3 operator *(float d, Vector3 a) => new Vector3(d * a.x, d * a.y, d * a.z);

        /// <summary>Turns a toward b by t of the angle between them, with the length going linearly.</summary>
        public static Vector3 Slerp(Vector3 a, Vector3 b, float t)
        {
            t = Mathf.Clamp01(t);
            float lengthA = a.magnitude, lengthB = b.magnitude;
            var angle = lengthA * lengthB == 0f ? 0f : (float)Math.Acos(Mathf.Clamp((a.x * b.x + a.y * b.y + a.z * b.z) / (lengthA * lengthB), -1f, 1f));
            if (angle < 1e-5f || angle > Math.PI - 1e-3f) return a + t * (b - a);
            var sin = (float)Math.Sin(angle);
            var direction = ((float)Math.Sin((1 - t) * angle) / sin / lengthA) * a + ((float)Math.Sin(t * angle) / sin / lengthB) * b;
            return (lengthA + (lengthB - lengthA) * t) * direction;
        }
    }

    public struct Quaternion
    {
        public static Quaternion identity => new Quaternion();
    }

    public struct Bounds { }

    public struct Ray
    {
        public Vector3 origin;
    }

    /// <summary>Orthographic; the host gives the screen's size in pixels.</summary>
    public class Camera : Component
    {
        public float orthographicSize = 5f;
        public int pixelWidth, pixelHeight;

        /// <summary>
        /// Gives the first camera on an active object, unlike Unity, which looks for the object
        /// tagged MainCamera.
        /// </summary>
        public static Camera main => FindObjectOfType<Camera>();
        float halfWidth => orthographicSize * pixelWidth / pixelHeight;

        public Vector3 ViewportToWorldPoint(Vector3 v)
        {
            var p = transform.position;
            return new Vector3(p.x + (2 * v.x - 1) * halfWidth, p.y + (2 * v.y - 1) * orthographicSize, p.z + v.z);
        }

        public Vector3 WorldToViewportPoint(Vector3 w)
        {
            var p = transform.position;
            return new Vector3(((w.x - p.x) / halfWidth + 1) / 2, ((w.y - p.y) / orthographicSize + 1) / 2, w.z - p.z);
        }

        public Ray ScreenPointToRay(Vector3 s) =>
            new Ray { origin = ViewportToWorldPoint(new Vector3(s.x / pixelWidth, s.y / pixelHeight, 0.3f)) };
    }

    public enum ForceMode2D { Impulse }

    /// <summary>Engine applies gravity and velocity each frame; the mass is 1.</summary>
    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        /// <summary>
        /// Stored but never applied by Engine, unlike Unity, which spins the body.
        /// </summary>
        public float angularVelocity;
        public float gravityScale = 1f;

        public void AddForce(Vector2 force, ForceMode2D mode) => velocity = new Vector2(velocity.x + force.x, velocity.y + force.y);
    }

    public class Collider2D : Component { }

    public class CircleCollider2D : Collider2D
    {
        /// <summary>
        /// OverlapCircle uses this radius as it stands. Unity scales it by the object's transform.
        /// </summary>
        public float radius = 0.5f;
    }

    public static class Physics2D
    {
        /// <summary>Of the colliders that the circle touches, the nearest.</summary>
        public static Collider2D OverlapCircle(Vector2 point, float radius) =>
            Engine.Active().Select(g => g.GetComponent<CircleCollider2D>()).Where(c => c != null)
                .Select(c => (c, distance: ((Vector3)point - (Vector3)(Vector2)c.transform.position).magnitude))
                .Where(h => h.distance <= radius + h.c.radius).OrderBy(h => h.distance).FirstOrDefault().c;
    }

    public class Sprite : Object { }

    public class Material : Object { }

    public class AudioClip : Object { }

    public class SpriteRenderer : Component
    {
        public Sprite sprite;
    }

    public class ParticleSystemRenderer : Component
    {
        public Material material;
    }

    public static class AudioSource
    {
        public static void PlayClipAtPoint(AudioClip clip, Vector3 position) => Console.WriteLine("sound: " + clip.name);
    }

    public static class Input
    {
        internal static bool down;
        public static Vector3 mousePosition;
        /// <summary>
        /// Only button 0 can be down here, and only during an Engine.Tap frame. Unity reports the
        /// other buttons too.
        /// </summary>
        public static bool GetMouseButtonDown(int button) => button == 0 && down;
    }

    public static class Time
    {
        /// <summary>
        /// Every frame lasts exactly 0.02 s here, where Unity measures each frame's real duration.
        /// </summary>
        public static readonly float deltaTime = 0.02f;
        public static float time { get; internal set; }
        public static int frameCount { get; internal set; }
    }

    public static class Mathf
    {
        public static float Round(float f) => (float)Math.Round(f);
        public static float Abs(float f) => Math.Abs(f);
        public static float Sqrt(float f) => (float)Math.Sqrt(f);
        public static float Clamp(float value, float min, float max) => Math.Clamp(value, min, max);
        public static float Clamp01(float value) => Math.Clamp(value, 0f, 1f);
    }

    public static class Random
    {
        static System.Random random = new System.Random();
        public static void InitState(int seed) => random = new System.Random(seed);
        public static float value => (float)random.NextDouble();
        public static float Range(float min, float max) => min + value * (max - min);
        public static int Range(int min, int max) => random.Next(min, max);
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }

    /// <summary>Sprites and materials are the files under Resources/ beside the build, named by their
    /// file names; other assets are the ones the host hands to Engine.assets.</summary>
    public static class Resources
    {
        public static T Load<T>(string path) where T : Object => Engine.assets.GetValueOrDefault(path) as T;

        public static T[] LoadAll<T>(string path) where T : Object, new()
        {
            var folder = Path.Combine(AppContext.BaseDirectory, "Resources", path);
            return !Directory.Exists(folder) ? new T[0] : Directory.GetFiles(folder).OrderBy(f => f)
                .Select(f => new T { name = Path.GetFileNameWithoutExtension(f) }).ToArray();
        }
    }

    /// <summary>Kept in PlayerPrefs.txt beside the build, so a saved value lasts to the next run.</summary>
    public static class PlayerPrefs
    {
        static readonly string file = Path.Combine(AppContext.BaseDirectory, "PlayerPrefs.txt");
        static Dictionary<string, int> values;

        static Dictionary<string, int> Values => values ??= !File.Exists(file) ? new Dictionary<string, int>() :
            File.ReadAllLines(file).Select(l => l.Split('=')).ToDictionary(p => p[0], p => int.Parse(p[1]));

        public static int GetInt(string key, int defaultValue) => Values.GetValueOrDefault(key, defaultValue);
        /// <summary>
        /// Nothing reaches the file until Save is called. Unity also writes the values when the
        /// application quits; this stub never does.
        /// </summary>
        public static void SetInt(string key, int value) => Values[key] = value;
        public static void Save() => File.WriteAllLines(file, Values.Select(p => p.Key + "=" + p.Value));
    }

    public class HideInInspector : Attribute { }
}

namespace UnityEngine.UI
{
    public class Text : Component
    {
        public string text = "";
    }

    public class Button : Component
    {
        /// <summary>
        /// A plain delegate, where Unity's onClick is a UnityEvent that takes listeners through
        /// AddListener.
        /// </summary>
        public Action onClick;
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name;
    }

    /// <summary>A scene loads at the end of the frame, from the builder the host registered.</summary>
    public static class SceneManager
    {
        public static Scene GetActiveScene() => new Scene { name = Engine.activeScene };
        public static void LoadScene(string name) => Engine.pendingScene = name;
    }
}
