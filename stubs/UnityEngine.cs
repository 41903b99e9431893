// Stand-in for the Unity engine (Unity 4 API), with only the members that the game's scripts call.
// Engine, at the end, is the host's part: scenes built by registered builders, loaded at the end of a
// frame, and the frame step that calls Start, Update and the coroutines.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public string name;

        /// <summary>
        /// True for any non-null object; Unity's also gives false for a destroyed one, which cannot
        /// arise here as nothing is destroyed.
        /// </summary>
        public static implicit operator bool(Object o)
        {
            return o != null;
        }

        /// <summary>
        /// Copies a GameObject with its components and children into the scene, as a root.
        /// </summary>
        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            // The rotation argument is ignored, unlike Unity, which gives the copy that rotation.
            GameObject copy = ((GameObject)original).Copy(null);
            copy.name += "(Clone)";
            copy.transform.position = position;
            return copy;
        }
    }

    public class GameObject : Object
    {
        internal static List<GameObject> scene = new List<GameObject>();
        internal readonly List<Component> components = new List<Component>();
        public string tag = "Untagged";
        public Transform transform;

        public GameObject(string name, params Type[] components)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            foreach (Type type in components)
                AddComponent(type);
            scene.Add(this);
        }

        public bool activeSelf { get; private set; } = true;

        public bool activeInHierarchy
        {
            get { return activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        public void SetActive(bool value)
        {
            // Only the flag changes; Unity also calls OnDisable or OnEnable on the object's
            // behaviours.
            activeSelf = value;
        }

        public Component AddComponent(Type type)
        {
            Component c = (Component)Activator.CreateInstance(type);
            c.gameObject = this;
            components.Add(c);
            return c;
        }

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        public T GetComponent<T>() where T : Component
        {
            return components.OfType<T>().FirstOrDefault();
        }

        public T GetComponentInChildren<T>() where T : Component
        {
            T found = GetComponent<T>();
            foreach (Transform child in transform)
                found = found ?? child.gameObject.GetComponentInChildren<T>();
            return found;
        }

        public Collider collider { get { return GetComponent<Collider>(); } }
        public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }

        /// <summary>
        /// Calls the named method on each MonoBehaviour of this object that has it.
        /// </summary>
        public void SendMessage(string methodName, object value = null)
        {
            // A name that no behaviour has is silently skipped, unlike Unity, whose default
            // SendMessage logs an error when there is no receiver.
            foreach (MonoBehaviour b in components.OfType<MonoBehaviour>().ToList())
                b.Call(methodName, value);
        }

        public static GameObject Find(string name)
        {
            // Only a plain name is matched; Unity also accepts a slash-separated path here.
            return Active().FirstOrDefault(g => g.name == name);
        }

        public static GameObject FindWithTag(string tag)
        {
            // A tag that is not defined gives null here, unlike Unity, which throws.
            return FindGameObjectsWithTag(tag).FirstOrDefault();
        }

        public static GameObject FindGameObjectWithTag(string tag)
        {
            return FindWithTag(tag);
        }

        public static GameObject[] FindGameObjectsWithTag(string tag)
        {
            return Active().Where(g => g.tag == tag).ToArray();
        }

        static IEnumerable<GameObject> Active()
        {
            return scene.Where(g => g.activeInHierarchy).ToList();
        }

        internal GameObject Copy(Transform parent)
        {
            GameObject copy = new GameObject(name) { tag = tag, activeSelf = activeSelf };
            copy.transform.parent = parent;
            copy.transform.localPosition = transform.localPosition;
            foreach (Component c in components.Skip(1))
                copy.components.Add(c.CopyTo(copy));
            foreach (Transform child in transform)
                child.gameObject.Copy(copy.transform);
            return copy;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject;

        public Transform transform { get { return gameObject.transform; } }
        public string tag { get { return gameObject.tag; } }
        public Collider collider { get { return gameObject.collider; } }
        public Rigidbody rigidbody { get { return gameObject.rigidbody; } }
        public Renderer renderer { get { return GetComponent<Renderer>(); } }

        public T GetComponent<T>() where T : Component
        {
            return gameObject.GetComponent<T>();
        }

        public T GetComponentInChildren<T>() where T : Component
        {
            return gameObject.GetComponentInChildren<T>();
        }

        internal Component CopyTo(GameObject owner)
        {
            // Fields are copied shallowly, so a reference to an object inside the copied hierarchy
            // still points at the original, unlike Unity's Instantiate, which points it at the
            // copy.
            Component c = (Component)MemberwiseClone();
            c.gameObject = owner;
            return c;
        }
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool started;
        internal bool live { get { return enabled && gameObject.activeInHierarchy; } }

        /// <summary>
        /// Returns nothing, unlike Unity, which returns a Coroutine; the routine's first step runs
        /// at once, as in Unity.
        /// </summary>
        public void StartCoroutine(IEnumerator routine)
        {
            Engine.Routine r = new Engine.Routine(this, routine);
            Engine.routines.Add(r);
            r.Advance();
        }

        internal void Call(string method, object value = null)
        {
            MethodInfo m = GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (m != null)
                m.Invoke(this, BindingFlags.DoNotWrapExceptions, null, m.GetParameters().Length == 0 ? null : new[] { value }, null);
        }
    }

    /// <summary>
    /// Children follow their parent's position; the rotation is kept and not applied.
    /// </summary>
    public class Transform : Component, IEnumerable
    {
        Transform parentTransform;
        readonly List<Transform> children = new List<Transform>();
        public Vector3 localPosition;
        public Vector3 eulerAngles;

        public Vector3 position
        {
            get { return parentTransform == null ? localPosition : parentTransform.position + localPosition; }
            set { localPosition = parentTransform == null ? value : value - parentTransform.position; }
        }

        /// <summary>
        /// Setting the parent keeps the world position, as Unity's does.
        /// </summary>
        public Transform parent
        {
            get { return parentTransform; }
            set
            {
                Vector3 p = position;
                if (parentTransform != null)
                    parentTransform.children.Remove(this);
                parentTransform = value;
                if (value != null)
                    value.children.Add(this);
                position = p;
            }
        }

        public void Rotate(float xAngle, float yAngle, float zAngle, Space relativeTo)
        {
            eulerAngles += new Vector3(xAngle, yAngle, zAngle);
        }

        public void DetachChildren()
        {
            foreach (Transform t in children.ToList())
                t.parent = null;
        }

        public IEnumerator GetEnumerator()
        {
            return children.ToList().GetEnumerator();
        }
    }

    public enum Space { World, Self }

    public struct Vector3
    {
        public float x, y, z;

        public Vector3(float x, float y, float z)
        {
            this.x = x; this.y = y; this.z = z;
        }

        public static Vector3 zero { get { return new Vector3(0, 0, 0); } }
        public float magnitude { get { return (float)Math.Sqrt(x * x + y * y + z * z); } }

        public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
        public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }

        public override string ToString()
        {
            return "(" + x + ", " + y + ", " + z + ")";
        }
    }

    public struct Quaternion
    {
        public static Quaternion identity { get { return new Quaternion(); } }
    }

    public struct Bounds
    {
        public Vector3 center, size;

        public Bounds(Vector3 center, Vector3 size)
        {
            this.center = center; this.size = size;
        }

        public bool Contains(Vector3 point)
        {
            Vector3 d = point - center;
            return Math.Abs(d.x) <= size.x / 2 && Math.Abs(d.y) <= size.y / 2 && Math.Abs(d.z) <= size.z / 2;
        }
    }

    /// <summary>
    /// A box of the given size around the object's position.
    /// </summary>
    public class Collider : Component
    {
        public Vector3 size = new Vector3(1, 1, 1);
        public Bounds bounds { get { return new Bounds(transform.position, size); } }
    }

    public class Rigidbody : Component
    {
        public Vector3 velocity;
    }

    public class Collision
    {
        public GameObject gameObject;
    }

    public struct Color
    {
        public float r, g, b, a;

        public Color(float r, float g, float b, float a)
        {
            this.r = r; this.g = g; this.b = b; this.a = a;
        }

        public static Color red { get { return new Color(1, 0, 0, 1); } }
        public static Color green { get { return new Color(0, 1, 0, 1); } }

        public override string ToString()
        {
            return "RGBA(" + r + ", " + g + ", " + b + ", " + a + ")";
        }
    }

    public class Texture : Object { }
    public class Material : Object { public Texture mainTexture; }
    public class Renderer : Component { public Material material; }
    public class GUISkin : Object { }
    public class TextAsset : Object { public string text; }
    public class AudioClip : Object { }
    public class LightmapData { }
    public class HideInInspector : Attribute { }

    public class Camera : Behaviour
    {
        public static Camera main
        {
            get
            {
                GameObject camera = GameObject.FindWithTag("MainCamera");
                return camera ? camera.GetComponent<Camera>() : null;
            }
        }
    }

    public class AudioSource : Behaviour
    {
        public static void PlayClipAtPoint(AudioClip clip, Vector3 position, float volume)
        {
            if (clip == null)
                throw new ArgumentNullException(nameof(clip));
            Console.WriteLine("Sound: " + clip.name + " at " + position + ", volume " + volume);
        }
    }

    public static class RenderSettings
    {
        public static Material skybox;
        public static bool fog;
    }

    public static class LightmapSettings
    {
        public static LightmapData[] lightmaps = new LightmapData[0];
    }

    public static class PlayerPrefs
    {
        /// <summary>
        /// Kept in memory only, so values are lost when the process ends, unlike Unity, which saves
        /// them to disk.
        /// </summary>
        static readonly Dictionary<string, int> ints = new Dictionary<string, int>();

        public static int GetInt(string key, int defaultValue)
        {
            return ints.TryGetValue(key, out int value) ? value : defaultValue;
        }

        public static void SetInt(string key, int value)
        {
            ints[key] = value;
        }

        public static void DeleteAll()
        {
            ints.Clear();
        }
    }

    public enum SystemLanguage
    {
        Chinese, English, French, German, Hindi, Indonesian, Portuguese, Russian, Spanish, Swedish, Turkish, Unknown
    }

    public static class Application
    {
        public static string loadedLevelName { get; internal set; }

        /// <summary>
        /// The language of the system's UI culture (LANG), or Unknown when it is not listed.
        /// </summary>
        public static SystemLanguage systemLanguage
        {
            get
            {
                CultureInfo c = CultureInfo.CurrentUICulture;
                while (!c.Parent.Equals(CultureInfo.InvariantCulture))
                    c = c.Parent;
                return Enum.TryParse(c.EnglishName, out SystemLanguage language) ? language : SystemLanguage.Unknown;
            }
        }

        public static void LoadLevel(string name)
        {
            Engine.Load(name);
        }

        public static AsyncOperation LoadLevelAsync(string name)
        {
            // The whole load happens at the frame's end and progress jumps from 0 to 1, unlike
            // Unity, where an async load runs over several frames and progress climbs in between.
            return Engine.Load(name);
        }

        public static AsyncOperation LoadLevelAsync(int index)
        {
            // Indexes the registration order here; Unity indexes the scenes in the build settings.
            return Engine.Load(Engine.scenes.GetAt(index).Key);
        }

        public static void OpenURL(string url)
        {
            Console.WriteLine("OpenURL: " + url);
        }

        public static void Quit()
        {
            Console.WriteLine("Application.Quit");
        }
    }

    public class AsyncOperation
    {
        public float progress;
        public bool isDone;
    }

    public static class Time
    {
        /// <summary>
        /// The unscaled length of one frame step, in seconds.
        /// </summary>
        public const float frame = 0.02f;
        public static float timeScale = 1;
        /// <summary>
        /// A fixed frame length, unlike Unity, where deltaTime is measured from the real frame.
        /// </summary>
        public static float deltaTime { get { return frame * timeScale; } }
    }

    public enum KeyCode { R, F1 }

    /// <summary>
    /// A key tapped through Engine.Tap reads as down and up during the next frame.
    /// </summary>
    public static class Input
    {
        internal static readonly HashSet<KeyCode> tapped = new HashSet<KeyCode>();

        public static bool GetKeyDown(KeyCode key)
        {
            return tapped.Contains(key);
        }

        public static bool GetKeyUp(KeyCode key)
        {
            return tapped.Contains(key);
        }
    }

    /// <summary>
    /// Reads Resources/ beside the built scripts: text files as TextAsset, sounds as AudioClip.
    /// </summary>
    public static class Resources
    {
        public static Object Load(string path)
        {
            string dir = Path.Combine(AppContext.BaseDirectory, "Resources", Path.GetDirectoryName(path));
            string file = Directory.Exists(dir) ? Directory.GetFiles(dir, Path.GetFileName(path) + ".*").FirstOrDefault() : null;
            if (file == null)
                return null;
            if (Path.GetExtension(file) == ".wav")
                return new AudioClip { name = path };
            return new TextAsset { name = path, text = File.ReadAllText(file) };
        }

        public static Object Load(string path, Type systemTypeInstance)
        {
            Object asset = Load(path);
            return systemTypeInstance.IsInstanceOfType(asset) ? asset : null;
        }
    }

    public static class Random
    {
        static readonly System.Random random = new System.Random();

        public static int Range(int min, int max)
        {
            return random.Next(min, max);
        }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine(message);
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

    /// <summary>
    /// The host's part: the scene builders, the frame step and the input that a player gives.
    /// </summary>
    public static class Engine
    {
        internal static readonly OrderedDictionary<string, Action> scenes = new OrderedDictionary<string, Action>();
        internal static readonly List<Routine> routines = new List<Routine>();
        static string pending;
        static AsyncOperation pendingOperation;

        public static void Register(string scene, Action build)
        {
            scenes[scene] = build;
        }

        public static void Tap(KeyCode key)
        {
            Input.tapped.Add(key);
        }

        internal static AsyncOperation Load(string scene)
        {
            pending = scene;
            return pendingOperation = new AsyncOperation();
        }

        /// <summary>
        /// One frame: Start for behaviours not yet started, Update for the started ones, the due
        /// coroutines, then the scene load asked for during the frame.
        /// </summary>
        public static void Step()
        {
            // Awake and OnEnable are never called, unlike Unity, which calls them before Start.
            foreach (MonoBehaviour b in Live())
                if (!b.started && b.live)
                {
                    b.started = true;
                    b.Call("Start");
                }
            foreach (MonoBehaviour b in Live())
                if (b.started && b.live)
                    b.Call("Update");
            routines.RemoveAll(r => !r.owner.gameObject.activeInHierarchy);
            foreach (Routine r in routines.ToList())
                r.Tick();
            Input.tapped.Clear();
            if (pending != null)
            {
                // Only OnDisable is called on the old scene; Unity also calls OnDestroy on its
                // behaviours.
                foreach (MonoBehaviour b in Live())
                    b.Call("OnDisable");
                GameObject.scene = new List<GameObject>();
                routines.Clear();
                Application.loadedLevelName = pending;
                pending = null;
                scenes[Application.loadedLevelName]();
                pendingOperation.progress = 1;
                pendingOperation.isDone = true;
            }
        }

        public static void Run(float seconds)
        {
            for (float t = 0; t < seconds; t += Time.frame)
                Step();
        }

        static List<MonoBehaviour> Live()
        {
            return GameObject.scene.SelectMany(g => g.components.OfType<MonoBehaviour>()).Where(b => b.live).ToList();
        }

        internal class Routine
        {
            internal readonly MonoBehaviour owner;
            readonly IEnumerator routine;
            float wait;

            internal Routine(MonoBehaviour owner, IEnumerator routine)
            {
                this.owner = owner;
                this.routine = routine;
            }

            internal void Tick()
            {
                wait -= Time.deltaTime;
                if (wait <= 0)
                    Advance();
            }

            /// <summary>
            /// Runs the routine to its next yield; a WaitForSeconds holds it for that much scaled time.
            /// </summary>
            internal void Advance()
            {
                if (routine.MoveNext())
                    wait = routine.Current is WaitForSeconds w ? w.seconds : 0;
                else
                    routines.Remove(this);
            }
        }
    }
}
