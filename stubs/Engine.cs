// Stand-in for the Unity player's loop and scene loading, which the host (the example) drives: it
// registers the scene's builder, hands over assets and prefabs, runs frames and taps. The game's
// scripts never call this class.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public static class Engine
    {
        internal static List<GameObject> scene = new List<GameObject>();
        internal static readonly List<GameObject> destroyed = new List<GameObject>();
        internal static readonly List<Coroutine> routines = new List<Coroutine>();
        internal static string activeScene, pendingScene;
        static readonly Dictionary<string, Action> builders = new Dictionary<string, Action>();

        /// <summary>What Resources.Load finds by path.</summary>
        public static readonly Dictionary<string, Object> assets = new Dictionary<string, Object>();

        public static IEnumerable<GameObject> Active() => scene.Where(g => g.activeInHierarchy);

        public static void AddScene(string name, Action build) => builders[name] = build;

        /// <summary>Drops the scene and its coroutines, builds it anew and wakes what it holds.</summary>
        public static void LoadScene(string name)
        {
            scene = new List<GameObject>();
            destroyed.Clear();
            routines.Clear();
            activeScene = name;
            pendingScene = null;
            builders[name]();
            foreach (var g in scene.ToList())
                Enter(g);
        }

        /// <summary>An object that stays out of the scene until it is copied by Instantiate.</summary>
        public static GameObject Prefab(string name)
        {
            var g = new GameObject(name);
            scene.Remove(g);
            return g;
        }

        internal static void Enter(GameObject g)
        {
            foreach (var b in g.components.OfType<MonoBehaviour>().ToList())
                b.Send("Awake");
        }

        internal static void Resume(Coroutine c)
        {
            if (!c.routine.MoveNext())
            {
                routines.Remove(c);
                return;
            }
            c.wake = Time.time + (c.routine.Current is WaitForSeconds w ? w.seconds : 0f);
            c.frame = Time.frameCount;
        }

        /// <summary>
        /// Start for what has not started, Update for the active, coroutines due, gravity and
        /// velocity, then the frame's Destroys and a scene load asked for.
        /// </summary>
        public static void Frame()
        {
            var behaviours = Active().SelectMany(g => g.components).OfType<MonoBehaviour>().ToList();
            foreach (var b in behaviours.Where(b => !b.started))
            {
                b.started = true;
                b.Send("Start");
            }
            foreach (var b in behaviours)
                b.Send("Update");
            foreach (var c in routines.Where(c => c.frame < Time.frameCount && c.wake <= Time.time).ToList())
                Resume(c);
            foreach (var body in Active().Select(g => g.GetComponent<Rigidbody2D>()).Where(r => r != null))
            {
                body.velocity.y -= 9.81f * body.gravityScale * Time.deltaTime;
                body.transform.position += Time.deltaTime * (Vector3)body.velocity;
            }
            scene.RemoveAll(destroyed.Contains);
            routines.RemoveAll(c => destroyed.Contains(c.owner.gameObject));
            destroyed.Clear();
            Time.time += Time.deltaTime;
            Time.frameCount++;
            if (pendingScene != null)
                LoadScene(pendingScene);
        }

        /// <summary>One frame with the mouse button pressed at a screen point in pixels.</summary>
        public static void Tap(Vector3 screenPoint)
        {
            Input.mousePosition = screenPoint;
            Input.down = true;
            Frame();
            Input.down = false;
        }
    }
}
