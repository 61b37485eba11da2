// Stand-in for the Unity engine: the player loop that sends the scripts their messages, with time,
// input, coroutines, scene loading and the log.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>
    /// What the host drives: it registers scene builders, loads scenes and runs frames.
    /// </summary>
    public static class PlayerLoop
    {
        public static readonly List<GameObject> objects = new List<GameObject>();
        public static bool quit;
        internal static bool loading;
        internal static int frameCount;
        internal static readonly List<Routine> coroutines = new List<Routine>();
        static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        static HashSet<(Collider2D, Collider2D)> touching = new HashSet<(Collider2D, Collider2D)>();

        internal class Routine
        {
            public MonoBehaviour owner;
            public IEnumerator body;
            public int frame;
            public float until;
        }

        public static void AddScene(string name, Action build) => scenes[name] = build;

        /// <summary>
        /// Destroys the current scene's objects, builds the named one, then wakes it.
        /// </summary>
        internal static void Load(string name)
        {
            Array.ForEach(objects.ToArray(), go => go.Kill());
            loading = true;
            scenes[name]();
            loading = false;
            objects.Where(go => !go.transform.parent).ToList().ForEach(Wake);
        }

        /// <summary>
        /// One frame: Start, FixedUpdate, collisions, Update, coroutines, then the end of the frame.
        /// </summary>
        public static void Frame()
        {
            frameCount++;
            StartAll();
            Call("FixedUpdate");
            Collide();
            Call("Update");
            Resume(false);
            StartAll();
            Resume(true);
            Input.down = Input.up = false;
        }

        internal static void Wake(GameObject go)
        {
            foreach (var component in go.components.ToArray())
            {
                if (!go.activeInHierarchy)
                {
                    return;
                }
                if (!(component is MonoBehaviour script) || script.live)
                {
                    continue;
                }
                if (!script.awake)
                {
                    script.awake = true;
                    Send(script, "Awake");
                }
                if (go.activeInHierarchy && script.enabled)
                {
                    script.live = true;
                    Send(script, "OnEnable");
                }
            }
            foreach (var child in go.transform.children.ToArray())
            {
                Wake(child.gameObject);
            }
        }

        internal static void Sleep(GameObject go)
        {
            foreach (var script in go.components.OfType<MonoBehaviour>().Where(script => script.live).ToArray())
            {
                script.live = false;
                script.StopAllCoroutines();
                Send(script, "OnDisable");
            }
            foreach (var child in go.transform.children.ToArray())
            {
                Sleep(child.gameObject);
            }
        }

        internal static void StartCoroutine(MonoBehaviour owner, IEnumerator body) => Step(new Routine { owner = owner, body = body });

        static void Step(Routine routine)
        {
            coroutines.Remove(routine);
            if (!routine.body.MoveNext() || !routine.owner.live)
            {
                return;
            }
            routine.frame = frameCount;
            routine.until = routine.body.Current is WaitForSeconds wait ? Time.time + wait.seconds : 0f;
            coroutines.Add(routine);
        }

        static void Resume(bool endOfFrame)
        {
            foreach (var routine in coroutines.ToArray())
            {
                var atEnd = routine.body.Current is WaitForEndOfFrame;
                if (coroutines.Contains(routine) && atEnd == endOfFrame && (atEnd || routine.frame < frameCount) && Time.time >= routine.until)
                {
                    Step(routine);
                }
            }
        }

        static IEnumerable<MonoBehaviour> Live() => objects.ToArray().SelectMany(go => go.components.OfType<MonoBehaviour>().ToArray()).Where(script => script.live && script.enabled);

        static void StartAll()
        {
            foreach (var script in Live().Where(script => !script.started))
            {
                script.started = true;
                if (Send(script, "Start") is IEnumerator routine)
                {
                    script.StartCoroutine(routine);
                }
            }
        }

        static void Call(string message)
        {
            foreach (var script in Live())
            {
                Send(script, message);
            }
        }

        internal static IEnumerable<Collider2D> Colliders() => objects.SelectMany(go => go.components.OfType<Collider2D>()).Where(collider => collider.found).ToList();

        /// <summary>
        /// Sends OnCollisionEnter2D to both objects of each pair of colliders that begins to
        /// overlap.
        /// </summary>
        static void Collide()
        {
            // Any two overlapping found colliders produce OnCollisionEnter2D, with or without a
            // Rigidbody2D, unlike Unity, where a collision needs a body on at least one of them.
            var solid = Colliders().ToList();
            var now = new HashSet<(Collider2D, Collider2D)>();
            for (int each = 0; each < solid.Count; each++)
            {
                for (int other = each + 1; other < solid.Count; other++)
                {
                    var pair = (solid[each], solid[other]);
                    if (!solid[each].Overlaps(solid[other]))
                    {
                        continue;
                    }
                    now.Add(pair);
                    if (!touching.Contains(pair) && !touching.Contains((pair.Item2, pair.Item1)))
                    {
                        Tell(pair.Item1.gameObject, new Collision2D { collider = pair.Item2 });
                        Tell(pair.Item2.gameObject, new Collision2D { collider = pair.Item1 });
                    }
                }
            }
            touching = now;
        }

        static void Tell(GameObject go, Collision2D collision)
        {
            foreach (var script in go.components.OfType<MonoBehaviour>().Where(script => script.live).ToArray())
            {
                Send(script, "OnCollisionEnter2D", collision);
            }
        }

        /// <summary>
        /// Calls the script's method of that name, if it has one; what it throws is logged, as the
        /// engine does, and the frame goes on.
        /// </summary>
        static object Send(MonoBehaviour script, string message, params object[] arguments)
        {
            var key = (script.GetType(), message);
            if (!methods.TryGetValue(key, out var method))
            {
                methods[key] = method = key.Item1.GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            }
            try
            {
                return method?.Invoke(script, method.GetParameters().Length == 0 ? null : arguments);
            }
            catch (TargetInvocationException e)
            {
                Debug.LogError(e.InnerException);
                return null;
            }
        }
    }

    public static class Time
    {
        public static float fixedDeltaTime => 0.02f;
        /// <summary>
        /// Time advances by exactly 0.02 s per frame, with one FixedUpdate per frame, unlike Unity,
        /// where frame time varies and FixedUpdate can run zero or several times a frame.
        /// </summary>
        public static float time => PlayerLoop.frameCount * fixedDeltaTime;
        public static float unscaledTime => time;
        public static float unscaledDeltaTime => fixedDeltaTime;
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    public class WaitForEndOfFrame
    {
    }

    /// <summary>
    /// The host sets the mouse; a press or release counts for the next frame only.
    /// </summary>
    public static class Input
    {
        public static Vector3 mousePosition;
        internal static bool down, up;

        public static void SetMouseButton(bool pressed)
        {
            down = pressed;
            up = !pressed;
        }

        /// <summary>
        /// Only button 0 is ever reported, unlike Unity, which also reports the right and middle
        /// buttons.
        /// </summary>
        public static bool GetMouseButtonDown(int button) => button == 0 && down;

        public static bool GetMouseButtonUp(int button) => button == 0 && up;
    }

    public static class Application
    {
        public static void Quit() => PlayerLoop.quit = true;
    }

    public static class Debug
    {
        public static void LogWarning(object message) => Console.WriteLine(message);

        public static void LogError(object message) => Console.WriteLine(message);
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        /// <summary>
        /// Loads synchronously before returning, unlike Unity, where LoadScene completes in the
        /// next frame.
        /// </summary>
        public static void LoadScene(string sceneName) => PlayerLoop.Load(sceneName);
    }
}
