// Stand-in for the Unity engine: only what src/ and the console player call.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public struct Vector2
    {
        public float x, y;
        public Vector2(float x, float y) { this.x = x; this.y = y; }
        public static Vector2 zero => new Vector2(0, 0);
        public static implicit operator Vector2(Vector3 v) => new Vector2(v.x, v.y);
    }

    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
        public static Vector3 forward => new Vector3(0, 0, 1);
    }

    // 2D: holds the turn about the z axis alone.
    public struct Quaternion { public Vector3 eulerAngles; }

    public class SerializeField : Attribute { }

    public class Object { public virtual string name { get; set; } }

    public class Sprite : Object { }

    public class GameObject : Object
    {
        public readonly List<Component> components = new();
        public readonly Transform transform;
        public bool activeSelf = true;

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            Player.objects.Add(this);
        }

        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T { gameObject = this };
            components.Add(component);
            return component;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
        public void SetActive(bool value) => activeSelf = value;
    }

    public class Component : Object
    {
        public GameObject gameObject;
        public Transform transform => gameObject.transform;
        public override string name { get => gameObject.name; set => gameObject.name = value; }
        public T GetComponent<T>() => gameObject.GetComponent<T>();
    }

    public class Transform : Component
    {
        public Vector3 position;
        public Quaternion rotation;
        /// <summary>
        /// Only the z part of the axis counts, scaling the angle, and a negative turn can leave a
        /// negative angle; Unity turns about the whole axis and reports angles from 0 to 360.
        /// </summary>
        public void Rotate(Vector3 axis, float angle) => rotation.eulerAngles.z = (rotation.eulerAngles.z + angle * axis.z) % 360;
    }

    public class SpriteRenderer : Component { public Sprite sprite; public int sortingOrder; }

    public class Behaviour : Component
    {
        public bool enabled = true;
        public bool isActiveAndEnabled => enabled && gameObject.activeSelf;
    }

    public class Canvas : Behaviour { }
    public class Animator : Behaviour { }
    public class AudioSource : Behaviour { }

    public class BoxCollider2D : Behaviour
    {
        public Vector2 size;
        public bool OverlapPoint(Vector2 p) => Math.Abs(p.x - transform.position.x) <= size.x / 2 && Math.Abs(p.y - transform.position.y) <= size.y / 2;
    }

    // Orthographic, looking along +z at an 800 by 600 pixel screen, 60 pixels a world unit.
    public class Camera : Behaviour
    {
        private const float pixels = 60, halfWidth = 400, halfHeight = 300;
        /// <summary>
        /// Takes the first active, enabled camera in creation order, with no tag check; Unity's
        /// Camera.main looks for the first enabled camera tagged MainCamera.
        /// </summary>
        public static Camera main => Player.objects.Select(o => o.GetComponent<Camera>()).FirstOrDefault(c => c?.isActiveAndEnabled == true);

        public Vector3 ScreenToWorldPoint(Vector3 p) => new Vector3(transform.position.x + (p.x - halfWidth) / pixels,
            transform.position.y + (p.y - halfHeight) / pixels, transform.position.z + p.z);

        public Vector3 WorldToScreenPoint(Vector3 p) => new Vector3((p.x - transform.position.x) * pixels + halfWidth,
            (p.y - transform.position.y) * pixels + halfHeight, p.z - transform.position.z);
    }

    public struct RaycastHit2D { public Transform transform; }

    public static class Physics2D
    {
        public static bool queriesHitTriggers = true;

        // Direction zero only, as ClothClicked asks: the colliders under origin.
        public static RaycastHit2D[] RaycastAll(Vector2 origin, Vector2 direction) => Player.objects
            .SelectMany(o => o.components.OfType<BoxCollider2D>()).Where(c => c.isActiveAndEnabled && c.OverlapPoint(origin))
            .Select(c => new RaycastHit2D { transform = c.transform }).ToArray();
    }

    public static class Input
    {
        public static Vector3 mousePosition;
        internal static string heldKey;
        public static bool GetKey(string name) => name == heldKey;
    }

    public static class Debug { public static void Log(object message) => Console.WriteLine(message); }

    public static class Random
    {
        private static readonly System.Random random = new();
        public static int Range(int minInclusive, int maxExclusive) => random.Next(minInclusive, maxExclusive);
        /// <summary>
        /// Never returns max, while Unity's float Range can return it.
        /// </summary>
        public static float Range(float min, float max) => min + (float)random.NextDouble() * (max - min);
    }

    /// <summary>
    /// Only sets the flag that ends Program's input loop; Unity closes the application.
    /// </summary>
    public static class Application { public static void Quit() => Player.quit = true; }

    public class WaitForFixedUpdate { }

    public class WaitForSeconds
    {
        internal readonly long dueMs = Player.nowMs;
        public WaitForSeconds(float seconds) { dueMs += (long)Math.Round(seconds * 1000); }
    }

    // Time scale is always 1 here: one clock.
    public class WaitForSecondsRealtime : WaitForSeconds
    {
        public WaitForSecondsRealtime(float seconds) : base(seconds) { }
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool started;

        public void StartCoroutine(IEnumerator routine)
        {
            if (routine.MoveNext())
            {
                Player.coroutines.Add((this, routine));
            }
        }

        public void StartCoroutine(string methodName) => StartCoroutine((IEnumerator)Player.Method(this, methodName).Invoke(this, null));
        public void StopAllCoroutines() => Player.coroutines.RemoveAll(c => c.owner == this);
        public static void print(object message) => Console.WriteLine(message);
    }

    // Loads scenes built in code and moves the clock on in 20 ms steps, each a physics step and a frame.
    public static class Player
    {
        public static readonly Dictionary<int, Action> scenes = new();
        public static bool quit;
        internal static List<GameObject> objects = new();
        internal static List<(MonoBehaviour owner, IEnumerator routine)> coroutines = new();
        internal static long nowMs;

        public static void Load(int index)
        {
            // The new scene is built and started at once, and Awake is never sent; Unity completes
            // LoadScene on the next frame and sends Awake.
            objects = new();
            coroutines = new();
            scenes[index]();
            Send(objects, "Start");
        }

        public static void Wait(float seconds)
        {
            for (long end = nowMs + (long)Math.Round(seconds * 1000); nowMs < end;)
            {
                Step();
            }
        }

        // OnMouseDown goes to the collider under the cursor nearest the camera (lowest z).
        public static void Click(float x, float y)
        {
            Input.mousePosition = new Vector3(x, y, 0);
            RaycastHit2D[] hits = Physics2D.RaycastAll(Camera.main.ScreenToWorldPoint(Input.mousePosition), Vector2.zero);
            Send(hits.OrderBy(h => h.transform.position.z).Take(1).Select(h => h.transform.gameObject), "OnMouseDown");
        }

        public static void Press(string key)
        {
            Input.heldKey = key;
            Step();
            Input.heldKey = null;
        }

        internal static MethodInfo Method(object target, string name) =>
            target.GetType().GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);

        private static void Step()
        {
            Send(objects, "Start");
            nowMs += 20;
            Send(objects, "FixedUpdate");
            Resume(wait => wait is WaitForFixedUpdate);
            Send(objects, "Update");
            Resume(wait => wait is WaitForSeconds w ? w.dueMs <= nowMs : wait == null);
        }

        // Calls messages by name on active behaviours; Start comes once, before any other.
        private static void Send(IEnumerable<GameObject> targets, string message)
        {
            bool start = message == "Start";
            foreach (MonoBehaviour b in targets.SelectMany(o => o.components.OfType<MonoBehaviour>()).ToList())
            {
                if (b.isActiveAndEnabled && b.started != start)
                {
                    b.started = true;
                    Method(b, message)?.Invoke(b, null);
                }
            }
        }

        private static void Resume(Func<object, bool> due)
        {
            foreach (var coroutine in coroutines.Where(c => due(c.routine.Current)).ToList())
            {
                if (coroutines.Contains(coroutine) && !coroutine.routine.MoveNext())
                {
                    coroutines.Remove(coroutine);
                }
            }
        }
    }
}

namespace UnityEngine.UI
{
    public class Image : Behaviour { public Sprite sprite; }
    public class Text : Behaviour { public string text; }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        public static void LoadScene(int sceneBuildIndex) => Player.Load(sceneBuildIndex);
    }
}
