// Stand-in of the Unity engine for running the game's scripts here; it is not the engine.
// It holds the members that the scripts call, and Engine, which plays the engine's part for the
// example and the tests: objects, frames, taps and scene loads.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public virtual string name { get; set; }

        /// <summary>Takes a GameObject, with its children, out of the scene at once.</summary>
        public static void Destroy(Object obj)
        {
            (obj as GameObject)?.Remove();
        }

        /// <summary>Keeps the root object of obj (for a component, of its GameObject) through scene loads.</summary>
        public static void DontDestroyOnLoad(Object obj)
        {
            Transform root = obj is Component c ? c.transform : ((GameObject)obj).transform;
            while (root.parent != null)
            {
                root = root.parent;
            }
            root.gameObject.kept = true;
        }
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool destroyed, kept;
        bool active = true;

        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform { gameObject = this };
            components.Add(transform);
            Engine.objects.Add(this);
        }

        public Transform transform { get; }
        public GameObject gameObject => this;
        public bool activeSelf => active;
        public bool activeInHierarchy => active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public void SetActive(bool value)
        {
            active = value;
        }

        /// <summary>An object of that name that is active in the hierarchy, else null.</summary>
        public static GameObject Find(string name)
        {
            return Engine.objects.FirstOrDefault(o => o.name == name && o.activeInHierarchy);
        }

        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T { gameObject = this };
            components.Add(component);
            if (component is MonoBehaviour script)
            {
                Engine.scripts.Add(script);
                script.Send("Awake");
            }
            return component;
        }

        public T GetComponent<T>() where T : Component
        {
            return components.OfType<T>().FirstOrDefault();
        }

        internal void Remove()
        {
            foreach (Transform child in transform.children.ToArray())
            {
                child.gameObject.Remove();
            }
            transform.parent = null;
            destroyed = true;
            Engine.objects.Remove(this);
            Engine.scripts.RemoveAll(s => s.gameObject == this);
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;

        public override string name
        {
            get => gameObject.name;
            set => gameObject.name = value;
        }

        public T GetComponent<T>() where T : Component
        {
            return gameObject.GetComponent<T>();
        }
    }

    public sealed class Transform : Component
    {
        internal readonly List<Transform> children = new List<Transform>();
        Transform parentTransform;

        public Vector3 position { get; set; }
        public int childCount => children.Count;

        public Transform parent
        {
            get => parentTransform;
            set
            {
                parentTransform?.children.Remove(this);
                parentTransform = value;
                value?.children.Add(this);
            }
        }

        public Transform GetChild(int index)
        {
            return children[index];
        }
    }

    public class MonoBehaviour : Component
    {
        internal bool started;

        /// <summary>Calls the named method (of any access) once, after that much game time.</summary>
        public void Invoke(string methodName, float time)
        {
            Engine.At(time, this, () => Send(methodName));
        }

        /// <summary>Runs the routine to its first yield at once, then resumes it after each wait.</summary>
        public void StartCoroutine(IEnumerator routine)
        {
            if (routine.MoveNext())
            {
                float wait = routine.Current is WaitForSeconds w ? w.seconds : 0f;
                Engine.At(wait, this, () => StartCoroutine(routine));
            }
        }

        internal void Send(string methodName)
        {
            GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, Type.EmptyTypes)
                ?.Invoke(this, null);
        }
    }

    /// <summary>
    /// The engine's part: the frame loop, taps and scene loads. A frame is 1/60 s of game time.
    /// </summary>
    public static class Engine
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<MonoBehaviour> scripts = new List<MonoBehaviour>();
        static readonly List<(long frame, MonoBehaviour owner, Action action)> timers = new List<(long, MonoBehaviour, Action)>();
        static long frame;
        static bool tap;
        internal static bool mouseDown;
        internal static string sceneToLoad;

        /// <summary>Builds the objects of the named scene; the example registers it.</summary>
        public static Action<string> SceneBuilder;

        public static string scene { get; private set; }
        public static IReadOnlyList<GameObject> Objects => objects;
        public static IEnumerable<MonoBehaviour> Scripts => scripts.ToArray();

        /// <summary>A tap on the screen: Input.GetMouseButtonDown(0) is true in the next frame.</summary>
        public static void Tap()
        {
            tap = true;
        }

        /// <summary>Destroys every root object not kept by DontDestroyOnLoad, then builds the scene.</summary>
        public static void LoadScene(string name)
        {
            foreach (GameObject root in objects.Where(o => o.transform.parent == null && !o.kept).ToArray())
            {
                root.Remove();
            }
            scene = name;
            sceneToLoad = null;
            SceneBuilder(name);
        }

        public static void Run(float seconds)
        {
            for (int i = 0; i < Math.Round(seconds * 60); i++)
            {
                Frame();
            }
        }

        public static void Frame()
        {
            frame++;
            mouseDown = tap;
            tap = false;
            foreach (MonoBehaviour script in scripts.ToArray())
            {
                if (!script.started && !script.gameObject.destroyed && script.gameObject.activeInHierarchy)
                {
                    script.started = true;
                    script.Send("Start");
                }
            }
            foreach (MonoBehaviour script in scripts.ToArray())
            {
                if (script.started && !script.gameObject.destroyed && script.gameObject.activeInHierarchy)
                {
                    script.Send("Update");
                }
            }
            while (timers.Any(t => t.frame <= frame))
            {
                var due = timers.Where(t => t.frame <= frame).OrderBy(t => t.frame).First();
                timers.Remove(due);
                if (!due.owner.gameObject.destroyed)
                {
                    due.action();
                }
            }
            mouseDown = false;
            if (sceneToLoad != null)
            {
                string name = sceneToLoad;
                sceneToLoad = null;
                LoadScene(name);
            }
        }

        internal static void At(float seconds, MonoBehaviour owner, Action action)
        {
            timers.Add((frame + Math.Max(1, (long)Math.Ceiling(seconds * 60 - 0.001)), owner, action));
        }
    }

    public static class Input
    {
        public static bool GetMouseButtonDown(int button)
        {
            return button == 0 && Engine.mouseDown;
        }
    }

    public static class Random
    {
        static readonly System.Random random = new System.Random();

        /// <summary>min to max-1.</summary>
        public static int Range(int min, int max)
        {
            return random.Next(min, max);
        }
    }

    public static class Resources
    {
        /// <summary>The project ships no audio, so this is null, as Unity gives for a missing asset.</summary>
        public static Object Load(string path)
        {
            return null;
        }
    }

    public class AudioClip : Object
    {
    }

    /// <summary>There is no audio device here: each sound prints one line naming its object.</summary>
    public class AudioSource : Component
    {
        public AudioClip clip { get; set; }
        public float volume { get; set; } = 1f;

        public void Play()
        {
            Console.WriteLine("sound: " + name);
        }

        public void PlayOneShot(AudioClip clip)
        {
            Console.WriteLine("sound: " + name);
        }
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    public struct Vector3
    {
        public float x, y, z;

        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }
    }

    public struct Color
    {
        public float r, g, b, a;

        public Color(float r, float g, float b, float a = 1f)
        {
            this.r = r;
            this.g = g;
            this.b = b;
            this.a = a;
        }
    }
}
