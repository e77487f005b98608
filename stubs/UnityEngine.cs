// Plain stand-in for the Unity engine, which can't run here: the members the game's scripts call,
// plus the frame loop, scene loading and key presses that the host (example/) drives. It draws nothing.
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
        public string name;

        public static T FindObjectOfType<T>() where T : Object
        {
            // Here inactive objects are searched too, whereas Unity's FindObjectOfType skips
            // objects that are not active.
            return Engine.objects.Select(o => o.GetComponent<T>()).FirstOrDefault(c => c != null);
        }
    }

    public class GameObject : Object
    {
        readonly List<Component> components = new List<Component>();
        public Transform transform;
        public bool activeSelf { get; private set; } = true;

        // Like the engine, a new object belongs to the active scene
        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            Engine.objects.Add(this);
        }

        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T();
            component.gameObject = this;
            components.Add(component);
            return component;
        }

        public T GetComponent<T>()
        {
            return components.OfType<T>().FirstOrDefault();
        }

        public T[] GetComponents<T>()
        {
            return components.OfType<T>().ToArray();
        }

        public void SetActive(bool value)
        {
            activeSelf = value;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject;
        public Transform transform => gameObject.transform;

        public T GetComponent<T>()
        {
            return gameObject.GetComponent<T>();
        }
    }

    public class Transform : Component
    {
        readonly List<Transform> children = new List<Transform>();
        public int childCount => children.Count;

        public Transform GetChild(int index)
        {
            return children[index];
        }

        public void SetParent(Transform parent)
        {
            // The child is only added to the new parent's list; Unity also removes it from its old
            // parent and accepts null to unparent it, while null throws here.
            parent.children.Add(this);
        }
    }

    public class MonoBehaviour : Component
    {
        public void StartCoroutine(IEnumerator routine)
        {
            Engine.StartCoroutine(routine);
        }
    }

    public class Sprite : Object
    {
    }

    public class AudioSource : Component
    {
    }

    public class Animator : Component
    {
        public readonly HashSet<string> triggers = new HashSet<string>();    // set until the animation uses them

        /// <summary>
        /// Triggers here are never removed, whereas Unity resets a trigger once a transition uses
        /// it.
        /// </summary>
        public void SetTrigger(string name)
        {
            triggers.Add(name);
        }
    }

    public class TextAsset : Object
    {
        public string text;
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

    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute
    {
    }

    public class AsyncOperation
    {
        public float progress { get; internal set; }
        public bool isDone { get; internal set; }
        public bool allowSceneActivation = true;
        internal string sceneName;
    }

    public enum KeyCode
    {
        None,
        Escape
    }

    public enum SystemLanguage
    {
        English, Korean, French, German, Russian, Spanish, Turkish, Italian, Portuguese, Brazil, Japanese,
        ChineseSimplified, ChineseTraditional, Thai, Malay, Indonesian, Bulgarian, Czech, Danish, Dutch,
        Estonian, Finnish, Greek, Hungarian, Icelandic, Latvian, Lithuanian, Norwegian, Polish, Romanian,
        SerboCroatian, Slovak, Slovenian, Swedish
    }

    public static class Application
    {
        public static int targetFrameRate;
        public static SystemLanguage systemLanguage = SystemLanguage.English;    // set by the host

        public static void Quit()
        {
            // This only raises a flag that the host reads, whereas Unity closes the running
            // player.
            Engine.quitRequested = true;
        }
    }

    public static class Resources
    {
        // Reads src/Resources/<path>.*, copied beside the assembly; null when there is none
        public static T Load<T>(string path) where T : Object
        {
            string folder = Path.Combine(AppContext.BaseDirectory, "Resources");
            string file = Directory.Exists(folder) ? Directory.GetFiles(folder, path + ".*").FirstOrDefault() : null;
            // Only a TextAsset is made, so any other T gets null, whereas Unity loads an asset of
            // the requested type.
            return file == null ? null : new TextAsset { name = path, text = File.ReadAllText(file) } as T;
        }
    }

    // Saved data, kept in memory for the process
    public static class PlayerPrefs
    {
        static readonly Dictionary<string, object> values = new Dictionary<string, object>();

        public static int GetInt(string key)
        {
            return values.TryGetValue(key, out object value) && value is int number ? number : 0;
        }

        public static float GetFloat(string key)
        {
            return values.TryGetValue(key, out object value) && value is float number ? number : 0f;
        }

        public static void SetInt(string key, int value)
        {
            values[key] = value;
        }

        public static void SetFloat(string key, float value)
        {
            values[key] = value;
        }

        public static void DeleteAll()
        {
            values.Clear();
        }
    }

    public static class Mathf
    {
        public static float Floor(float f)
        {
            return (float)Math.Floor(f);
        }

        public static float Lerp(float a, float b, float t)
        {
            return a + (b - a) * Math.Clamp(t, 0f, 1f);
        }
    }

    public static class Random
    {
        static readonly System.Random generator = new System.Random();

        public static int Range(int min, int max)
        {
            return generator.Next(min, max);
        }
    }

    public static class Input
    {
        public static bool GetKeyUp(KeyCode key)
        {
            return Engine.keysUp.Contains(key);
        }
    }

    public static class Time
    {
        public static float deltaTime { get; internal set; }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine(message);
        }
    }

    // Stand-in only: the engine's scene list, frame loop and key presses, driven by the host
    public static class Engine
    {
        public static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();   // builders by name
        public static string activeScene;
        public static bool quitRequested;
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly HashSet<KeyCode> keysUp = new HashSet<KeyCode>();
        static readonly List<Stack<IEnumerator>> coroutines = new List<Stack<IEnumerator>>();
        static readonly List<AsyncOperation> loading = new List<AsyncOperation>();
        static readonly HashSet<MonoBehaviour> started = new HashSet<MonoBehaviour>();

        public static bool busy => coroutines.Count > 0 || loading.Count > 0;

        // The key is up during the next frame only
        public static void Press(KeyCode key)
        {
            keysUp.Add(key);
        }

        public static void RunFrame(float deltaTime = 1f / 60f)
        {
            Time.deltaTime = deltaTime;
            foreach (AsyncOperation operation in loading.ToArray())
            {
                // Loading climbs to 0.9, where it waits until activation is allowed
                operation.progress = Math.Min(0.9f, operation.progress + 0.1f);
                if (operation.progress >= 0.9f && operation.allowSceneActivation)
                {
                    loading.Remove(operation);
                    LoadScene(operation.sceneName);
                    operation.progress = 1f;
                    operation.isDone = true;
                }
            }
            string scene = activeScene;
            Stack<IEnumerator>[] waiting = coroutines.ToArray();
            MonoBehaviour[] behaviours = objects.SelectMany(o => o.GetComponents<MonoBehaviour>()).ToArray();
            // Start before a script's first Update, then every Update, then the coroutines that waited a frame
            foreach (MonoBehaviour behaviour in behaviours)
            {
                // Here Start and Update run on objects whatever their active state, whereas Unity
                // calls neither on inactive objects.
                if (started.Add(behaviour) && Call(behaviour, "Start") is IEnumerator routine)
                {
                    StartCoroutine(routine);
                }
            }
            foreach (MonoBehaviour behaviour in behaviours.TakeWhile(b => activeScene == scene))
            {
                Call(behaviour, "Update");
            }
            foreach (Stack<IEnumerator> routine in waiting.Where(r => coroutines.Contains(r)))
            {
                Step(routine);
            }
            keysUp.Clear();
        }

        internal static AsyncOperation LoadSceneAsync(string name)
        {
            AsyncOperation operation = new AsyncOperation { sceneName = name };
            loading.Add(operation);
            return operation;
        }

        // The old scene's objects and coroutines are dropped and the new one is built
        internal static void LoadScene(string name)
        {
            // The new scene is built at once, whereas Unity's SceneManager.LoadScene completes in
            // the next frame.
            objects.Clear();
            coroutines.Clear();
            started.Clear();
            activeScene = name;
            scenes[name]();
        }

        internal static void StartCoroutine(IEnumerator routine)
        {
            Stack<IEnumerator> stack = new Stack<IEnumerator>();
            stack.Push(routine);
            coroutines.Add(stack);
            Step(stack);
        }

        // Runs to the next yield: null waits a frame, a yielded IEnumerator runs nested
        static void Step(Stack<IEnumerator> routine)
        {
            while (routine.Count > 0)
            {
                IEnumerator top = routine.Peek();
                if (!top.MoveNext())
                {
                    routine.Pop();
                }
                else if (top.Current is IEnumerator nested)
                {
                    routine.Push(nested);
                }
                else
                {
                    return;
                }
            }
            coroutines.Remove(routine);
        }

        static object Call(MonoBehaviour behaviour, string method)
        {
            MethodInfo info = behaviour.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null);
            return info?.Invoke(behaviour, null);
        }
    }
}

namespace UnityEngine.UI
{
    public class Graphic : Component
    {
        public Color color = new Color(1f, 1f, 1f);
        public bool raycastTarget = true;
    }

    public class Image : Graphic
    {
        public Sprite sprite;
        /// <summary>
        /// This starts at 0 here, whereas a Unity Image starts with fillAmount 1.
        /// </summary>
        public float fillAmount;
    }

    public class Text : Graphic
    {
        public string text;
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        public static AsyncOperation LoadSceneAsync(string sceneName)
        {
            return Engine.LoadSceneAsync(sceneName);
        }

        public static void LoadScene(string sceneName)
        {
            Engine.LoadScene(sceneName);
        }
    }
}

namespace UnityEngine.Purchasing
{
    // InfoSettings imports this namespace and uses nothing in it
}
