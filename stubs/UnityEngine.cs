// Stand-in for the Unity engine (namespace UnityEngine): objects, hierarchy, the frame, input,
// sound, math and storage, with only the members that the game calls. No engine runs here: the
// host program builds the scene and calls Engine.Frame once a frame.
using System.Collections;
using System.Diagnostics;
using System.Globalization;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public string name;

        /// <summary>
        /// Only GameObjects leave at the end of the frame. A destroyed component stays on its
        /// object and keeps getting calls, unlike Unity, which removes it.
        /// </summary>
        public static void Destroy(Object o) => Engine.destroyed.Add(o);

        public static Object Instantiate(Object original, Transform parent)
        {
            GameObject copy = Copy((GameObject)original, parent);
            copy.name = original.name + "(Clone)";
            // Awake runs on every copied behaviour, even under an inactive object, and no OnEnable
            // is sent. In Unity, an inactive copy is not woken until it becomes active.
            foreach (MonoBehaviour b in copy.Tree().SelectMany(g => g.GetComponents<MonoBehaviour>()))
            {
                Engine.Call(b, "Awake");
            }
            return copy;
        }

        static GameObject Copy(GameObject original, Transform parent)
        {
            GameObject copy = new GameObject(original.name) { tag = original.tag };
            copy.activeSelf = original.activeSelf;
            foreach (Component c in original.components.Skip(1))
            {
                Component k = (Component)c.MemberwiseClone();
                k.gameObject = copy;
                if (k is MonoBehaviour b)
                {
                    b.coroutines = new List<IEnumerator>();
                }
                copy.components.Add(k);
            }
            copy.transform.parent = parent;
            copy.transform.localPosition = original.transform.localPosition;
            copy.transform.localRotation = original.transform.localRotation;
            foreach (Transform child in original.transform.children)
            {
                Copy(child.gameObject, copy.transform);
            }
            return copy;
        }

        public static void DontDestroyOnLoad(Object o) { }
    }

    public class GameObject : Object
    {
        internal static List<GameObject> scene = new List<GameObject>();
        internal List<Component> components = new List<Component>();
        public string tag = "Untagged";
        public bool activeSelf = true;
        public Transform transform;

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            scene.Add(this);
        }

        public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        /// <summary>
        /// This only flips the flag: no OnEnable or OnDisable is sent, unlike Unity.
        /// </summary>
        public void SetActive(bool value) => activeSelf = value;

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        public T[] GetComponents<T>() => components.OfType<T>().ToArray();

        public T AddComponent<T>() where T : Component, new()
        {
            T c = new T { gameObject = this };
            components.Add(c);
            if (c is MonoBehaviour b)
            {
                // Awake runs at once even on an inactive object, unlike Unity, which delays it
                // until the object is activated.
                Engine.Call(b, "Awake");
            }
            return c;
        }

        public static GameObject FindGameObjectWithTag(string tag) => scene.FirstOrDefault(g => g.tag == tag && g.activeInHierarchy);

        /// <summary>This object and all below it (for the host and tests).</summary>
        public IEnumerable<GameObject> Tree() => transform.children.SelectMany(c => c.gameObject.Tree()).Prepend(this);

        internal static void LeaveScene(GameObject root) => scene.RemoveAll(root.Tree().ToHashSet().Contains);
    }

    public class Component : Object
    {
        public GameObject gameObject;
        public Transform transform => gameObject.transform;
        public string tag => gameObject.tag;
        public T GetComponent<T>() => gameObject.GetComponent<T>();
    }

    public class Transform : Component
    {
        Transform parentTransform;
        internal List<Transform> children = new List<Transform>();
        public Vector3 localPosition;
        public Quaternion localRotation = Quaternion.identity;

        /// <summary>A new parent keeps the world position; the same parent again changes nothing.</summary>
        public Transform parent
        {
            get => parentTransform;
            set
            {
                if (value == parentTransform)
                {
                    return;
                }
                Vector3 world = position;
                parentTransform?.children.Remove(this);
                parentTransform = value;
                value?.children.Add(this);
                position = world;
            }
        }

        public Vector3 position
        {
            // The parent's rotation is ignored, unlike Unity, where a turned parent turns its
            // children's offsets.
            get => parentTransform == null ? localPosition : parentTransform.position + localPosition;
            set => localPosition = parentTransform == null ? value : value - parentTransform.position;
        }

        public int childCount => children.Count;
        public Transform GetChild(int index) => children[index];
    }

    public class MonoBehaviour : Component
    {
        internal bool started;
        internal List<IEnumerator> coroutines = new List<IEnumerator>();

        /// <summary>Runs to the first yield now and goes on once a frame.</summary>
        public void StartCoroutine(IEnumerator routine)
        {
            // Whatever the routine yields is ignored and it resumes every frame, so a yielded wait
            // object does not delay it as it would in Unity.
            if (routine.MoveNext())
            {
                coroutines.Add(routine);
            }
        }
    }

    public class Collider2D : Component { }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = new Vector2(1, 1);

        internal bool Overlaps(BoxCollider2D other)
        {
            Vector3 a = transform.position, b = other.transform.position;
            return Math.Abs(a.x - b.x) * 2 < size.x + other.size.x && Math.Abs(a.y - b.y) * 2 < size.y + other.size.y;
        }
    }

    /// <summary>The host's side of the engine: the frame, the prefabs and a new start.</summary>
    public static class Engine
    {
        internal static List<Object> destroyed = new List<Object>();
        internal static Dictionary<string, GameObject> prefabs = new Dictionary<string, GameObject>();
        static HashSet<(BoxCollider2D, BoxCollider2D)> touching = new HashSet<(BoxCollider2D, BoxCollider2D)>();

        /// <summary>Registers a prefab under its Resources path; prefabs leave the scene and get no frames.</summary>
        public static void AddPrefab(string path, GameObject prefab)
        {
            prefabs[path] = prefab;
            GameObject.LeaveScene(prefab);
        }

        /// <summary>As a new run of the program: no scene, no prefabs, no input, settings read anew.</summary>
        public static void Clear()
        {
            GameObject.scene.Clear();
            prefabs.Clear();
            touching.Clear();
            destroyed.Clear();
            PlayerPrefs.loadedFrom = null;
            Input.mousePosition = default;
            Input.held = Input.released = false;
            Input.keyDown = KeyCode.None;
        }

        /// <summary>One frame. Newer objects go first.</summary>
        public static void Frame()
        {
            foreach (MonoBehaviour b in Behaviours().Where(b => !b.started))
            {
                b.started = true;
                Call(b, "Start");
            }

            // Any two overlapping box colliders get trigger messages here without a Rigidbody2D or
            // trigger flag, unlike Unity, which needs both.
            List<BoxCollider2D> colliders = Active().SelectMany(g => g.GetComponents<BoxCollider2D>()).ToList();
            HashSet<(BoxCollider2D, BoxCollider2D)> now = new HashSet<(BoxCollider2D, BoxCollider2D)>();
            for (int i = 0; i < colliders.Count; i++)
            {
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    if (colliders[i].Overlaps(colliders[j]))
                    {
                        now.Add((colliders[i], colliders[j]));
                    }
                }
            }
            foreach ((BoxCollider2D a, BoxCollider2D b) in now)
            {
                Trigger(touching.Contains((a, b)) ? "OnTriggerStay2D" : "OnTriggerEnter2D", a, b);
            }
            foreach ((BoxCollider2D a, BoxCollider2D b) in touching.Where(p => !now.Contains(p)))
            {
                Trigger("OnTriggerExit2D", a, b);
            }
            touching = now;

            foreach (MonoBehaviour b in Behaviours())
            {
                Call(b, "Update");
            }
            foreach (MonoBehaviour b in Behaviours())
            {
                b.coroutines.RemoveAll(c => !c.MoveNext());
            }
            foreach (MonoBehaviour b in Behaviours())
            {
                Call(b, "LateUpdate");
            }

            foreach (GameObject g in destroyed.OfType<GameObject>())
            {
                g.transform.parent = null;
                GameObject.LeaveScene(g);
            }
            destroyed.Clear();
            Input.released = false;
            Input.keyDown = KeyCode.None;
        }

        static IEnumerable<GameObject> Active() => GameObject.scene.AsEnumerable().Reverse().Where(g => g.activeInHierarchy).ToList();

        static List<MonoBehaviour> Behaviours() => Active().SelectMany(g => g.GetComponents<MonoBehaviour>()).ToList();

        static void Trigger(string message, BoxCollider2D a, BoxCollider2D b)
        {
            foreach (MonoBehaviour m in a.gameObject.GetComponents<MonoBehaviour>())
            {
                Call(m, message, b);
            }
            foreach (MonoBehaviour m in b.gameObject.GetComponents<MonoBehaviour>())
            {
                Call(m, message, a);
            }
        }

        internal static void Call(MonoBehaviour b, string message, params object[] args)
        {
            MethodInfo m = b.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            m?.Invoke(b, BindingFlags.DoNotWrapExceptions, null, args, null);
        }
    }

    public static class Resources
    {
        /// <summary>
        /// A path with no registered prefab throws KeyNotFoundException here, unlike Unity, which
        /// returns null. The type argument is ignored.
        /// </summary>
        public static Object Load(string path, Type systemTypeInstance) => Engine.prefabs[path];
    }

    public enum KeyCode { None, Escape }

    /// <summary>The host sets the state before each frame; a release and a key last one frame.</summary>
    public static class Input
    {
        public static Vector3 mousePosition;
        public static bool held, released;
        public static KeyCode keyDown;

        public static bool GetMouseButton(int button) => held;
        public static bool GetMouseButtonUp(int button) => released;
        public static bool GetKeyDown(KeyCode key) => key == keyDown;
        /// <summary>
        /// GetKey is true only in the frame the key went down, unlike Unity, where it stays true
        /// while the key is held.
        /// </summary>
        public static bool GetKey(KeyCode key) => key == keyDown;
    }

    /// <summary>No sound device: Play prints what would sound.</summary>
    public class AudioSource : Component
    {
        public float volume = 1;
        public bool mute;

        public void Play() => Debug.Log(gameObject.name + ": sound plays, volume " + volume + ", mute " + mute);
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }

    public static class Time
    {
        static Stopwatch clock = Stopwatch.StartNew();
        public static float realtimeSinceStartup => (float)clock.Elapsed.TotalSeconds;
    }

    public static class Application
    {
        public static string persistentDataPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData, Environment.SpecialFolderOption.DoNotVerify), "DressUp");

        public static void OpenURL(string url) => Debug.Log("open page: " + url);
    }

    /// <summary>Settings kept as key=value lines in a file under persistentDataPath.</summary>
    public static class PlayerPrefs
    {
        internal static string loadedFrom;
        static Dictionary<string, string> values;

        static string FilePath => Path.Combine(Application.persistentDataPath, "PlayerPrefs.txt");

        static Dictionary<string, string> Values
        {
            get
            {
                if (loadedFrom != FilePath)
                {
                    loadedFrom = FilePath;
                    values = File.Exists(FilePath) ? File.ReadAllLines(FilePath).Select(l => l.Split('=', 2)).ToDictionary(p => p[0], p => p[1]) : new Dictionary<string, string>();
                }
                return values;
            }
        }

        public static int GetInt(string key, int defaultValue) => Values.TryGetValue(key, out string v) ? int.Parse(v, CultureInfo.InvariantCulture) : defaultValue;
        public static float GetFloat(string key, float defaultValue) => Values.TryGetValue(key, out string v) ? float.Parse(v, CultureInfo.InvariantCulture) : defaultValue;
        public static void SetInt(string key, int value) => Values[key] = value.ToString(CultureInfo.InvariantCulture);
        public static void SetFloat(string key, float value) => Values[key] = value.ToString(CultureInfo.InvariantCulture);

        public static void Save()
        {
            Directory.CreateDirectory(Application.persistentDataPath);
            File.WriteAllLines(FilePath, Values.Select(p => p.Key + "=" + p.Value));
        }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute { }

    public struct Vector2
    {
        public float x, y;
        public Vector2(float x, float y) { this.x = x; this.y = y; }
    }

    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
    }

    public struct Quaternion
    {
        public float x, y, z, w;
        public Quaternion(float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }
        public static Quaternion identity => new Quaternion(0, 0, 0, 1);

        public static Quaternion operator *(Quaternion a, Quaternion b) => new Quaternion(
            a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
            a.w * b.y - a.x * b.z + a.y * b.w + a.z * b.x,
            a.w * b.z + a.x * b.y - a.y * b.x + a.z * b.w,
            a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);

        /// <summary>Degrees, turned about z, then x, then y.</summary>
        public static Quaternion Euler(Vector3 degrees) => Turn(degrees.y, 0, 1, 0) * Turn(degrees.x, 1, 0, 0) * Turn(degrees.z, 0, 0, 1);

        static Quaternion Turn(float degrees, float ax, float ay, float az)
        {
            float half = degrees * Mathf.PI / 360, s = Mathf.Sin(half);
            return new Quaternion(ax * s, ay * s, az * s, (float)Math.Cos(half));
        }

        public static Quaternion Lerp(Quaternion a, Quaternion b, float t)
        {
            t = Math.Clamp(t, 0, 1);
            Quaternion q = new Quaternion(a.x + (b.x - a.x) * t, a.y + (b.y - a.y) * t, a.z + (b.z - a.z) * t, a.w + (b.w - a.w) * t);
            float length = (float)Math.Sqrt(q.x * q.x + q.y * q.y + q.z * q.z + q.w * q.w);
            return new Quaternion(q.x / length, q.y / length, q.z / length, q.w / length);
        }
    }

    public static class Mathf
    {
        public const float PI = (float)Math.PI;
        public static float Sin(float f) => (float)Math.Sin(f);
    }
}
